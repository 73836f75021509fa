/*
 * Builds a single "RALLEREXProfile" section of settings, writes content objects into a
 * MemoryStream through ia75rXjVOuY, and turns that stream into bytes with gEi52nhto9D on a new
 * ThTOP652GfopggGyrro5. RWB5LnHnZF7 gathers the fields, p1Z5LIFtLMB serialises them, and
 * hrO5Lbxwv5C wraps the result through bMH5LOU7aGR before writing it to a file. The three
 * x8m5LkUKBdd serialisers differ only in the two flags they pass. tGf5L35x05F and EJj5LPlb18p
 * convert paths to and from a form relative to a base file's folder. vhd5L2jYZh3 uses tGf5L35x05F
 * to hold relative paths only while it saves.
 */
using System.IO;
using System.Collections;

namespace TQ7dLS52hDC6ryS9I7eu
{
	internal sealed partial class ThTOP652GfopggGyrro5
	{
		internal sealed partial class AqXAmS5LB3cKp2sdWpgx
		{
			/// <summary>
			/// Each setting is stored as a string, with an empty third argument to Omt5vb549N5.
			/// Each call also replaces DMa56FSgsEw.
			/// </summary>
			public NIKt1f5rlQkV4latqc8x RWB5LnHnZF7()
			{
				NIKt1f5rlQkV4latqc8x profile = new NIKt1f5rlQkV4latqc8x();
				EmrQBB5v9OqksWljcCdO section = new EmrQBB5v9OqksWljcCdO("RALLEREXProfile");
				string guidText = "";
				// Each byte becomes two uppercase hex digits, so {0x0A, 0xFF} gives "0AFF".
				// FDiMWGVvrT is called again for the loop bound and for every index.
				for (int index = 0; index < FLe5ZpZEB31.FDiMWGVvrT().Length; index++)
				{
					guidText = guidText + FLe5ZpZEB31.FDiMWGVvrT()[index].ToString("X2");
				}
				section.Omt5vb549N5("Guid", guidText, "");
				section.Omt5vb549N5("RALLEREXDomain", KXi56Lhp5M8.ToString(), "");
				// The date is zero padded to yyyymmdd, which is eight digits when the year has
				// four digits.
				section.Omt5vb549N5("RALLEREXVersion", XKC56ZSsWFF.Year.ToString("0000") + XKC56ZSsWFF.Month.ToString("00") + XKC56ZSsWFF.Day.ToString("00"), "");
				section.Omt5vb549N5("RALLEREXPortable", IMd56AXx3g1.ToString(), "");
				section.Omt5vb549N5("RALLEREXProgram", M3V5ZzL346r.ToString(), "");
				section.Omt5vb549N5("RALLEREXLoop", bks56TCmyMX.ToString(), "");
				section.Omt5vb549N5("RALLEREXVariableDuration", ICe56RVJOvX.ToString(), "");
				section.Omt5vb549N5("RALLEREXUsePreviewTime", WIs56H9csuR.ToString(), "");
				section.Omt5vb549N5("RALLEREXUseOriginalTime", EwE566v9Evi.ToString(), "");
				section.Omt5vb549N5("RALLEREXProgramLibraryType", dnW56QyPDnx.ToString(), "");
				section.Omt5vb549N5("RALLEREXInternalRelocatedId", IQO56KPoilw.ToString(), "");
				section.Omt5vb549N5("RALLEREXProgramAudio", DYG56PT8HtD.ToString(), "");
				// The field is overwritten here, so every save takes a value from a new
				// tolTjI5ASIRPrlrnPfJC before encoding it as base64.
				DMa56FSgsEw = new tolTjI5ASIRPrlrnPfJC().FDiMWGVvrT();
				section.Omt5vb549N5("RALLEREXAudioHashCode", System.Convert.ToBase64String(DMa56FSgsEw), "");
				section.Omt5vb549N5("RALLEREXPlayProgramAudio", KV3562aeHTX.ToString(), "");
				section.Omt5vb549N5("RALLEREXUseEndOfFileDate", Vd756dVTug8.ToString(), "");
				section.Omt5vb549N5("RALLEREXRepeatTimes", qc856haPjFT.ToString(), "");
				section.Omt5vb549N5("RALLEREXMasterSpeed", HfU56gwIsik.ToString(), "");
				// DGy56r1CpPH is written into a memory buffer and stored as hex, using the same
				// encoding as the Guid.
				MemoryStream preprogramStream = new MemoryStream();
				StreamWriter preprogramWriter = new StreamWriter(preprogramStream);
				DGy56r1CpPH.ia75rXjVOuY(preprogramWriter);
				byte[] preprogramBytes = preprogramStream.ToArray();
				string preprogramText = "";
				for (int byteIndex = 0; byteIndex < preprogramBytes.Length; byteIndex++)
				{
					preprogramText += preprogramBytes[byteIndex].ToString("X2");
				}
				preprogramWriter.Close();
				preprogramStream.Close();
				section.Omt5vb549N5("RALLEREXPreprogram", preprogramText, "");
				section.Omt5vb549N5("RALLEREXProgramLibrary", Lxm56vgvy2M, "");
				string parameters = "";
				IDictionaryEnumerator enumerator = JtY56yCYRSi.GetEnumerator();
				while (enumerator.MoveNext())
				{
					// '%' is escaped before '=', so the "%3d" added for '=' is not escaped a
					// second time. For example, key "a=b" with value "5%" adds "a%3db=5%25=".
					// Pairs follow the dictionary enumerator's order.
					parameters = parameters + enumerator.Key.ToString().Replace("%", "%25").Replace("=", "%3d") + "=" + enumerator.Value.ToString().Replace("%", "%25").Replace("=", "%3d") + "=";
				}
				// This runs on the joined string, so a '&' in any key or value becomes "%26".
				parameters = parameters.Replace("&", "%26");
				section.Omt5vb549N5("RALLEREXProgramLibraryParameters", parameters, "");
				profile.FtVMRMKAh4().mjt5vLF610s(section);
				return profile;
			}

			/// <summary>
			/// Serialises x8m5LkUKBdd(false, false) and passes true to gEi52nhto9D. The next two
			/// methods change only the two flags.
			/// </summary>
			public byte[] nuF5L9EKy23()
			{
				NIKt1f5rlQkV4latqc8x content = x8m5LkUKBdd(false, false);
				MemoryStream stream = new MemoryStream();
				StreamWriter writer = new StreamWriter(stream);
				content.ia75rXjVOuY(writer);
				ThTOP652GfopggGyrro5 file = new ThTOP652GfopggGyrro5();
				return file.gEi52nhto9D(stream, true);
			}

		    public byte[] tlS5LlNdZWf()
			{
				NIKt1f5rlQkV4latqc8x content = x8m5LkUKBdd(true, false);
				MemoryStream stream = new MemoryStream();
				StreamWriter writer = new StreamWriter(stream);
				content.ia75rXjVOuY(writer);
				ThTOP652GfopggGyrro5 file = new ThTOP652GfopggGyrro5();
				return file.gEi52nhto9D(stream, true);
			}

			public byte[] HMH5LXnPYV8()
			{
				NIKt1f5rlQkV4latqc8x content = x8m5LkUKBdd(false, true);
				MemoryStream stream = new MemoryStream();
				StreamWriter writer = new StreamWriter(stream);
				content.ia75rXjVOuY(writer);
				ThTOP652GfopggGyrro5 file = new ThTOP652GfopggGyrro5();
				return file.gEi52nhto9D(stream, true);
			}
			
			public byte[] p1Z5LIFtLMB()
			{
				NIKt1f5rlQkV4latqc8x content = RWB5LnHnZF7(); // Get profile contents
				MemoryStream stream = new MemoryStream();
				StreamWriter writer = new StreamWriter(stream);
				content.ia75rXjVOuY(writer);
				ThTOP652GfopggGyrro5 file = new ThTOP652GfopggGyrro5();
				return file.gEi52nhto9D(stream, true);
			}

			/// <summary>
			/// A static form of the same serialise step, for content that the caller supplies.
			/// </summary>
			public static byte[] h0O5LfVduxm(NIKt1f5rlQkV4latqc8x content)
			{
				MemoryStream stream = new MemoryStream();
				StreamWriter writer = new StreamWriter(stream);
				content.ia75rXjVOuY(writer);
				ThTOP652GfopggGyrro5 file = new ThTOP652GfopggGyrro5();
				return file.gEi52nhto9D(stream, true);
			}
			
			/// <summary>
			/// Writes the output of bMH5LOU7aGR, not p1Z5LIFtLMB's bytes directly. FileMode.Create
			/// truncates any existing file.
			/// </summary>
			public void hrO5Lbxwv5C(string path)
			{
				byte[] data = p1Z5LIFtLMB(); // Get profile contents
				data = bMH5LOU7aGR(data);
				FileStream output = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
				output.Write(data, 0, data.Length);
				output.Close();
			}

			/// <summary>
			/// Stores the given bytes as base64 next to the base64 of kWM56pTpvVM. It passes false
			/// to gEi52nhto9D, where the other serialisers pass true.
			/// </summary>
			public byte[] bMH5LOU7aGR(byte[] profileData)
			{
				NIKt1f5rlQkV4latqc8x content = new NIKt1f5rlQkV4latqc8x();
				EmrQBB5v9OqksWljcCdO section = new EmrQBB5v9OqksWljcCdO("RALLEREXProfile");
				section.Omt5vb549N5("RALLEREXProfileAudio", System.Convert.ToBase64String(profileData), "");
				section.Omt5vb549N5("RALLEREXProfileAudioHash", System.Convert.ToBase64String(kWM56pTpvVM), "");
				content.FtVMRMKAh4().mjt5vLF610s(section);
				MemoryStream stream = new MemoryStream();
				StreamWriter writer = new StreamWriter(stream);
				content.ia75rXjVOuY(writer);
				ThTOP652GfopggGyrro5 file = new ThTOP652GfopggGyrro5();
				return file.gEi52nhto9D(stream, false);
			}
			
			public void Rj65LNj4M4x(string path)
			{
				byte[] data = nuF5L9EKy23();
				FileStream output = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
				output.Write(data, 0, data.Length);
				output.Close();
			}

			/// <summary>
			/// Only the directory part of fullPath is tested. If it contains the base file's
			/// folder, ignoring case, that folder's length is cut from the front. For example, base
			/// C:\data\p.prf and full C:\data\clips\a.wav give "clips\a.wav". Any exception returns
			/// fullPath unchanged.
			/// </summary>
			public string tGf5L35x05F(string basePath, string fullPath) // Convert a full path to a relative path
			{
				try
				{
					// A '\' is added to both sides, so C:\data does not match C:\database.
					if ((Path.GetDirectoryName(fullPath.Replace("\\\\", "\\").Replace("//", "/")).ToUpper() + "\\").IndexOf((Path.GetDirectoryName(basePath) + "\\").ToUpper()) >= 0)
					{
						return(fullPath.Substring(Path.GetDirectoryName(basePath).Length).Trim(new char[] {'\\'}));
					}
					else
					{
						return(fullPath);
					}
				} catch 
				{
					return(fullPath);
				}
			}

			/// <summary>
			/// A value starting with '&lt;' is returned as it is, except "&lt;COPYLATER&gt;", which
			/// goes on to the rooted check. A null path fails at Replace, and the catch returns
			/// null.
			/// </summary>
			public string EJj5LPlb18p(string basePath, string relativePath) // Convert a relative path to a full path
			{
				try
				{
					if (relativePath != null && relativePath.Length > 0 && relativePath[ 0 ] == '<' && relativePath != "<COPYLATER>")
					{
						return relativePath;
					}
					else if (Path.IsPathRooted(relativePath.Replace("\\\\", "\\").Replace("//", "/")) == false)
					{
						// For example, base C:\data\p.prf and "clips\a.wav" give
						// C:\data\clips\a.wav.
						return(Path.GetDirectoryName(basePath) + "\\" + relativePath);
					}
					else
					{
						return(relativePath);
					}
				} catch 
				{
					return(relativePath);
				}
			}

			/// <summary>
			/// The six path fields hold relative forms only while the write runs.
			/// </summary>
			public void vhd5L2jYZh3(string path, bool protect)
			{
				string savedRelocatedPath = vLu5ZJRXXaO;
				string savedFullPath = HZp5LUDyDw6;
				string savedGroup = aOg5LMOaUqN;
				string savedGroupSubtree = iFb5LxB7w1c;
				string savedAsset = NT95ZdQDrOZ;
				// JaN5Zrj1u8u is trimmed before it is saved, so it stays trimmed after the
				// restore. The other fields are restored exactly as they were.
				JaN5Zrj1u8u = JaN5Zrj1u8u.Trim();
				string savedModuleFile = JaN5Zrj1u8u;
				// Empty fields are skipped, so they stay empty and are never passed to
				// tGf5L35x05F.
				if (vLu5ZJRXXaO.Length > 0)
				{
					vLu5ZJRXXaO = tGf5L35x05F(path, vLu5ZJRXXaO);
				}
				if (HZp5LUDyDw6.Length > 0)
				{
					HZp5LUDyDw6 = tGf5L35x05F(path, HZp5LUDyDw6);
				}
				if (aOg5LMOaUqN.Trim().Length > 0)
				{
					aOg5LMOaUqN = tGf5L35x05F(path, aOg5LMOaUqN.Trim());
				}
				if (iFb5LxB7w1c.Trim().Length > 0)
				{
					iFb5LxB7w1c = tGf5L35x05F(path, iFb5LxB7w1c.Trim());
				}
				if (JaN5Zrj1u8u.Length > 0)
				{
					JaN5Zrj1u8u = tGf5L35x05F(path, JaN5Zrj1u8u);
				}
				if (NT95ZdQDrOZ.Trim().Length > 0)
				{
					NT95ZdQDrOZ = tGf5L35x05F(path, NT95ZdQDrOZ.Trim());
				}
				// protect selects plain text output or the protected byte block from nuF5L9EKy23.
				// The full paths are put back even when the write fails.
				try
				{
					if (protect == false)
					{
						x8m5LkUKBdd(false, false).SpE5rI1dGMS(path);
					}
					else
					{
						// nuF5L9EKy23 reads the fields while they still hold the relative paths.
						byte[] data = nuF5L9EKy23();
						using FileStream output = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
						output.Write(data, 0, data.Length);
						output.Close();
					}
				}
				finally
				{
					vLu5ZJRXXaO = savedRelocatedPath;
					HZp5LUDyDw6 = savedFullPath;
					NT95ZdQDrOZ = savedAsset;
					JaN5Zrj1u8u = savedModuleFile;
					aOg5LMOaUqN = savedGroup;
					iFb5LxB7w1c = savedGroupSubtree;		
				}
			}
		}
	}
}
