/*
 * Scans serial ports for attached controllers and lists each responding unit in
 * HardwareScanResults. It keeps one RALLEREXSerialBase per listed FTDI port, at the same index as
 * the matching ComPorts entry. PerformHardwareScan picks one of three modes: every listed port,
 * only ports used by a configured serial network, or one manual port. Each mode calls
 * ConnectToPort and then LookupPort for every unit ID. RefreshCount works as a generation number:
 * scans and keep-alive loops capture it and stop once RefreshPorts increments it, and RunCommands
 * is a second stop flag that Cancel clears.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using ZenriVel.DotNetShared;
using ZenriVel.DotNetShared.Global;
using ZenriVel.DotNetShared.Online;
using ZenriVel.PlayerLib.Comm;
using ZenriVel.Tray.Networks;
using ZenriVel.UI;
using ZenriVel.UI.Properties;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.ControllerSetup
{
    public partial class HardwareUtilityViewModel : ViewModelBase
    {
        private readonly IControllerSetupController setupController;
        private readonly IWindowService windowService;
        private readonly IAppService appService;
        private readonly IBootstrapController bootstrapController;

        /// <summary>
        /// Upper bound of the port numbers GetSerialPorts probes; ports 1 through 256 inclusive are
        /// checked.
        /// </summary>
        public const int MaxComPort = 256;

        /// <summary>
        /// Read from the activation object on every access; nothing is cached here.
        /// </summary>
        public int MaxRALLEREXUnitId => bootstrapController.RALLEREXActivation.MaxRallerexUnit;

        /// <summary>
        /// ComPorts, ComPortNames and HardwareNetworks are filled together in GetComPortsFTDI, so
        /// index i names the same port in all three; the scan modes index them in parallel.
        /// </summary>
        private readonly ObservableCollection<SerialPortInfo> comPorts = new ObservableCollection<SerialPortInfo>();
        public ObservableCollection<SerialPortInfo> ComPorts => comPorts;

        public HardwareUtilityViewModel(IWindowService windowService, IAppService appService,
                                        IControllerSetupController setupController,
                                        IBootstrapController bootstrapController)
        {
            // Fields are assigned before GetComPortsFTDI runs because it reads bootstrapController
            // through GetSerialPorts.
            this.windowService = windowService;
            this.appService = appService;
            this.setupController = setupController;
            this.bootstrapController = bootstrapController;
            // HaveResults and NotHaveResults are kept as a complementary pair for the view;
            // PerformHardwareScan and RefreshPorts update them together.
            HaveResults = false;
            NotHaveResults = true;
            GetComPortsFTDI();
            // The device file is read synchronously during construction; if it fails, DeviceFile
            // stays an empty list and LookupPort keeps the raw names from the poll response.
            GetDeviceFile();
        }

        private readonly ObservableCollection<HardwareScanItem>
            hardwareScanResults = new ObservableCollection<HardwareScanItem>();

        public ObservableCollection<HardwareScanItem> HardwareScanResults => hardwareScanResults;


        private readonly ObservableCollection<string> comPortNames = new ObservableCollection<string>();

        public ObservableCollection<string> ComPortNames => comPortNames;


        [NotifyPropertyChangedFor(nameof(CanScan))]
        [ObservableProperty]
        private bool isScanning;

        public bool CanScan => !IsScanning;

        [ObservableProperty] private bool haveResults;

        [ObservableProperty] private bool notHaveResults;

        [ObservableProperty] private string scanMessage = string.Empty;

        /// <summary>
        /// A plain List, so the Clear and Add calls in GetComPortsFTDI change it in place without
        /// raising property notifications.
        /// </summary>
        [ObservableProperty]
        private List<RALLEREXSerialBase> hardwareNetworks = new List<RALLEREXSerialBase>();

        [ObservableProperty]
        private bool hardwareNetworkGotData;

        [ObservableProperty]
        private SerialPortInfo? manualPort;

        /// <summary>
        /// Stop flag read by LookupPort, ChangeUnitId and KeepAlive; each scan sets it back to
        /// true, and Cancel clears it.
        /// </summary>
        [ObservableProperty]
        private bool runCommands = true;

        /// <summary>
        /// Highest unit ID the scan loops poll, inclusive; 153 is hex 99, so the default matches
        /// the initial ScanRange text.
        /// </summary>
        private int maxUnitId = 153;

        /// <summary>
        /// Generation counter: loops compare a captured copy against this and stop once
        /// RefreshPorts has incremented it.
        /// </summary>
        [ObservableProperty]
        private int refreshCount = 0;

        public int MaxUnitId
        {
            get => maxUnitId;
            // The setter writes the field directly and raises no change for MaxUnitId itself; the
            // visible update comes through ScanRange, whose generated setter does notify.
            set
            {
                maxUnitId = value;
                ChangeScanRange();
            }
        }

        [ObservableProperty]
        private string scanRange = "15..99";

        /// <summary>
        /// PerformHardwareScan tests the three options in the order AllDefined, AllConnected,
        /// Manual, so if more than one is true, the first one wins.
        /// </summary>
        [ObservableProperty]
        private bool optionAllDefined;

        [ObservableProperty]
        private bool optionAllConnected;

        [ObservableProperty]
        private bool optionManual = true;

        [ObservableProperty]
        private List<DeviceFileItem> deviceFile = new List<DeviceFileItem>();

        /// <summary>
        /// Empty means every unit ID on the manual port is scanned; otherwise DoManual parses it as
        /// hex and polls only that ID.
        /// </summary>
        [ObservableProperty]
        private string manualUnitId = "";

        [RelayCommand]
        private async Task PerformHardwareScan()
        {
            // Results are cleared and RunCommands is re-armed before any mode runs, so a scan
            // started after Cancel can poll again.
            HaveResults = false;
            ScanMessage = string.Empty;
            HardwareScanResults.Clear();
            IsScanning = true;
            HardwareNetworkGotData = false;
            RunCommands = true;

            if (OptionAllDefined)
            {
                await DoAllDefined();
            }
            else if (OptionAllConnected)
            {
                await DoAllConnected();
            }
            else if (OptionManual)
            {
                // DoManual returns false only after it has shown a message box and cleared
                // IsScanning, so nothing else needs resetting and the result flags are left as
                // they were.
                if (!await DoManual())
                    return;
            }
            else
            {
                // No option is selected: the scan ends without touching results or the HaveResults
                // pair.
                IsScanning = false;
                return;
            }

            IsScanning = false;
            NotHaveResults = false;
            HaveResults = true;
        }

        [RelayCommand]
        private void RefreshPorts()
        {
            // The increment comes first so running scans and keep-alive loops see a new generation
            // and stop before the port lists are rebuilt.
            RefreshCount++;
            IsScanning = false;
            HaveResults = false;
            NotHaveResults = true;
            GetComPortsFTDI();
        }

        [ObservableProperty]
        private List<string> configInfo = new List<string>();

        [RelayCommand]
        private void Config(List<string> list)
        {
            // ConfigInfo is assigned before the mode changes, so anything reacting to the new mode
            // already sees the list.
            ConfigInfo = list;
            setupController.SetupMode = ControllerSetupMode.HardwareUtilityConfig;
        }

        /// <summary>
        /// Returns only FTDI ports, in ascending port number order from 1 to MaxComPort. A port is
        /// marked in use when any serial network has the same port number. For example, FTDI ports
        /// 3 and 7 with a network on port 7 give two entries, and only port 7 is flagged. Ports
        /// numbered outside 1..256 are dropped, and if two FTDI entries share a number, only the
        /// first is kept.
        /// </summary>
        public List<SerialPortInfo> GetSerialPorts(int? existingPortNumber = null)
        {
            var serialNetworks =
                bootstrapController.NetworksController.GetNetworks().OfType<SerialNetwork>()
                    .ToList();
            var ftdiSerialPorts = bootstrapController.AppService.GetFTDISerialPorts(); //Find all connected serial ports that are FTDI

            //Mark the serial ports that are associated with a serial network as in use
            List<SerialPortInfo> ftdiPorts = new List<SerialPortInfo>();
            for (int i = 1; i <= MaxComPort; i++)
            {
                bool isInuse = serialNetworks.Any(n => n.PortNumber == i);
                var port = ftdiSerialPorts.FirstOrDefault(x => x.PortNumber == i);
                if (port != null)
                {
                    ftdiPorts.Add(new SerialPortInfo(port.PortNumber, port.Name, port.MaxSpeed, false, isInuse, false));
                }
            }

            return ftdiPorts;
        }

        public void GetComPortsFTDI()
        {
            // The fresh port list is read before anything is cleared, so the old networks can
            // still be disconnected below.
            var ftdiPorts = GetSerialPorts();
            
            ComPorts.Clear();
            ComPortNames.Clear();
            // Open connections are closed before the list is cleared, so no serial port is left
            // held by an object that is about to be dropped.
            foreach (RALLEREXSerialBase network in HardwareNetworks)
            {
                if (network.IsOpen)
                    network.Disconnect();
            }

            HardwareNetworks.Clear();
            foreach (SerialPortInfo portinfo in ftdiPorts)
            {
                ComPorts.Add(portinfo);
                ComPortNames.Add(portinfo.Name);
                // One new, unconnected network object per port keeps the index pairing with
                // ComPorts.
                HardwareNetworks.Add(new RALLEREXSerialBase());
            }
        }

        public void ChangeScanRange()
        {
            // Hex with at least two digits: MaxUnitId 153 gives "99", so ScanRange becomes
            // "15..99", and 255 gives "FF".
            string sr = MaxUnitId.ToString("X2");
            if (sr.Length <= 1)
                sr = "0" + sr;
            ScanRange = "15.." + sr;
        }

        public void GetDeviceFile()
        {
            try
            {
                // Only the local offline copy of the file is read; when GetOfflinePath gives null,
                // DeviceFile keeps its current value.
                string url = OnlineClient.UrlCombine(RALLEREXPath.RALLEREXServer, @"public/DeviceData.txt");
                var loc = RALLEREXPath.GetOfflinePath(url);
                if (loc == null)
                    return;
                // The first line is skipped as a header; each remaining line goes through
                // DeviceFileItem.FromCsv, and OfType drops the null results.
                var lines = File.ReadAllLines(loc).Skip(1);
                DeviceFile = lines.Select(DeviceFileItem.FromCsv).OfType<DeviceFileItem>().ToList();
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// The network index is parsed as decimal and both unit IDs as hex, before any try block,
        /// so malformed input throws to the caller. The method returns a status message rather than
        /// throwing for communication errors: an exception text is appended to the message. Retries
        /// stop early when RefreshCount moves past refresh or RunCommands is cleared.
        /// </summary>
        public async Task<string> ChangeUnitId(string networkIndexString, string unitIdString, string newUnitIdString,
                                               int refresh)
        {
            var pollDelay = TimeSpan.FromMilliseconds(100);
            int fail = 0; //If page communication fails, go to next one

            int networkIndex = Int32.Parse(networkIndexString);
            byte unitId = (byte) Int32.Parse(unitIdString, NumberStyles.HexNumber);
            byte newUnitId = (byte) Int32.Parse(newUnitIdString, NumberStyles.HexNumber);

            //1 -- Validate the unit id is blank
            try
            {
                // If nothing answers on the current ID, the method returns at once and no change
                // command is sent.
                var data = HardwareNetworks[networkIndex].DoPoll(unitId, PlayerPollCommands.DoGetUnitConfig,
                                                                 pollDelay);
                if (data == null)
                    return ItemKYAmtGgTxsQMoSOi.GnEB69Am3TslNl7LIjuG.racArsnqWTA(935861595 ^ 935865655); //No response, valid

                HardwareNetworks[networkIndex].Unlock(unitId);
            }
            catch (Exception e)
            {
                return ItemKYAmtGgTxsQMoSOi.GnEB69Am3TslNl7LIjuG.racArsnqWTA(253140492 << 2 ^ 1012549874) + e;
            }

            //2 - Attempt to assign new Unit ID
            while (refresh == RefreshCount && RunCommands && fail < 3)
            {
                try
                {
                    // Each attempt sends the change, unlocks, and then polls the new ID; a reply
                    // on the new ID counts as success.
                    HardwareNetworks[networkIndex].ChangeUnitId(unitId, newUnitId);

                    HardwareNetworks[networkIndex].Unlock(unitId);

                    var data = HardwareNetworks[networkIndex].DoPoll(newUnitId, PlayerPollCommands.DoGetUnitConfig, pollDelay);

                    if (data != null)
                        return ItemKYAmtGgTxsQMoSOi.GnEB69Am3TslNl7LIjuG.racArsnqWTA(-665115156 ^ -665122036); //Found!

                    // A short 10 ms pause between attempts gives the unit time before the next
                    // change command.
                    await Task.Delay(10);
                }
                catch (Exception e)
                {
                    return ItemKYAmtGgTxsQMoSOi.GnEB69Am3TslNl7LIjuG.racArsnqWTA(131895687 >> 2 ^ 32969891) + e;
                }

                // After three unanswered attempts the loop ends and the final message is returned.
                fail++;
            }

            return ItemKYAmtGgTxsQMoSOi.GnEB69Am3TslNl7LIjuG.racArsnqWTA(-2102242549 ^ -2102238249); //No results
        }
        
        /// <summary>
        /// Scans every listed port, whether or not a serial network uses it, at the default baud
        /// rate and over unit IDs 1 through MaxUnitId. The result is always true, and
        /// PerformHardwareScan ignores it.
        /// </summary>
        private async Task<bool> DoAllDefined()
        {
            var portIds = new List<ComPortId>();
            int baudrate = RALLEREXSerialPortSpeedInfo.DefaultSpeed;
            foreach (var p in ComPorts)
            {
                // The port number is narrowed to a byte for ComPortId, and portIds[i] follows the
                // order of ComPorts.
                portIds.Add(new ComPortId((byte)p.PortNumber));
            }
            // portIds[i] is paired with HardwareNetworks[i] through the shared index described in
            // GetComPortsFTDI. A port that fails to connect is skipped, and the other ports are
            // still scanned. A refresh ends the scan, as the lists are then rebuilt.
            int refresh = RefreshCount;
            for (int i = 0; i < HardwareNetworks.Count && refresh == RefreshCount; i++)
            {
                if (!await ConnectToPort(i, portIds[i], baudrate))
                    continue;

                for (int j = 1; j <= MaxUnitId && refresh == RefreshCount; j++)
                {
                    await LookupPort(i, (byte) j, refresh); //Scan single controller ID
                }
            }

            return true;
        }

        /// <summary>
        /// Same flow as DoAllDefined, but only ports flagged InUse are scanned; ConnectToPort takes
        /// each of these away from its owning network first.
        /// </summary>
        private async Task<bool> DoAllConnected()
        {
            var portIds = new List<ComPortId>();
            int baudrate = RALLEREXSerialPortSpeedInfo.DefaultSpeed;
            foreach (var p in ComPorts)
            {
                portIds.Add(new ComPortId((byte)p.PortNumber));
            }
            
            int refresh = RefreshCount;
            for (int i = 0; i < HardwareNetworks.Count && refresh == RefreshCount; i++)
            {
                if (ComPorts[i].InUse)
                {
                    if (!await ConnectToPort(i, portIds[i], baudrate))
                        continue;

                    for (int j = 1; j <= MaxUnitId && refresh == RefreshCount; j++)
                    {
                        await LookupPort(i, (byte) j, refresh); //Scan single controller ID
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Requires ManualPort. An optional unit ID in ManualUnitId is parsed with base 16, so "1A"
        /// selects ID 26. Each failure shows a message, clears IsScanning and returns false, which
        /// tells PerformHardwareScan to stop.
        /// </summary>
        private async Task<bool> DoManual()
        {
            var portIds = new List<ComPortId>();
            int baudrate = RALLEREXSerialPortSpeedInfo.DefaultSpeed;
            

            if (ManualPort == null)
            {
                windowService.ShowMessageBox(new MessageBoxOptions
                {
                    Caption = Resources.HardwareUtility, Message = ItemKYAmtGgTxsQMoSOi.GnEB69Am3TslNl7LIjuG.racArsnqWTA(unchecked(-(-1908619997)) ^ 1908607157)
                });

                IsScanning = false;
                return false;
            }

            portIds.Add(new ComPortId((byte)ManualPort.PortNumber));
            
            int specificUnitId = -1;
            if (ManualUnitId != "")
            {
                try
                {
                    // Anything that is not valid hex throws and lands in the catch below; -1 stays
                    // the marker for scanning every ID.
                    specificUnitId = Convert.ToInt32(ManualUnitId, 16);
                }
                catch
                {
                    windowService.ShowMessageBox(new MessageBoxOptions
                    {
                        Caption = Resources.HardwareUtility, Message = ItemKYAmtGgTxsQMoSOi.GnEB69Am3TslNl7LIjuG.racArsnqWTA(-1774663929 ^ -1774651679) //Hex Value Unit ID Invalid
                    });

                    IsScanning = false;
                    return false;
                }
            }

            //For a specific port
            int refresh = RefreshCount;
            // Uses the first network that is either not yet tied to a port or already tied to the
            // chosen port number; an exception in one iteration moves the search on to the next
            // network.
            for (int i = 0; i < HardwareNetworks.Count; i++)
            {
                try
                {
                    if (HardwareNetworks[i].PortId == null || portIds[0].PortNumber == HardwareNetworks[i].PortId.PortNumber)
                    {
                        // A failed connect ends the search, and no other network is tried.
                        if (!await ConnectToPort(i, portIds[0], baudrate))
                            break;

                        //Either list all the controllers on the port or do a specific one
                        if (specificUnitId == -1)
                        {
                            //Do all the controllers on the selected port
                            for (int j = 1; j <= MaxUnitId && refresh == RefreshCount; j++)
                            {
                                await LookupPort(i, (byte) j, refresh); //Scan single controller ID
                            }
                        }
                        else
                        {
                            //Do a specific controller
                            await LookupPort(i, (byte) specificUnitId,
                                             refresh); //Scan single controller ID
                        }
                        
                        break; //We found the port so no need to scan more
                    }
                }
                catch (Exception)
                {
                    // ignored
                }
            }

            return true;
        }
        
        
        /// <summary>
        /// Polls one unit ID with up to five tries. A try fails on a null reply or on any
        /// exception, including parse errors in the device-file lookup below. A reply adds one row
        /// to HardwareScanResults and returns true. The loop also stops when RunCommands is cleared
        /// or, after a failed try, when RefreshCount has moved. Callers ignore the returned value.
        /// </summary>
        private async Task<bool> LookupPort(int networkIndex, byte unitId, int refresh)
        {
            var pollDelay = TimeSpan.FromMilliseconds(100);
            int fail = 0; //If page communication fails, go to next one

            while (RunCommands)
            {
                try
                {
                    if (fail >= 5)
                        break;

                    if (HardwareNetworks[networkIndex].DoPoll(unitId, PlayerPollCommands.DoGetControllerConfig,
                                                              pollDelay) is { } data)
                    {
                        //Found!
                        string unitIdText = "";
                        // The ID text is padded below 10 and formatted otherwise, so rows line up
                        // in the list.
                        if (unitId <= 9)
                            unitIdText = ItemKYAmtGgTxsQMoSOi.GnEB69Am3TslNl7LIjuG.racArsnqWTA(131895687 >> 2 ^ 32968099) +
                                     unitId; //Add padding if 0-9
                        else
                            unitIdText = unitId.ToString(ItemKYAmtGgTxsQMoSOi.GnEB69Am3TslNl7LIjuG.racArsnqWTA(-648681399 ^ -648691287));

                        string unitRangeText = unitIdText;
                        // Defaults come straight from the response: byte 1 is the device type, and
                        // bytes 4 and 5 form the details; a matching device-file entry overrides
                        // them.
                        string name = ItemKYAmtGgTxsQMoSOi.GnEB69Am3TslNl7LIjuG.racArsnqWTA(-1765819440 ^ -1765832394) + data[1];
                        string details = data[4] + ItemKYAmtGgTxsQMoSOi.GnEB69Am3TslNl7LIjuG.racArsnqWTA(-2129591320 ^ -2129582408) + data[5];
                        // The loop does not break, so when several entries match the type, the
                        // last one decides the name, details and range.
                        for (int i = 0; i < DeviceFile.Count; i++)
                        {
                            // A type matches either as the plain text of data[1] or with a fixed
                            // prefix in front of it.
                            if (DeviceFile[i].Type == data[1].ToString() || DeviceFile[i].Type == ItemKYAmtGgTxsQMoSOi.GnEB69Am3TslNl7LIjuG.racArsnqWTA(253140492 << 2 ^ 1012552178) + data[1])
                            {
                                // The first part always becomes the name; details are replaced
                                // only when the split yields exactly two parts.
                                var descriptionParts = DeviceFile[i].Description.Split(ItemKYAmtGgTxsQMoSOi.GnEB69Am3TslNl7LIjuG.racArsnqWTA(-1364514903 << 4 ^ -357414502));
                                name = descriptionParts[0].Trim();
                                if (descriptionParts.Length == 2)
                                {
                                    details = descriptionParts[1].Trim();
                                    // A '?' marks where two digits go: the text before the first
                                    // '?' is kept and anything after it is dropped. Then data[4]
                                    // and data[5] are appended as digits, so bytes '1' and '3'
                                    // append "13".
                                    if (details.Contains('?'))
                                    {
                                        var digit = data[4] - '0';
                                        string subnet = digit.ToString();
                                        digit = data[5] - '0';
                                        string universe = digit.ToString();
                                        details = details.Split('?')[0] + subnet + universe;
                                    }
                                }

                                // Unless Ports equals one of two fixed values, it is read as a
                                // count of consecutive unit IDs. For example, unitId 16 with Ports
                                // 4 gives a last ID of 19. A non-numeric value throws here, and
                                // the catch counts the try as failed.
                                var ports = DeviceFile[i].Ports;
                                if (ports != ItemKYAmtGgTxsQMoSOi.GnEB69Am3TslNl7LIjuG.racArsnqWTA(-665115156 ^ -665121746) && ports != ItemKYAmtGgTxsQMoSOi.GnEB69Am3TslNl7LIjuG.racArsnqWTA(-1477367791 ^ -1477371127))
                                {
                                    int lastUnitId = Convert.ToInt32(ports) + unitId - 1;
                                    if (lastUnitId <= 9)
                                        unitRangeText = unitRangeText + ItemKYAmtGgTxsQMoSOi.GnEB69Am3TslNl7LIjuG.racArsnqWTA(1564068480 ^ 1564080542) + lastUnitId; //Add padding if 0-9
                                    else
                                        unitRangeText = unitRangeText + ItemKYAmtGgTxsQMoSOi.GnEB69Am3TslNl7LIjuG.racArsnqWTA(~-1622513554 ^ 1622508715) + lastUnitId.ToString(ItemKYAmtGgTxsQMoSOi.GnEB69Am3TslNl7LIjuG.racArsnqWTA(unchecked(1558836025 + 1800892564) ^ -935245267));
                                }
                            }
                        }

                        // The network index is stored as decimal text, the same form ChangeUnitId
                        // parses.
                        HardwareScanResults.Add(new HardwareScanItem(name, details, unitIdText, unitRangeText,
                                                                     HardwareNetworks[networkIndex].PortId?.ToString() ??
                                                                     "", "", "", networkIndex.ToString()));
                        return true;
                    }

                    await Task.Delay(10);
                }
                catch (Exception)
                {
                }

                fail++;


                // The generation is checked only after a failed try; a successful poll has already
                // returned.
                if (refresh != RefreshCount)
                    break;
            }

            return false;
        }

        //Connects to port. Returns false if connecting failed
        private async Task<bool> ConnectToPort(int networkIndex, ComPortId port, int baudrate)
        {
            try //Connect - we do a lot of stuff before timeout happens that could take longer than a timeout to execute
            {
                // Connects only when the network is not already open; an open network returns true
                // at once. Any exception leads to false, and callers then skip the port.
                if (!HardwareNetworks[networkIndex].IsOpen)
                {
                    //Turn off all other networks that are using the COM port
                    if (ComPorts != null && ComPorts.Count > 0)
                    {
                        foreach (var p in ComPorts)
                        {
                            // A port used by a configured network is handed over to this utility
                            // first, and the one-second wait gives that network time to close the
                            // port.
                            if (p.InUse && p.PortNumber == port.PortNumber)
                            {
                                bootstrapController.CommunicationLog.LogInfo(
                                    ItemKYAmtGgTxsQMoSOi.GnEB69Am3TslNl7LIjuG.racArsnqWTA(1594014307 ^ 1594002267), port + ItemKYAmtGgTxsQMoSOi.GnEB69Am3TslNl7LIjuG.racArsnqWTA(-399719752 ^ -399707144));

                                try
                                {
                                    // Passing false here takes the port from its network; Cancel
                                    // later calls the same method with true to hand it back.
                                    bootstrapController.Outputs.HandleCommPortControl(port.PortNumber, false,
                                                                                      ItemKYAmtGgTxsQMoSOi.GnEB69Am3TslNl7LIjuG.racArsnqWTA(-220250738 ^ -220263416));
                                    bootstrapController.HardwareUtilityRequestControl();
                                }
                                catch (Exception)
                                {
                                    //ignored
                                }

                                await Task.Delay(1000); //Give the network a bit of time to shutdown
                                // Only the first matching entry is handled; the port is released
                                // once.
                                break;
                            }
                        }
                    }

                    HardwareNetworks[networkIndex].Connect(port, baudrate);
                    bootstrapController.CommunicationLog.LogInfo(
                        ItemKYAmtGgTxsQMoSOi.GnEB69Am3TslNl7LIjuG.racArsnqWTA(1299720533 ^ 1299716205), port + ItemKYAmtGgTxsQMoSOi.GnEB69Am3TslNl7LIjuG.racArsnqWTA(1875654044 >> 5 ^ 58609790));
                    //Wait up to 3 seconds for it to actually open the port
                    for (int i = 1; i <= 30; i++)
                    {
                        HardwareNetworks[networkIndex].SendHeartBeat();
                        await Task.Delay(100);
                    }

                    // Not awaited: the keep-alive loop runs alongside the scan and stops once the
                    // current RefreshCount changes.
                    KeepAlive(networkIndex, RefreshCount);
                }
                

                return true; //Continue scanning
            }
            catch (Exception)
            {
                //ignored
            }

            return false;
        }

        /// <summary>
        /// Sends a heartbeat every two seconds while the network is open and RunCommands is set.
        /// The generation check comes after each delay, so a refresh ends the loop within about two
        /// seconds.
        /// </summary>
        private async void KeepAlive(int networkIndex, int refresh)
        {
            while (HardwareNetworks[networkIndex].IsOpen && RunCommands)
            {
                HardwareNetworks[networkIndex].SendHeartBeat();
                await Task.Delay(2000);
                if (refresh != RefreshCount)
                    break;
            }
        }
        
        
        
        [RelayCommand]
        private async Task Cancel()
        {
            //Set flag to stop polling
            IsScanning = false;
            // Both flags are cleared before the wait so that LookupPort, ChangeUnitId and
            // KeepAlive see them and stop polling.
            RunCommands = false;

            await Task.Delay(100); //Wait to make sure polling has stopped

            foreach (var network in HardwareNetworks)
            {
                // Only networks that were tied to a port give it back to its owner, but every
                // network is disconnected.
                if (network.PortId != null)
                {
                    bootstrapController.Outputs.HandleCommPortControl(network.PortId.PortNumber, true,
                                                                      ItemKYAmtGgTxsQMoSOi.GnEB69Am3TslNl7LIjuG.racArsnqWTA(875531469 << 6 ^ 199426906));
                }

                network.Disconnect();
            }

            //Free up the networks
            bootstrapController.HardwareUtilityReleaseControl();
            setupController.SetupMode = ControllerSetupMode.Disabled;
        }

    }
}
