/*
 * Loads settings from a structured document into fields of AqXAmS5LB3cKp2sdWpgx. The raw file or
 * byte content first goes through Dvs52f3I7Te on a fresh ThTOP652GfopggGyrro5, and the result is
 * wrapped in a rewound MemoryStream to build a NIKt1f5rlQkV4latqc8x. rSn5LdUVqAQ reads one named
 * section and parses each entry inside its own try block, so one missing or malformed entry falls
 * back to that field's default without stopping the rest. In wrapper mode, wZE5LLIGLGy loads a
 * nested payload only after iYT5AzTploF accepts it, and otherwise replaces FLe5ZpZEB31. The struct
 * declarations at the end fix interop layouts with inline fixed-size buffers.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace TQ7dLS52hDC6ryS9I7eu
{
	internal sealed partial class ThTOP652GfopggGyrro5
	{
		internal sealed partial class AqXAmS5LB3cKp2sdWpgx
		{
			public void rSn5LdUVqAQ(ThTOP652GfopggGyrro5.NIKt1f5rlQkV4latqc8x c)
			{
				ThTOP652GfopggGyrro5.EmrQBB5v9OqksWljcCdO section = c.FtVMRMKAh4().aIUX1Mfte7(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-2006637485 ^ -320600439 ^ 1686203450));
				try
				{
					// KXi56Lhp5M8 is set only when the entry exists and is not empty. If it is
					// absent or empty, the field keeps the value it had before. A value that fails
					// to parse sets it to false.
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-567956738 ^ -567939600)) != null && section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1300515014 << 3 ^ 1814167870)).Length > 0)
					{
						this.KXi56Lhp5M8 = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~-1386809184 ^ 1386823761)));
					}
				}
				catch
				{
					this.KXi56Lhp5M8 = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1606934006 ^ 721216873 ^ 1966833575)) != null)
					{
						// The entry is read as yyyyMMdd: four characters of year, then two of
						// month, then two of day. Anything after the eighth character is ignored.
						// A value that is too short, not numeric, or not a valid date throws into
						// the empty catch, so XKC56ZSsWFF keeps its earlier value.
						string year = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1661979192 ^ -1661963536)).Substring(0, 4);
						string month = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1300515014 << 3 ^ 1814167816)).Substring(4, 2);
						string day = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(373717013 ^ 373702445)).Substring(6, 2);
						this.XKC56ZSsWFF = new DateTime(Convert.ToInt32(year), Convert.ToInt32(month), Convert.ToInt32(day));
					}
				}
				catch
				{
				}
				// The raw entry, which may be null, goes to FLe5ZpZEB31 unguarded. This needs
				// FLe5ZpZEB31 to be non-null before the method is called.
				this.FLe5ZpZEB31.XRf5AcWOfgi(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1451580552 ^ -1451564794)));
				try
				{
					// This block and the ones after it use one pattern: an absent entry and an
					// unparsable entry get the same default. bool.Parse accepts "true" or "false"
					// in any case, with surrounding whitespace allowed; values such as "1" throw.
					// The default is false here and for M3V5ZzL346r, EwE566v9Evi, DYG56PT8HtD and
					// Vd756dVTug8. It is true for bks56TCmyMX, ICe56RVJOvX, WIs56H9csuR and
					// KV3562aeHTX.
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-958410265 >> 6 ^ -14994325)) != null)
					{
						this.IMd56AXx3g1 = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(2035697063 + 775578143) ^ -1483674390)));
					}
					else
					{
						this.IMd56AXx3g1 = false;
					}
				}
				catch
				{
					this.IMd56AXx3g1 = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-702024547 ^ 578456475 ^ -195217036)) != null)
					{
						this.M3V5ZzL346r = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-2100553004 ^ -2100536154)));
					}
					else
					{
						this.M3V5ZzL346r = false;
					}
				}
				catch
				{
					this.M3V5ZzL346r = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~-415802907 ^ 415817858)) != null)
					{
						this.bks56TCmyMX = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1661979192 ^ -1661963440)));
					}
					else
					{
						this.bks56TCmyMX = true;
					}
				}
				catch
				{
					this.bks56TCmyMX = true;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(598004212 ^ 597989194)) != null)
					{
						this.ICe56RVJOvX = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-749340023 >> 6 ^ -11726508)));
					}
					else
					{
						this.ICe56RVJOvX = true;
					}
				}
				catch
				{
					this.ICe56RVJOvX = true;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-1059832865 + 708787633) ^ -351060104)) != null)
					{
						this.WIs56H9csuR = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-608137315 ^ -608122507)));
					}
					else
					{
						this.WIs56H9csuR = true;
					}
				}
				catch
				{
					this.WIs56H9csuR = true;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1686126377 << 2 ^ -1845446662)) != null)
					{
						this.EwE566v9Evi = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(572182555 ^ 572169029)));
					}
					else
					{
						this.EwE566v9Evi = false;
					}
				}
				catch
				{
					this.EwE566v9Evi = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1395546296 ^ -1395528484)) != null)
					{
						// Enum.Parse is case-sensitive and accepts either a member name or a
						// numeric string. A number with no named member is still accepted. A
						// missing or unknown name gives Trial_Days.
						this.dnW56QyPDnx = (FZRM0G53P3rw7dlqQ9VA.i3uXXT533BdGnxASSFdv)Enum.Parse(typeof(FZRM0G53P3rw7dlqQ9VA.i3uXXT533BdGnxASSFdv), section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-2100553004 ^ -2100539072)));
					}
					else
					{
						this.dnW56QyPDnx = FZRM0G53P3rw7dlqQ9VA.i3uXXT533BdGnxASSFdv.Trial_Days;
					}
				}
				catch
				{
					this.dnW56QyPDnx = FZRM0G53P3rw7dlqQ9VA.i3uXXT533BdGnxASSFdv.Trial_Days;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~1692473434 ^ -1692488605)) != null)
					{
						// A non-numeric value or one outside the int range throws, and the catch
						// sets 1, the same value as when the entry is absent.
						this.IQO56KPoilw = Convert.ToInt32(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-958410265 >> 6 ^ -14994303)));
					}
					else
					{
						this.IQO56KPoilw = 1;
					}
				}
				catch
				{
					this.IQO56KPoilw = 1;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-829704949 ^ -829685923)) != null)
					{
						this.DYG56PT8HtD = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(892225905 >> 1 ^ 446131950)));
					}
					else
					{
						this.DYG56PT8HtD = false;
					}
				}
				catch
				{
					this.DYG56PT8HtD = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-1570454508 + -994022215) ^ 1730509401)) != null)
					{
						this.KV3562aeHTX = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(797919036 ^ 797904296)));
					}
					else
					{
						this.KV3562aeHTX = true;
					}
				}
				catch
				{
					this.KV3562aeHTX = true;
				}
				// KV3562aeHTX picks where DMa56FSgsEw comes from. Because that flag defaults to
				// true, the base64 entry is read only when the document sets the flag to false
				// explicitly. In that case a missing or malformed entry throws out of the method.
				if (!this.KV3562aeHTX)
				{
					this.DMa56FSgsEw = Convert.FromBase64String(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(600895083 ^ 600875375)));
				}
				else
				{
					this.DMa56FSgsEw = new ThTOP652GfopggGyrro5.tolTjI5ASIRPrlrnPfJC().FDiMWGVvrT();
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-(-616357957)) ^ 616344217)) != null)
					{
						this.Vd756dVTug8 = bool.Parse(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1268088387 ^ -1268069535)));
					}
					else
					{
						this.Vd756dVTug8 = false;
					}
				}
				catch
				{
					this.Vd756dVTug8 = false;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1162463697 ^ 1162445041)) != null)
					{
						this.qc856haPjFT = Convert.ToInt32(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-2082409344 + 895196131) ^ -1187194557)));
					}
					else
					{
						this.qc856haPjFT = 1;
					}
				}
				catch
				{
					this.qc856haPjFT = 1;
				}
				try
				{
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-874178481 ^ -874163937)) != null)
					{
						this.HfU56gwIsik = Convert.ToInt32(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-(-1527648097)) ^ 1527662129)));
					}
					else
					{
						// The default here is 5, not the 1 that the other integer fields use.
						this.HfU56gwIsik = 5;
					}
				}
				catch
				{
					this.HfU56gwIsik = 5;
				}
				try
				{
					// There is no null check, so an absent entry leaves Lxm56vgvy2M null. The
					// empty string is assigned only if the lookup itself throws.
					this.Lxm56vgvy2M = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1116963402 << 6 ^ -1528767436));
				}
				catch
				{
					this.Lxm56vgvy2M = "";
				}
				try
				{
					// The field is cleared first, so a failure anywhere below leaves it null
					// rather than holding a value from an earlier load.
					this.DGy56r1CpPH = null;
					if (section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~-1386809184 ^ 1386825835)) != null)
					{
						string encoded = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-662184160 ^ -662204396));
						// Each byte is stored as three decimal digits. For example, "072101" has
						// length 6, giving 6/3 = 2 bytes, 72 and 101. One or two trailing
						// characters are dropped by the integer division. A group above 255 throws
						// OverflowException, which the catch swallows, leaving the field null.
						byte[] array = new byte[encoded.Length / 3];
						for (int i = 0; i < array.Length; i++)
						{
							string s = encoded.Substring(i * 3, 3);
							array[i] = Convert.ToByte(s);
						}
						MemoryStream memoryStream = new MemoryStream();
						memoryStream.Write(array, 0, array.Length);
						// The position is rewound after the write so that the document constructor
						// reads from the first byte.
						memoryStream.Position = 0L;
						this.DGy56r1CpPH = new ThTOP652GfopggGyrro5.NIKt1f5rlQkV4latqc8x(memoryStream);
					}
				}
				catch
				{
				}
				try
				{
					// The collection is emptied before parsing. If the entry is missing, Split
					// throws and the collection stays empty. If a later step fails, the pairs
					// already added are kept.
					this.JtY56yCYRSi.Clear();
					string[] pairs = section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-753105858 + -1684102112) ^ 1857776400)).Split(new char[]
					{
						'|'
					});
					// Items are taken two at a time as key and value, so an odd last item is
					// dropped. For example, "a|b|c" gives 3/2 = 1 pair, (a, b).
					for (int i = 0; i < pairs.Length / 2; i++)
					{
						// The key and the value each go through the same two substitutions, in
						// this order, before being added.
						this.JtY56yCYRSi.Add(pairs[i * 2].Replace(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1238213970 << 1 ^ -1818556020), JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-874178481 ^ -874161299)).Replace(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~-791213396 ^ 791197291), JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-62648358 ^ -62641862)), pairs[i * 2 + 1].Replace(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(-(913959160)) ^ -913943520), JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1645205680 ^ -1645190030)).Replace(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-2100553004 ^ -2100536852), JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~-1469663097 ^ 1469669784)));
					}
				}
				catch
				{
				}
			}
			/// <summary>
			/// Decodes c, builds the document, and hands it to ppd5LFC0wEM. The decoded stream is
			/// closed as soon as the constructor returns, so the document must not read from it
			/// later.
			/// </summary>
			public void VYk5LAbPqv1(byte[] c)
			{
				MemoryStream memoryStream = new MemoryStream();
				memoryStream.Write(c, 0, c.Length);
				ThTOP652GfopggGyrro5 cipher = new ThTOP652GfopggGyrro5();
				byte[] array = cipher.Dvs52f3I7Te(memoryStream, true);
				// The capacity is preset to the decoded length. The first Position assignment has
				// no effect on an empty stream; the second one rewinds the stream after the write.
				MemoryStream decoded = new MemoryStream(array.Length);
				decoded.Position = 0L;
				decoded.Write(array, 0, array.Length);
				decoded.Position = 0L;
				ThTOP652GfopggGyrro5.NIKt1f5rlQkV4latqc8x document = new ThTOP652GfopggGyrro5.NIKt1f5rlQkV4latqc8x(decoded);
				decoded.Close();
				this.ppd5LFC0wEM(document);
			}
			/// <summary>
			/// Same pipeline as VYk5LAbPqv1, but the input is read from the file at c. After
			/// loading, each of six fields that is non-empty is rewritten through EJj5LPlb18p
			/// together with the path.
			/// </summary>
			public void PY65Lrv3eGn(string c)
			{
				FileStream fileStream = new FileStream(c, FileMode.Open, FileAccess.Read);
				fileStream.Position = 0L;
				byte[] array = new byte[fileStream.Length];
				fileStream.Read(array, 0, array.Length);
				fileStream.Close();
				byte[] data = array;
				MemoryStream memoryStream = new MemoryStream();
				memoryStream.Write(data, 0, data.Length);
				ThTOP652GfopggGyrro5 cipher = new ThTOP652GfopggGyrro5();
				byte[] plain = cipher.Dvs52f3I7Te(memoryStream, true);
				MemoryStream decoded = new MemoryStream(plain.Length);
				decoded.Position = 0L;
				decoded.Write(plain, 0, plain.Length);
				decoded.Position = 0L;
				ThTOP652GfopggGyrro5.NIKt1f5rlQkV4latqc8x document = new ThTOP652GfopggGyrro5.NIKt1f5rlQkV4latqc8x(decoded);
				decoded.Close();
				this.ppd5LFC0wEM(document);
				// All six fields must be non-null at this point, or Length throws. Three of them
				// are trimmed before both the test and the call. The other three are tested
				// without trimming, so a whitespace-only value is still passed to EJj5LPlb18p.
				if (this.vLu5ZJRXXaO.Length > 0)
				{
					this.vLu5ZJRXXaO = this.EJj5LPlb18p(c, this.vLu5ZJRXXaO);
				}
				if (this.HZp5LUDyDw6.Length > 0)
				{
					this.HZp5LUDyDw6 = this.EJj5LPlb18p(c, this.HZp5LUDyDw6);
				}
				if (this.aOg5LMOaUqN.Trim().Length > 0)
				{
					this.aOg5LMOaUqN = this.EJj5LPlb18p(c, this.aOg5LMOaUqN.Trim());
				}
				if (this.iFb5LxB7w1c.Trim().Length > 0)
				{
					this.iFb5LxB7w1c = this.EJj5LPlb18p(c, this.iFb5LxB7w1c.Trim());
				}
				if (this.NT95ZdQDrOZ.Trim().Length > 0)
				{
					this.NT95ZdQDrOZ = this.EJj5LPlb18p(c, this.NT95ZdQDrOZ.Trim());
				}
				if (this.JaN5Zrj1u8u.Length > 0)
				{
					this.JaN5Zrj1u8u = this.EJj5LPlb18p(c, this.JaN5Zrj1u8u);
				}
			}
			/// <summary>
			/// Same steps as VYk5LAbPqv1.
			/// </summary>
			public void BtN5LvPac3h(byte[] c)
			{
				byte[] data = c;
				MemoryStream memoryStream = new MemoryStream();
				memoryStream.Write(data, 0, data.Length);
				ThTOP652GfopggGyrro5 cipher = new ThTOP652GfopggGyrro5();
				byte[] array = cipher.Dvs52f3I7Te(memoryStream, true);
				MemoryStream decoded = new MemoryStream(array.Length);
				decoded.Position = 0L;
				decoded.Write(array, 0, array.Length);
				decoded.Position = 0L;
				ThTOP652GfopggGyrro5.NIKt1f5rlQkV4latqc8x document = new ThTOP652GfopggGyrro5.NIKt1f5rlQkV4latqc8x(decoded);
				decoded.Close();
				this.ppd5LFC0wEM(document);
			}
			/// <summary>
			/// d selects wrapper mode. In that mode the decoded section holds a base64 payload and
			/// a base64 signature. The check uses the collection from n.FLe5ZpZEB31, not from this
			/// instance, so n must be set up before the call.
			/// </summary>
			public void wZE5LLIGLGy(byte[] c, bool d, ThTOP652GfopggGyrro5.AqXAmS5LB3cKp2sdWpgx n)
			{
				if (d)
				{
					MemoryStream memoryStream = new MemoryStream();
					memoryStream.Write(c, 0, c.Length);
					ThTOP652GfopggGyrro5 cipher = new ThTOP652GfopggGyrro5();
					byte[] array = cipher.Dvs52f3I7Te(memoryStream, true);
					MemoryStream decoded = new MemoryStream(array.Length);
					decoded.Position = 0L;
					decoded.Write(array, 0, array.Length);
					decoded.Position = 0L;
					ThTOP652GfopggGyrro5.NIKt1f5rlQkV4latqc8x document = new ThTOP652GfopggGyrro5.NIKt1f5rlQkV4latqc8x(decoded);
					decoded.Close();
					// A missing section or entry makes FromBase64String or the lookup throw. That
					// exception is not caught here, so it reaches the caller.
					ThTOP652GfopggGyrro5.EmrQBB5v9OqksWljcCdO section = document.FtVMRMKAh4().aIUX1Mfte7(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(~-123689609 ^ 123672020));
					byte[] bytes = Convert.FromBase64String(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-1503497163 ^ -1503511623)));
					byte[] signature = Convert.FromBase64String(section.q4G5vlh7xjI(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(unchecked(1739740371 - -956609475) ^ -1598601412)));
					if (ThTOP652GfopggGyrro5.tolTjI5ASIRPrlrnPfJC.iYT5AzTploF(n.FLe5ZpZEB31.npsMUbEem9(), bytes, signature))
					{
						// The payload bytes, not the wrapper, are loaded recursively with d false,
						// so they go through Dvs52f3I7Te again before rSn5LdUVqAQ reads them.
						this.wZE5LLIGLGy(bytes, false, n);
					}
					else
					{
						// On a failed check, the old collection is cleared and a new
						// tolTjI5ASIRPrlrnPfJC replaces it. The document's other fields are left
						// untouched.
						if (this.FLe5ZpZEB31 != null && this.FLe5ZpZEB31.npsMUbEem9() != null)
						{
							this.FLe5ZpZEB31.npsMUbEem9().Clear();
						}
						this.FLe5ZpZEB31 = new ThTOP652GfopggGyrro5.tolTjI5ASIRPrlrnPfJC();
					}
					// The recursive call first sets CD05LJggJKL to false, then this line
					// overwrites it with true. After an outer call it therefore always holds the d
					// passed to that outermost call.
					this.CD05LJggJKL = d;
					return;
				}
				// With d false there is no signature step. The bytes are decoded and applied
				// directly by rSn5LdUVqAQ.
				MemoryStream memoryStream3 = new MemoryStream();
				memoryStream3.Write(c, 0, c.Length);
				ThTOP652GfopggGyrro5 plainCipher = new ThTOP652GfopggGyrro5();
				byte[] plain = plainCipher.Dvs52f3I7Te(memoryStream3, true);
				MemoryStream memoryStream4 = new MemoryStream(plain.Length);
				memoryStream4.Position = 0L;
				memoryStream4.Write(plain, 0, plain.Length);
				memoryStream4.Position = 0L;
				ThTOP652GfopggGyrro5.NIKt1f5rlQkV4latqc8x plainDocument = new ThTOP652GfopggGyrro5.NIKt1f5rlQkV4latqc8x(memoryStream4);
				memoryStream4.Close();
				this.rSn5LdUVqAQ(plainDocument);
				this.CD05LJggJKL = d;
			}
			/// <summary>
			/// Unlike the loaders above, this returns the document and leaves the decoded stream
			/// open.
			/// </summary>
			public ThTOP652GfopggGyrro5.NIKt1f5rlQkV4latqc8x TY65LZD4wZj(byte[] c)
			{
				MemoryStream memoryStream = new MemoryStream();
				memoryStream.Write(c, 0, c.Length);
				ThTOP652GfopggGyrro5 cipher = new ThTOP652GfopggGyrro5();
				byte[] array = cipher.Dvs52f3I7Te(memoryStream, true);
				MemoryStream decoded = new MemoryStream(array.Length);
				decoded.Position = 0L;
				decoded.Write(array, 0, array.Length);
				decoded.Position = 0L;
				return new ThTOP652GfopggGyrro5.NIKt1f5rlQkV4latqc8x(decoded);
			}
			/// <summary>
			/// Any exception from reading the file or from wZE5LLIGLGy is swallowed. FLe5ZpZEB31 is
			/// then reset as in a failed check, but fields that rSn5LdUVqAQ had already assigned
			/// keep their values.
			/// </summary>
			public void jNO5L6hxQBo(string c, bool d, ThTOP652GfopggGyrro5.AqXAmS5LB3cKp2sdWpgx n)
			{
				try
				{
					FileStream fileStream = new FileStream(c, FileMode.Open, FileAccess.Read);
					fileStream.Position = 0L;
					byte[] array = new byte[fileStream.Length];
					fileStream.Read(array, 0, array.Length);
					fileStream.Close();
					this.wZE5LLIGLGy(array, d, n);
				}
				catch
				{
					if (this.FLe5ZpZEB31 != null && this.FLe5ZpZEB31.npsMUbEem9() != null)
					{
						this.FLe5ZpZEB31.npsMUbEem9().Clear();
					}
					this.FLe5ZpZEB31 = new ThTOP652GfopggGyrro5.tolTjI5ASIRPrlrnPfJC();
				}
			}
			/// <summary>
			/// Same recovery as jNO5L6hxQBo, for bytes already in memory.
			/// </summary>
			public void e735LQ5jMQl(byte[] c, bool d, ThTOP652GfopggGyrro5.AqXAmS5LB3cKp2sdWpgx n)
			{
				try
				{
					this.wZE5LLIGLGy(c, d, n);
				}
				catch
				{
					if (this.FLe5ZpZEB31 != null && this.FLe5ZpZEB31.npsMUbEem9() != null)
					{
						this.FLe5ZpZEB31.npsMUbEem9().Clear();
					}
					this.FLe5ZpZEB31 = new ThTOP652GfopggGyrro5.tolTjI5ASIRPrlrnPfJC();
				}
			}
			/// <summary>
			/// Exceptions from the file read or from decoding reach the caller, because this method
			/// has no try block.
			/// </summary>
			public ThTOP652GfopggGyrro5.NIKt1f5rlQkV4latqc8x HK15LKdStn6(string c)
			{
				FileStream fileStream = new FileStream(c, FileMode.Open, FileAccess.Read);
				fileStream.Position = 0L;
				byte[] array = new byte[fileStream.Length];
				fileStream.Read(array, 0, array.Length);
				fileStream.Close();
				return this.TY65LZD4wZj(array);
			}
			/// <summary>
			/// Builds the document through the string constructor of NIKt1f5rlQkV4latqc8x, with no
			/// Dvs52f3I7Te step. It then applies the same six-field rewrite as PY65Lrv3eGn, with
			/// the same need for non-null fields.
			/// </summary>
			public void hax5Ly4r29j(string c)
			{
				this.ppd5LFC0wEM(new ThTOP652GfopggGyrro5.NIKt1f5rlQkV4latqc8x(c));
				if (this.vLu5ZJRXXaO.Length > 0)
				{
					this.vLu5ZJRXXaO = this.EJj5LPlb18p(c, this.vLu5ZJRXXaO);
				}
				if (this.HZp5LUDyDw6.Length > 0)
				{
					this.HZp5LUDyDw6 = this.EJj5LPlb18p(c, this.HZp5LUDyDw6);
				}
				if (this.aOg5LMOaUqN.Trim().Length > 0)
				{
					this.aOg5LMOaUqN = this.EJj5LPlb18p(c, this.aOg5LMOaUqN.Trim());
				}
				if (this.iFb5LxB7w1c.Trim().Length > 0)
				{
					this.iFb5LxB7w1c = this.EJj5LPlb18p(c, this.iFb5LxB7w1c.Trim());
				}
				if (this.NT95ZdQDrOZ.Trim().Length > 0)
				{
					this.NT95ZdQDrOZ = this.EJj5LPlb18p(c, this.NT95ZdQDrOZ.Trim());
				}
				if (this.JaN5Zrj1u8u.Length > 0)
				{
					this.JaN5Zrj1u8u = this.EJj5LPlb18p(c, this.JaN5Zrj1u8u);
				}
			}
		}
		/// <summary>
		/// C# structs use sequential layout by default, so the field order here is the native
		/// layout. Reordering the fields changes the offsets.
		/// </summary>
		internal struct ULXQMU5AlidyIm5MQWH2
		{
			public nint PxA5AXdbGGi;
			public ThTOP652GfopggGyrro5.e7p0or5AO2ohMT9sarxm qqO5AIK67Lu;
			public ThTOP652GfopggGyrro5.e7p0or5AO2ohMT9sarxm EI85Af0sLjO;
			public int yZh5Abj10wo;
		}
		/// <summary>
		/// No CharSet is given, so the struct marshals as Ansi. Each ByValTStr is therefore an
		/// inline buffer of single-byte characters with its size set by SizeConst.
		/// </summary>
		internal struct VS9Xjx5ATxVymTiEfCuB
		{
			public nint wQm5ARU8isR;
			public int w8y5AHHj0gx;
			/// <summary>
			/// When marshaled, a longer string is cut to 259 characters plus a terminator.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string Ow65AaC34J7;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 132)]
			public string J7D5A5YjAhq;
			public uint Y8k5Awm44fk;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
			public byte[] SRC5ADY2ioU;
			public int sPZ5AVobEJj;
			public uint P6t5A7k4dWY;
			public uint sF95A0P9IF2;
			public nint Q2N5AGpPx6l;
			public ThTOP652GfopggGyrro5.ULXQMU5AlidyIm5MQWH2 TQP5AhIoNMM;
			public ThTOP652GfopggGyrro5.ULXQMU5AlidyIm5MQWH2 xe95AgvsOxg;
			public ThTOP652GfopggGyrro5.ULXQMU5AlidyIm5MQWH2 YyD5AmKIPlf;
			/// <summary>
			/// A bool field in a marshaled struct defaults to a 4-byte BOOL, which affects the
			/// offsets of the fields after it.
			/// </summary>
			public bool Q7a5ABmAVUD;
			public ThTOP652GfopggGyrro5.ULXQMU5AlidyIm5MQWH2 NRV5AeKmUkC;
			public ThTOP652GfopggGyrro5.ULXQMU5AlidyIm5MQWH2 KRJ5AkG7VdI;
			public int Cis5AnYq6LT;
			public int Jh85A9Dh5DB;
		}
		private struct Yg73s85AFswOds8iKQA6
		{
			public uint f9U5AdwpNn7;
			public uint nLk5AAaXkDH;
			/// <summary>
			/// Under the default Ansi marshaling, each char field takes one byte.
			/// </summary>
			public char xf65Ar4ywUI;
			public char jTn5AvjcoXF;
			public byte Jp05ALkOc7x;
			public byte Jum5AZ7UMJO;
			public uint MNY5A6cLIAU;
			public uint ywl5AQZMSG5;
			public uint lwl5AK83dfW;
			public uint x2n5AyhVu3V;
			public ThTOP652GfopggGyrro5.vCoS7A5AxsXRNZlijxZk ALA5AWMtLat;
			public uint cTt5ApXURQQ;
			public nint dDd5AEdfrH5;
		}
		internal struct e7p0or5AO2ohMT9sarxm
		{
			/// <summary>
			/// Any string longer than 15 characters is cut off so that the terminator fits in the
			/// 16-character buffer.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
			public string qdm5ANv9Geq;
		}
		private struct fD2iID5A1jsgHew6gkFG
		{
			public ThTOP652GfopggGyrro5.kO7Hc75AUYj5kqHqUpyd fxf5AoVGQq1;
			public ThTOP652GfopggGyrro5.VceTlH5AMyAgN6fiGm6h F945AJykstC;
			public nint xc65A4ifonp;
		}
	}
}
