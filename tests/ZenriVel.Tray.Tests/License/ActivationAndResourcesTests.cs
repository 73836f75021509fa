/*
 * Checks licence key normalising, and that the UI resource strings load from the embedded
 * resources.
 */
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
        // Normalising upper-cases the key, drops dashes and spaces, and turns null into an empty
        // string.
        Assert.Equal(expected, RALLEREXActivation.NormalizeLicenseKey(typed));
    }

    [Fact]
    public void Resources_are_embedded_under_their_manifest_name()
    {
        Assert.Equal("Registration failed.", Res.LicenseRegistrationError);
        Assert.Equal("Pixels: 7", string.Format(Res.PixelCount, 7));
        Assert.NotNull(Res.ResourceManager.GetString(nameof(Res.UnsavedChanges)));
    }
}
