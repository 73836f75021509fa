/*
 * Reads values from query results, caches them in static fields and combines them. Each Get method
 * checks its own bool flag; the first call runs a zDA6XH5WabcyVFdra4RG query built from a string
 * returned by uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO, stores the first nonempty value in a paired static
 * string and sets the flag, so later calls return the stored value without querying again.
 * Exceptions are caught per item and per query, so a failure gives an empty or unchanged cached
 * value instead of an exception. GetMachineKey and GetExtendedMachineKey join the cached serials,
 * CollectHardwareInfo fills an NIKt1f5rlQkV4latqc8x with named entries, and the two public methods
 * turn bytes into text and a date into four bytes.
 */
using System;
using System.Collections;
using System.Linq;

namespace TQ7dLS52hDC6ryS9I7eu
{
    using JNf9H35OxJQyyUQLvRCv;
    using XkIf0B561c3yC3dPvqfp.io2dtc56Ew4Sl4JyDWCl;

    internal sealed partial class ThTOP652GfopggGyrro5
    {
        /// <summary>
        /// Returns the first nonempty value of one property across the query's results, computed
        /// once and cached in sUv5FOlv5Lx behind the NLG5FNFXHJX flag. There are two query forms.
        /// The first reads each item through its indexer. If anything in that outer block throws, a
        /// second query reads the value through JCf5pvrJn6e() and AElJgMoNOJ(). The flag is set
        /// even when both attempts fail, so a failed lookup is not retried on later calls.
        /// </summary>
        private static string GetPrimaryId()
        {
            if (!NLG5FNFXHJX)
            {
                try
                {
                    string text = string.Empty;
                    // OfType keeps only the PP1Rai5WmpW2biVriH6H items from the tFZ5Wwr4bah()
                    // results and skips any others, so a wrong item type never causes a cast
                    // exception.
                    foreach (PP1Rai5WmpW2biVriH6H item in Enumerable.OfType<PP1Rai5WmpW2biVriH6H>((IEnumerable)new zDA6XH5WabcyVFdra4RG(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-1570454508 + -994022215) ^ 1730482781)).tFZ5Wwr4bah()))
                    {
                        if (!(text == string.Empty))
                        {
                            continue;
                        }
                        try
                        {
                            // If an item lacks the property, or its value is null and ToString
                            // throws, the empty catch handles it and the loop moves on to the next
                            // item.
                            text = item[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-344389601 ^ -344381357)].ToString();
                            // An empty value keeps the search going and the first nonempty one
                            // ends the loop, so results "", "A", "B" give "A".
                            if (text.Length == 0)
                            {
                                text = string.Empty;
                            }
                            else
                            {
                                break;
                            }
                        }
                        catch
                        {
                        }
                    }
                    // This assignment runs only if building and enumerating the query did not
                    // throw. An exception in either step goes to the catch below, which tries the
                    // second query form.
                    sUv5FOlv5Lx = text;
                }
                catch
                {
                    try
                    {
                        string fallback = string.Empty;
                        // The second form uses a different query string and reads the value one
                        // level deeper, through JCf5pvrJn6e() and then AElJgMoNOJ().
                        zDA6XH5WabcyVFdra4RG searcher = new zDA6XH5WabcyVFdra4RG(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1513356754 ^ -1513348526));
                        foreach (PP1Rai5WmpW2biVriH6H item in searcher.tFZ5Wwr4bah())
                        {
                            if (fallback == string.Empty)
                            {
                                try
                                {
                                    fallback = item.JCf5pvrJn6e()[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-702024547 ^ 578456475 ^ -195207350)].AElJgMoNOJ().ToString();
                                    if (fallback.Length == 0)
                                    {
                                        fallback = string.Empty;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                        // If this second attempt also throws, the cached field keeps whatever it
                        // held before. Only the flag below changes.
                        sUv5FOlv5Lx = fallback;
                    }
                    catch
                    {
                    }
                }
                // The flag is set after both paths, so every outcome, including total failure,
                // counts as computed.
                NLG5FNFXHJX = true;
            }
            if (sUv5FOlv5Lx == string.Empty)
            {
                sUv5FOlv5Lx = "";
            }
            return sUv5FOlv5Lx;
        }

        /// <summary>
        /// Follows the same once-only pattern as GetPrimaryId but has only one query path, through
        /// JCf5pvrJn6e() and AElJgMoNOJ(). The result is cached in Iyf5F3A1bbh behind t975FPm7iK8.
        /// Any exception in the outer block leaves text empty, and that empty string is still
        /// cached, so the method keeps returning it from then on.
        /// </summary>
        private static string GetSecondaryId()
        {
            if (!t975FPm7iK8)
            {
                string text = string.Empty;
                try
                {
                    if (text == string.Empty)
                    {
                        zDA6XH5WabcyVFdra4RG searcher = new zDA6XH5WabcyVFdra4RG(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1005180274 ^ 1005189008));
                        foreach (PP1Rai5WmpW2biVriH6H item in searcher.tFZ5Wwr4bah())
                        {
                            if (text == string.Empty)
                            {
                                try
                                {
                                    // The value is read two levels deep. An item where either
                                    // level is missing or null throws, is skipped by the inner
                                    // catch, and the scan continues.
                                    text = item.JCf5pvrJn6e()[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1136597720 ^ -1136605956)].AElJgMoNOJ().ToString();
                                    // As in GetPrimaryId, an empty value keeps scanning and the
                                    // first nonempty value wins.
                                    if (text.Length == 0)
                                    {
                                        text = string.Empty;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
                // This assignment sits outside the try, so the field is written on success and on
                // failure alike.
                Iyf5F3A1bbh = text;
                t975FPm7iK8 = true;
            }
            if (Iyf5F3A1bbh == string.Empty)
            {
                Iyf5F3A1bbh = "";
            }
            return Iyf5F3A1bbh;
        }

        /// <summary>
        /// Picks the first result item that passes three tests: one property is non-null, that
        /// property's lowercased text equals a fixed string, and a second property read through
        /// JCf5pvrJn6e() is non-null. It then caches a third property's text with one substring
        /// removed. The cache is Ika5F2mV4XF behind G1j5FFGoygc, and the first matching item ends
        /// the scan.
        /// </summary>
        private static string GetFilteredId()
        {
            if (!G1j5FFGoygc)
            {
                try
                {
                    string text = string.Empty;
                    zDA6XH5WabcyVFdra4RG searcher = new zDA6XH5WabcyVFdra4RG(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-2082409344 + 895196131) ^ -1187204241));
                    foreach (PP1Rai5WmpW2biVriH6H item in searcher.tFZ5Wwr4bah())
                    {
                        if (!(text == string.Empty))
                        {
                            break;
                        }
                        try
                        {
                            // All three tests must hold. The && operator short-circuits, so
                            // ToString runs only after the null check passes. Only the item's text
                            // is lowercased, so the match ignores case only when the comparison
                            // string is itself lowercase.
                            if (item[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-697976480 ^ -697984462)] != null && item[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-2006637485 ^ -320600439 ^ 1686176136)].ToString().ToLower() == uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1395546296 ^ -1395555296) && item.JCf5pvrJn6e()[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~1783985079 ^ -1783976132)] != null)
                            {
                                text = item[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(797919036 ^ 797926472)].ToString();
                                // Replace removes every occurrence of the substring and compares
                                // ordinally. For example, if the substring were x, "axbxc" would
                                // become "abc".
                                text = text.Replace(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-1926971522 - 179888112) ^ -2106852350), "");
                            }
                        }
                        catch
                        {
                        }
                    }
                    // If the query throws, this assignment is skipped and the cached field stays
                    // as it was, while the flag below is still set.
                    Ika5F2mV4XF = text;
                }
                catch
                {
                }
                G1j5FFGoygc = true;
            }
            if (Ika5F2mV4XF == string.Empty)
            {
                Ika5F2mV4XF = "";
            }
            return Ika5F2mV4XF;
        }

        /// <summary>
        /// Prefers the value from Wgeao25A3wlnMBdnWW39.lpE5A2EcZsh(). Only when that value is empty
        /// does it query for the first item that matches several property tests. The result is
        /// cached in Jk55FdYlpte behind vwP5FAEdHEx.
        /// </summary>
        private static string GetStoredOrQueriedId()
        {
            if (!vwP5FAEdHEx)
            {
                try
                {
                    string text = Wgeao25A3wlnMBdnWW39.lpE5A2EcZsh();
                    // If lpE5A2EcZsh returns null, reading Length throws and the outer catch skips
                    // both the query and the cache write. The flag is still set afterwards.
                    if (text.Length == 0)
                    {
                        text = string.Empty;
                        zDA6XH5WabcyVFdra4RG searcher = new zDA6XH5WabcyVFdra4RG(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1103259084 >> 6 ^ -17246876));
                        foreach (PP1Rai5WmpW2biVriH6H item in searcher.tFZ5Wwr4bah())
                        {
                            if (!(text == string.Empty))
                            {
                                break;
                            }
                            try
                            {
                                // An item qualifies only when one property is non-null and, once
                                // lowercased, equals a fixed string, and a second property is
                                // non-null with nonempty text. Items that fail any test, or throw
                                // while being tested, are skipped.
                                if (item[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1606934006 ^ 721216873 ^ 1966808013)] != null && item[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1686126377 << 2 ^ -1845436426)].ToString().ToLower() == uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1300515014 << 3 ^ 1814193496) && item[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1058325860 ^ -1058334232)] != null && item[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-458256786 ^ -458248934)].ToString().Length > 0)
                                {
                                    // The value is uppercased before Replace runs. Because Replace
                                    // is case-sensitive, the substring is removed only where its
                                    // exact form appears in the uppercased text.
                                    text = item[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(572182555 ^ 572191599)].ToString().ToUpper();
                                    text = text.Replace(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~545179805 ^ -545188626), "");
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    Jk55FdYlpte = text;
                }
                catch
                {
                }
                vwP5FAEdHEx = true;
            }
            if (Jk55FdYlpte == string.Empty)
            {
                Jk55FdYlpte = "";
            }
            return Jk55FdYlpte;
        }

        /// <summary>
        /// Joins the cached first and second serials around a separator string. The result is
        /// computed once and cached in Qpc5Fr9tkXN behind Ji15Fv9yoa1. GetFirstSerial and
        /// GetSecondSerial cache their own results, so each underlying query runs at most once even
        /// when GetExtendedMachineKey is also called. An empty serial still keeps its separator:
        /// serials "A" and "" give "A" followed by the separator.
        /// </summary>
        private static string GetMachineKey()
        {
            if (!Ji15Fv9yoa1)
            {
                try
                {
                    Qpc5Fr9tkXN = GetFirstSerial() + uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-165252163 ^ -165260509) + GetSecondSerial();
                }
                catch
                {
                }
                Ji15Fv9yoa1 = true;
            }
            if (Qpc5Fr9tkXN == string.Empty)
            {
                Qpc5Fr9tkXN = "";
            }
            return Qpc5Fr9tkXN;
        }

        /// <summary>
        /// Works like GetMachineKey but appends the third serial after a second separator, cached
        /// in q3k5FLgYJEv behind Gxl5FZCTwTC. Its separators come from different wwq5Nl2S8DO
        /// arguments than GetMachineKey's, so the two keys cannot be assumed to share separators.
        /// </summary>
        private static string GetExtendedMachineKey()
        {
            if (!Gxl5FZCTwTC)
            {
                try
                {
                    q3k5FLgYJEv = GetFirstSerial() + uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-344389601 ^ -344381311) + GetSecondSerial() + uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(572182555 ^ 572190853) + GetThirdSerial();
                }
                catch
                {
                }
                Gxl5FZCTwTC = true;
            }
            if (q3k5FLgYJEv == string.Empty)
            {
                q3k5FLgYJEv = "";
            }
            return q3k5FLgYJEv;
        }

        /// <summary>
        /// Caches ReadFirstSerial's result in c665F6UuR6H. ReadFirstSerial catches every exception
        /// and returns "" instead, so the flag is always set on the first call.
        /// </summary>
        private static string GetFirstSerial()
        {
            if (!TWu5FQlD0QB)
            {
                c665F6UuR6H = ReadFirstSerial();
                TWu5FQlD0QB = true;
            }
            return c665F6UuR6H;
        }

        /// <summary>
        /// Scans the query results for the first item whose property, read through JCf5pvrJn6e()
        /// and AElJgMoNOJ(), is non-null with nonempty text, and returns that text. No match, or a
        /// failure of the whole query, gives "".
        /// </summary>
        private static string ReadFirstSerial()
        {
            try
            {
                string text = string.Empty;
                zDA6XH5WabcyVFdra4RG searcher = new zDA6XH5WabcyVFdra4RG(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(2098486730 << 2 ^ -195991414));
                foreach (PP1Rai5WmpW2biVriH6H item in searcher.tFZ5Wwr4bah())
                {
                    try
                    {
                        // The two null checks keep ToString from running on a missing value. The
                        // text == string.Empty test skips items once a value has been found.
                        if (item.JCf5pvrJn6e()[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~-1386809184 ^ 1386816717)] != null && item.JCf5pvrJn6e()[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-1059832865 + 708787633) ^ -351053310)].AElJgMoNOJ() != null && text == string.Empty)
                        {
                            text = item.JCf5pvrJn6e()[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-697976480 ^ -697984270)].AElJgMoNOJ().ToString();
                            // An empty value does not count as a hit, so the scan moves on to the
                            // next item.
                            if (text.Length == 0)
                            {
                                text = string.Empty;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                if (text == string.Empty)
                {
                    text = "";
                }
                return text;
            }
            catch
            {
                // Handles exceptions outside the per-item try, such as those from building or
                // enumerating the query.
                return "";
            }
        }

        /// <summary>
        /// Caches ReadSecondSerial's result in dMv5FKaKEji behind grG5FyfiO9M, using the same
        /// once-only pattern as GetFirstSerial.
        /// </summary>
        private static string GetSecondSerial()
        {
            if (!grG5FyfiO9M)
            {
                dMv5FKaKEji = ReadSecondSerial();
                grG5FyfiO9M = true;
            }
            return dMv5FKaKEji;
        }

        /// <summary>
        /// Uses the same scan as ReadFirstSerial with a different query and property. Here the text
        /// == string.Empty test comes first, so items after a hit are not indexed at all.
        /// </summary>
        private static string ReadSecondSerial()
        {
            try
            {
                string text = string.Empty;
                zDA6XH5WabcyVFdra4RG searcher = new zDA6XH5WabcyVFdra4RG(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(896732796 ^ 896733662));
                foreach (PP1Rai5WmpW2biVriH6H item in searcher.tFZ5Wwr4bah())
                {
                    try
                    {
                        if (text == string.Empty && item.JCf5pvrJn6e()[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~-1469663097 ^ 1469667382)] != null && item.JCf5pvrJn6e()[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-1358161388 - 1095930309) ^ 1840879361)].AElJgMoNOJ() != null)
                        {
                            // The value is read with the same two-level access that the null
                            // checks just guarded.
                            text = item.JCf5pvrJn6e()[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-753105858 + -1684102112) ^ 1857763088)].AElJgMoNOJ().ToString();
                            if (text.Length == 0)
                            {
                                text = string.Empty;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                if (text == string.Empty)
                {
                    text = "";
                }
                return text;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Caches ReadThirdSerial's result in NXW5FW1KBWu behind bA65FpYCLqp. Only
        /// GetExtendedMachineKey uses it.
        /// </summary>
        private static string GetThirdSerial()
        {
            if (!bA65FpYCLqp)
            {
                NXW5FW1KBWu = ReadThirdSerial();
                bA65FpYCLqp = true;
            }
            return NXW5FW1KBWu;
        }

        /// <summary>
        /// Uses the same scan as ReadSecondSerial with its own query and property, and returns ""
        /// when nothing is found or the query fails.
        /// </summary>
        private static string ReadThirdSerial()
        {
            try
            {
                string text = string.Empty;
                zDA6XH5WabcyVFdra4RG searcher = new zDA6XH5WabcyVFdra4RG(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(892225905 >> 1 ^ 446118682));
                foreach (PP1Rai5WmpW2biVriH6H item in searcher.tFZ5Wwr4bah())
                {
                    try
                    {
                        if (text == string.Empty && item.JCf5pvrJn6e()[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-749340023 >> 6 ^ -11700674)] != null && item.JCf5pvrJn6e()[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-706740603 ^ -706748591)].AElJgMoNOJ() != null)
                        {
                            text = item.JCf5pvrJn6e()[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~1783985079 ^ -1783976548)].AElJgMoNOJ().ToString();
                            if (text.Length == 0)
                            {
                                text = string.Empty;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                if (text == string.Empty)
                {
                    text = "";
                }
                return text;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Builds a new NIKt1f5rlQkV4latqc8x and adds EmrQBB5v9OqksWljcCdO entries from three
        /// independent try blocks, each going into the collection from info.FtVMRMKAh4() via
        /// mjt5vLF610s. Each entry takes a name in its constructor and named values via
        /// Omt5vb549N5(name, value, ""). A missing value is stored as "", so an entry always
        /// carries the same names. A block that throws adds nothing, and the next block still runs.
        /// The third block has a second query that it runs if it throws.
        /// </summary>
        internal static ThTOP652GfopggGyrro5.NIKt1f5rlQkV4latqc8x CollectHardwareInfo()
        {
            ThTOP652GfopggGyrro5.NIKt1f5rlQkV4latqc8x info = new ThTOP652GfopggGyrro5.NIKt1f5rlQkV4latqc8x();
            try
            {
                zDA6XH5WabcyVFdra4RG searcher = new zDA6XH5WabcyVFdra4RG(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1756324301 ^ -1756331751));
                // Only the first result is used: the loop adds one entry and then breaks. An empty
                // result set adds no entry from this block.
                foreach (PP1Rai5WmpW2biVriH6H item in searcher.tFZ5Wwr4bah())
                {
                    ThTOP652GfopggGyrro5.EmrQBB5v9OqksWljcCdO entry = new ThTOP652GfopggGyrro5.EmrQBB5v9OqksWljcCdO(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-(-858625001)) ^ 858623147));
                    // If the property itself is absent, the indexer throws and this block adds
                    // nothing. The "" branch covers only a present property with a null value.
                    if (item.JCf5pvrJn6e()[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1569123336 ^ -1569125194)].AElJgMoNOJ() != null)
                    {
                        entry.Omt5vb549N5(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(372494419 ^ 372494109), item.JCf5pvrJn6e()[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1111014727 ^ -1111007753)].AElJgMoNOJ().ToString(), "");
                    }
                    else
                    {
                        entry.Omt5vb549N5(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~1692473434 ^ -1692469013), "", "");
                    }
                    if (item.JCf5pvrJn6e()[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-(-698278515)) ^ 698285337)].AElJgMoNOJ() != null)
                    {
                        entry.Omt5vb549N5(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-(-616357957)) ^ 616365871), item.JCf5pvrJn6e()[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1037648770 ^ -1037655276)].AElJgMoNOJ().ToString(), "");
                    }
                    else
                    {
                        entry.Omt5vb549N5(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-(913959160)) ^ -913962910), "", "");
                    }
                    if (item.JCf5pvrJn6e()[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~53595807 ^ -53596644)].AElJgMoNOJ() != null)
                    {
                        entry.Omt5vb549N5(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1024946024 >> 1 ^ 512469192), item.JCf5pvrJn6e()[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-(-1406531437)) ^ 1406527505)].AElJgMoNOJ().ToString(), "");
                    }
                    else
                    {
                        entry.Omt5vb549N5(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-894851554 ^ -894846622), "", "");
                    }
                    // The entry is added only after all three values are set, so this block never
                    // adds a partly filled entry.
                    info.FtVMRMKAh4().mjt5vLF610s(entry);
                    break;
                }
            }
            catch
            {
            }
            try
            {
                // The second block follows the same first-item-only pattern but records a single
                // named value.
                zDA6XH5WabcyVFdra4RG searcher2 = new zDA6XH5WabcyVFdra4RG(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(1377187453 + -1183970125) ^ 193223826));
                foreach (PP1Rai5WmpW2biVriH6H item2 in searcher2.tFZ5Wwr4bah())
                {
                    ThTOP652GfopggGyrro5.EmrQBB5v9OqksWljcCdO entry2 = new ThTOP652GfopggGyrro5.EmrQBB5v9OqksWljcCdO(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-2004244473 - 1857746350) ^ 432975261));
                    if (item2.JCf5pvrJn6e()[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(910089473 - -1120617694) ^ 2030714513)].AElJgMoNOJ() != null)
                    {
                        entry2.Omt5vb549N5(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-874178481 ^ -874182911), item2.JCf5pvrJn6e()[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1458677956 ^ -1458681742)].AElJgMoNOJ().ToString(), "");
                    }
                    else
                    {
                        entry2.Omt5vb549N5(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-165252163 ^ -165253901), "", "");
                    }
                    info.FtVMRMKAh4().mjt5vLF610s(entry2);
                    break;
                }
            }
            catch
            {
            }
            try
            {
                // Unlike the other blocks, this one reads each item's properties directly through
                // its indexer rather than through JCf5pvrJn6e() and AElJgMoNOJ().
                PuAihu5WfXyn1ERELIe2 instances = new zDA6XH5WabcyVFdra4RG(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~545179805 ^ -545183568)).tFZ5Wwr4bah();
                // The strings start as "", so a property that fails to read stays "" instead of
                // null. The null checks below matter only if ToString returns null.
                string text = "";
                string text2 = "";
                string text3 = "";
                ThTOP652GfopggGyrro5.EmrQBB5v9OqksWljcCdO entry3;
                // Each property read has its own try, so failing to read one property does not
                // lose the others.
                foreach (PP1Rai5WmpW2biVriH6H item3 in Enumerable.OfType<PP1Rai5WmpW2biVriH6H>((IEnumerable)instances))
                {
                    try
                    {
                        text = item3[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-969571396 ^ -969563152)].ToString();
                    }
                    catch
                    {
                    }
                    try
                    {
                        text2 = item3[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1438703128 ^ 1438701868)].ToString();
                    }
                    catch
                    {
                    }
                    try
                    {
                        // Both the success path and the catch break, so only the first item counts
                        // even when it lacks every property.
                        text3 = item3[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(572182555 ^ 572182357)].ToString();
                        break;
                    }
                    catch
                    {
                        break;
                    }
                }

                // The entry is built after the loop, so unlike the other blocks this one adds an
                // entry even when the query returns no items, with all three values left as "".
                entry3 = new ThTOP652GfopggGyrro5.EmrQBB5v9OqksWljcCdO(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1378233004 ^ -615583364 ^ -1989608522));
                if (text3 != null)
                {
                    // The values are added in reverse order of reading: text3 first, then text2,
                    // then text.
                    entry3.Omt5vb549N5(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-662184160 ^ -662192018), text3, "");
                }
                else
                {
                    entry3.Omt5vb549N5(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-(-616357957)) ^ 616365835), "", "");
                }
                if (text2 != null)
                {
                    entry3.Omt5vb549N5(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(209762526 ^ 209764330), text2, "");
                }
                else
                {
                    entry3.Omt5vb549N5(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~-123689609 ^ 123690428), "", "");
                }
                if (text != null)
                {
                    entry3.Omt5vb549N5(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(45555859 ^ 45547743), text, "");
                }
                else
                {
                    entry3.Omt5vb549N5(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1259625962 ^ -1259634086), "", "");
                }
                info.FtVMRMKAh4().mjt5vLF610s(entry3);
            }
            catch
            {
                // This second query runs only when the third block throws outside its inner tries,
                // for example while creating or enumerating the query or while adding the entry.
                try
                {
                    zDA6XH5WabcyVFdra4RG searcher4 = new zDA6XH5WabcyVFdra4RG(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-958410265 >> 6 ^ -14983365));
                    foreach (PP1Rai5WmpW2biVriH6H item4 in searcher4.tFZ5Wwr4bah())
                    {
                        ThTOP652GfopggGyrro5.EmrQBB5v9OqksWljcCdO entry4 = new ThTOP652GfopggGyrro5.EmrQBB5v9OqksWljcCdO(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-2006637485 ^ -320600439 ^ 1686176444));
                        if (item4.JCf5pvrJn6e()[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1661979192 ^ -1661982074)].AElJgMoNOJ() != null)
                        {
                            // This name argument is the same expression used for the empty-text3
                            // case above, so both queries fill the same first name.
                            entry4.Omt5vb549N5(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-(-616357957)) ^ 616365835), item4.JCf5pvrJn6e()[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(536340310 ^ 536344600)].AElJgMoNOJ().ToString(), "");
                        }
                        else
                        {
                            entry4.Omt5vb549N5(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~-791213396 ^ 791210525), "", "");
                        }
                        if (item4.JCf5pvrJn6e()[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1792136708 ^ 1792135472)].AElJgMoNOJ() != null)
                        {
                            entry4.Omt5vb549N5(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~-791213396 ^ 791212647), item4.JCf5pvrJn6e()[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(205712463 ^ 205712251)].AElJgMoNOJ().ToString(), "");
                        }
                        else
                        {
                            entry4.Omt5vb549N5(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-62648358 ^ -62650130), "", "");
                        }
                        if (item4.JCf5pvrJn6e()[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1395546296 ^ -1395554556)].AElJgMoNOJ() != null)
                        {
                            entry4.Omt5vb549N5(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1006725861 ^ 1006717609), item4.JCf5pvrJn6e()[uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(965179570 + 1980701915) ^ -1349077567)].AElJgMoNOJ().ToString(), "");
                        }
                        else
                        {
                            entry4.Omt5vb549N5(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-706740603 ^ -706748727), "", "");
                        }
                        // As in the first two blocks, one entry comes from the first item and the
                        // loop then breaks.
                        info.FtVMRMKAh4().mjt5vLF610s(entry4);
                        break;
                    }
                }
                catch
                {
                }
            }
            return info;
        }

        /// <summary>
        /// Formats each byte from Q6552PCR8ML() with the format string from wwq5Nl2S8DO and
        /// concatenates the results in array order. An empty array gives "". How many characters
        /// each byte adds depends on that format.
        /// </summary>
        public string C92528sHudu()
        {
            byte[] array = Q6552PCR8ML();
            string text = "";
            for (int i = 0; i < array.Length; i++)
            {
                text += array[i].ToString(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-697976480 ^ -697984316));
            }
            return text;
        }

        /// <summary>
        /// Packs a date into four bytes for zDj5FHcqacT. The formatted year is split into its first
        /// two and next two characters, each parsed as a decimal byte, followed by the month and
        /// the day. For example, a year formatted as "1234" with month 7 and day 9 gives {12, 34,
        /// 7, 9}. The formatted year needs at least four characters or Substring throws, and each
        /// two-character part must parse to 0–255. Month (1–12) and day (1–31) always fit in a
        /// byte.
        /// </summary>
        public static string Hfr52zTXajf(DateTime c)
        {
            return zDj5FHcqacT(new byte[]
            {
                Convert.ToByte(c.Year.ToString(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(105082306 ^ 105074286)).Substring(0, 2)),
                Convert.ToByte(c.Year.ToString(uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(892225905 >> 1 ^ 446105364)).Substring(2, 2)),
                Convert.ToByte(c.Month),
                Convert.ToByte(c.Day)
            });
        }
    }
}
