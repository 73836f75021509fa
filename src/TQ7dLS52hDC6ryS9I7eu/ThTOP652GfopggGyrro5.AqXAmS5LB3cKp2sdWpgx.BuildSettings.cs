/*
 * Writes the state held in fields of the enclosing class into a new document made of three named
 * sections of key/value entries. x8m5LkUKBdd creates each section, fills it through repeated
 * Omt5vb549N5 calls, and passes it to the result through FtVMRMKAh4().mjt5vLF610s before starting
 * the next one. Most values are a field's ToString text. A few are trimmed first. One list and one
 * key/value collection are each flattened into a single string with character replacements, dates
 * are assembled from year, month and day parts, and the two flags pick the form of one entry. The
 * method reads fields but assigns none, so the document reflects the object's state at the moment
 * of the call.
 */
using AoXXqeLVJXCGxC09hAI0;
using System;
using System.Buffers;
using System.Runtime.CompilerServices;

namespace TQ7dLS52hDC6ryS9I7eu
{
    internal sealed partial class ThTOP652GfopggGyrro5
    {
        internal sealed partial class AqXAmS5LB3cKp2sdWpgx
        {
            /// <summary>
            /// Builds a new document with three sections, added in a fixed order: first the one
            /// opened below, then the second and the third opened further on. When c is true it
            /// takes precedence over d, so d only matters when c is false. Neither flag changes any
            /// entry except the single alternate-form entry near the end of the first section.
            /// </summary>
            public NIKt1f5rlQkV4latqc8x x8m5LkUKBdd(bool c, bool d)
            {
                // The result is a local that is returned only on the last line. If any ToString,
                // Trim or Replace call throws partway through, the exception leaves the method and
                // the caller receives no partly filled document.
                var result = new NIKt1f5rlQkV4latqc8x();
                // The section name and every key in this method come from wwq5Nl2S8DO calls, each
                // with its own integer argument; none appear as literals here. To change a key,
                // change the argument of its call.
                var section = new EmrQBB5v9OqksWljcCdO(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(372494419 ^ 372499541));
                // Every Omt5vb549N5 call in this method passes an empty string as the third
                // argument. Only the key and the value text vary from entry to entry.
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(105082306 ^ 105077224), GQw5LWjoqbk.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(528314126 ^ 528309094), T5C5LpPxosL.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1302169820 ^ -1302183036), TQn5ZNqPgtO.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(235623763 ^ 235626883), y8o5LEBmWGj.ToString(), "");
                // The list entry is added only inside this block. An empty list therefore produces
                // no entry at all rather than an entry with an empty value, so a missing key here
                // corresponds to an empty list.
                if (nPT5L1xF6jp.Count > 0)
                {
                    // The StringBuilder collects the joined list text and is created only when the
                    // list has at least one element.
                    var builder = new System.Text.StringBuilder();
                    // Example: elements A, B and C give A, separator, B, separator, C. That is two
                    // separators, with none at the front or the end.
                    for (int i = 0; i < nPT5L1xF6jp.Count; i++)
                    {
                        // This i > 0 test keeps the separator off the front. Only elements after
                        // the first are preceded by one.
                        if (i > 0)
                        {
                            builder.Append(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-322325265 ^ -322338323));
                        }
                        // The two replacements run in sequence on each element before it is
                        // appended, so the separator text itself is never rewritten. The second
                        // replacement sees the output of the first. A null element would make
                        // Replace throw, and the whole method would fail.
                        builder.Append(nPT5L1xF6jp[i].Replace(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-344389601 ^ -344382965), JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1873487580 ^ 1873482694)).Replace(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-263309707 ^ -263316369), JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1395546296 ^ -1395545472)));
                    }
                    // The list key is written only after the loop, so the entry holds the complete
                    // joined text in one value.
                    section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1487116058 ^ -1487118906), builder.ToString(), "");
                }
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1187213213 ^ -1187207931), CD05LJggJKL.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(83335285 ^ 83340787), RZN5L4aalER.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-969571396 ^ -969558510), HZp5LUDyDw6.ToString(), "");
                // Trim removes leading and trailing white space, for example turning "  abc " into
                // "abc". The ToString that follows only returns that same string. A null field
                // makes Trim throw before the entry is added.
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1840875599 ^ 1840889245), aOg5LMOaUqN.Trim().ToString(), "");
                // This value is trimmed the same way as the previous entry before it is stored.
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1730490573 ^ 1730479403), iFb5LxB7w1c.Trim().ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1260150192 ^ -1260152918), YQS5LudLfTU.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-874178481 ^ -874172839), ift5Lt0hBHs.ToString(), "");
                // This entry and the next are always written with an empty value. Their keys are
                // present whatever the object's state.
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(432976473 ^ 432964625), "", "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-706740603 ^ -706754551), "", "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(791213395 ^ 791200655), yCh5ZvbtX7E.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1260150192 ^ -1260153514), l5g5ZLoAZwJ.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-310769367 ^ -310755833), w8L5LqrNj4Y.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-195987672 ^ -196001678), dOM5LSaJmIt.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-567956738 ^ -567960194), xGl5LjXFI87.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(600895083 ^ 600889761), rnH5LcBR4uN.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(446112952 ^ 446108484), kZM5ZVgafDV.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-702024547 ^ 578456475 ^ -195213544), wBc5Ls4NY2c.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-662184160 ^ -662182044), Oqg5ZThXijd.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1178752158 ^ 1178758378), udt5L8LCWmV.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1814185520 ^ 1814199954), pbx5LzmRfre.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1845429084 ^ -1845443468), x2H5Zf56UHd.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-53595808 ^ -53606298), UXt5ZbBqRN5.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(615336104 ^ 615346680), R0d5ZOt2MnA.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1037648770 ^ -1037662748), jlm5ZR11L6A.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-263309707 ^ -263319605), qWa5ZHKryfT.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1527648097 ^ 1527658117), EmC5ZaKWbqL.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-2006637485 ^ -320600439 ^ 1686182088), Fg55Z5Lm7Na.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(512473012 ^ 512462220), opj5Zww3QEN.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-988157294 ^ -988163890), wqT5ZDn8NSl.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(432976473 ^ 432965855), Hcn5Z79CfvC.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-263309707 ^ -263320359), xNm5ZhjohgB.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-829704949 ^ -829714477), c5j5Z0WCrYv.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1857759326 ^ 1857753950), Urh5ZGwl6Fq.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1606934006 ^ 721216873 ^ 1966801841), mtF5ZgCQ2jt.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1792136708 ^ 1792142666), vHE5ZmGuB7r.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1873487580 ^ 1873485234), XJv5ZBWG1hB.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1058325860 ^ -1058340570), w6F5ZZ4dxpQ.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1067732795 ^ -1067742401), xTC5Zecci7J.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1661979192 ^ -1661990428), GZI5ZkZk4Tu.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(105082306 ^ 105075118), qvx5Zn5dA85.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1273723939 ^ -1273708687), r3V5Z90J68c.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-567956738 ^ -567962092), eMO5ZlmnD8l.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-176507245 ^ -176518237), RbX5ZXjfR9l.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1692473435 ^ -1692476721), IIJ5ZImGAUo.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-286512951 ^ -286517935), EYC5Z36cRDx.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1268088387 ^ -1268073375), eiW5ZPUy7IN.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1178752158 ^ 1178757810), H145Z2wF0wE.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-263309707 ^ -263321351), giP5ZQKNg0s.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(123689608 ^ 123692138), G2A5ZKsppwZ.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(512473012 ^ 512460962), krB5LYf6dq3.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-805060313 ^ -805044627), rW65ZFk71sY.ToString(), "");
                // Both the key and the value here come from the string source rather than from a
                // field. The stored text therefore does not change between calls.
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(372494419 ^ 372502491), JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1503497163 ^ -1503507469), "");
                // Like the previous entry, the value is fixed text that is independent of the
                // object's state.
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(193217328 ^ 193232100), JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(373717013 ^ 373700633), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1528786304 ^ -1528769896), yEc5Zy9UDYl.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-165252163 ^ -165268535), iTb5LCIDmvH.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1037648770 ^ -1037632316), wyH5Z1ajCUs.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1162463697 ^ 1162447137), xsH5ZoFUn99.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-204174814 ^ -204158168), vLu5ZJRXXaO.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1893908765 ^ 1893892143), hyq5ZU6VVhm.ToString(), "");
                // This value is trimmed before it is stored, like the two trimmed entries earlier
                // in this section.
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1845429084 ^ -1845445122), NT95ZdQDrOZ.Trim().ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(858625001 ^ 858641015), JaN5Zrj1u8u.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(193217328 ^ 193200864), uQr5ZAhqDn5.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1022930884 ^ -1022946778), PgN5Z6G1I2U.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1268088387 ^ -1268071445), rnX5ZWl6vk8.ToString(), "");
                // Exactly one of the three branches adds an entry, so this block always
                // contributes one entry to the first section. Each branch passes its own key
                // expression.
                if (c)
                {
                    // hex starts empty. If FDiMWGVvrT returns an array of length zero, the entry
                    // is still written, with an empty value.
                    var hex = "";
                    // FDiMWGVvrT is called again for every length check and every element read,
                    // which is 2n+1 calls for n elements. The loop reads consistent data only if
                    // every call returns the same contents.
                    for (int i = 0; i < FLe5ZpZEB31.FDiMWGVvrT().Length; i++)
                    {
                        // Each element is formatted with the same format string and appended with
                        // no separator. Three elements give three formatted pieces back to back,
                        // so readers split the result only by the width of each piece.
                        hex += FLe5ZpZEB31.FDiMWGVvrT()[i].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-2006637485 ^ -320600439 ^ 1686176126));
                    }
                    // hex is already a string, so ToString returns the same text.
                    section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(372494419 ^ 372478509), hex.ToString(), "");
                }
                else if (d)
                {
                    // In this branch the string returned by VWb5AiVZKC8 is stored as it is, with
                    // no further formatting.
                    section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(528314126 ^ 528297328), FLe5ZpZEB31.VWb5AiVZKC8(), "");
                }
                else
                {
                    // When neither flag is set, the field's own ToString text is stored.
                    section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1098381737 ^ 1098365911), FLe5ZpZEB31.ToString(), "");
                }
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(791213395 ^ 791197639), fY85ZEtba0H.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-829704949 ^ -829687883), kZA5ZMO8dl5.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(858625001 ^ 858640691), nvg5Zxkkpgc.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1110630523 ^ 1110614663), Wjp5ZueQ7tI.ToString(), "");
                // pairs accumulates every key/value pair of JtY56yCYRSi into one string, which
                // becomes a single entry.
                var pairs = "";
                // The enumerator's Key and Value are read directly, so pairs come out in whatever
                // order this enumerator yields them. Nothing here sorts them.
                var enumerator = JtY56yCYRSi.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    // Each pair is the escaped key, a joiner, the escaped value and a terminator.
                    // The terminator follows every pair, including the last, unlike the list
                    // separator above. Two pairs give k1 joiner v1 terminator k2 joiner v2
                    // terminator. Key and value are escaped separately, so the joiner and the
                    // terminator are untouched at this stage.
                    pairs += enumerator.Key.ToString().Replace(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(45555859 ^ 45573041), JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(146987422 ^ 146971318)).Replace(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1243163813 ^ 1243155013), JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-351045232 ^ -351061336))
                        + JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1503497163 ^ -1503505707) + enumerator.Value.ToString().Replace(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1598617450 ^ -1598600268), JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1358952256 ^ -1358935064)).Replace(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-14975161 ^ -14984793), JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(105082306 ^ 105066234)) + JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-322325265 ^ -322334193);
                }
                // This replacement runs once over the whole accumulated text, including the
                // joiners and terminators. It can therefore rewrite those too, and it can match
                // text that spans two adjacent pairs.
                pairs = pairs.Replace(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-62648358 ^ -62642694), JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-545179806 ^ -545164246));
                // With an empty collection, pairs stays empty and this entry is still written with
                // an empty value, unlike the list entry, which is omitted when empty.
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1058325860 ^ -1058309678), pairs, "");
                // This is the last entry of the first section. It must stay before the hand-off
                // below to end up in that section.
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(536340310 ^ 536323294), laq56WVsYWW.ToString(), "");
                // After this call the method no longer touches this section object. The variable
                // is rebound to a new section on the next line.
                result.FtVMRMKAh4().mjt5vLF610s(section);

                // The second section starts here. Entries from here on belong to it until the next
                // hand-off.
                section = new EmrQBB5v9OqksWljcCdO(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1528786304 ^ -1528770232));
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1005180274 ^ 1005164180), qxW5ZCVCU0I.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-805060313 ^ -805075649), qLN5ZqOegET.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1692473435 ^ -1692490769), d8C5ZtUcc19.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(797919036 ^ 797901634), DvJ5ZYNeK2r.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-805060313 ^ -805075563), c0S5ZS6uiyc.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(45555859 ^ 45573219), PQi56kfQZuk.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-310769367 ^ -310752227), ss956npPDVV.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-874178481 ^ -874160837), FtF569MIuIF.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-874178481 ^ -874160647), TaU5ZjaNhgw.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(536340310 ^ 536322394), OsH5ZcsO9sy.ToString(), "");
                // This value is a constant. bool.ToString gives "False", so the entry holds the
                // same text on every call regardless of state.
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1756324301 ^ -1756309387), false.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1178752158 ^ 1178735340), M3V5ZzL346r.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(797919036 ^ 797901220), bks56TCmyMX.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-86285208 ^ -86301994), ICe56RVJOvX.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-544110345 ^ -544092641), WIs56H9csuR.ToString(), "");
                // OsH5ZcsO9sy is also written a few entries above under a different key. Both keys
                // therefore always hold the same text.
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-11708438 ^ -11726620), OsH5ZcsO9sy.ToString(), "");
                // The year, month and day are each formatted with their own format string and
                // joined with nothing between them. How the text splits back into its three parts
                // depends entirely on the widths those formats produce.
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1487116058 ^ -1487130658), bgH5ZsI10C7.Year.ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-14975161 ^ -14983957)) + bgH5ZsI10C7.Month.ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-2006637485 ^ -320600439 ^ 1686176110)) + bgH5ZsI10C7.Day.ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1243163813 ^ 1243156241)), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1822354355 ^ 916187366 ^ -1510294561), hCO56VcYg3N.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-913959160 ^ -913944404), ggQ56aeS5nU.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(45555859 ^ 45573967), gi4565S3asB.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-286512951 ^ -286498577), krp567jJV4Z.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(512473012 ^ 512491494), dj6560907ap.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1792136708 ^ 1792122490), STt56GgoQuQ.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(572182555 ^ 572168371), JKx56wABxxl.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-195987672 ^ -196001804), g5v56DnFXT3.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1349085811 ^ -1349067603), qc856haPjFT.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1645205680 ^ -1645187584), HfU56gwIsik.ToString(), "");
                // This is built from the same date as the earlier date entry, but with its own set of format
                // strings. The two entries can differ only by how those formats render the parts.
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1840875599 ^ 1840890309), bgH5ZsI10C7.Year.ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-351045232 ^ -351053252)) + bgH5ZsI10C7.Month.ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(528314126 ^ 528305338)) + bgH5ZsI10C7.Day.ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1098381737 ^ 1098373661)), "");
                // This is the first entry after the second date entry. The remaining entries of
                // the second section are plain ToString values.
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1469663096 ^ 1469648590), ILu56mZxyy4.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-936572659 ^ -936557811), IIl5ZiQJWVG.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(615336104 ^ 615318270), DYG56PT8HtD.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1730490573 ^ 1730509401), KV3562aeHTX.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(329105024 ^ 329118812), Vd756dVTug8.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(858625001 ^ 858642629), IMd56AXx3g1.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1818539356 ^ -1818557958), EwE566v9Evi.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-936572659 ^ -936557927), dnW56QyPDnx.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(83335285 ^ 83350451), IQO56KPoilw.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-17238424 ^ -17252976), KXi56Lhp5M8.ToString(), "");
                // A second date field, XKC56ZSsWFF, is assembled with the same year, month and day
                // pattern. Its parts are also joined with no separators.
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1840875599 ^ 1840890999), XKC56ZSsWFF.Year.ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(235623763 ^ 235632383)) + XKC56ZSsWFF.Month.ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(536340310 ^ 536331490)) + XKC56ZSsWFF.Day.ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-544110345 ^ -544101565)), "");
                // The second section is handed to the result after the first, which keeps the
                // documented section order.
                result.FtVMRMKAh4().mjt5vLF610s(section);

                // The third section is the shortest. It ends the document.
                section = new EmrQBB5v9OqksWljcCdO(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-913959160 ^ -913941662));
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(235623763 ^ 235608367), skZ56B8nUMG.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(895693312 ^ 895712926), wGe56eDUquZ.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(791213395 ^ 791198107), Udt56lrBmRC.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-195987672 ^ -196002862), sMt56XVZxTk.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1645205680 ^ -1645188494), nbW56IJCrRL.ToString(), "");
                // This entry is always written with an empty value, like the two fixed empty
                // entries in the first section.
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1467853659 ^ -1467868687), "", "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(45555859 ^ 45575439), Ddp56f3WP0B.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1360380494 ^ 1360367518), AlG56bHgW6X.ToString(), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1187213213 ^ -1187193245), SCu56OmSTyd.ToString(), "");
                // Unlike their neighbours, this value and the next are converted by the static
                // helper Ytu5FtqwHuL on the nested class q0IsF65FEZBZGI8G9yju rather than by
                // ToString. Any change to how these two values are written goes through that
                // helper.
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1259625962 ^ -1259606954), ThTOP652GfopggGyrro5.q0IsF65FEZBZGI8G9yju.Ytu5FtqwHuL(v2756N3Xety), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1606934006 ^ 721216873 ^ 1966831331), ThTOP652GfopggGyrro5.q0IsF65FEZBZGI8G9yju.Ytu5FtqwHuL(LZw563i002n), "");
                section.Omt5vb549N5(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(895693312 ^ 895712436), Lxm56vgvy2M.ToString(), "");
                // Adding the third section last completes the fixed first, second, third order.
                result.FtVMRMKAh4().mjt5vLF610s(section);
                // The returned document holds the three sections in the order they were added.
                return result;
            }
        }
    }
}
