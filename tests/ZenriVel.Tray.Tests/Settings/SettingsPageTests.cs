/*
 * Tests the settings page through the view models the host's main view model builds, checking each
 * change three ways: in the settings file at Program.SettingsFilePath, in the loopback sockets
 * that the listener and the OSC receiver really open, and in the host's fakes for the theme
 * service, launcher, clipboard and dialogs. The port tests make a port busy by binding it
 * themselves, then free it and set the port again to see the program recover. Each test creates
 * and disposes its own TestHost. The collection attribute keeps these tests from running in
 * parallel with the other classes that share the data folder.
 */
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using ZenriVel.DotNetShared;
using ZenriVel.Tray.Settings;
using Xunit;

namespace ZenriVel.Tray.Tests.Settings;

/// <summary>The jobs of the settings page, through the view models as MainViewModel builds them.</summary>
[Collection(DataFolderCollection.Name)]
public class SettingsPageTests
{
    /// <summary>
    /// Every test starts from this entry view model, which holds the sub-pages for comm, theme,
    /// video, mobile, folder and about settings.
    /// </summary>
    private static SettingsEntryViewModel Page(TestHost host) => host.Main.SettingsPage.SettingsEntry;

    /// <summary>The settings as stored in the file now.</summary>
    private static TraySettings Stored() =>
        JsonSerializer.Deserialize<TraySettings>(File.ReadAllText(Program.SettingsFilePath))!;

    /// <summary>
    /// Used after the program should already listen on the port, so a false result means something
    /// else holds it.
    /// </summary>
    private static bool CanBindTcp(int port) => Try(() => new TcpListener(IPAddress.Loopback, port).Start());

    /// <summary>
    /// The client is disposed at once, so a true result leaves the port free again; false means the
    /// OSC receiver still holds it.
    /// </summary>
    private static bool CanBindUdp(int port) => Try(() => new UdpClient(new IPEndPoint(IPAddress.Loopback, port)).Dispose());

    /// <summary>
    /// Only a SocketException counts as "cannot bind"; any other exception propagates and fails the
    /// test.
    /// </summary>
    private static bool Try(Action bind)
    {
        try { bind(); return true; }
        catch (SocketException) { return false; }
    }

    /// <summary>Comm page with the OSC receiver on loopback.</summary>
    private static EditCommSettingsViewModel Comm(TestHost host)
    {
        var comm = Page(host).EditCommSettings;
        comm.SelectedIpAddress = comm.LocalIpAddresses.First(a => IPAddress.IsLoopback(a.IPAddress));
        return comm;
    }

    [Fact]
    public async Task Comm_settings_are_stored_at_once_and_the_listener_and_osc_receiver_bind_their_ports()
    {
        await using var host = await TestHost.CreateAsync();
        var comm = Comm(host);
        var port = TestHost.FreePort();

        // Each setter writes the settings file itself, with no save command, which is why Stored()
        // can be read right after.
        comm.CommListenerPort = port;
        comm.OldMCP = true;
        // The suggested OSC port is read back from comm.OscPort instead of being chosen by the
        // test.
        comm.SuggestOscPortCommand.Execute(null);
        // OSC is enabled last, so the receiver opens on the suggested port.
        comm.OscEnabled = true;

        Assert.Null(comm.ListenerPortErrorMessage);
        Assert.Null(comm.OscErrorMessage);
        // The reset button shows because the listener port now differs from the default.
        Assert.True(comm.ResetButtonVisible);
        // ConnectAsync throws if nothing accepts on the port, so reaching the next line proves the
        // listener moved to the new port.
        using (var client = new TcpClient())
            await client.ConnectAsync(IPAddress.Loopback, port);
        // A failed bind shows that the OSC receiver now holds the UDP port.
        Assert.False(CanBindUdp(comm.OscPort));
        var stored = Stored();
        // All five stored fields are compared as one tuple, so a mismatch shows every field at
        // once.
        Assert.Equal((port, true, true, comm.OscPort, "127.0.0.1"),
            (stored.CommListenerPort, stored.OldMCP, stored.OscEnabled, stored.OscPort, stored.OscIpAddress));

        // Turning OSC off must release the UDP port, which the next bind proves.
        comm.OscEnabled = false;
        Assert.True(CanBindUdp(comm.OscPort));
    }

    /// <summary>
    /// 0 and 65536 lie just outside the valid port range 1 to 65535.
    /// </summary>
    [Theory]
    [InlineData(0)]
    [InlineData(65536)]
    public async Task A_port_out_of_range_sets_the_message_and_a_good_one_or_the_reset_clears_it(int bad)
    {
        await using var host = await TestHost.CreateAsync();
        var comm = Comm(host);
        comm.OscEnabled = true;

        comm.CommListenerPort = bad;
        comm.OscPort = bad;
        Assert.Contains("out of range", comm.ListenerPortErrorMessage);
        Assert.Contains("out of range", comm.OscErrorMessage);

        // A free UDP port clears only the OSC message; the listener message set by the bad value
        // is not checked again until the reset.
        comm.OscPort = TestHost.FreePort(udp: true);
        Assert.Null(comm.OscErrorMessage);

        // The reset binds the default port again; it is held here (or by another copy of the
        // program), so the listener reports it in use.
        using var holder = Hold(TraySettings.DefaultCommListenerPort);
        comm.ResetCommListenerCommand.Execute(null);
        // The default port is both shown and stored even though it cannot be bound, so the port
        // value and its error are independent.
        Assert.Equal(TraySettings.DefaultCommListenerPort, comm.CommListenerPort);
        // The reset button hides once the port equals the default.
        Assert.False(comm.ResetButtonVisible);
        Assert.Equal(TraySettings.DefaultCommListenerPort, Stored().CommListenerPort);
        Assert.Contains("in use", comm.ListenerPortErrorMessage);
    }

    /// <summary>Listens on the port when it is free; null when something else holds it already.</summary>
    private static Socket? Hold(int port)
    {
        // Hold makes the default port busy on purpose; the caller's using declaration disposes the
        // socket, and a null result is skipped by that using.
        var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        try
        {
            socket.Bind(new IPEndPoint(IPAddress.Loopback, port));
            socket.Listen();
            return socket;
        }
        catch (SocketException)
        {
            // The socket is disposed before returning null, so a failed bind does not keep its
            // handle open.
            socket.Dispose();
            return null;
        }
    }

    [Fact]
    public async Task A_taken_port_sets_the_message_and_the_same_port_works_once_freed()
    {
        await using var host = await TestHost.CreateAsync();
        var comm = Comm(host);
        // Port 0 lets the system pick a free port, and both the listener and the client keep their
        // ports busy until they are released below.
        var tcp = new TcpListener(IPAddress.Loopback, 0);
        tcp.Start();
        var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        // The chosen port numbers are read back from the bound endpoints.
        var (tcpPort, udpPort) = (((IPEndPoint)tcp.LocalEndpoint).Port, ((IPEndPoint)udp.Client.LocalEndPoint!).Port);

        comm.CommListenerPort = tcpPort;
        comm.OscPort = udpPort;
        comm.OscEnabled = true;
        Assert.Contains("in use", comm.ListenerPortErrorMessage);
        Assert.Contains("in use", comm.OscErrorMessage);
        // A port that could not be bound is still stored.
        Assert.Equal(tcpPort, Stored().CommListenerPort);

        // Both ports are freed here, and the program only sees this when it tries to bind them
        // again.
        tcp.Stop();
        udp.Dispose();
        // Turning OSC off clears the OSC message, and turning it back on retries the bind on the
        // now free UDP port.
        comm.OscEnabled = false;
        Assert.Null(comm.OscErrorMessage);
        comm.OscEnabled = true;
        Assert.Null(comm.OscErrorMessage);
        // The port passes through 0 so that tcpPort is set again as a new value, which makes the
        // listener try to bind it once more.
        comm.CommListenerPort = 0;
        comm.CommListenerPort = tcpPort;
        Assert.Null(comm.ListenerPortErrorMessage);
        // The failed bind now shows that the program's listener owns the port.
        Assert.False(CanBindTcp(tcpPort));
    }

    [Fact]
    public async Task Theme_is_switched_by_the_theme_service_and_stored_by_name()
    {
        await using var host = await TestHost.CreateAsync();
        var theme = Page(host).EditThemeSettings;
        // Comparing the names with their sorted copy proves the theme list is ordered by name.
        Assert.Equal(theme.ThemeList.Select(t => t.Name).Order(), theme.ThemeList.Select(t => t.Name));

        // Selecting an item is all it takes: the theme service switches at once and the name is
        // stored.
        theme.SelectedItem = theme.ThemeList.First(t => t.Name == "Dark");

        Assert.Equal("Dark", host.App.ThemeService.GetCurrentTheme().Name);
        Assert.Equal("Dark", Stored().ThemeName);
    }

    [Fact]
    public async Task Video_option_display_number_and_start_at_login_are_stored()
    {
        await using var host = await TestHost.CreateAsync();
        var page = Page(host);
        // Every later setter depends on this, since a page that is not editable would not store
        // the option.
        Assert.True(page.EditVideoSettings.IsEditable); // demo mode lets every feature be tried

        page.EditVideoSettings.VideoPlaybackOption = VideoPlaybackOptions.FullScreen;
        page.MobileSettings.DisplayNumber = 2;
        page.AutoLaunch = true;

        // Stored() reads the file on each call, so both values come from the file as it is after
        // all three setters.
        Assert.Equal((VideoPlaybackOptions.FullScreen, 2), (Stored().VideoPlaybackOption, Stored().DisplayNumber));
        // The start-at-login flag is passed on to the host's app object, not only to the settings
        // file.
        Assert.True(host.App.AutoLaunch);
    }

    [Fact]
    public async Task Folder_links_open_the_folders_and_a_changed_data_folder_is_followed()
    {
        await using var host = await TestHost.CreateAsync();
        var folders = Page(host).FolderSettings;
        // The sequence folder is exactly "Sequences" under the data folder; the media and common
        // data folders only need to lie somewhere under it.
        Assert.Equal(Path.Combine(host.DataFolder, "Sequences"), folders.SequenceFolder);
        Assert.StartsWith(host.DataFolder, folders.MediaFolder);
        Assert.StartsWith(host.DataFolder, folders.CommonDataFolder);

        folders.SequenceLinkCmd.Execute(null);
        // The host records launches as text, and the folder link must have asked for the file
        // manager at the sequence folder.
        Assert.Contains($"[launch] file manager {folders.SequenceFolder}", host.Launched.ToString());

        var changed = new List<string?>();
        // Every property change is recorded, so the test can see that the page told its view about
        // the new folder.
        folders.PropertyChanged += (_, e) => changed.Add(e.PropertyName);
        var newFolder = host.DataFolder + "-moved";
        // This queues the folder path that the fake dialog returns when ChangeFolderCmd asks for a
        // folder.
        host.Windows.Answer(newFolder);
        folders.ChangeFolderCmd.Execute(null);
        // The moved folder is a sibling of host.DataFolder, not inside it, so the test deletes it
        // itself, even when an assert fails.
        try
        {
            Assert.Equal(Path.Combine(newFolder, "Sequences"), folders.SequenceFolder);
            Assert.NotEmpty(changed);
        }
        finally
        {
            Directory.Delete(newFolder, true);
        }
    }

    [Fact]
    public async Task About_text_names_product_version_and_system_and_is_copied()
    {
        await using var host = await TestHost.CreateAsync();
        var about = Page(host).AboutSettings;

        Assert.Contains(host.App.ProductName, about.AboutText);
        Assert.Contains(host.App.VersionString, about.AboutText);
        Assert.Contains("Operating system", about.AboutText);
        about.CopyToClipboardCommand.Execute(null);
        Assert.Equal(about.AboutText, host.Clipboard.Text);
    }

    [Fact]
    public async Task Settings_and_the_theme_come_back_at_the_next_start()
    {
        string file;
        var port = TestHost.FreePort();
        // The first host sits in its own block, so it is disposed and its ports are freed before
        // the second host starts.
        await using (var first = await TestHost.CreateAsync())
        {
            var page = Page(first);
            page.EditCommSettings.CommListenerPort = port;
            page.EditThemeSettings.SelectedItem = page.EditThemeSettings.ThemeList.First(t => t.Name == "Blue");
            page.MobileSettings.DisplayNumber = 3;
            // The file is read after the three setters, while the first host is still running.
            file = File.ReadAllText(Program.SettingsFilePath);
        }

        // The seed callback writes the first run's settings file at the settings path, so the
        // second host starts from it.
        await using var second = await TestHost.CreateAsync(seed: _ => File.WriteAllText(Program.SettingsFilePath, file));
        var again = Page(second);
        Assert.Equal(port, again.EditCommSettings.CommListenerPort);
        // No error means the second host bound the same listener port again once the first had let
        // it go.
        Assert.Null(again.EditCommSettings.ListenerPortErrorMessage);
        Assert.Equal("Blue", again.EditThemeSettings.SelectedItem.Name);
        Assert.Equal(3, again.MobileSettings.DisplayNumber);
    }
}
