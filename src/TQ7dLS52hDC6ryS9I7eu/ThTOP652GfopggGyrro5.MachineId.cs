/*
 * Builds a machine identifier string from selected hardware sources and caches the individual
 * lookups in static fields. brZ52WQFOU7 handles four flags in a fixed order. Each enabled source
 * string goes as UTF-16 bytes into lpT5OjgeJmq, and two bytes of the result are appended as text.
 * For a disabled flag, bytes are derived from the identifier built so far, so the string keeps the
 * same segment layout. The private lookups perform their search on the first call only: a static
 * bool is set before the work, and the result goes into a paired static field that later calls
 * return.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using JNf9H35OxJQyyUQLvRCv;
using static JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix;
using WmiSearcher = XkIf0B561c3yC3dPvqfp.io2dtc56Ew4Sl4JyDWCl.zDA6XH5WabcyVFdra4RG;
using WmiObject = XkIf0B561c3yC3dPvqfp.io2dtc56Ew4Sl4JyDWCl.PP1Rai5WmpW2biVriH6H;
using WmiObjectCollection = XkIf0B561c3yC3dPvqfp.io2dtc56Ew4Sl4JyDWCl.PuAihu5WfXyn1ERELIe2;

namespace TQ7dLS52hDC6ryS9I7eu
{
    internal sealed partial class ThTOP652GfopggGyrro5
    {
        /// <summary>
        /// Each flag adds two formatted bytes plus a separator string, and one final pair closes
        /// the string. Disabled steps hash the accumulated text, so every segment depends on all
        /// earlier ones and on which flags were set. The result is only as long as lpT5OjgeJmq's
        /// output allows: the enabled branches read up to index 11 and the fallback branches read
        /// up to index 15. A shorter array throws IndexOutOfRangeException, and this method does
        /// not catch it.
        /// </summary>
        internal static string brZ52WQFOU7(bool p_bGetCPUId, bool p_bGetMotherboardSerialNumber, bool p_bGetNICAddress, bool p_bGetBaseboardId)
        {
            string strMachineId = "";
            // This is a static property of RSACryptoServiceProvider, so it switches key storage to
            // the machine store for every instance created later anywhere in the process, not just
            // here.
            RSACryptoServiceProvider.UseMachineKeyStore = true;
            byte[] bytMachineId;
            // When the CPU source is skipped, the identifier is seeded with a fixed string instead
            // of starting empty. That seed is what the later fallback branches hash if their
            // sources are skipped too.
            if (p_bGetCPUId)
            {
                // Encoding.Unicode is UTF-16 little-endian (two bytes per character), and
                // Qal52U4OuBE supplies the text. Only bytes 3 and 11 of the returned array are
                // used.
                bytMachineId = uPAfdB5OMIEGOERWMUix.lpT5OjgeJmq(Encoding.Unicode.GetBytes(Qal52U4OuBE()));
                // The format string comes from wwq5Nl2S8DO and controls how the single byte is
                // rendered as text.
                strMachineId += bytMachineId[3].ToString(wwq5Nl2S8DO(-310769367 ^ -310770375));
                strMachineId += bytMachineId[11].ToString(wwq5Nl2S8DO(1024946024 >> 1 ^ 512474020)) + wwq5Nl2S8DO(-1302169820 ^ -1302177862);
            }
            else
                strMachineId = wwq5Nl2S8DO(-263309707 ^ -263317807);

            if (p_bGetMotherboardSerialNumber)
            {
                // F9B52uEaZ5B supplies the source here. Like the CPU step, it uses bytes 3 and 11.
                bytMachineId = uPAfdB5OMIEGOERWMUix.lpT5OjgeJmq(Encoding.Unicode.GetBytes(F9B52uEaZ5B()));
                strMachineId += bytMachineId[3].ToString(wwq5Nl2S8DO(892225905 >> 1 ^ 446113960));
                strMachineId += bytMachineId[11].ToString(wwq5Nl2S8DO(~805060312 ^ -805057225)) + wwq5Nl2S8DO(unchecked(-1059832865 + 708787633) ^ -351053554);
            }
            else
            {
                // In the fallback, the identifier built so far is hashed and bytes 15 and 7 are
                // taken. The segment is therefore reproducible from the earlier segments alone.
                bytMachineId = uPAfdB5OMIEGOERWMUix.lpT5OjgeJmq(Encoding.Unicode.GetBytes(strMachineId));
                strMachineId += bytMachineId[15].ToString(wwq5Nl2S8DO(-1103259084 >> 6 ^ -17237384));
                strMachineId += bytMachineId[7].ToString(wwq5Nl2S8DO(1007773645 ^ 1007774685)) + wwq5Nl2S8DO(1243163813 ^ 1243155515);
            }

            if (p_bGetNICAddress)
            {
                // The source string comes from IaR52YM7YEm. The same byte positions, 3 and 11, are
                // used as in the other enabled branches.
                bytMachineId = uPAfdB5OMIEGOERWMUix.lpT5OjgeJmq(Encoding.Unicode.GetBytes(IaR52YM7YEm()));
                strMachineId += bytMachineId[3].ToString(wwq5Nl2S8DO(2060766243 ^ 2060763187));
                strMachineId += bytMachineId[11].ToString(wwq5Nl2S8DO(~1783985079 ^ -1783988136)) + wwq5Nl2S8DO(-2137215818 ^ -2137224152);
            }
            else
            {
                // This fallback uses different positions (2 and 14) from the previous fallback.
                // Even though both hash a growing string, their segments stay distinct.
                bytMachineId = uPAfdB5OMIEGOERWMUix.lpT5OjgeJmq(Encoding.Unicode.GetBytes(strMachineId));
                strMachineId += bytMachineId[2].ToString(wwq5Nl2S8DO(-500511438 ^ -500514526));
                strMachineId += bytMachineId[14].ToString(wwq5Nl2S8DO(unchecked(-2082409344 + 895196131) ^ -1187210125)) + wwq5Nl2S8DO(-(-1873487580) ^ 1873479234);
            }

            if (p_bGetBaseboardId)
            {
                // The baseboard flag draws its source from mfS52oHwHEt, defined below. An empty
                // result there still produces bytes, because the empty string is hashed.
                bytMachineId = uPAfdB5OMIEGOERWMUix.lpT5OjgeJmq(Encoding.Unicode.GetBytes(mfS52oHwHEt()));
                strMachineId += bytMachineId[3].ToString(wwq5Nl2S8DO(unchecked(897892584 - 92194097) ^ 805697447));
                strMachineId += bytMachineId[11].ToString(wwq5Nl2S8DO(-2137215818 ^ -2137218906)) + wwq5Nl2S8DO(unchecked(-(-858625001)) ^ 858633079);
            }
            else
            {
                // This fallback uses bytes 1 and 9 of the hash of the accumulated string.
                bytMachineId = uPAfdB5OMIEGOERWMUix.lpT5OjgeJmq(Encoding.Unicode.GetBytes(strMachineId));
                strMachineId += bytMachineId[1].ToString(wwq5Nl2S8DO(-1645205680 ^ -1645204672));
                strMachineId += bytMachineId[9].ToString(wwq5Nl2S8DO(unchecked(-(913959160)) ^ -913958120)) + wwq5Nl2S8DO(~1692473434 ^ -1692481733);
            }


            // This step always runs, whatever the flags. It appends two bytes derived from the
            // complete string and, unlike the earlier steps, adds no separator after them.
            bytMachineId = uPAfdB5OMIEGOERWMUix.lpT5OjgeJmq(Encoding.Unicode.GetBytes(strMachineId));
            strMachineId += bytMachineId[1].ToString(wwq5Nl2S8DO(1686126377 << 2 ^ -1845432140));
            strMachineId += bytMachineId[9].ToString(wwq5Nl2S8DO(146987422 ^ 146986382));

            return strMachineId;
        }

        /// <summary>
        /// On the first call, this searches the objects returned by WmiSearcher and keeps the first
        /// value that survives all rejection tests; later calls just return CnU5Fg19F8G. Exceptions
        /// for a single object are swallowed so the loop moves on, while failures outside the loop
        /// leave an empty result. The kept value is cut to its last backslash-separated segment, so
        /// "A\B\C" becomes "C".
        /// </summary>
        private static string ynQ52pK1dCo()
        {
            if (iMM5FmyLCmT == false)
            {
                // The flag is set before the search runs. Even a failed or empty search is never
                // repeated.
                iMM5FmyLCmT = true;
                try
                {
                    string strHardDriveID = string.Empty;

                    WmiSearcher mosLogicalDisk = new WmiSearcher(wwq5Nl2S8DO(-1458677956 ^ -1458669682));
                    foreach (WmiObject moLDisk in mosLogicalDisk.tFZ5Wwr4bah())
                        try
                        {
                            if (strHardDriveID == string.Empty && moLDisk.JCf5pvrJn6e()[wwq5Nl2S8DO(~-1330216385 ^ 1330208020)] != null && moLDisk.JCf5pvrJn6e()[wwq5Nl2S8DO(1606934006 ^ 721216873 ^ 1966807115)].AElJgMoNOJ() != null)
                            {
                                strHardDriveID = moLDisk.JCf5pvrJn6e()[wwq5Nl2S8DO(999564604 ^ 999556584)].AElJgMoNOJ().ToString();

                                // A candidate is rejected by clearing it to empty. The loop then
                                // continues to the next object rather than stopping.
                                if (strHardDriveID.Length > 0 && strHardDriveID.IndexOf(wwq5Nl2S8DO(unchecked(-2083364681 + 596248623) ^ -1487124472)) >= 0) strHardDriveID = "";

                                // This second property is uppercased before the substring test.
                                // The other tests compare values exactly as returned.
                                if (moLDisk.JCf5pvrJn6e()[wwq5Nl2S8DO(-62648358 ^ -62640422)] != null && moLDisk.JCf5pvrJn6e()[wwq5Nl2S8DO(1238213970 << 1 ^ -1818530908)].AElJgMoNOJ() != null && moLDisk.JCf5pvrJn6e()[wwq5Nl2S8DO(544284300 << 1 ^ 1088560152)].AElJgMoNOJ().ToString().ToUpper().IndexOf(wwq5Nl2S8DO(unchecked(207823385 + -2000748077) ^ -1792933126)) >= 0) strHardDriveID = "";

                                if (moLDisk.JCf5pvrJn6e()[wwq5Nl2S8DO(373717013 ^ 373709113)] != null && moLDisk.JCf5pvrJn6e()[wwq5Nl2S8DO(-988157294 ^ -988165186)].AElJgMoNOJ() != null)
                                {
                                    // Both equality tests read the same guarded property. Either
                                    // match clears the candidate.
                                    if (moLDisk.JCf5pvrJn6e()[wwq5Nl2S8DO(-416702189 ^ -416710593)].AElJgMoNOJ().ToString() == wwq5Nl2S8DO(146987422 ^ 146995412)) strHardDriveID = "";

                                    if (moLDisk.JCf5pvrJn6e()[wwq5Nl2S8DO(1378233004 ^ -615583364 ^ -1989608708)].AElJgMoNOJ().ToString() == wwq5Nl2S8DO(1686126377 << 2 ^ -1845436944)) strHardDriveID = "";
                                }

                                // Only a non-empty surviving candidate ends the loop. Otherwise
                                // every object is examined and the result stays empty.
                                if (strHardDriveID.Length == 0) strHardDriveID = string.Empty;
                                else break;
                            }
                        }
                        catch { }

                    CnU5Fg19F8G = strHardDriveID;

                    if (CnU5Fg19F8G.Length > 0)
                    {
                        // A value with no backslash splits into a one-element array, so it is kept
                        // whole.
                        string[] splitPath = CnU5Fg19F8G.Split(new char[] { '\\' });
                        CnU5Fg19F8G = splitPath[splitPath.Length - 1];
                    }
                }
                catch { CnU5Fg19F8G = ""; }
            }

            return CnU5Fg19F8G;
        }

        /// <summary>
        /// This works the same way as ynQ52pK1dCo but skips the uppercase substring test. It uses
        /// its own flag cOT5Fe4gnat and cache UJB5FBGwUqR, so the two results are computed and
        /// stored independently.
        /// </summary>
        private static string n9m52E715bG()
        {
            if (cOT5Fe4gnat == false)
            {
                cOT5Fe4gnat = true;

                try
                {
                    string strHardDriveID = string.Empty;

                    WmiSearcher mosLogicalDisk = new WmiSearcher(wwq5Nl2S8DO(~53595807 ^ -53603886));
                    foreach (WmiObject moLDisk in mosLogicalDisk.tFZ5Wwr4bah())
                        try
                        {
                            if (strHardDriveID == string.Empty && moLDisk.JCf5pvrJn6e()[wwq5Nl2S8DO(unchecked(1377187453 + -1183970125) ^ 193225700)] != null && moLDisk.JCf5pvrJn6e()[wwq5Nl2S8DO(-2100553004 ^ -2100545024)].AElJgMoNOJ() != null)
                            {
                                strHardDriveID = moLDisk.JCf5pvrJn6e()[wwq5Nl2S8DO(-1302169820 ^ -1302177808)].AElJgMoNOJ().ToString();

                                if (strHardDriveID.Length > 0 && strHardDriveID.IndexOf(wwq5Nl2S8DO(-662184160 ^ -662175794)) >= 0) strHardDriveID = "";

                                if (moLDisk.JCf5pvrJn6e()[wwq5Nl2S8DO(-2137215818 ^ -2137223782)] != null && moLDisk.JCf5pvrJn6e()[wwq5Nl2S8DO(205712463 ^ 205704547)].AElJgMoNOJ() != null)
                                {
                                    if (moLDisk.JCf5pvrJn6e()[wwq5Nl2S8DO(~53595807 ^ -53604276)].AElJgMoNOJ().ToString() == wwq5Nl2S8DO(-706740603 ^ -706748465)) strHardDriveID = "";

                                    if (moLDisk.JCf5pvrJn6e()[wwq5Nl2S8DO(1893908765 ^ 1893916721)].AElJgMoNOJ().ToString() == wwq5Nl2S8DO(unchecked(910089473 - -1120617694) ^ 2030698635)) strHardDriveID = "";
                                }

                                if (strHardDriveID.Length == 0) strHardDriveID = string.Empty;
                                else break;
                            }
                        }
                        catch { }

                    UJB5FBGwUqR = strHardDriveID;

                    if (UJB5FBGwUqR.Length > 0)
                    {
                        string[] splitPath = UJB5FBGwUqR.Split(new char[] { '\\' });
                        UJB5FBGwUqR = splitPath[splitPath.Length - 1];
                    }
                }
                catch { UJB5FBGwUqR = ""; }
            }

            return UJB5FBGwUqR;
        }

        /// <summary>
        /// The lookup runs in two passes. First, objects from one search are filtered, and the
        /// first one carrying a usable direct value wins. Otherwise a key value from each accepted
        /// object is collected and looked up in a second search. Any exception ends the lookup with
        /// an empty result.
        /// </summary>
        private static string z1P521ZebRD()
        {
            if (lel5FnZEdvI == true) return Hsk5FkTqmfg;
            lel5FnZEdvI = true;
            try
            {

                System.Collections.ArrayList alCPUID = new System.Collections.ArrayList();
                WmiSearcher mySearcher = new WmiSearcher(wwq5Nl2S8DO(1024946024 >> 1 ^ 512464596));
                foreach (WmiObject myObject in mySearcher.tFZ5Wwr4bah())
                {
                    if (myObject[wwq5Nl2S8DO(~805060312 ^ -805052231)] != null &&
                        myObject[wwq5Nl2S8DO(825875432 << 4 ^ 329097132)] != null &&
                        myObject[wwq5Nl2S8DO(1243163813 ^ 1243155849)].ToString() != wwq5Nl2S8DO(1116963402 << 6 ^ -1528777782) &&
                        myObject[wwq5Nl2S8DO(-1581555754 ^ 1116476230 ^ -482906692)].ToString() != wwq5Nl2S8DO(-1302169820 ^ -1302178192))
                    {
                        bool bFoundOne = true;
                        // An object is excluded when this optional property equals the given
                        // string.
                        if (myObject[wwq5Nl2S8DO(-1645205680 ^ -1645214128)] != null && myObject[wwq5Nl2S8DO(-567956738 ^ -567964674)].ToString() == wwq5Nl2S8DO(797919036 ^ 797927054)) bFoundOne = false;

                        if (bFoundOne == true)
                        {
                            if (myObject[wwq5Nl2S8DO(1792136708 ^ 1792145360)] != null)
                            {
                                object objValue = myObject[wwq5Nl2S8DO(-608137315 ^ -608129463)];

                                // A value counts as usable only if it is non-blank after trimming
                                // and does not start with character code 31 (U+001F).
                                if (objValue != null && objValue.ToString().Trim() != string.Empty && objValue.ToString()[0] != System.Convert.ToChar(31))
                                {
                                    Hsk5FkTqmfg = objValue.ToString().Trim();
                                    return Hsk5FkTqmfg;
                                }
                            }

                            // If this property is null, ToString throws. The outer catch then
                            // abandons the whole lookup, not just this object.
                            alCPUID.Add(myObject[wwq5Nl2S8DO(1438703128 ^ 1438711686)].ToString());
                        }
                    }
                }

                // The second search runs once. Its collection is re-enumerated for each collected
                // key.
                WmiSearcher searcher = new(wwq5Nl2S8DO(~1783985079 ^ -1783976520));
                WmiObjectCollection moReturn = searcher.tFZ5Wwr4bah();

                foreach (string sCPUId in alCPUID)
                    foreach (WmiObject mo in moReturn)
                    {
                        if (mo[wwq5Nl2S8DO(unchecked(-1274481614 - -776609753) ^ -497863107)] != null && mo[wwq5Nl2S8DO(1792136708 ^ 1792144434)].ToString() == sCPUId && mo[wwq5Nl2S8DO(372494419 ^ 372502919)] != null)
                        {
                            object objValue = mo[wwq5Nl2S8DO(unchecked(476351798 - -923200362) ^ 1399544180)];

                            // The break leaves only the inner loop, so the next collected key is
                            // still tried.
                            if (objValue == null || objValue.ToString() == string.Empty || objValue.ToString()[0] == System.Convert.ToChar(31)) break;

                            // Replace removes every occurrence of the given string from the
                            // trimmed value before it is cached.
                            Hsk5FkTqmfg = objValue.ToString().Trim().Replace(wwq5Nl2S8DO(242793803 >> 6 ^ 3798311), "");
                            return Hsk5FkTqmfg;
                        }
                    }
            }
            catch
            {
                Hsk5FkTqmfg = "";
            }
            return "";
        }

        /// <summary>
        /// This follows the same two-pass scheme as z1P521ZebRD and caches into R9y5F95DFf0. It
        /// also excludes an object when an uppercased property contains either of two strings.
        /// </summary>
        private static string mfS52oHwHEt()
        {
            if (A0X5FlApNqV == true) return R9y5F95DFf0;
            A0X5FlApNqV = true;
            try
            {
                System.Collections.ArrayList alMotherboardSerialNumber = new System.Collections.ArrayList();
                WmiSearcher mySearcher = new WmiSearcher(wwq5Nl2S8DO(unchecked(67464753 - -1452874255) ^ 1520347424));
                foreach (WmiObject myObject in mySearcher.tFZ5Wwr4bah())
                {
                    if (myObject[wwq5Nl2S8DO(-1136597720 ^ -1136606026)] != null && myObject[wwq5Nl2S8DO(183762857 ^ 183754373)] != null && myObject[wwq5Nl2S8DO(598004212 ^ 598012120)].ToString() != wwq5Nl2S8DO(-1037648770 ^ -1037656780) && myObject[wwq5Nl2S8DO(-958410265 >> 6 ^ -14983573)].ToString() != wwq5Nl2S8DO(unchecked(1856926606 + 339822610) ^ -2098226444))
                    {
                        bool bFoundOne = true;
                        if (myObject[wwq5Nl2S8DO(293522717 ^ 293530653)] != null && myObject[wwq5Nl2S8DO(unchecked(910089473 - -1120617694) ^ 2030698719)].ToString() == wwq5Nl2S8DO(1178752158 ^ 1178760492)) bFoundOne = false;

                        if (bFoundOne == true && myObject[wwq5Nl2S8DO(-1067732795 ^ -1067740731)] != null)
                        {
                            string strValue = myObject[wwq5Nl2S8DO(-1268088387 ^ -1268080451)].ToString().ToUpper();
                            // Both substrings are checked against the uppercased text. A hit on
                            // either one excludes the object before its direct value is
                            // considered.
                            if (strValue.IndexOf(wwq5Nl2S8DO(-263309707 ^ -263318475)) >= 0 || strValue.IndexOf(wwq5Nl2S8DO(-894851554 ^ -894860218)) >= 0) bFoundOne = false;
                        }

                        if (bFoundOne == true)
                        {
                            if (myObject[wwq5Nl2S8DO(-500511438 ^ -500503322)] != null)
                            {
                                object objValue = myObject[wwq5Nl2S8DO(2060766243 ^ 2060774903)];

                                if (objValue != null && objValue.ToString().Trim() != string.Empty && objValue.ToString()[0] != System.Convert.ToChar(31))
                                {
                                    R9y5F95DFf0 = objValue.ToString().Trim();
                                    return R9y5F95DFf0;
                                }
                            }

                            alMotherboardSerialNumber.Add(myObject[wwq5Nl2S8DO(~1692473434 ^ -1692481989)].ToString());
                        }
                    }
                }

                // The second search is used only when no accepted object provided a usable direct
                // value.
                WmiSearcher searcher = new(wwq5Nl2S8DO(-1503497163 ^ -1503504955));
                WmiObjectCollection moReturn = searcher.tFZ5Wwr4bah();

                foreach (string sMotherboardSerialNumber in alMotherboardSerialNumber)
                    foreach (WmiObject mo in moReturn)
                    {
                        // A match needs the key property to equal a collected value exactly, and a
                        // non-null result property.
                        if (mo[wwq5Nl2S8DO(518221773 - -842158721 ^ 1360388216)] != null && mo[wwq5Nl2S8DO(-95494704 + -448615641 ^ -544101695)].ToString() == sMotherboardSerialNumber && mo[wwq5Nl2S8DO(unchecked(1856926606 + 339822610) ^ -2098226572)] != null)
                        {
                            object objValue = mo[wwq5Nl2S8DO(-749340023 >> 6 ^ -11700674)];

                            if (objValue == null || objValue.ToString() == string.Empty || objValue.ToString()[0] == System.Convert.ToChar(31)) break;

                            R9y5F95DFf0 = objValue.ToString().Trim().Replace(wwq5Nl2S8DO(105082306 ^ 105085456), "");
                            return R9y5F95DFf0;
                        }
                    }
            }
            catch
            {
                R9y5F95DFf0 = "";
            }

            return "";
        }

        /// <summary>
        /// This caches the result of vrnfFy5AuqChADlrfLkg.oNn5AtfI113. If that call throws, a fixed
        /// string from wwq5Nl2S8DO is cached instead and the call is not retried.
        /// </summary>
        private static string BtM52JtRyK0()
        {
            if (RXJ5FIWbehs == false)
            {
                RXJ5FIWbehs = true;
                try
                {
                    Rud5FXKCKtx = ThTOP652GfopggGyrro5.vrnfFy5AuqChADlrfLkg.oNn5AtfI113();
                }
                catch
                {
                    Rud5FXKCKtx = wwq5Nl2S8DO(166670571 >> 1 ^ 83343899);
                }
            }
            return Rud5FXKCKtx;
        }

        /// <summary>
        /// Unlike the other two-pass lookups, this has no direct-value shortcut. Every object
        /// passing the first filter contributes a key, and only the second search supplies the
        /// returned value, trimmed but not otherwise altered.
        /// </summary>
        private static string Osj524bHdEH()
        {
            if (h6u5FbRWpML == true) return u5a5Ff0TU1I;

            h6u5FbRWpML = true;
            try
            {
                System.Collections.ArrayList alMACAddresses = new System.Collections.ArrayList();
                foreach (WmiObject mo in new WmiSearcher(wwq5Nl2S8DO(unchecked(2072183583 + 2136498505) ^ -86293240)).tFZ5Wwr4bah())
                {
                    // Objects whose filtered properties are null or equal one of two excluded
                    // strings contribute nothing. If none remain, the method returns an empty
                    // string.
                    if (mo[wwq5Nl2S8DO(-958410265 >> 6 ^ -14983463)] != null && mo[wwq5Nl2S8DO(146987422 ^ 146995378)] != null && mo[wwq5Nl2S8DO(-1513356754 ^ -1513348350)].ToString() != wwq5Nl2S8DO(unchecked(2072183583 + 2136498505) ^ -86293214) && mo[wwq5Nl2S8DO(-1273723939 ^ -1273715983)].ToString() != wwq5Nl2S8DO(-1302169820 ^ -1302178192))
                    {
                        alMACAddresses.Add(mo[wwq5Nl2S8DO(unchecked(-368823053 - -46497788) ^ -322333327)].ToString());
                    }
                }

                WmiObjectCollection moReturn = new WmiSearcher(wwq5Nl2S8DO(-1395546296 ^ -1395554632)).tFZ5Wwr4bah();

                foreach (string sMAC in alMACAddresses)
                    foreach (WmiObject mo in moReturn)
                    {
                        if (mo[wwq5Nl2S8DO(293522717 ^ 293531435)] != null && mo[wwq5Nl2S8DO(~1467853658 ^ -1467844973)].ToString() == sMAC && mo[wwq5Nl2S8DO(-1451580552 ^ -1451588948)] != null)
                        {
                            object objValue = mo[wwq5Nl2S8DO(-1458677956 ^ -1458669848)];

                            // A blank value, or one starting with character code 31, skips to the
                            // next collected key rather than ending the search.
                            if (objValue == null || objValue.ToString() == string.Empty || objValue.ToString()[0] == System.Convert.ToChar(31)) break;

                            u5a5Ff0TU1I = objValue.ToString().Trim();
                            return u5a5Ff0TU1I;
                        }
                    }
            }
            catch
            {
                u5a5Ff0TU1I = "";
            }

            return "";
        }
    }
}
