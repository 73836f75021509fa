using ZenriVel.DotNetShared.Activation;
using Xunit;
using Res = ZenriVel.UI.Properties.Resources;

namespace ZenriVel.Tray.Tests.License;

public class ActivationAndResourcesTests
{
    [Theory]
    [InlineData(" ab-cd 12-34 ", "ABCD1234")]
    [InlineData("", "")]
    [InlineData(null, "")]
    public void NormalizeLicenseKey_drops_dashes_and_spaces(string? typed, string expected)
    {
        Assert.Equal(expected, RALLEREXActivation.NormalizeLicenseKey(typed));
    }

    [Fact]
    public void Without_activation_the_program_is_in_demo_mode_and_an_unverified_token_keeps_it_there()
    {
        var activation = RALLEREXActivation.Instance;

        activation.ActivateRALLEREX("token", "name", "ABCD1234");

        Assert.True(activation.DemoMode);
        Assert.False(activation.IsActivated);
        Assert.NotEmpty(activation.ActivationIssue);
        Assert.Equal(ActivationFeatures.DemoMaxRALLEREXUnitId, activation.MaxRallerexUnit);
        Assert.Equal(activation.ComputerId, RALLEREXActivation.Instance.ComputerId);
    }

    [Fact]
    public void Resources_are_embedded_under_their_manifest_name()
    {
        Assert.Equal("Registration failed.", Res.LicenseRegistrationError);
        Assert.Equal("Pixels: 7", string.Format(Res.PixelCount, 7));
        Assert.NotNull(Res.ResourceManager.GetString(nameof(Res.UnsavedChanges)));
    }
}
