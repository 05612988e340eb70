/*
 * Holds three static lookup tables that the static constructor fills once: scale factors by size
 * step, names by integer code, and code page numbers by name. GetScale and GetEncoding are plain
 * lookups with fixed fallbacks. GetString falls back first through higher 4096-step codes and then
 * to the low byte of the code. SetString can only add names, never replace them. FindKey searches
 * the name table by value.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

internal sealed partial class ColorConverter
{
	/// <summary>
	/// Scale factor for each step from -7 to 7. Only GetScale reads it.
	/// </summary>
	private static Dictionary<int, float> scaleTable;
	
	/// <summary>
	/// Shared by SetString, GetString and FindKey. An entry can never be replaced once present,
	/// because SetString fills only absent codes.
	/// </summary>
	private static Dictionary<int, string> nameTable;
	
	/// <summary>
	/// Read only by GetEncoding. Several names map to the same code page number.
	/// </summary>
	private static Dictionary<string, int> encodingTable;
	
	static ColorConverter()
	{
		scaleTable = new Dictionary<int, float>();
		nameTable = new Dictionary<int, string>();
		encodingTable = new Dictionary<string, int>();
		float halfa = 0.5f;
		float face = 2.75f;
		// Steps run from -7 to 7. Both ends are clamped: -7 to -3 share 0.5, and 5 to 7 share 2.75.
		scaleTable.Add(-7, halfa);
		scaleTable.Add(-6, halfa);
		scaleTable.Add(-5, halfa);
		scaleTable.Add(-4, halfa);
		scaleTable.Add(-3, halfa);
		scaleTable.Add(-2, 0.75f);
		scaleTable.Add(-1, 0.875f);
		scaleTable.Add(0, 1.0f);
		scaleTable.Add(1, 1.25f);
		scaleTable.Add(2, 2.0f);
		scaleTable.Add(3, 2.25f);
		scaleTable.Add(4, 2.5f);
		scaleTable.Add(5, face);
		scaleTable.Add(6, face);
		scaleTable.Add(7, face);
		nameTable.Add(0, StringDecoder2.GetString(1581188413));
		nameTable.Add(3, StringDecoder2.GetString(1580727886));
		nameTable.Add(4, StringDecoder2.GetString(1580463081));
		nameTable.Add(5, StringDecoder2.GetString(1580727311));
		nameTable.Add(52, StringDecoder2.GetString(1581190534));
		nameTable.Add(4362, StringDecoder2.GetString(1581190548));
		nameTable.Add(4168, StringDecoder2.GetString(1581190565));
		nameTable.Add(16602, StringDecoder2.GetString(1580728209));
		nameTable.Add(4113, StringDecoder2.GetString(1581190577));
		nameTable.Add(4101, StringDecoder2.GetString(1581190214));
		nameTable.Add(4140, StringDecoder2.GetString(1581190231));
		nameTable.Add(4116, StringDecoder2.GetString(1581190247));
		nameTable.Add(4099, StringDecoder2.GetString(1580727886));
		nameTable.Add(4197, StringDecoder2.GetString(1581190261));
		nameTable.Add(48, StringDecoder2.GetString(1581190146));
		nameTable.Add(4102, StringDecoder2.GetString(1581188369));
		nameTable.Add(4297, StringDecoder2.GetString(1581190187));
		nameTable.Add(16901, StringDecoder2.GetString(1580727311));
		nameTable.Add(16686, StringDecoder2.GetString(1580719029));
		nameTable.Add(4148, StringDecoder2.GetString(1581190534));
		nameTable.Add(31402, StringDecoder2.GetString(1580498421));
		encodingTable.Add(StringDecoder2.GetString(1581190994), 20127);
		encodingTable.Add(StringDecoder2.GetString(1581191013), 20127);
		encodingTable.Add(StringDecoder2.GetString(1581191036), 437);
		encodingTable.Add(StringDecoder2.GetString(1581191030), 865);
		encodingTable.Add(StringDecoder2.GetString(1581190920), 850);
		encodingTable.Add(StringDecoder2.GetString(1581190914), 852);
		encodingTable.Add(StringDecoder2.GetString(1581190932), 20127);
		encodingTable.Add(StringDecoder2.GetString(1581190958), 770);
		encodingTable.Add(StringDecoder2.GetString(1581190944), 1250);
		encodingTable.Add(StringDecoder2.GetString(1581190971), 1111);
		encodingTable.Add(StringDecoder2.GetString(1581190962), 920);
		encodingTable.Add(StringDecoder2.GetString(1581191109), 919);
		encodingTable.Add(StringDecoder2.GetString(1581191132), 28605);
		encodingTable.Add(StringDecoder2.GetString(1581191127), 808);
		encodingTable.Add(StringDecoder2.GetString(1581191145), 813);
		encodingTable.Add(StringDecoder2.GetString(1581191139), 1254);
		encodingTable.Add(StringDecoder2.GetString(1581191162), 857);
		encodingTable.Add(StringDecoder2.GetString(1581191053), 882);
		encodingTable.Add(StringDecoder2.GetString(1581191044), 20106);
		encodingTable.Add(StringDecoder2.GetString(1581191071), 737);
		encodingTable.Add(StringDecoder2.GetString(1581191062), 111);
		encodingTable.Add(StringDecoder2.GetString(1581191081), 813);
		encodingTable.Add(StringDecoder2.GetString(1581191075), 854);
		encodingTable.Add(StringDecoder2.GetString(1581191098), 866);
		encodingTable.Add(StringDecoder2.GetString(1581190733), 1124);
		encodingTable.Add(StringDecoder2.GetString(1581190724), 916);
		encodingTable.Add(StringDecoder2.GetString(1581190751), 856);
		encodingTable.Add(StringDecoder2.GetString(1581190742), 862);
		encodingTable.Add(StringDecoder2.GetString(1581190760), 151);
		encodingTable.Add(StringDecoder2.GetString(1581190755), 1256);
		encodingTable.Add(StringDecoder2.GetString(1581190778), 916);
	}		
	/// <summary>
	/// Returns the table factor, or 0 for any step outside -7..7. For example, GetScale(-6) gives
	/// 0.5 and GetScale(8) gives 0.
	/// </summary>
	public static float GetScale(int size)
	{
		if (scaleTable.ContainsKey(size))
		{
			return scaleTable[size];
		}
		else
		{
			return 0.0f;
		}
	}
	
	/// <summary>
	/// A call for a code already present, such as 3, has no effect.
	/// </summary>
	public static void SetString(int code, string name)
	{
		if (!nameTable.ContainsKey(code))
		{
			nameTable[code] = name;
		}
	}
	
	public static string GetString(int code)
	{
		string name = null;
		if (nameTable.ContainsKey(code))
		{
			name = nameTable[code];
		}
		// A code of 4096 or more that misses the direct lookup returns null. Only smaller codes,
		// negatives included, take the fallbacks below.
		if (name == null && code < 4096)
		{
			// Probes code + 4096, code + 8192 and so on up to code + 8 * 4096, stopping at the
			// first hit. For example, code 17 hits 4113 on the first probe.
			for (int i = 1; i < 9; i++)
			{
				name = null;
				if (nameTable.ContainsKey(code + i * 4096))
				{
					name = nameTable[code + i * 4096];
				}
				if (name != null)
				{
					break;
				}
			}
			if (name == null)
			{
				// BinaryWriter writes the short little-endian, so bytes[0] is the low byte of
				// code. For example, 308 (0x0134) misses every probe and resolves through 0x34 =
				// 52. A low byte that is not a key gives null.
				byte[] bytes = new byte[2];
				using (MemoryStream ms = new MemoryStream(bytes))
				{
					using (BinaryWriter writer = new BinaryWriter(ms))
					{
						writer.Write((short)code);
					}
				}
				name = null;
				if (nameTable.ContainsKey((int)bytes[0]))
				{
					name = nameTable[(int)bytes[0]];
				}
			}
			else
			{
				// A hit on a shifted code returns the entry for code 3, not the shifted entry.
				// Code 17 therefore yields nameTable[3] even though 4113 is present.
				name = nameTable[3];
			}
		}
		return name;
	}
	
	internal static Encoding GetEncoding(string name)
	{
		// Unknown names fall back to code page 20127. A null name makes ContainsKey throw
		// ArgumentNullException.
		int num = 20127;
		if (encodingTable.ContainsKey(name))
		{
			num = encodingTable[name];
		}
		return Encoding.GetEncoding(num);
	}
	
	/// <summary>
	/// Returns the key of the first matching pair in enumeration order, or 3 when no value matches.
	/// Some codes are filled from the same decoder argument, so a name can sit under more than one
	/// key. A null name throws NullReferenceException, since the table is never empty.
	/// </summary>
	public static int FindKey(string name)
	{
		foreach (KeyValuePair<int, string> pair in nameTable)
		{
			if (name.Equals(pair.Value))
			{
				return pair.Key;
			}
		}
		return 3;
	}
}
