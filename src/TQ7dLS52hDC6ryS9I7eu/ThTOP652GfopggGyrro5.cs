/*
 * Hashes text with SHA-256 and builds identifier strings from up to four optional parts, each
 * returned by a parameterless helper of this class. The three hash methods encode the input as
 * UTF-16. One of them reverses the bytes before hashing, and they return either the raw digest or
 * Base64 text. Four builder methods join the selected parts with a separator string. Three others
 * add a pair of formatted bytes for every slot and finish with a pair derived from the whole
 * result. U2652rILtLo writes helper-produced bytes to a file.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace TQ7dLS52hDC6ryS9I7eu
{
	internal sealed partial class ThTOP652GfopggGyrro5
	{
		/// <summary>
		/// Encoding.Unicode is UTF-16 little-endian, so "A" becomes the bytes 41 00. The digest is
		/// always 32 bytes, even for an empty string. A null argument makes GetBytes throw
		/// ArgumentNullException.
		/// </summary>
		public static byte[] NGn52Fk0wDW(string c)
		{
			byte[] bytes = Encoding.Unicode.GetBytes(c);
			HashAlgorithm hashAlgorithm;
			// If creating the CryptoServiceProvider implementation throws for any reason, the
			// catch falls back to SHA256.Create(). Both produce the same SHA-256 digest for the
			// same bytes.
			try
			{
				hashAlgorithm = new SHA256CryptoServiceProvider();
			}
			catch
			{
				hashAlgorithm = SHA256.Create();
			}
			return hashAlgorithm.ComputeHash(bytes);
		}

		public static byte[] LPW52dwKV8k(string c)
		{
			byte[] bytes = Encoding.Unicode.GetBytes(c);
			// Reversing the whole UTF-16 buffer swaps the byte order inside each character as well
			// as the character order. "AB" (41 00 42 00) is hashed as 00 42 00 41, so the digest
			// generally differs from NGn52Fk0wDW for the same string. An empty string gives the
			// same digest from both.
			Array.Reverse(bytes);
			HashAlgorithm hashAlgorithm;
			try
			{
				hashAlgorithm = new SHA256CryptoServiceProvider();
			}
			catch
			{
				hashAlgorithm = SHA256.Create();
			}
			return hashAlgorithm.ComputeHash(bytes);
		}

		public static string uWM52Ae4UMR(string c)
		{
			byte[] bytes = Encoding.Unicode.GetBytes(c);
			HashAlgorithm hashAlgorithm;
			try
			{
				hashAlgorithm = new SHA256CryptoServiceProvider();
			}
			catch
			{
				hashAlgorithm = SHA256.Create();
			}
			// A 32-byte digest always encodes to 44 Base64 characters with a single trailing '='
			// padding character.
			return Convert.ToBase64String(hashAlgorithm.ComputeHash(bytes));
		}

		public static void U2652rILtLo(string c)
		{
			// The bytes come from passing e2852iALAHM's result through h0O5LfVduxm, and the file
			// at path c is then filled with them.
			byte[] data = ThTOP652GfopggGyrro5.AqXAmS5LB3cKp2sdWpgx.h0O5LfVduxm(e2852iALAHM());
			// The stream is disposed even if Write throws, so the file is not left open.
			using FileStream fileStream = new FileStream(c, FileMode.Create, FileAccess.ReadWrite);
			fileStream.Write(data, 0, data.Length);
			fileStream.Close();
		}

		/// <summary>
		/// Parts are appended in the fixed order c, d, n, o. A separator is added only when text is
		/// already non-empty, so the result never starts with a separator. Flags that are false
		/// leave no empty slot: with c false and d, n true the result is d-part, separator, n-part.
		/// All flags false returns "". A part that returns an empty string also suppresses the
		/// separator before the next part.
		/// </summary>
		internal static string Xpk52vRTv8O(bool c, bool d, bool n, bool o)
		{
			string text = "";
			if (c)
			{
				text = Qal52U4OuBE();
			}
			if (d)
			{
				if (text.Length > 0)
				{
					text += JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(1378233004 ^ -615583364 ^ -1989608626);
				}
				text += fFC52xpLrT8();
			}
			if (n)
			{
				if (text.Length > 0)
				{
					text += JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8350);
				}
				text += W5K52tF5doj();
			}
			if (o)
			{
				if (text.Length > 0)
				{
					text += JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8350);
				}
				text += j4D52MRoIGY();
			}
			return text;
		}

		/// <summary>
		/// Same joining rules as Xpk52vRTv8O, but the c slot uses BtM52JtRyK0 instead of
		/// Qal52U4OuBE.
		/// </summary>
		internal static string TIZ52LpPPwJ(bool c, bool d, bool n, bool o)
		{
			string text = "";
			if (c)
			{
				text = BtM52JtRyK0();
			}
			if (d)
			{
				if (text.Length > 0)
				{
					text += JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8350);
				}
				text += fFC52xpLrT8();
			}
			if (n)
			{
				if (text.Length > 0)
				{
					text += JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8350);
				}
				text += W5K52tF5doj();
			}
			if (o)
			{
				if (text.Length > 0)
				{
					text += JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8350);
				}
				text += j4D52MRoIGY();
			}
			return text;
		}

		/// <summary>
		/// Same joining rules, with the d, n and o slots filled by F9B52uEaZ5B, IaR52YM7YEm and
		/// BtM52JtRyK0.
		/// </summary>
		internal static string z4X52ZkYV7a(bool c, bool d, bool n, bool o)
		{
			string text = "";
			if (c)
			{
				text = Qal52U4OuBE();
			}
			if (d)
			{
				if (text.Length > 0)
				{
					text += JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8350);
				}
				text += F9B52uEaZ5B();
			}
			if (n)
			{
				if (text.Length > 0)
				{
					text += JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8350);
				}
				text += IaR52YM7YEm();
			}
			if (o)
			{
				if (text.Length > 0)
				{
					text += JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8350);
				}
				text += BtM52JtRyK0();
			}
			return text;
		}

		/// <summary>
		/// Matches z4X52ZkYV7a except that the o slot uses ynQ52pK1dCo.
		/// </summary>
		internal static string tNQ526i6It9(bool c, bool d, bool n, bool o)
		{
			string text = "";
			if (c)
			{
				text = Qal52U4OuBE();
			}
			if (d)
			{
				if (text.Length > 0)
				{
					text += JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8350);
				}
				text += F9B52uEaZ5B();
			}
			if (n)
			{
				if (text.Length > 0)
				{
					text += JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8350);
				}
				text += IaR52YM7YEm();
			}
			if (o)
			{
				if (text.Length > 0)
				{
					text += JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8350);
				}
				text += ynQ52pK1dCo();
			}
			return text;
		}

		/// <summary>
		/// Unlike the join builders, every slot adds a group whether its flag is true or false, so
		/// the output always has four groups followed by a closing pair. Each group is two bytes
		/// from lpT5OjgeJmq, each formatted with the same format string, followed by a separator.
		/// The array is indexed up to 15, so it must have at least 16 elements or an
		/// IndexOutOfRangeException is thrown.
		/// </summary>
		internal static string cXs52QmoBqh(bool c, bool d, bool n, bool o)
		{
			string text = "";
			// UseMachineKeyStore is a static property, so this setting applies to the whole
			// process, not just this call.
			RSACryptoServiceProvider.UseMachineKeyStore = true;
			if (c)
			{
				// When a flag is true, the group is taken from bytes 3 and 11 of the transformed
				// UTF-16 bytes of that slot's helper value.
				byte[] array = JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.lpT5OjgeJmq(Encoding.Unicode.GetBytes(Qal52U4OuBE()));
				text += array[3].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088));
				text = text + array[11].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088)) + JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8350);
			}
			else
			{
				// With c false, text starts from a fixed decoded string instead of a byte pair.
				// Assignment is enough here because text is still empty.
				text = JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8356);
			}
			if (d)
			{
				byte[] array = JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.lpT5OjgeJmq(Encoding.Unicode.GetBytes(F9B52uEaZ5B()));
				text += array[3].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088));
				text = text + array[11].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088)) + JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8350);
			}
			else
			{
				// When a flag is false, the group is derived from the text built so far, using
				// different byte positions for each slot (15/7, 2/14, 1/9). A missing part
				// therefore still yields a value that depends on the earlier groups, and
				// reordering these steps changes the result.
				byte[] array = JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.lpT5OjgeJmq(Encoding.Unicode.GetBytes(text));
				text += array[15].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088));
				text = text + array[7].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088)) + JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8350);
			}
			if (n)
			{
				byte[] array = JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.lpT5OjgeJmq(Encoding.Unicode.GetBytes(IaR52YM7YEm()));
				text += array[3].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088));
				text = text + array[11].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088)) + JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8350);
			}
			else
			{
				// Indices 2 and 14 are taken from the transform of the text that already includes
				// the c and d groups.
				byte[] array = JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.lpT5OjgeJmq(Encoding.Unicode.GetBytes(text));
				text += array[2].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088));
				text = text + array[14].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088)) + JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8350);
			}
			if (o)
			{
				// The o slot of this method draws its value from n9m52E715bG.
				byte[] array = JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.lpT5OjgeJmq(Encoding.Unicode.GetBytes(n9m52E715bG()));
				text += array[3].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088));
				text = text + array[11].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088)) + JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8350);
			}
			else
			{
				byte[] array = JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.lpT5OjgeJmq(Encoding.Unicode.GetBytes(text));
				text += array[1].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-2006637485 ^ -320600439 ^ 1686187722));
				text = text + array[9].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088)) + JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8350);
			}
			// The closing pair is bytes 1 and 9 of the transform of the complete text, separators
			// included. It changes whenever any earlier group changes, and no separator follows
			// it.
			byte[] array2 = JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.lpT5OjgeJmq(Encoding.Unicode.GetBytes(text));
			text += array2[1].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088));
			return text + array2[9].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088));
		}

		/// <summary>
		/// Follows exactly the same steps and byte positions as cXs52QmoBqh; only the o slot
		/// differs.
		/// </summary>
		internal static string mT352KiG90l(bool c, bool d, bool n, bool o)
		{
			string text = "";
			RSACryptoServiceProvider.UseMachineKeyStore = true;
			if (c)
			{
				byte[] array = JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.lpT5OjgeJmq(Encoding.Unicode.GetBytes(Qal52U4OuBE()));
				text += array[3].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088));
				text = text + array[11].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088)) + JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8350);
			}
			else
			{
				text = JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8356);
			}
			if (d)
			{
				byte[] array = JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.lpT5OjgeJmq(Encoding.Unicode.GetBytes(F9B52uEaZ5B()));
				text += array[3].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088));
				text = text + array[11].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088)) + JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8350);
			}
			else
			{
				byte[] array = JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.lpT5OjgeJmq(Encoding.Unicode.GetBytes(text));
				text += array[15].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088));
				text = text + array[7].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088)) + JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8350);
			}
			if (n)
			{
				byte[] array = JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.lpT5OjgeJmq(Encoding.Unicode.GetBytes(IaR52YM7YEm()));
				text += array[3].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088));
				text = text + array[11].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088)) + JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8350);
			}
			else
			{
				byte[] array = JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.lpT5OjgeJmq(Encoding.Unicode.GetBytes(text));
				text += array[2].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088));
				text = text + array[14].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088)) + JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8350);
			}
			if (o)
			{
				// Here the o slot draws its value from Osj524bHdEH.
				byte[] array = JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.lpT5OjgeJmq(Encoding.Unicode.GetBytes(Osj524bHdEH()));
				text += array[3].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088));
				text = text + array[11].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088)) + JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8350);
			}
			else
			{
				byte[] array = JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.lpT5OjgeJmq(Encoding.Unicode.GetBytes(text));
				text += array[1].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088));
				text = text + array[9].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088)) + JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8350);
			}
			// As in cXs52QmoBqh, the final two bytes cover everything appended above.
			byte[] array2 = JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.lpT5OjgeJmq(Encoding.Unicode.GetBytes(text));
			text += array2[1].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088));
			return text + array2[9].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088));
		}

		/// <summary>
		/// Again the same steps and byte positions as cXs52QmoBqh, with the o slot taken from
		/// z1P521ZebRD.
		/// </summary>
		internal static string tLY52yXXYo7(bool c, bool d, bool n, bool o)
		{
			string text = "";
			RSACryptoServiceProvider.UseMachineKeyStore = true;
			if (c)
			{
				byte[] array = JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.lpT5OjgeJmq(Encoding.Unicode.GetBytes(Qal52U4OuBE()));
				text += array[3].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088));
				text = text + array[11].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088)) + JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8350);
			}
			else
			{
				text = JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8356);
			}
			if (d)
			{
				byte[] array = JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.lpT5OjgeJmq(Encoding.Unicode.GetBytes(F9B52uEaZ5B()));
				text += array[3].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088));
				text = text + array[11].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088)) + JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8350);
			}
			else
			{
				byte[] array = JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.lpT5OjgeJmq(Encoding.Unicode.GetBytes(text));
				text += array[15].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088));
				text = text + array[7].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088)) + JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8350);
			}
			if (n)
			{
				byte[] array = JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.lpT5OjgeJmq(Encoding.Unicode.GetBytes(IaR52YM7YEm()));
				text += array[3].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088));
				// The separator key after the n group is written as an expression rather than a
				// literal, but it is passed to the same decoding call as the other separators.
				text = text + array[11].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088)) + JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(-2006637485 ^ -320600439 ^ 1686176324);
			}
			else
			{
				byte[] array = JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.lpT5OjgeJmq(Encoding.Unicode.GetBytes(text));
				text += array[2].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088));
				text = text + array[14].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088)) + JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8350);
			}
			if (o)
			{
				// The o slot of this method draws its value from z1P521ZebRD.
				byte[] array = JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.lpT5OjgeJmq(Encoding.Unicode.GetBytes(z1P521ZebRD()));
				text += array[3].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088));
				text = text + array[11].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088)) + JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8350);
			}
			else
			{
				byte[] array = JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.lpT5OjgeJmq(Encoding.Unicode.GetBytes(text));
				text += array[1].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088));
				text = text + array[9].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088)) + JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(8350);
			}
			// Closing pair from bytes 1 and 9 of the transform of the full text, as in the other
			// two methods of this group.
			byte[] array2 = JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.lpT5OjgeJmq(Encoding.Unicode.GetBytes(text));
			text += array2[1].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088));
			return text + array2[9].ToString(JNf9H35OxJQyyUQLvRCv.uPAfdB5OMIEGOERWMUix.wwq5Nl2S8DO(3088));
		}
	}
}
