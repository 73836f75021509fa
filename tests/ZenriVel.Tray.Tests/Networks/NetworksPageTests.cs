/*
 * Drives the networks page end to end through a TestHost whose scripted window service answers
 * dialogs in the order the answers were queued, so each test queues its answers first and then
 * executes the command that opens the dialog. HostWith seeds the data folder with stored networks
 * as JSON before the host starts, and Dialog turns a typed action into the callback the window
 * service runs against the opened view model. Assertions check the page's list, badge and status,
 * the messages shown, and what a NetworksController reads back from storage, so each change is
 * proven both in memory and on disk.
 */
using System.Text.Json;
using ZenriVel.Tray.Networks;
using ZenriVel.UI.Services.Windows;
using Xunit;

namespace ZenriVel.Tray.Tests.Networks;

/// <summary>The networks page's jobs, through the view models as MainViewModel builds them.</summary>
[Collection(DataFolderCollection.Name)]
public class NetworksPageTests
{
    /// <summary>
    /// Wraps a typed action as a dialog answer: the window service passes in the opened view model,
    /// which is cast to T, so a different dialog opening makes the test throw. The result becomes
    /// the dialog's return value: true by default, false for a cancelled dialog, and null where a
    /// test checks that the dialog stays open.
    /// </summary>
    internal static Func<object, bool?> Dialog<T>(Action<T> act, bool? result = true) => vm =>
    {
        act((T)vm);
        return result;
    };

    /// <summary>Bootstraps with these networks already stored.</summary>
    internal static Task<TestHost> HostWith(params NetworkBase[] stored) => TestHost.CreateAsync(folder =>
    {
        // The Networks folder must exist before the file can be written, and the file must be
        // there before the host starts so the controller finds these networks when it loads.
        Directory.CreateDirectory(Path.Combine(folder, "Networks"));
        // The networks are serialized with List<NetworkBase> as the declared type; with no
        // arguments an empty list is stored.
        File.WriteAllText(Path.Combine(folder, "Networks", NetworksController.FileName),
            JsonSerializer.Serialize(stored.ToList()));
    });

    /// <summary>
    /// Each row pairs the name of a command on the type picker with the network class that command
    /// must create.
    /// </summary>
    [Theory]
    [InlineData(nameof(NewNetworkTypeViewModel.NewRALLEREXSerialNetworkCmd), typeof(RALLEREXSerialNetwork))]
    [InlineData(nameof(NewNetworkTypeViewModel.NewDMXSerialNetworkCmd), typeof(DMXSerialNetwork))]
    [InlineData(nameof(NewNetworkTypeViewModel.NewE131NetworkCmd), typeof(E131Network))]
    [InlineData(nameof(NewNetworkTypeViewModel.NewArtNetNetworkCmd), typeof(ArtNetNetwork))]
    public async Task Adding_a_network_stores_it_only_on_save_and_the_list_and_badge_follow(string command, Type kind)
    {
        await using var host = await TestHost.CreateAsync();
        var page = host.Main.NetworksPage;
        // The command is looked up by name through reflection and cast to RelayCommand, so each
        // row drives a different button through the same picker answer; a renamed property makes
        // GetProperty return null and the test fail.
        var pick = Dialog<NewNetworkTypeViewModel>(vm =>
            ((CommunityToolkit.Mvvm.Input.RelayCommand)typeof(NewNetworkTypeViewModel).GetProperty(command)!.GetValue(vm)!).Execute(null));
        // A fresh data folder holds no networks, so the badge starts at zero.
        Assert.Equal("0", page.NetworkBadgeText);

        // First attempt: the picker chooses a type, then the edit dialog is cancelled with a false
        // result, and the list must stay empty.
        host.Windows.Answer(pick, Dialog<EditNetworkViewModelBase>(vm => vm.CancelCmd.Execute(null), false));
        page.NetworkList.AddNetworkCmd.Execute(null);
        Assert.Empty(page.NetworkList.Networks);

        // Second attempt: the same pick, then Save with the default true result; only this attempt
        // adds the network.
        host.Windows.Answer(pick, Dialog<EditNetworkViewModelBase>(vm => vm.SaveCmd.Execute(null)));
        page.NetworkList.AddNetworkCmd.Execute(null);

        // Single also proves the cancelled attempt left nothing behind.
        var added = Assert.Single(page.NetworkList.Networks);
        Assert.IsType(kind, added);
        Assert.Equal("1", page.NetworkBadgeText);
        // Neither attempt may show a message box.
        Assert.Empty(host.Windows.Messages);
        // A newly built controller reads storage again, which proves the network was saved and not
        // only listed.
        Assert.Equal(added, Assert.Single(new NetworksController(host.Bootstrap).GetNetworks()));
    }

    [Fact]
    public async Task Editing_and_saving_replaces_the_entry_in_place()
    {
        // The Art-Net entry sits between two E1.31 networks, so an in-place replacement can be
        // told apart from a removal followed by an append.
        var art = new ArtNetNetwork();
        await using var host = await HostWith(new E131Network(), art, new E131Network());
        var list = host.Main.NetworksPage.NetworkList;
        // EditNetworkCmd runs below with a null parameter, so the network to edit comes from
        // SelectedNetwork.
        list.SelectedNetwork = list.Networks[1];

        host.Windows.Answer(Dialog<EditArtNetNetworkViewModel>(vm =>
        {
            vm.ArtNetNetwork.IPAddressType = IPAddressType.Loopback;
            vm.ArtNetNetwork.EndDmxUniverse = 4;
            vm.SaveCmd.Execute(null);
        }));
        list.EditNetworkCmd.Execute(null);

        var edited = Assert.IsType<ArtNetNetwork>(list.Networks[1]);
        // The Id must survive the edit, which shows the saved copy replaced the old entry instead
        // of being added as a new one.
        Assert.Equal((art.Id, 4, "127.0.0.1"), (edited.Id, edited.EndDmxUniverse, edited.IPAddress));
        Assert.Equal(3, list.Networks.Count);
        // Storage keeps the list's order: the edited network is still the second stored entry.
        Assert.Equal(edited, host.Bootstrap.NetworksController.GetNetworks().ElementAt(1));
    }

    [Fact]
    public async Task Editing_a_RALLEREX_serial_network_starts_on_its_values_and_stores_the_new_choices()
    {
        // The stored values 1, 2 and 38400 must be the dialog's starting selections.
        var stored = new RALLEREXSerialNetwork { NetworkNumber = 1, PortNumber = 2, Speed = 38400 };
        await using var host = await HostWith(stored);
        var list = host.Main.NetworksPage.NetworkList;

        host.Windows.Answer(Dialog<EditRALLEREXSerialNetworkViewModel>(vm =>
        {
            Assert.Equal((1, 2, 38400), (vm.SelectedRALLEREXNetwork.Number, vm.SelectedSerialPort.PortNumber, vm.SelectedSerialSpeed.Speed));
            // The port already chosen is flagged InUse even though it belongs to the network being
            // edited.
            Assert.True(vm.SelectedSerialPort.InUse);
            // New choices are picked from the offered lists, so network 3, port 3 and speed 115200
            // must all be on offer.
            vm.SelectedRALLEREXNetwork = vm.AvailableRALLEREXNetworks.Single(n => n.Number == 3);
            vm.SelectedSerialPort = vm.AvailableSerialPorts.Single(p => p.PortNumber == 3);
            vm.SelectedSerialSpeed = vm.AvailableSerialSpeeds.Single(s => s.Speed == 115200);
            vm.IsEnhanced = true;
            vm.SaveCmd.Execute(null);
        }));
        // Here the network is passed as the command parameter instead of through SelectedNetwork.
        list.EditNetworkCmd.Execute(list.Networks[0]);

        var saved = (RALLEREXSerialNetwork)Assert.Single(new NetworksController(host.Bootstrap).GetNetworks());
        // Same Id with the new network 3, port 3, speed 115200 and enhanced flag: the stored entry
        // was updated, not replaced by a new one.
        Assert.Equal((stored.Id, 3, 3, 115200, true), (saved.Id, saved.NetworkNumber, saved.PortNumber, saved.Speed, saved.IsEnhanced));
        Assert.Equal(saved, list.Networks[0]);
    }

    /// <summary>
    /// Columns: the answer to the save question, the EndDmxUniverse typed in, the value expected in
    /// storage and the list afterwards, and whether the window may close. The default network
    /// stores 1, so No keeps 1 and closes, and Cancel keeps 1 and stays open.
    /// </summary>
    [Theory]
    [InlineData(MessageBoxResult.Yes, 9, 9, true)]
    [InlineData(MessageBoxResult.Yes, 70000, 1, false)] // a refused save keeps the dialog open
    [InlineData(MessageBoxResult.No, 9, 1, true)]
    [InlineData(MessageBoxResult.Cancel, 9, 1, false)]
    public async Task Closing_with_unsaved_changes_asks_whether_to_save(MessageBoxResult answer, int end, int storedEnd, bool closes)
    {
        await using var host = await HostWith(new E131Network());
        var list = host.Main.NetworksPage.NetworkList;
        // Filled inside the dialog callback, because CanCloseWindow can only be called while the
        // dialog is open.
        bool? canClose = null;

        host.Windows.Answer(Dialog<EditE131NetworkViewModel>(vm =>
        {
            // Before any change there is nothing to ask, so closing is allowed.
            Assert.True(vm.CanCloseWindow());
            vm.E131Network.EndDmxUniverse = end;
            // The answer is queued only now, so the save question raised by the next
            // CanCloseWindow call takes it.
            host.Windows.Answer(answer);
            canClose = vm.CanCloseWindow();
        }, null));
        list.EditNetworkCmd.Execute(list.Networks[0]);

        Assert.Equal(closes, canClose);
        // The first message is the save question, offered with Yes, No and Cancel.
        Assert.Equal(MessageBoxButton.YesNoCancel, host.Windows.Messages[0].Buttons);
        // Storage and the list hold the new value only when Yes saved a value the rules accept.
        Assert.Equal(storedEnd, ((E131Network)host.Bootstrap.NetworksController.GetNetworks().Single()).EndDmxUniverse);
        Assert.Equal(storedEnd, ((E131Network)list.Networks[0]).EndDmxUniverse);
    }

    [Fact]
    public async Task A_save_that_breaks_a_rule_shows_the_message_stores_nothing_and_keeps_the_dialog()
    {
        await using var host = await HostWith(new E131Network());
        var list = host.Main.NetworksPage.NetworkList;

        host.Windows.Answer(Dialog<EditE131NetworkViewModel>(vm =>
        {
            vm.E131Network.IPAddress = "10.0.0.300"; // passes the dialog's own d.d.d.d check
            vm.SaveCmd.Execute(null);
        }, null));
        list.EditNetworkCmd.Execute(list.Networks[0]);

        // Only the controller's rules refuse this address, and its message names the address.
        Assert.Contains("10.0.0.300", Assert.Single(host.Windows.Messages).Message);
        // The edit dialog must not have been closed.
        Assert.DoesNotContain(host.Windows.Closed, c => c.ViewModel is EditE131NetworkViewModel);
        // Both storage and the list keep the default address 127.0.0.1.
        Assert.Equal("127.0.0.1", ((E131Network)host.Bootstrap.NetworksController.GetNetworks().Single()).IPAddress);
        Assert.Equal("127.0.0.1", ((E131Network)list.Networks[0]).IPAddress);
    }

    [Fact]
    public async Task Removing_from_the_list_or_the_dialog_removes_it_for_good()
    {
        // One network is removed from the list, one from its dialog, and the Art-Net network is
        // kept.
        await using var host = await HostWith(new E131Network(), new ArtNetNetwork(), new DMXSerialNetwork { Adapter = "COM4" });
        var page = host.Main.NetworksPage;
        var list = page.NetworkList;
        var removed = new List<NetworkBase>();
        // NetworksRemoved collects the networks removed by both paths, giving a count of 2.
        host.Bootstrap.NetworksController.NetworksRemoved += (_, e) => removed.AddRange(e.Networks);
        // After the first removal the Art-Net network moves from index 1 to 0, so index 1 then
        // holds the DMX serial network that the dialog removes.
        var keep = list.Networks[1];

        list.RemoveNetworkCmd.Execute(list.Networks[0]);
        host.Windows.Answer(Dialog<EditNetworkViewModelBase>(vm =>
        {
            // Remove in the dialog takes effect even though the dialog is then cancelled.
            vm.RemoveCmd.Execute(null);
            vm.CancelCmd.Execute(null);
        }));
        list.EditNetworkCmd.Execute(list.Networks[1]);

        Assert.Equal(2, removed.Count);
        Assert.Equal(keep, Assert.Single(list.Networks));
        Assert.Equal("1", page.NetworkBadgeText);
        Assert.Equal(keep, Assert.Single(new NetworksController(host.Bootstrap).GetNetworks()));
    }

    [Fact]
    public async Task Export_then_import_brings_the_setup_back_and_a_cancelled_import_changes_nothing()
    {
        // Universes 7 and 8 differ from the defaults, so the equality check after import shows
        // these values came back.
        var e131 = new E131Network { StartDmxUniverse = 7, EndDmxUniverse = 8 };
        await using var host = await HostWith(e131, new ArtNetNetwork());
        var list = host.Main.NetworksPage.NetworkList;
        var zip = Path.Combine(host.DataFolder, "export.zip");

        // A path inside a folder that does not exist makes the first export fail with a message.
        host.Windows.Answer(Path.Combine(host.DataFolder, "missing", "export.zip"));
        list.ExportCmd.Execute(null);
        Assert.Contains("could not be exported", Assert.Single(host.Windows.Messages).Message);
        host.Windows.Answer(zip);
        list.ExportCmd.Execute(null);
        list.RemoveNetworkCmd.Execute(list.Networks[0]);
        // A null path stands for a cancelled file dialog; the import must leave the single
        // remaining network as it is.
        host.Windows.Answer((string?)null);
        list.ImportCmd.Execute(null);
        Assert.Single(list.Networks);

        // Importing the zip written by the second export restores both networks and the badge
        // count.
        host.Windows.Answer(zip);
        list.ImportCmd.Execute(null);

        Assert.Equal(2, list.Networks.Count);
        Assert.Equal(e131, list.Networks.OfType<E131Network>().Single());
        Assert.Equal("2", host.Main.NetworksPage.NetworkBadgeText);
        // The log then holds one entry, which reports the two networks loaded.
        var entry = Assert.Single(host.Bootstrap.NetworksController.LogItems);
        Assert.Contains("Loaded 2", entry.Message);
    }

    [Fact]
    public async Task The_log_shows_saves_and_removals_copies_and_clears()
    {
        // Networks are saved and removed directly on the controller, with no dialog.
        await using var host = await TestHost.CreateAsync();
        var list = host.Main.NetworksPage.NetworkList;
        var ctl = host.Bootstrap.NetworksController;
        var net = ctl.CreateDefaultArtNetNetwork();
        ctl.SaveNetwork(net);
        ctl.RemoveNetworks(net);

        list.ShowNetworkLogCmd.Execute(null);
        // The log dialog is the only window opened, so it is the single recorded dialog.
        var log = Assert.IsType<NetworkLogViewModel>(Assert.Single(host.Windows.Dialogs));
        Assert.Collection(log.LogItems, i => Assert.StartsWith("Networks: Added Art-Net", i.Message),
            i => Assert.StartsWith("Networks: Removed Art-Net", i.Message));
        log.CopyCmd.Execute(null);
        log.ClearCmd.Execute(null);

        // Two lines: one per log item, joined by Environment.NewLine with no trailing newline,
        // which would make Split return three parts.
        Assert.Equal(2, host.Clipboard.Text!.Split(Environment.NewLine).Length);
        Assert.Contains("Removed Art-Net", host.Clipboard.Text);
        // Clearing empties the dialog's list after the copy was taken.
        Assert.Empty(log.LogItems);
    }

    [Fact]
    public async Task The_overall_status_follows_what_the_outputs_report()
    {
        var a = new E131Network();
        var b = new ArtNetNetwork();
        await using var host = await HostWith(a, b);
        var page = host.Main.NetworksPage;
        var ctl = host.Bootstrap.NetworksController;

        // The page shows the worst status reported: Warning and Error give Error, b turning Good
        // leaves a's Warning, and removing a leaves Good.
        ctl.ReportNetworkStatus(a.Id, CommunicationStatus.Warning, "send failed");
        ctl.ReportNetworkStatus(b.Id, CommunicationStatus.Error, "port missing");
        Assert.Equal(CommunicationStatus.Error, page.NetworkStatus);
        ctl.ReportNetworkStatus(b.Id, CommunicationStatus.Good, null);
        Assert.Equal(CommunicationStatus.Warning, page.NetworkStatus);
        ctl.RemoveNetworks(a);

        Assert.Equal(CommunicationStatus.Good, page.NetworkStatus);
        // Status reports are logged with the level and the text, as in "Error - port missing".
        Assert.Contains(ctl.LogItems, i => i.Message.EndsWith("Error - port missing"));
    }
}
