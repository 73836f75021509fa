/*
 * Tests the licence page and RALLEREXActivation. A start with no activation lands in demo mode.
 * Online registration is sent to an ActivationServerStandIn whose URL is put in the settings.
 * Offline registration reads a file handed over through host.Windows, and tokens are also checked
 * directly. The Token helper builds tokens in the expected form with random signature bytes, so
 * each fails some check, demo mode stays, and the tests assert the reason recorded in
 * ActivationIssue. Messages shown to the user are read from host.Windows.Messages.
 */
using System.Text;
using System.Text.Json;
using ZenriVel.DotNetShared.Activation;
using ZenriVel.Tray.Stubs;
using ZenriVel.UI.Threading;
using Xunit;
using Res = ZenriVel.UI.Properties.Resources;

namespace ZenriVel.Tray.Tests.License;

[Collection(DataFolderCollection.Name)]
public class LicensePageTests
{
    [Fact]
    public async Task Without_activation_the_program_opens_on_the_licence_page_in_demo_mode()
    {
        await using var host = await TestHost.CreateAsync();
        var page = host.Main.LicensePage;

        // 7 is the licence page, the page a start without activation opens on.
        Assert.Equal(7, host.Main.InitialMenuItem);
        Assert.Equal("Demo Limits Apply", page.LicenseBadgeText);
        Assert.Equal(Res.LicenseDemoHeading, page.LicenseEntry.CurrentLicenseDesc);
        Assert.Equal(Res.LicenseDetailDemo, page.LicenseEntry.CurrentLicenseDetail);
    }

    [Fact]
    public async Task Registering_online_is_refused_by_the_server_and_can_be_tried_again()
    {
        using var server = ActivationServerStandIn.Start();
        // TextWriter.Null drops the server's own output.
        server.Output = TextWriter.Null;
        await using var host = await TestHost.CreateAsync(settings: s => s.ActivationServerUrl = server.Url);
        var entry = host.Main.LicensePage.LicenseEntry;
        // An InlineDispatcher runs dispatched UI work on the calling thread. It is reset to null
        // in finally so later tests do not inherit it.
        UIDispatcher.Dispatcher = new InlineDispatcher();
        try
        {
            entry.LicenseName = " Jo ";
            entry.LicenseKey = "abcd-1234 ef";
            await entry.RegisterOnlineCommand.ExecuteAsync(null);
            // The refusal message may appear after the command task ends, so the test waits for
            // it, up to 100 × 50 ms = 5 s.
            for (var i = 0; i < 100 && host.Windows.Messages.Count == 0; i++)
                await Task.Delay(50);
        }
        finally
        {
            UIDispatcher.Dispatcher = null;
        }

        // The request reached the server exactly once.
        Assert.Equal(1, server.Requests);
        var message = Assert.Single(host.Windows.Messages).Message;
        Assert.StartsWith(Res.LicenseRegistrationError, message);
        // The message is the registration error text followed by the server's refusal text.
        Assert.EndsWith(ActivationServerStandIn.RefusalText, message);
        // A refusal leaves registration available and demo mode on.
        Assert.True(entry.CanRegister);
        Assert.True(host.Bootstrap.RALLEREXActivation.DemoMode);
    }

    /// <summary>
    /// A whitespace-only name gives NameIsRequired. " - " has nothing left once dashes and spaces
    /// are dropped, which gives LicenseKeyRequired. G is not an allowed key character.
    /// </summary>
    [Theory]
    [InlineData("  ", "ABCD", nameof(Res.NameIsRequired))]
    [InlineData("Jo", " - ", nameof(Res.LicenseKeyRequired))]
    [InlineData("Jo", "12G4-5678", nameof(Res.LicenseKeyInvalidCharacters))]
    public async Task Registering_online_with_a_missing_name_or_a_bad_key_sends_nothing(string name, string key, string expected)
    {
        using var server = ActivationServerStandIn.Start();
        await using var host = await TestHost.CreateAsync(settings: s => s.ActivationServerUrl = server.Url);
        var entry = host.Main.LicensePage.LicenseEntry;
        entry.LicenseName = name;
        entry.LicenseKey = key;

        await entry.RegisterOnlineCommand.ExecuteAsync(null);

        Assert.Equal(Res.ResourceManager.GetString(expected), Assert.Single(host.Windows.Messages).Message);
        // Each bad input is caught before anything is sent.
        Assert.Equal(0, server.Requests);
        Assert.True(entry.CanRegister);
    }

    [Fact]
    public async Task Registering_offline_returns_false_when_cancelled_or_when_the_file_does_not_pass()
    {
        await using var host = await TestHost.CreateAsync();
        var entry = host.Main.LicensePage.LicenseEntry;
        var file = Path.Combine(host.DataFolder, "mine.rxact");
        // The file holds a name, a key and a token for this computer. The token's signature bytes
        // are random, so it fails the signature check.
        File.WriteAllText(file, JsonSerializer.Serialize(new { Name = "Jo", Key = "ABCD", Token = Token("Jo", "ABCD", RALLEREXActivation.Instance.ComputerId) }));

        // Before a file is given, RegisterOffline returns false, as when the choice is cancelled.
        Assert.False(host.App.RegisterOffline());
        // The path is handed to host.Windows as the answer the offline command reads.
        host.Windows.Answer(file);
        entry.RegisterOfflineCommand.Execute(null);

        var message = Assert.Single(host.Windows.Messages).Message;
        Assert.Contains("signature", message);
        Assert.DoesNotContain(host.Windows.Messages, m => m.Message.StartsWith(Res.LicenseThanks));
        // No thanks message is shown, and demo mode stays on.
        Assert.True(host.Bootstrap.RALLEREXActivation.DemoMode);
    }

    [Fact]
    public async Task The_store_link_opens_the_store_address()
    {
        await using var host = await TestHost.CreateAsync();

        host.Main.LicensePage.LicenseEntry.OpenLinkToStoreCommand.Execute(null);

        Assert.Contains($"[launch] browser {host.Bootstrap.LicenseController.RALLEREXStoreUrl}", host.Launched.ToString());
    }

    /// <summary>
    /// Traced cases. abc.def.ghi has the wrong form, and an empty token is no token. A token for
    /// another computer id and one for another name both report another name. A token whose name
    /// differs only in case, and whose key ab-cd normalises to ABCD, passes those checks and fails
    /// only at the signature.
    /// </summary>
    [Theory]
    [InlineData("not a token", "Jo", "expected form")]
    [InlineData(null, "Jo", "no token")]
    [InlineData("OTHER-COMPUTER", "Jo", "another name")]
    [InlineData("THIS-COMPUTER", "Someone else", "another name")]
    [InlineData("THIS-COMPUTER", "jo", "signature")]
    public void A_token_the_check_does_not_verify_keeps_demo_mode_with_its_reason(string? computer, string name, string reason)
    {
        var activation = RALLEREXActivation.Instance;
        var token = computer switch
        {
            null => "",
            "not a token" => "abc.def.ghi",
            "THIS-COMPUTER" => Token("Jo", "ab-cd", activation.ComputerId),
            _ => Token("Jo", "ABCD", computer),
        };

        activation.ActivateRALLEREX(token, name, "ABCD");

        Assert.Contains(reason, activation.ActivationIssue);
        Assert.True(activation.DemoMode);
        // A refused token leaves the unit limit at the demo maximum.
        Assert.Equal(ActivationFeatures.DemoMaxRALLEREXUnitId, activation.MaxRallerexUnit);
    }

    [Fact]
    public async Task A_stored_activation_that_does_not_pass_is_read_at_start_and_keeps_demo_mode()
    {
        // The seed writes the stored activation before start, so it is read during start-up.
        await using var host = await TestHost.CreateAsync(seed: _ => File.WriteAllText(RALLEREXActivation.StoredActivationPath,
            JsonSerializer.Serialize(new { Name = "Jo", Key = "ABCD", Token = Token("Jo", "ABCD", RALLEREXActivation.Instance.ComputerId) })));

        Assert.True(host.Bootstrap.RALLEREXActivation.DemoMode);
        // A stored token that fails at start-up records the same signature reason as one checked
        // later.
        Assert.Contains("signature", host.Bootstrap.RALLEREXActivation.ActivationIssue);
        Assert.Equal(7, host.Main.InitialMenuItem);
    }

    // A well-formed token whose signature is random bytes (no signing key exists here).
    private static string Token(string name, string key, string computerId) =>
        Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new { Name = name, Key = key, ComputerId = computerId, Level = FeatureLevel.Pro })))
        + "." + Convert.ToBase64String(Guid.NewGuid().ToByteArray());
}
