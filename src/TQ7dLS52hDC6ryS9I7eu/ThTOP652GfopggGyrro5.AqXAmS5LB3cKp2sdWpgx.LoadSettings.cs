/*
 * Loads settings into the fields of the enclosing class from three sections, read one after
 * another through c.FtVMRMKAh4().aIUX1Mfte7, with every key text produced by wwq5Nl2S8DO. Most
 * values are booleans, alongside strings, integers, a list, key/value pairs, an enum value and two
 * dates. Each block tests the lookup for null, converts the value, and either falls back to a
 * fixed default or keeps the field's previous value. Some reads are unguarded, so a missing or
 * malformed value throws out of the method. Order matters because section is reassigned twice and
 * some defaults come from values read earlier.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TQ7dLS52hDC6ryS9I7eu
{
    internal sealed partial class ThTOP652GfopggGyrro5
    {
        internal sealed partial class AqXAmS5LB3cKp2sdWpgx
        {
			/// <summary>
			/// Writes fields in place and returns nothing, so a throw from an unguarded read leaves
			/// earlier fields updated and later ones as they were before the call.
			/// </summary>
			public void ppd5LFC0wEM(ThTOP652GfopggGyrro5.NIKt1f5rlQkV4latqc8x c)
			{
				// Every lookup up to the first reassignment of section reads from this section.
				ThTOP652GfopggGyrro5.EmrQBB5v9OqksWljcCdO section = c.FtVMRMKAh4().aIUX1Mfte7(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~53595807 ^ -53607066));
				// Unguarded. bool.Parse throws on null or on text other than true or false (any
				// case, surrounding whitespace allowed), and that throw ends the method before any
				// other field is set.
				GQw5LWjoqbk = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1037648770 ^ -1037662124)));
				try
				{
					// The common flag pattern: a null lookup picks the default, and a parse
					// failure reaches the catch and picks the same default, so the field is always
					// assigned. For example, "yes" throws FormatException and gives false.
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~-123689609 ^ 123695086)) != null)
					{
						CD05LJggJKL = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(544284300 << 1 ^ 1088555134)));
					}
					else
					{
						CD05LJggJKL = false;
					}
				}
				catch
				{
					CD05LJggJKL = false;
				}
				try
				{
					// Same guarded pattern with false as the default. Only a value that bool.Parse
					// accepts overrides it.
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-988157294 ^ -988160236)) != null)
					{
						RZN5L4aalER = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-2137215818 ^ -2137220816)));
					}
					else
					{
						RZN5L4aalER = false;
					}
				}
				catch
				{
					RZN5L4aalER = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-753105858 + -1684102112) ^ 1857756214)) != null)
					{
						// Unlike the flags before it, this one falls back to true, both when the
						// key is absent and when the text is malformed.
						T5C5LpPxosL = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1458677956 ^ -1458674860)));
					}
					else
					{
						// True here is the absent-key default. The catch below repeats it for
						// malformed text.
						T5C5LpPxosL = true;
					}
				}
				catch
				{
					T5C5LpPxosL = true;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-2082409344 + 895196131) ^ -1187208013)) != null)
					{
						y8o5LEBmWGj = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-753105858 + -1684102112) ^ 1857756302)));
					}
					else
					{
						y8o5LEBmWGj = false;
					}
				}
				catch
				{
					y8o5LEBmWGj = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1098381737 ^ 1098370313)) != null)
					{
						TQn5ZNqPgtO = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-62648358 ^ -62637190)));
					}
					else
					{
						TQn5ZNqPgtO = false;
					}
				}
				catch
				{
					TQn5ZNqPgtO = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1007773645 ^ 1007768301)) != null)
					{
						// The value goes through three Replace calls in sequence, each seeing the
						// previous call's output, and is then split on ';'. RemoveEmptyEntries
						// drops empty pieces, so "a;;b;" gives two entries and a value made only
						// of separators gives none.
						string[] array = unchecked(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-500511438 ^ -500500462))).Replace(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1300515014 << 3 ^ 1814187000), JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(897892584 - 92194097 ^ 805687725)).Replace(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1412057956 >> 3 ^ -176520311), JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~-1330216385 ^ 1330206676)).Replace(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-(-698278515) ^ 698275697), JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1274481614 - -776609753 ^ -497854679)).Split(new char[]
						{
							';'
						}, StringSplitOptions.RemoveEmptyEntries);
						// The list is cleared only on this present-key path. When the lookup is
						// null, the list keeps whatever it held before the call.
						nPT5L1xF6jp.Clear();
						// An empty split still leaves exactly one entry, the fixed string added on
						// the next line.
						if (array.Length == 0)
						{
							nPT5L1xF6jp.Add(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~545179805 ^ -545192818));
						}
						else if (!array[0].Contains(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1513356754 ^ -1513336284)) && !array[0].Contains(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(293522717 ^ 293510463)))
						{
							// This branch runs when the first configured entry contains neither
							// tested substring. A fixed entry is placed ahead of the configured
							// ones, so the list ends with array.Length + 1 items.
							nPT5L1xF6jp.Add(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-(-616357957)) ^ 616354729));
						}
						// Configured entries follow any fixed entry in their original order.
						nPT5L1xF6jp.AddRange(array);
					}
				}
				catch
				{
					// Any exception during the rebuild leaves the list empty rather than partly
					// filled.
					nPT5L1xF6jp.Clear();
				}
				// Reset on every call. Nothing in this method reads a configured value into it.
				HZp5LUDyDw6 = "";
				// Trimmed on read, while the next two string fields below it are stored exactly as
				// returned. Absence and failure both give an empty string.
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1178752158 ^ 1178755404)) != null)
					{
						aOg5LMOaUqN = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-697976480 ^ -697987918)).Trim();
					}
					else
					{
						aOg5LMOaUqN = "";
					}
				}
				catch
				{
					aOg5LMOaUqN = "";
				}
				try
				{
					// Trimmed like the value above. Leading and trailing whitespace never reach
					// the field.
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(205712463 ^ 205707689)) != null)
					{
						iFb5LxB7w1c = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-(-858625001)) ^ 858629647)).Trim();
					}
					else
					{
						iFb5LxB7w1c = "";
					}
				}
				catch
				{
					iFb5LxB7w1c = "";
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~-123689609 ^ 123694962)) != null)
					{
						// Stored untrimmed, so surrounding spaces in the setting are kept.
						YQS5LudLfTU = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-702024547 ^ 578456475 ^ -195212548));
					}
					else
					{
						YQS5LudLfTU = "";
					}
				}
				catch
				{
					YQS5LudLfTU = "";
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-321549112 << 6 ^ 895681558)) != null)
					{
						ift5Lt0hBHs = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(105082306 ^ 105077716));
					}
					else
					{
						ift5Lt0hBHs = "";
					}
				}
				catch
				{
					ift5Lt0hBHs = "";
				}
				// No try block: a present but malformed value throws out of the method, unlike the
				// guarded flags around it.
				if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(373717013 ^ 373706441)) != null)
				{
					yCh5ZvbtX7E = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(2035697063 + 775578143) ^ -1483697894)));
				}
				else
				{
					yCh5ZvbtX7E = false;
				}
				// Also unguarded, with false as the default when the key is absent.
				if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1513356754 ^ -1513343704)) != null)
				{
					l5g5ZLoAZwJ = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~-123689609 ^ 123694478)));
				}
				else
				{
					l5g5ZLoAZwJ = false;
				}
				// The catch below is empty. A parse failure therefore keeps the field's value from
				// before this call, and true is applied only when the key is absent.
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-988157294 ^ -988160580)) != null)
					{
						w8L5LqrNj4Y = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-999560382 ^ -999564180)));
					}
					else
					{
						w8L5LqrNj4Y = true;
					}
				}
				catch
				{
				}
				// Same rule as the block above (a malformed value keeps the old value), with false
				// as the absent-key default.
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(600895083 ^ 600889649)) != null)
					{
						dOM5LSaJmIt = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(2035697063 + 775578143) ^ -1483698020)));
					}
					else
					{
						dOM5LSaJmIt = false;
					}
				}
				catch
				{
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(105082306 ^ 105077314)) != null)
					{
						xGl5LjXFI87 = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1302169820 ^ -1302183772)));
					}
					else
					{
						xGl5LjXFI87 = false;
					}
				}
				catch
				{
					xGl5LjXFI87 = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1458677956 ^ -1458675466)) != null)
					{
						rnH5LcBR4uN = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-(-616357957)) ^ 616355727)));
					}
					else
					{
						// True is applied only for an absent key. The empty catch means bad text
						// leaves the earlier value.
						rnH5LcBR4uN = true;
					}
				}
				catch
				{
				}
				// An empty catch again: only absence resets this field to false, and a parse
				// failure keeps the prior value.
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-368823053 - -46497788) ^ -322338029)) != null)
					{
						kZM5ZVgafDV = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-(-1406531437)) ^ 1406517393)));
					}
					else
					{
						kZM5ZVgafDV = false;
					}
				}
				catch
				{
				}
				// From here the guarded blocks go back to assigning their default in the catch as
				// well, so these fields are always set.
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-310769367 ^ -310759113)) != null)
					{
						wBc5Ls4NY2c = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1116963402 << 6 ^ -1528780130)));
					}
					else
					{
						wBc5Ls4NY2c = false;
					}
				}
				catch
				{
					wBc5Ls4NY2c = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~-1330216385 ^ 1330201988)) != null)
					{
						Oqg5ZThXijd = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1669338065 ^ -967867923 ^ -1513117064)));
					}
					else
					{
						Oqg5ZThXijd = false;
					}
				}
				catch
				{
					Oqg5ZThXijd = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(350662955 ^ 350652767)) != null)
					{
						udt5L8LCWmV = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1116963402 << 6 ^ -1528780044)));
					}
					else
					{
						udt5L8LCWmV = true;
					}
				}
				catch
				{
					udt5L8LCWmV = true;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1005180274 ^ 1005186512)) != null)
					{
						pbx5LzmRfre = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1024946024 >> 1 ^ 512462614)));
					}
					else
					{
						pbx5LzmRfre = false;
					}
				}
				catch
				{
					pbx5LzmRfre = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-874178481 ^ -874176353)) != null)
					{
						x2H5Zf56UHd = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(242793803 >> 6 ^ 3791397)));
					}
					else
					{
						x2H5Zf56UHd = false;
					}
				}
				catch
				{
					x2H5Zf56UHd = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1756324301 ^ -1756321995)) != null)
					{
						UXt5ZbBqRN5 = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-(-1406531437)) ^ 1406520939)));
					}
					else
					{
						// Defaults to true on both absence and parse failure, as do several later
						// flags.
						UXt5ZbBqRN5 = true;
					}
				}
				catch
				{
					UXt5ZbBqRN5 = true;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~805060312 ^ -805046153)) != null)
					{
						R0d5ZOt2MnA = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1822354355 ^ 916187366 ^ -1510291973)));
					}
					else
					{
						R0d5ZOt2MnA = true;
					}
				}
				catch
				{
					R0d5ZOt2MnA = true;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-293004625 - -821318751) ^ 528307860)) != null)
					{
						jlm5ZR11L6A = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(372494419 ^ 372500937)));
					}
					else
					{
						jlm5ZR11L6A = false;
					}
				}
				catch
				{
					jlm5ZR11L6A = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(209762526 ^ 209748320)) != null)
					{
						qWa5ZHKryfT = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-(-1052220915)) ^ 1052222541)));
					}
					else
					{
						qWa5ZHKryfT = false;
					}
				}
				catch
				{
					qWa5ZHKryfT = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1111014727 ^ -1111000227)) != null)
					{
						EmC5ZaKWbqL = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-293004625 - -821318751) ^ 528307946)));
					}
					else
					{
						EmC5ZaKWbqL = false;
					}
				}
				catch
				{
					EmC5ZaKWbqL = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1162463697 ^ 1162474435)) != null)
					{
						Fg55Z5Lm7Na = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-697976480 ^ -697990286)));
					}
					else
					{
						Fg55Z5Lm7Na = false;
					}
				}
				catch
				{
					Fg55Z5Lm7Na = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-1926971522 - 179888112) ^ -2106858058)) != null)
					{
						opj5Zww3QEN = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-(-1527648097)) ^ 1527657817)));
					}
					else
					{
						opj5Zww3QEN = false;
					}
				}
				catch
				{
					opj5Zww3QEN = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-608137315 ^ -608127551)) != null)
					{
						wqT5ZDn8NSl = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1686126377 << 2 ^ -1845442824)));
					}
					else
					{
						wqT5ZDn8NSl = false;
					}
				}
				catch
				{
					wqT5ZDn8NSl = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(2098486730 << 2 ^ -195998290)) != null)
					{
						Hcn5Z79CfvC = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-500511438 ^ -500500556)));
					}
					else
					{
						Hcn5Z79CfvC = false;
					}
				}
				catch
				{
					Hcn5Z79CfvC = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1513356754 ^ -1513342730)) != null)
					{
						c5j5Z0WCrYv = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1663844630 ^ 1663859662)));
					}
					else
					{
						c5j5Z0WCrYv = false;
					}
				}
				catch
				{
					c5j5Z0WCrYv = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1776751461 ^ -446352096 ^ -1937629883)) != null)
					{
						Urh5ZGwl6Fq = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(1856926606 + 339822610) ^ -2098233184)));
					}
					else
					{
						Urh5ZGwl6Fq = false;
					}
				}
				catch
				{
					Urh5ZGwl6Fq = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1669338065 ^ -967867923 ^ -1513117552)) != null)
					{
						xNm5ZhjohgB = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1259625962 ^ -1259628358)));
					}
					else
					{
						xNm5ZhjohgB = false;
					}
				}
				catch
				{
					xNm5ZhjohgB = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1378233004 ^ -615583364 ^ -1989615362)) != null)
					{
						mtF5ZgCQ2jt = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1503497163 ^ -1503506661)));
					}
					else
					{
						mtF5ZgCQ2jt = false;
					}
				}
				catch
				{
					mtF5ZgCQ2jt = false;
				}
				try
				{
					// Another true-default flag, applied when the key is missing or the text is
					// not a boolean.
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1268088387 ^ -1268073741)) != null)
					{
						vHE5ZmGuB7r = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(896732796 ^ 896742706)));
					}
					else
					{
						vHE5ZmGuB7r = true;
					}
				}
				catch
				{
					vHE5ZmGuB7r = true;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(166670571 >> 1 ^ 83338011)) != null)
					{
						XJv5ZBWG1hB = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(598004212 ^ 598010522)));
					}
					else
					{
						XJv5ZBWG1hB = true;
					}
				}
				catch
				{
					XJv5ZBWG1hB = true;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1686126377 << 2 ^ -1845442786)) != null)
					{
						w6F5ZZ4dxpQ = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-2004244473 - 1857746350) ^ 432966115)));
					}
					else
					{
						w6F5ZZ4dxpQ = false;
					}
				}
				catch
				{
					w6F5ZZ4dxpQ = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(476351798 - -923200362) ^ 1399538522)) != null)
					{
						xTC5Zecci7J = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1669338065 ^ -967867923 ^ -1513117242)));
					}
					else
					{
						xTC5Zecci7J = false;
					}
				}
				catch
				{
					xTC5Zecci7J = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~-1330216385 ^ 1330201068)) != null)
					{
						GZI5ZkZk4Tu = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-(-1406531437)) ^ 1406520129)));
					}
					else
					{
						GZI5ZkZk4Tu = false;
					}
				}
				catch
				{
					GZI5ZkZk4Tu = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-368823053 - -46497788) ^ -322336637)) != null)
					{
						qvx5Zn5dA85 = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~-791213396 ^ 791202111)));
					}
					else
					{
						qvx5Zn5dA85 = false;
					}
				}
				catch
				{
					qvx5Zn5dA85 = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-662184160 ^ -662183028)) != null)
					{
						r3V5Z90J68c = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~-123689609 ^ 123692580)));
					}
					else
					{
						r3V5Z90J68c = false;
					}
				}
				catch
				{
					r3V5Z90J68c = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-615630299 << 4 ^ -1260151110)) != null)
					{
						eMO5ZlmnD8l = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1178752158 ^ 1178757236)));
					}
					else
					{
						eMO5ZlmnD8l = false;
					}
				}
				catch
				{
					eMO5ZlmnD8l = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-2083364681 + 596248623) ^ -1487120938)) != null)
					{
						RbX5ZXjfR9l = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1438703128 ^ 1438704424)));
					}
					else
					{
						RbX5ZXjfR9l = false;
					}
				}
				catch
				{
					RbX5ZXjfR9l = false;
				}
				try
				{
					// True is chosen for an absent key and for unparsable text alike.
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-753105858 + -1684102112) ^ 1857754420)) != null)
					{
						IIJ5ZImGAUo = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(518221773 - -842158721) ^ 1360396068)));
					}
					else
					{
						IIJ5ZImGAUo = true;
					}
				}
				catch
				{
					IIJ5ZImGAUo = true;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~-1330216385 ^ 1330200664)) != null)
					{
						EYC5Z36cRDx = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1686126377 << 2 ^ -1845444292)));
					}
					else
					{
						EYC5Z36cRDx = false;
					}
				}
				catch
				{
					EYC5Z36cRDx = false;
				}
				// Integer setting. Convert.ToInt32 turns "12" into 12 and throws for "abc" or for
				// a number outside the Int32 range. Either failure, or a missing key, gives 9.
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(518221773 - -842158721) ^ 1360396178)) != null)
					{
						eiW5ZPUy7IN = Convert.ToInt32(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(600895083 ^ 600888247)));
					}
					else
					{
						eiW5ZPUy7IN = 9;
					}
				}
				catch
				{
					eiW5ZPUy7IN = 9;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-10193281 ^ -10205101)) != null)
					{
						H145Z2wF0wE = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~1467853658 ^ -1467848055)));
					}
					else
					{
						H145Z2wF0wE = false;
					}
				}
				catch
				{
					H145Z2wF0wE = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-(-698278515)) ^ 698277119)) != null)
					{
						giP5ZQKNg0s = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~-415802907 ^ 415799446)));
					}
					else
					{
						giP5ZQKNg0s = false;
					}
				}
				catch
				{
					giP5ZQKNg0s = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-1358161388 - 1095930309) ^ 1840887469)) != null)
					{
						G2A5ZKsppwZ = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-344389601 ^ -344377603)));
					}
					else
					{
						G2A5ZKsppwZ = true;
					}
				}
				catch
				{
					G2A5ZKsppwZ = true;
				}
				// Absence sets true, but the empty catch leaves the previous value when the text
				// fails to parse. The block after this one behaves the same way.
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1910500102 ^ -1910494228)) != null)
					{
						krB5LYf6dq3 = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~-1469663097 ^ 1469675630)));
					}
					else
					{
						krB5LYf6dq3 = true;
					}
				}
				catch
				{
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(242793803 >> 6 ^ 3792319)) != null)
					{
						rW65ZFk71sY = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1116963402 << 6 ^ -1528779318)));
					}
					else
					{
						rW65ZFk71sY = true;
					}
				}
				catch
				{
				}
				// Unguarded, defaulting to true when absent. A malformed value throws out of the
				// method.
				if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(1739740371 - -956609475) ^ -1598601074)) != null)
				{
					yEc5Zy9UDYl = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-2082409344 + 895196131) ^ -1187196805)));
				}
				else
				{
					yEc5Zy9UDYl = true;
				}
				// Stored as returned, with no null check, so this field may hold null.
				iTb5LCIDmvH = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1569123336 ^ -1569107060));
				// Not guarded: a null lookup makes the Replace call throw and stops the method.
				// Otherwise every occurrence of the token from wwq5Nl2S8DO becomes the local
				// machine name, so a value holding the token twice gets the name twice.
				wyH5Z1ajCUs = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-706740603 ^ -706757057)).Replace(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1110630523 ^ 1110618189), Environment.MachineName);
				// Raw value, possibly null, with no fallback.
				vLu5ZJRXXaO = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-697976480 ^ -697960342));
				try
				{
					// No trimming here. Absence or failure gives an empty string.
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-2137215818 ^ -2137199228)) != null)
					{
						hyq5ZU6VVhm = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(892225905 >> 1 ^ 446129546));
					}
					else
					{
						hyq5ZU6VVhm = "";
					}
				}
				catch
				{
					hyq5ZU6VVhm = "";
				}
				try
				{
					// Read once, with null mapped to an empty string and a thrown lookup also
					// giving an empty string, so the field is never null after this block.
					xsH5ZoFUn99 = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(897892584 - 92194097) ^ 805681991));
					if (xsH5ZoFUn99 == null)
					{
						xsH5ZoFUn99 = "";
					}
				}
				catch
				{
					xsH5ZoFUn99 = "";
				}
				try
				{
					// Same null-to-empty rule, applied through an explicit null test before the
					// read.
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1273723939 ^ -1273708189)) != null)
					{
						kZA5ZMO8dl5 = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-753105858 + -1684102112) ^ 1857776352));
					}
					else
					{
						kZA5ZMO8dl5 = "";
					}
				}
				catch
				{
					kZA5ZMO8dl5 = "";
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-697976480 ^ -697959494)) != null)
					{
						nvg5Zxkkpgc = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1238213970 << 1 ^ -1818556290));
					}
					else
					{
						// Absence falls back to a string from wwq5Nl2S8DO rather than to an empty
						// string. The catch calls wwq5Nl2S8DO with a different argument, so the
						// two fallbacks need not be equal.
						nvg5Zxkkpgc = JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-(-1527648097)) ^ 1527653503);
					}
				}
				catch
				{
					nvg5Zxkkpgc = JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(166670571 >> 1 ^ 83342187);
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-662184160 ^ -662200868)) != null)
					{
						Wjp5ZueQ7tI = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-344389601 ^ -344372509));
					}
					else
					{
						Wjp5ZueQ7tI = JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-458256786 ^ -458250776);
					}
				}
				catch
				{
					Wjp5ZueQ7tI = JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-988157294 ^ -988167916);
				}
				// Trimmed only when present. An absent key leaves this field null, not empty, and
				// readers of it need to allow for that.
				NT95ZdQDrOZ = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(166670571 >> 1 ^ 83351855));
				if (NT95ZdQDrOZ != null)
				{
					NT95ZdQDrOZ = NT95ZdQDrOZ.Trim();
				}
				try
				{
					JaN5Zrj1u8u = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(999564604 ^ 999580834));
					if (JaN5Zrj1u8u == null)
					{
						JaN5Zrj1u8u = "";
					}
				}
				catch
				{
					JaN5Zrj1u8u = "";
				}
				try
				{
					uQr5ZAhqDn5 = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~-1386809184 ^ 1386825359));
					if (uQr5ZAhqDn5 == null)
					{
						uQr5ZAhqDn5 = "";
					}
				}
				catch
				{
					uQr5ZAhqDn5 = "";
				}
				// Unguarded first-section flag. A missing or malformed value throws here and skips
				// everything after it.
				PgN5Z6G1I2U = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(205712463 ^ 205696597)));
				// Both non-null and non-empty are required before parsing. Otherwise there is no
				// else branch and the field keeps its previous value, while non-empty text that is
				// not a boolean throws out of the method.
				if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(105082306 ^ 105066388)) != null && section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1663844630 ^ 1663828800)).Length > 0)
				{
					rnX5ZWl6vk8 = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-500511438 ^ -500527260)));
				}
				// The raw value, which may be null, is passed straight to FLe5ZpZEB31.XRf5AcWOfgi
				// without any check.
				FLe5ZpZEB31.XRf5AcWOfgi(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1268088387 ^ -1268071485)));
				fY85ZEtba0H =section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-368823053 - -46497788) ^ -322308485));
				// Split on '|' without a null check, so an absent key throws here. The pieces are
				// taken as alternating keys and values.
				string[] array2 = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(105082306 ^ 105066124)).Split(new char[]
				{
					'|'
				});
				// Length / 2 is integer division, so an odd trailing piece is dropped. For
				// "a|b|c|d|e", Length is 5 and the loop runs twice, adding (a,b) and (c,d). An
				// empty string splits into one piece and adds nothing.
				for (int i = 0; i < array2.Length / 2; i++)
				{
					// Each half goes through its own two Replace calls before Add. The collection
					// is not cleared in this method, so pairs are added on top of anything it
					// already holds.
					JtY56yCYRSi.Add(array2[i * 2].Replace(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1058325860 ^ -1058309708), JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1669338065 ^ -967867923 ^ -1513107170)).Replace(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-165252163 ^ -165269371), JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1111014727 ^ -1111006119)), array2[i * 2 + 1].Replace(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-2100553004 ^ -2100536836), JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(999564604 ^ 999581214)).Replace(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-988157294 ^ -988173910), JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~1692473434 ^ -1692483259)));
				}
				// Last read from the first section, and unguarded.
				laq56WVsYWW = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-1358161388 - 1095930309) ^ 1840892871)));
				// Switches to the second section. Every lookup from here until the next
				// reassignment reads from it.
				section = c.FtVMRMKAh4().aIUX1Mfte7(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-62648358 ^ -62632942));
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-969571396 ^ -969553398)) != null)
					{
						ILu56mZxyy4 = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(373717013 ^ 373698979)));
					}
					else
					{
						ILu56mZxyy4 = true;
					}
				}
				catch
				{
					ILu56mZxyy4 = true;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1503497163 ^ -1503510987)) != null)
					{
						// No else branch: an absent key keeps the earlier value, while a lookup
						// that throws sets an empty string.
						IIl5ZiQJWVG = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1822354355 ^ 916187366 ^ -1510295893));
					}
				}
				catch
				{
					IIl5ZiQJWVG = "";
				}
				qxW5ZCVCU0I = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~-791213396 ^ 791197365)));
				// Parsed without a guard and then copied into three fields as their shared
				// default, so it must come before the three override blocks below. With this value
				// True, a missing override key leaves its field true, and an override of "False"
				// changes only that one field.
				c0S5ZS6uiyc = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1302169820 ^ -1302187114)));
				ss956npPDVV = c0S5ZS6uiyc;
				FtF569MIuIF = c0S5ZS6uiyc;
				PQi56kfQZuk = c0S5ZS6uiyc;
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-988157294 ^ -988172378)) != null)
					{
						ss956npPDVV = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-697976480 ^ -697959340)));
					}
					else
					{
						ss956npPDVV = c0S5ZS6uiyc;
					}
				}
				catch
				{
					// A malformed override falls back to the shared value parsed above, not to a
					// fixed constant.
					ss956npPDVV = c0S5ZS6uiyc;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-416702189 ^ -416684789)) != null)
					{
						qLN5ZqOegET = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-697976480 ^ -697959048)));
					}
					else
					{
						qLN5ZqOegET = true;
					}
				}
				catch
				{
					qLN5ZqOegET = true;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1822354355 ^ 916187366 ^ -1510295073)) != null)
					{
						FtF569MIuIF = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~545179805 ^ -545164778)));
					}
					else
					{
						FtF569MIuIF = c0S5ZS6uiyc;
					}
				}
				catch
				{
					FtF569MIuIF = c0S5ZS6uiyc;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1378233004 ^ -615583364 ^ -1989632224)) != null)
					{
						PQi56kfQZuk = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1606934006 ^ 721216873 ^ 1966832751)));
					}
					else
					{
						PQi56kfQZuk = c0S5ZS6uiyc;
					}
				}
				catch
				{
					PQi56kfQZuk = c0S5ZS6uiyc;
				}
				try
				{
					// Defaults to true when the key is missing or the text is not a boolean.
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~-415802907 ^ 415818668)) != null)
					{
						TaU5ZjaNhgw = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-(-1527648097)) ^ 1527663319)));
					}
					else
					{
						TaU5ZjaNhgw = true;
					}
				}
				catch
				{
					TaU5ZjaNhgw = true;
				}
				// Unguarded, with true as the absent default. Bad text throws out of the method.
				if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1098381737 ^ 1098366435)) != null)
				{
					d8C5ZtUcc19 = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(242793803 >> 6 ^ 3778239)));
				}
				else
				{
					d8C5ZtUcc19 = true;
				}
				try
				{
					// Guarded, so absence and bad text both give true.
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(598004212 ^ 597988746)) != null)
					{
						DvJ5ZYNeK2r = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1268088387 ^ -1268070973)));
					}
					else
					{
						DvJ5ZYNeK2r = true;
					}
				}
				catch
				{
					DvJ5ZYNeK2r = true;
				}
				if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~-791213396 ^ 791196253)) != null)
				{
					OsH5ZcsO9sy = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1358952256 ^ -1358934066)));
				}
				else
				{
					OsH5ZcsO9sy = false;
				}
				// Assigns the same field as the check above. When both checks complete, this
				// second lookup decides the final value.
				if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1006725861 ^ 1006709993)) != null)
				{
					OsH5ZcsO9sy = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~-123689609 ^ 123673732)));
				}
				else
				{
					OsH5ZcsO9sy = false;
				}
				// Forced to false on every call, whatever the configuration holds.
				LxU5Z8GkMy6 = false;
				// The three flags that follow are unguarded: absence gives false, and malformed
				// text throws out of the method.
				if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1058325860 ^ -1058311760)) != null)
				{
					IMd56AXx3g1 = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-753105858 + -1684102112) ^ 1857774450)));
				}
				else
				{
					IMd56AXx3g1 = false;
				}
				if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1300515014 << 3 ^ 1814171080)) != null)
				{
					KXi56Lhp5M8 = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1776751461 ^ -446352096 ^ -1937609283)));
				}
				else
				{
					KXi56Lhp5M8 = false;
				}
				if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1006725861 ^ 1006707131)) != null)
				{
					EwE566v9Evi = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-567956738 ^ -567942752)));
				}
				else
				{
					EwE566v9Evi = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1669338065 ^ -967867923 ^ -1513104984)) != null)
					{
						// Enum.Parse matches member names case-sensitively and also accepts
						// numeric text. An unknown name or a null goes to the empty catch, and the
						// field keeps its prior value.
						dnW56QyPDnx = (FZRM0G53P3rw7dlqQ9VA.i3uXXT533BdGnxASSFdv)Enum.Parse(typeof(FZRM0G53P3rw7dlqQ9VA.i3uXXT533BdGnxASSFdv), section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(1377187453 + -1183970125) ^ 193202340)));
					}
				}
				catch
				{
				}
				// Unguarded. It must parse, or the method stops here.
				hCO56VcYg3N = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-165252163 ^ -165268279)));
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(2130922675 ^ 2130905793)) != null)
					{
						M3V5ZzL346r = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1268088387 ^ -1268070449)));
					}
					else
					{
						M3V5ZzL346r = false;
					}
				}
				catch
				{
					M3V5ZzL346r = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1067732795 ^ -1067714979)) != null)
					{
						bks56TCmyMX = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-263309707 ^ -263294739)));
					}
					else
					{
						bks56TCmyMX = true;
					}
				}
				catch
				{
					bks56TCmyMX = true;
				}
				try
				{
					// Guarded with true as the fallback, like the block just above it.
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-458256786 ^ -458241840)) != null)
					{
						ICe56RVJOvX = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-(-1052220915)) ^ 1052236621)));
					}
					else
					{
						ICe56RVJOvX = true;
					}
				}
				catch
				{
					ICe56RVJOvX = true;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(518221773 - -842158721) ^ 1360364710)) != null)
					{
						WIs56H9csuR = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1581555754 ^ 1116476230 ^ -482932104)));
					}
					else
					{
						WIs56H9csuR = true;
					}
				}
				catch
				{
					WIs56H9csuR = true;
				}
				try
				{
					// Guarded with false as the fallback for both absence and bad text.
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-293004625 - -821318751) ^ 528296106)) != null)
					{
						ggQ56aeS5nU = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-958410265 >> 6 ^ -14993181)));
					}
					else
					{
						ggQ56aeS5nU = false;
					}
				}
				catch
				{
					ggQ56aeS5nU = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(183762857 ^ 183744629)) != null)
					{
						gi4565S3asB = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1606934006 ^ 721216873 ^ 1966833475)));
					}
					else
					{
						gi4565S3asB = false;
					}
				}
				catch
				{
					gi4565S3asB = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1058325860 ^ -1058311990)) != null)
					{
						DYG56PT8HtD = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(1377187453 + -1183970125) ^ 193202534)));
					}
					else
					{
						DYG56PT8HtD = false;
					}
				}
				catch
				{
					DYG56PT8HtD = false;
				}
				try
				{
					// Another guarded flag whose fallback is true.
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(2130922675 ^ 2130904615)) != null)
					{
						KV3562aeHTX = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1110630523 ^ 1110616815)));
					}
					else
					{
						KV3562aeHTX = true;
					}
				}
				catch
				{
					KV3562aeHTX = true;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-936572659 ^ -936557615)) != null)
					{
						Vd756dVTug8 = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(205712463 ^ 205694611)));
					}
					else
					{
						Vd756dVTug8 = false;
					}
				}
				catch
				{
					Vd756dVTug8 = false;
				}
				// String == compares contents. Only an exact, case-sensitive match selects
				// Trial_Days. Any other value, including null from an absent key, selects
				// Runtime_Minutes.
				if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-829704949 ^ -829686483)) == JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-615630299 << 4 ^ -1260129786))
				{
					krp567jJV4Z = FZRM0G53P3rw7dlqQ9VA.i3uXXT533BdGnxASSFdv.Trial_Days;
				}
				else
				{
					krp567jJV4Z = FZRM0G53P3rw7dlqQ9VA.i3uXXT533BdGnxASSFdv.Runtime_Minutes;
				}
				// Unguarded. Convert.ToInt32 maps null to 0, but non-numeric or out-of-range text
				// throws out of the method.
				dj6560907ap = Convert.ToInt32(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1792136708 ^ 1792122454)));
				// These integer blocks have no else and an empty catch, so a missing key or bad
				// text both leave the field's previous value.
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1606934006 ^ 721216873 ^ 1966830425)) != null)
					{
						IQO56KPoilw = Convert.ToInt32(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(105082306 ^ 105063940)));
					}
				}
				catch
				{
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(2072183583 + 2136498505) ^ -86299626)) != null)
					{
						STt56GgoQuQ = Convert.ToInt32(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-62648358 ^ -62634076)));
					}
				}
				catch
				{
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-693070532 << 1 ^ -1386126640)) != null)
					{
						JKx56wABxxl = Convert.ToInt32(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(600895083 ^ 600876739)));
					}
				}
				catch
				{
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(1739740371 - -956609475) ^ -1598603190)) != null)
					{
						// Unlike its neighbours, this integer is set to -1 when the key is absent
						// and again when the text fails to convert.
						g5v56DnFXT3 = Convert.ToInt32(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1116963402 << 6 ^ -1528767908)));
					}
					else
					{
						g5v56DnFXT3 = -1;
					}
				}
				catch
				{
					g5v56DnFXT3 = -1;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(910089473 - -1120617694) ^ 2030725375)) != null)
					{
						qc856haPjFT = Convert.ToInt32(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1111014727 ^ -1111028839)));
					}
				}
				catch
				{
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1067732795 ^ -1067714155)) != null)
					{
						HfU56gwIsik = Convert.ToInt32(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1395546296 ^ -1395528168)));
					}
				}
				catch
				{
				}
				// Reads fixed positions: characters 0–3 are the year, 4–5 the month and 6–7 the
				// day, each converted with Convert.ToInt32. A value shorter than eight characters,
				// non-digit text, or a month outside 1–12 throws, and the empty catch keeps the
				// previous date.
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1024946024 >> 1 ^ 512491070)) != null)
					{
						string text = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1606934006 ^ 721216873 ^ 1966829845)).Substring(0, 4);
						string text2 = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(105082306 ^ 105063496)).Substring(4, 2);
						string text3 = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1893908765 ^ 1893894295)).Substring(6, 2);
						bgH5ZsI10C7 = new DateTime(Convert.ToInt32(text), Convert.ToInt32(text2), Convert.ToInt32(text3));
					}
				}
				catch
				{
				}
				// Same slicing as the block above, filling a second date field, with the same
				// keep-on-failure rule.
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(2035697063 + 775578143) ^ -1483674626)) != null)
					{
						string text4 = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(910089473 - -1120617694) ^ 2030726631)).Substring(0, 4);
						string text5 = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-416702189 ^ -416682709)).Substring(4, 2);
						string text6 = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(293522717 ^ 293503269)).Substring(6, 2);
						XKC56ZSsWFF = new DateTime(Convert.ToInt32(text4), Convert.ToInt32(text5), Convert.ToInt32(text6));
					}
				}
				catch
				{
				}
				// Switches to the third section for all remaining lookups.
				section = c.FtVMRMKAh4().aIUX1Mfte7(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-368823053 - -46497788) ^ -322307963));
				// Stored raw, possibly null.
				skZ56B8nUMG = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(205712463 ^ 205692979));
				try
				{
					// A null result is replaced with a fallback string from wwq5Nl2S8DO, and the
					// catch uses its own fallback call, so the field is not left null by this
					// block.
					Lxm56vgvy2M = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1686126377 << 2 ^ -1845448176));
					if (Lxm56vgvy2M == null)
					{
						Lxm56vgvy2M = JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1111014727 ^ -1111007403);
					}
				}
				catch
				{
					Lxm56vgvy2M = JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(146987422 ^ 146982002);
				}
				try
				{
					// A null or thrown lookup gives an empty string here instead.
					wGe56eDUquZ = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1007773645 ^ 1007758163));
					if (wGe56eDUquZ == null)
					{
						wGe56eDUquZ = "";
					}
				}
				catch
				{
					wGe56eDUquZ = "";
				}
				// This value and the next are stored as read, with no null handling.
				Udt56lrBmRC = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-(-1406531437)) ^ 1406516133));
				sMt56XVZxTk = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~-1330216385 ^ 1330196794));
				try
				{
					// Calling ToString on a null result throws, and the empty catch absorbs it, so
					// an absent key and an empty value both leave the field unchanged. Only
					// non-empty text is assigned.
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1058325860 ^ -1058310210)).ToString().Length > 0)
					{
						nbW56IJCrRL = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1661979192 ^ -1661962006));
					}
				}
				catch
				{
				}
				// Read before the next block because that block's catch copies it as the fallback.
				Ddp56f3WP0B = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1792136708 ^ 1792121752));
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1162463697 ^ 1162445825)).ToString().Length > 0)
					{
						AlG56bHgW6X = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1116963402 << 6 ^ -1528766640));
					}
				}
				catch
				{
					// An empty value skips assignment and keeps the old value. A null lookup
					// throws inside the condition instead and lands here, copying the value read
					// just above.
					AlG56bHgW6X = Ddp56f3WP0B;
				}
				try
				{
					// Same non-empty rule as the earlier block, with nothing assigned on failure.
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-697976480 ^ -697960608)).ToString().Length > 0)
					{
						SCu56OmSTyd = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(615336104 ^ 615319208));
					}
				}
				catch
				{
				}
				// The raw lookup results, unchecked, are passed through
				// q0IsF65FEZBZGI8G9yju.n5C5FYIHTb2 and its results stored. Any exception from that
				// call leaves the method, and these two fields are the last ones set.
				v2756N3Xety = q0IsF65FEZBZGI8G9yju.n5C5FYIHTb2(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1503497163 ^ -1503511947)));
				LZw563i002n = q0IsF65FEZBZGI8G9yju.n5C5FYIHTb2(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-165252163 ^ -165265983)));
            }
        }
    }
}
