/*
 * Provides static helpers for a PDF object model: reading and copying streams, typed lookups in
 * INamedValueMap entries, colour and enum conversions between System.Drawing and library types,
 * sorted insertion into name-tree nodes, font-folder discovery, date formatting, tolerance
 * comparisons and quad-point geometry. The only shared state is two lazily filled caches,
 * systemRootPath and fontFolders, plus the font directory arrays that GetFontFolders reads. Most
 * lookups return null or a caller-supplied default when a key is missing or holds the wrong kind
 * of object, rather than throwing. Stream helpers differ in whether they rewind the source first,
 * so pick the one whose starting position matches the caller's stream.
 */
using DraneZo;
using DraneZo.Operators;
using DraneZo.Text;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using System.Xml;

internal static class CommonHelpers
{
	/// <summary>
	/// Fallback label for GetDocumentLabel; it goes through Convert.FromBase64String, so it must be
	/// valid Base64 or that call throws FormatException.
	/// </summary>
	private static string EncodedDefaultLabel = StringDecoder2.GetString(1581154753);

	/// <summary>
	/// Separator used by ParseIntArray after NormalizeWhitespace has run.
	/// </summary>
	private static readonly char[] SpaceSeparator = new char[1] { ' ' };

	/// <summary>
	/// An empty string means "not yet computed"; GetSystemRootPath fills it on first use and
	/// returns the cached value afterwards.
	/// </summary>
	private static string systemRootPath = string.Empty;

	/// <summary>
	/// Candidate roots for GetLinuxFontFolders; a root is used only if it exists, and then all its
	/// matching subdirectories are added as well.
	/// </summary>
	internal static string[] LinuxFontDirectories = new string[8]
	{
		StringDecoder2.GetString(1580465023),
		StringDecoder2.GetString(1580464917),
		StringDecoder2.GetString(1580464900),
		StringDecoder2.GetString(1581154742),
		StringDecoder2.GetString(1581154371),
		StringDecoder2.GetString(1580465060),
		StringDecoder2.GetString(1580465139),
		StringDecoder2.GetString(1581154385)
	};

	/// <summary>
	/// macOS roots are only checked for existence and are not searched recursively, unlike the
	/// Linux roots.
	/// </summary>
	internal static string[] MacFontDirectories = new string[5]
	{
		StringDecoder2.GetString(1580465060),
		StringDecoder2.GetString(1581154420),
		StringDecoder2.GetString(1580465139),
		StringDecoder2.GetString(1581154351),
		StringDecoder2.GetString(1581154385)
	};

	/// <summary>
	/// Evaluated once during type initialization: empty on non-Windows platforms, otherwise one
	/// folder under the parent of Environment.SystemDirectory, ending with a directory separator.
	/// </summary>
	internal static string[] WindowsFontDirectories = (IsNotWindows() ? new string[0] : new string[1] { Path.Combine(Directory.GetParent(Environment.SystemDirectory).FullName, StringDecoder2.GetString(1580464254)) + Path.DirectorySeparatorChar });

	/// <summary>
	/// Null until GetFontFolders builds the list; after that the same List instance is returned to
	/// every caller.
	/// </summary>
	private static List<string> fontFolders = null;

	private static string[] AuxiliaryNames = new string[5]
	{
		StringDecoder2.GetString(1580707030),
		StringDecoder2.GetString(1580706448),
		StringDecoder2.GetString(1580706472),
		StringDecoder2.GetString(1580711810),
		StringDecoder2.GetString(1580704890)
	};

	private static string[] AuxiliaryValues = new string[5]
	{
		StringDecoder2.GetString(1580669167),
		StringDecoder2.GetString(1580669155),
		StringDecoder2.GetString(1580669172),
		StringDecoder2.GetString(1580633887),
		StringDecoder2.GetString(1580633874)
	};

	/// <summary>
	/// Reads from the stream's current position (no rewind) in 16 KB chunks until Read returns 0,
	/// so non-seekable streams work; the input stream is left open.
	/// </summary>
	internal static byte[] ReadStreamToBytes(Stream input)
	{
		byte[] array = new byte[16384];
		using (MemoryStream memoryStream = new MemoryStream())
		{
			int num;
			while ((num = input.Read(array, 0, array.Length)) > 0)
			{
				memoryStream.Write(array, 0, num);
			}
			return memoryStream.ToArray();
		}
	}

	/// <summary>
	/// Rewinds only when the source can seek, so a non-seekable source is copied from wherever it
	/// currently is; the destination is neither flushed nor rewound.
	/// </summary>
	internal static void CopyStream(Stream source, Stream destination)
	{
		int num;
		if (source.CanSeek)
		{
			source.Position = 0L;
		}
		byte[] array = new byte[16384];
		while ((num = source.Read(array, 0, array.Length)) > 0)
		{
			destination.Write(array, 0, num);
		}
	}

	/// <summary>
	/// The returned MemoryStream is left positioned at its end (for example at 10 after copying 10
	/// bytes), so callers must reset Position before reading it.
	/// </summary>
	internal static Stream CopyToMemory(Stream input)
	{
		int num;
		Stream stream = new MemoryStream();
		byte[] array = new byte[32768];
		while ((num = input.Read(array, 0, array.Length)) > 0)
		{
			stream.Write(array, 0, num);
		}
		return stream;
	}

	/// <summary>
	/// Returns null when the key is missing or the entry is not the text kind that GetEpg exposes;
	/// unlike GetTextEntry, a null map throws here.
	/// </summary>
	internal static string GetStringEntry(INamedValueMap map, string key)
	{
		ITextCursor text = null;
		IStreamObject entry = map.GetChild(key);
		if (entry != null)
		{
			text = entry.GetEpg();
		}
		if (text == null)
		{
			return null;
		}
		return text.ReadToken();
	}

	/// <summary>
	/// The only entry getter here that accepts a null map and returns null for it.
	/// </summary>
	internal static string GetTextEntry(INamedValueMap map, string key)
	{
		if (map == null)
		{
			return null;
		}
		INamedValue namedValue = null;
		IStreamObject entry = map.GetChild(key);
		if (entry != null)
		{
			namedValue = entry.GetYuv();
		}
		if (namedValue == null)
		{
			return null;
		}
		return namedValue.GetValue();
	}

	/// <summary>
	/// The underlying stream is shared rather than copied, so whatever the caller reads advances
	/// the stream for the next user of this entry.
	/// </summary>
	internal static Stream GetStreamEntry(INamedValueMap map, string key)
	{
		PdfStream stream = null;
		IStreamObject entry = map.GetChild(key);
		if (entry != null)
		{
			stream = entry.GetAbma();
		}
		if (stream != null)
		{
			// Rewinding on every call lets each caller read from byte 0 even if a previous
			// consumer left the stream at its end.
			stream.Source().GetStream().Position = 0L;
			return stream.Source().GetStream();
		}
		return null;
	}

	/// <summary>
	/// Returns null both for a missing key and for an entry that is not an array, while an empty
	/// array gives an empty list; the list is a new copy, so changing it leaves the map untouched.
	/// </summary>
	internal static List<IStreamObject> GetArrayEntries(INamedValueMap map, string key)
	{
		if (map.GetChild(key) != null)
		{
			IMutableNodeList nodeList = map.GetChild(key).GetSdl();
			if (nodeList != null)
			{
				List<IStreamObject> list = new List<IStreamObject>(nodeList.GetCount());
				foreach (IStreamObject item in nodeList)
				{
					list.Add(item);
				}
				return list;
			}
			return null;
		}
		return null;
	}

	/// <summary>
	/// ContainsKey only proves the key exists; GetDictionary can still return null when the entry
	/// holds a non-dictionary value.
	/// </summary>
	internal static INamedValueMap GetChildNode(INamedValueMap map, string key)
	{
		if (map.ContainsKey(key))
		{
			INamedValueMap child = map.GetChild(key).GetDictionary();
			return child;
		}
		return null;
	}

	/// <summary>
	/// An object that is already an IChannelState is returned unchanged; a bare dictionary is
	/// wrapped through the factory, anchored at the context cursor's start; anything else gives
	/// null.
	/// </summary>
	internal static IChannelState ResolveObject(IStreamObject value, DocumentContext context)
	{
		if (value is IChannelState)
		{
			return (IChannelState)value;
		}
		if (value is INamedValueMap)
		{
			return PdfObjectFactory.CreateDictionaryWithParent(context, context.GetCursor().GetStart(), 0, value);
		}
		return null;
	}

	/// <summary>
	/// The default is used both when the key is missing and when the entry is not numeric; the
	/// conversion itself is done by IntValue.
	/// </summary>
	internal static int GetIntEntry(INamedValueMap map, string key, int defaultValue)
	{
		INumericValue number = null;
		IStreamObject entry = map.GetChild(key);
		if (entry != null)
		{
			number = entry.GetSm();
		}
		if (number != null)
		{
			return number.IntValue();
		}
		return defaultValue;
	}

	internal static double GetDoubleEntry(INamedValueMap map, string key, double defaultValue)
	{
		INumericValue number = null;
		IStreamObject entry = map.GetChild(key);
		if (entry != null)
		{
			number = entry.GetSm();
		}
		if (number != null)
		{
			return number.DoubleValue();
		}
		return defaultValue;
	}

	/// <summary>
	/// Falls back to defaultValue when the key is absent or the entry is not a flag.
	/// </summary>
	internal static bool GetBoolEntry(INamedValueMap map, string key, bool defaultValue)
	{
		IFlagValue flag = null;
		IStreamObject entry = map.GetChild(key);
		if (entry != null)
		{
			flag = entry.GetFwk();
		}
		if (flag != null)
		{
			return flag.GetFwk().GetFlag();
		}
		return defaultValue;
	}

	/// <summary>
	/// Writes only R, G and B, each scaled to 0..1 (for example R=255, G=128, B=0 becomes 1.0,
	/// about 0.502 and 0.0); alpha is dropped, so ToColor rebuilds the colour fully opaque.
	/// </summary>
	internal static IMutableNodeList ToColorArray(DocumentContext context, System.Drawing.Color color)
	{
		JsonArrayNode array = new JsonArrayNode(context);
		array.Add(new NumericValue4((double)(int)color.R / 255.0));
		array.Add(new NumericValue4((double)(int)color.G / 255.0));
		array.Add(new NumericValue4((double)(int)color.B / 255.0));
		return array;
	}

	/// <summary>
	/// Only NumericValue4 instances are accepted, and the range check is inclusive on both ends;
	/// result holds the number even when the method returns false because it is out of range.
	/// </summary>
	private static bool TryGetUnitValue(IStreamObject value, out double result)
	{
		NumericValue4 number = value as NumericValue4;
		if (number != null)
		{
			result = number.DoubleValue();
			if (result >= 0.0)
			{
				return result <= 1.0;
			}
			return false;
		}
		result = 0.0;
		return false;
	}

	/// <summary>
	/// Reverses ToColorArray: one component is read as gray and three as RGB; any other count, a
	/// null list or any component outside 0..1 gives Color.Empty.
	/// </summary>
	internal static System.Drawing.Color ToColor(IMutableNodeList components)
	{
		if (components == null)
		{
			return System.Drawing.Color.Empty;
		}
		switch (components.GetCount())
		{
		case 1:
			if (TryGetUnitValue(components[0], out var gray))
			{
				// Adding 0.5 before truncating rounds to the nearest step: 0.5 gives 127.5 + 0.5 =
				// 128, and 1.0 gives 255.
				int num = (int)(gray * 255.0 + 0.5);
				return System.Drawing.Color.FromArgb(num, num, num);
			}
			return System.Drawing.Color.Empty;
		case 3:
			if (TryGetUnitValue(components[0], out var red) && TryGetUnitValue(components[1], out var green) && TryGetUnitValue(components[2], out var blue))
			{
				return System.Drawing.Color.FromArgb((int)(red * 255.0 + 0.5), (int)(green * 255.0 + 0.5), (int)(blue * 255.0 + 0.5));
			}
			return System.Drawing.Color.Empty;
		default:
			return System.Drawing.Color.Empty;
		}
	}

	/// <summary>
	/// Inserts a name/value pair into a sorted tree. At a leaf it inserts directly into the flat
	/// entries array; at an inner node it recurses into the first child whose GetData()[1] sorts
	/// after the name, or into the last child when none does.
	/// </summary>
	private static void InsertNameEntry(ITreeNode2 node, string name, IStreamObject value)
	{
		int index;
		INamedValueMap dictionary = node.GetDictionary();
		index = 0;
		// A leaf, or a node with no content yet, holds its entries directly as alternating name,
		// value items in one array.
		if (node.IsLeaf() || node.IsEmpty())
		{
			// With no entries yet, the array is created and stored first, so the two Add calls
			// below reach it through the dictionary lookup.
			if (node.GetEntries() == null)
			{
				IMutableNodeList names = new JsonArrayNode((DocumentContext)node);
				dictionary.SetChild(StringDecoder2.GetString(1580230524), (IStreamObject)names);
				dictionary[StringDecoder2.GetString(1580230524)].GetSdl().Add(new EncodedText2((DocumentContext)node, name));
				dictionary[StringDecoder2.GetString(1580230524)].GetSdl().Add(value);
				return;
			}
			IMutableNodeList entries = dictionary[StringDecoder2.GetString(1580230524)].GetSdl();
			// The loop steps by 2 because even slots hold names and odd slots hold values; it
			// stops at the first name that compares greater. For names "a" (0) and "c" (2),
			// inserting "b" stops at index 2, so "b" lands at 2 and its value at 3. Slots whose
			// GetEpg is null are stepped over.
			for (index = 0; index < entries.GetCount(); index += 2)
			{
				if (index >= entries.GetCount() || (entries[index].GetEpg() != null && entries[index].GetEpg().ReadToken().CompareTo(name) > 0))
				{
					break;
				}
			}
			// The name goes in first so that the value, inserted at index + 1, sits directly after
			// it and the alternating order is kept.
			entries.Insert(new EncodedText2((DocumentContext)node, name), index);
			entries.Insert(value, index + 1);
			return;
		}
		ITreeNode2[] children = node.GetChildren();
		foreach (ITreeNode2 child in children)
		{
			if (child.GetData()[1].GetEpg().ReadToken().CompareTo(name) > 0)
			{
				// If the new name sorts before this node's own GetData()[0], element 0 of the
				// array under that key is replaced with the name before descending, so the node's
				// lower bound covers it.
				if (node.GetData() != null && node.GetData()[0].GetEpg().ReadToken().CompareTo(name) > 0)
				{
					dictionary[StringDecoder2.GetString(1581169937)].GetSdl().RemoveAt(0);
					dictionary[StringDecoder2.GetString(1581169937)].GetSdl().Insert(new EncodedText2((DocumentContext)node, name), 0);
				}
				InsertNameEntry(child, name, value);
				break;
			}
			// index counts the children passed over; it reaches GetChildren().Length only when no
			// child's GetData()[1] sorted after the name.
			index++;
		}
		// The name sorts after every child's GetData()[1], so it goes into the last child, and
		// element 1 is raised to the name when the name is larger.
		if (index == node.GetChildren().Length)
		{
			InsertNameEntry(node.GetChildren()[index - 1], name, value);
			if (node.GetData() != null && node.GetData()[1].GetEpg().ReadToken().CompareTo(name) < 0)
			{
				dictionary[StringDecoder2.GetString(1581169937)].GetSdl().RemoveAt(1);
				dictionary[StringDecoder2.GetString(1581169937)].GetSdl().Insert(new EncodedText2((DocumentContext)node, name), 1);
			}
		}
	}

	/// <summary>
	/// Values shorter than two characters, or not ending in the two-character suffix, are wrapped
	/// with a StringDecoder2 format string using the value as argument {0}; values with the suffix
	/// are appended unchanged.
	/// </summary>
	internal static void AppendFormattedValue(StringBuilder builder, string value)
	{
		if (value.Length > 1 && value.Substring(value.Length - 2, 2) == StringDecoder2.GetString(1580231791))
		{
			builder.Append(value);
		}
		else
		{
			builder.Append(string.Format(StringDecoder2.GetString(1581154352), value));
		}
	}

	/// <summary>
	/// Each UTF-16 code unit is formatted on its own, so a character outside the BMP produces two
	/// entries, one per surrogate.
	/// </summary>
	internal static string ToUnicodeCodes(string text)
	{
		StringBuilder stringBuilder = new StringBuilder();
		foreach (char value in text)
		{
			stringBuilder.AppendFormat(StringDecoder2.GetString(1580497568), (int)value);
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Integer division ignores a trailing odd digit, and each byte becomes the char with the same
	/// code (0..255): "4142" gives "AB". Characters that are not hex digits make byte.Parse throw
	/// FormatException.
	/// </summary>
	internal static string HexToString(string hex)
	{
		int num = hex.Length / 2;
		byte[] array = new byte[num];
		for (int i = 0; i < num; i++)
		{
			array[i] = byte.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber);
		}
		StringBuilder stringBuilder = new StringBuilder();
		byte[] array2 = array;
		foreach (byte value in array2)
		{
			stringBuilder.Append((char)value);
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Splits by round-tripping through code page 1252, then checks that the pieces and separators
	/// add back up to data.Length in both chars and bytes, and throws PdfException if either total
	/// differs.
	/// </summary>
	private static List<byte[]> SplitBytes(byte[] data, byte[] separator, bool removeEmpty)
	{
		if (data == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1581154503));
		}
		if (separator == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1581154520));
		}
		if (separator.Length == 0)
		{
			throw new DraneZo.PdfException(StringDecoder2.GetString(1580252303));
		}
		// Data shorter than the separator yields an empty list rather than a single piece holding
		// the data.
		if (data.Length < separator.Length)
		{
			return new List<byte[]>();
		}
		Encoding encoding = Encoding.GetEncoding(1252);
		string @string = encoding.GetString(data, 0, data.Length);
		string text = encoding.GetString(separator, 0, separator.Length);
		string[] array = @string.Split(new string[1] { text }, StringSplitOptions.None);
		List<byte[]> list = new List<byte[]>();
		int num = 0;
		int num2 = 0;
		string[] array2 = array;
		foreach (string text2 in array2)
		{
			byte[] bytes = encoding.GetBytes(text2);
			list.Add(bytes);
			num += text2.Length;
			num2 += bytes.Length;
		}
		// n pieces imply n - 1 separators: for 10 bytes with a 2-byte separator found twice, the 3
		// pieces total 6 bytes and 6 + 2 * 2 = 10 passes the check.
		int num3 = array.Length - 1;
		num += text.Length * num3;
		num2 += separator.Length * num3;
		if (num != data.Length)
		{
			throw new DraneZo.PdfException(StringDecoder2.GetString(1581154541));
		}
		if (num2 != data.Length)
		{
			throw new DraneZo.PdfException(StringDecoder2.GetString(1581154462));
		}
		// Empty pieces come from adjacent separators or separators at either end; the loop walks
		// backwards so RemoveAt does not shift entries it has not visited yet.
		if (removeEmpty)
		{
			for (int i = list.Count - 1; i >= 0; i--)
			{
				if (list[i].Length == 0)
				{
					list.RemoveAt(i);
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Looks up the first entry whose key, with a fixed substring removed, equals name, and does
	/// nothing when none matches. Otherwise it replaces the stream inside that entry's nested
	/// dictionary with a new content stream built from data.
	/// </summary>
	internal static void ReplaceEmbeddedStream(ITreeNode2 node, string name, Stream data, DocumentContext context)
	{
		ValuePair4[] array = node.GetEntries();
		int num = -1;
		for (int i = 0; i < array.Length; i++)
		{
			ValuePair4 pair = array[i];
			if (pair.First().GetEpg().ReadToken().Replace(StringDecoder2.GetString(1581155145), string.Empty) == name)
			{
				num = i;
				break;
			}
		}
		if (num != -1)
		{
			INamedValueMap fileSpec = array[num].Second().GetDictionary()[StringDecoder2.GetString(1581204485)] as INamedValueMap;
			// The old stream object is handed to the cursor's Remove4 before the new one is
			// created and registered.
			fileSpec.GetCursor().Remove4(fileSpec[StringDecoder2.GetString(1580565794)].GetWav());
			PdfStream content = new LayeredContent(context);
			((INamedValueMap)content).SetChild(StringDecoder2.GetString(1580725613), new PathReference(StringDecoder2.GetString(1581155139)));
			IStreamFilter2 filter = ResultFactory3.CreateByKind(default(ObjectKind3));
			DictionaryNode parameters = new DictionaryNode(context);
			// The filter is created from the default ObjectKind3 and the parameters dictionary is
			// empty, so data is stored as given together with that filter.
			content.Source().SetData(filter, parameters, data);
			IChannelState reference = PdfObjectFactory.CreateDictionaryWithParent(context, context.GetCursor().GetStart(), 0, (IStreamObject)content);
			fileSpec.RemoveChild(StringDecoder2.GetString(1580565794));
			fileSpec.SetChild(StringDecoder2.GetString(1580565794), (IStreamObject)reference);
		}
	}

	/// <summary>
	/// Reads bytes through PdfSourceResolver, XORs each with a fixed constant and decodes the
	/// result as UTF-8. A missing context, missing or empty bytes, or an empty decoded string all
	/// fall back to the Base64 default label.
	/// </summary>
	internal static string GetDocumentLabel(Document document)
	{
		ContextEntry context = ((IContextStore)document).GetContext();
		if (context != null)
		{
			PdfFontData fontData = PdfSourceResolver.Resolve(context);
			if (fontData != null && fontData.Data != null && fontData.Data.Length != 0)
			{
				byte[] array = new byte[fontData.Data.Length];
				for (int i = 0; i < fontData.Data.Length; i++)
				{
					// The XOR result is an int, so the byte cast keeps only its low 8 bits.
					array[i] = (byte)(fontData.Data[i] ^ 0x1A1);
				}
				string @string = Encoding.UTF8.GetString(array, 0, array.Length);
				if (@string.Length > 0)
				{
					return @string;
				}
			}
		}
		return DecodeBase64(EncodedDefaultLabel);
	}

	private static string DecodeBase64(string encoded)
	{
		byte[] bytes = Convert.FromBase64String(encoded);
		return Encoding.UTF8.GetString(bytes);
	}

	internal static string GetDefaultFontFamily()
	{
		return StringDecoder2.GetString(1581155180);
	}

	/// <summary>
	/// An image is returned directly; for a form, the name of the first Do operator in its contents
	/// is looked up again in the form's own resources. A form without a Do operator searches its
	/// resources under the original name, and null means the name was found in neither collection.
	/// </summary>
	internal static System.Drawing.Image FindImageByName(string name, DraneZo.Resources resources)
	{
		if (resources.Images.ContainsName(name))
		{
			return resources.Images[name].ToSystemImage();
		}
		if (resources.Forms.ContainsName(name))
		{
			XForm xForm = resources.Forms[name];
			foreach (DraneZo.Operator content in xForm.Contents)
			{
				Do doOperator = content as Do;
				if (doOperator != null)
				{
					name = doOperator.Name.ToString();
					break;
				}
			}
			return FindImageByName(name, xForm.GetResources());
		}
		return null;
	}

	internal static bool IsLinux()
	{
		return RuntimeInformation.IsOSPlatform(OSPlatform.Linux);
	}

	private static bool IsMacOS()
	{
		return RuntimeInformation.IsOSPlatform(OSPlatform.OSX);
	}

	internal static bool IsNotWindows()
	{
		return !RuntimeInformation.IsOSPlatform(OSPlatform.Windows);
	}

	/// <summary>
	/// Computed once and cached: Linux uses a fixed StringDecoder2 path, and every other platform
	/// uses the lower-cased parent of Environment.SystemDirectory plus a separator. A
	/// SecurityException is rethrown as PdfException.
	/// </summary>
	internal static string GetSystemRootPath()
	{
		if (systemRootPath == string.Empty)
		{
			try
			{
				systemRootPath = (IsLinux() ? StringDecoder2.GetString(1580711127) : (Directory.GetParent(Environment.SystemDirectory).FullName.ToLower() + Path.DirectorySeparatorChar));
			}
			catch (System.Security.SecurityException)
			{
				throw new DraneZo.PdfException(StringDecoder2.GetString(1581155132));
			}
		}
		return systemRootPath;
	}

	/// <summary>
	/// On Linux the list holds the user folder plus existing system roots and their subdirectories;
	/// on macOS two user-profile paths (added without an existence check) plus existing system
	/// roots; elsewhere the Fonts special folder. Callers get the cached list itself, so changing
	/// it changes later results.
	/// </summary>
	internal static IList<string> GetFontFolders()
	{
		if (fontFolders == null)
		{
			List<string> list = new List<string>();
			try
			{
				if (IsLinux())
				{
					list.AddRange(GetLinuxFontFolders());
				}
				else if (IsMacOS())
				{
					list.Add(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), StringDecoder2.GetString(1581155296)));
					list.Add(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), StringDecoder2.GetString(1581155319)));
					string[] array = MacFontDirectories;
					foreach (string text in array)
					{
						if (Directory.Exists(text))
						{
							list.Add(text);
						}
					}
				}
				else
				{
					list.Add(Environment.GetFolderPath(Environment.SpecialFolder.Fonts));
				}
			}
			catch (System.Security.SecurityException)
			{
				throw new DraneZo.PdfException(StringDecoder2.GetString(1581155132));
			}
			// Assigned only after the list is built, so a failed attempt leaves the cache null and
			// the next call tries again.
			fontFolders = list;
		}
		return fontFolders;
	}

	private static IList<string> GetLinuxFontFolders()
	{
		List<string> list = new List<string>();
		list.Add(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), StringDecoder2.GetString(1581155296)));
		string[] array = LinuxFontDirectories;
		foreach (string text in array)
		{
			if (Directory.Exists(text))
			{
				list.Add(text);
				// AllDirectories walks the whole tree under each root, so each root is followed in
				// the list by all of its matching descendants.
				string[] directories = Directory.GetDirectories(text, StringDecoder2.GetString(1580707054), SearchOption.AllDirectories);
				foreach (string item in directories)
				{
					list.Add(item);
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Folders are searched in GetFontFolders order and the first existing file wins, so user
	/// folders take priority over system ones; null means no folder contains the file.
	/// </summary>
	internal static string FindFontFile(string fileName)
	{
		IList<string> list = GetFontFolders();
		foreach (string item in list)
		{
			string text = Path.Combine(item, fileName);
			if (File.Exists(text))
			{
				return text;
			}
		}
		return null;
	}

	/// <summary>
	/// Writes a fixed prefix, then year, month, day, hour, minute and second as fixed-width numbers
	/// (month 3 becomes two characters). Only Local times get a UTC offset suffix, with ':' changed
	/// to an apostrophe plus a trailing apostrophe; Utc and Unspecified times get none.
	/// </summary>
	internal static string FormatPdfDate(DateTime date)
	{
		StringBuilder stringBuilder = new StringBuilder(StringDecoder2.GetString(1581155203));
		stringBuilder.Append(PadNumber(date.Year, 4));
		stringBuilder.Append(PadNumber(date.Month, 2));
		stringBuilder.Append(PadNumber(date.Day, 2));
		stringBuilder.Append(PadNumber(date.Hour, 2));
		stringBuilder.Append(PadNumber(date.Minute, 2));
		stringBuilder.Append(PadNumber(date.Second, 2));
		if (date.Kind == DateTimeKind.Local)
		{
			string text = date.ToString(StringDecoder2.GetString(1581155226));
			text = text.Replace(':', '\'');
			stringBuilder.Append(text).Append('\'');
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Seeks to 0 first, so the source must be seekable; the destination is flushed but stays open.
	/// </summary>
	internal static void CopyStreamFromStart(Stream source, Stream destination)
	{
		source.Seek(0L, SeekOrigin.Begin);
		byte[] array = new byte[4096];
		while (true)
		{
			int num = source.Read(array, 0, array.Length);
			if (num <= 0)
			{
				break;
			}
			destination.Write(array, 0, num);
		}
		destination.Flush();
	}

	/// <summary>
	/// A single Read call may return fewer bytes than Length, so Read is repeated until the array
	/// is full or the stream ends. The array is sized from Length, so the stream must be seekable.
	/// </summary>
	internal static byte[] ReadAllBytesFromStart(Stream stream)
	{
		stream.Seek(0L, SeekOrigin.Begin);
		byte[] array = new byte[stream.Length];
		int total = 0;
		int read;
		// If the stream ends before Length bytes arrive, the loop stops on a zero read and the
		// remaining array slots stay zero.
		while (total < array.Length && (read = stream.Read(array, total, array.Length - total)) > 0)
			total += read;
		return array;
	}

	/// <summary>
	/// Decodes the whole stream from byte 0 whatever its current position.
	/// </summary>
	internal static string ReadStreamAsText(Stream stream, Encoding encoding)
	{
		byte[] bytes = ReadAllBytesFromStart(stream);
		return encoding.GetString(bytes);
	}

	/// <summary>
	/// Disposes the stream only when the source says so; any exception is swallowed and reported as
	/// null, so a null result cannot tell a failed open apart from a failed read.
	/// </summary>
	internal static byte[] ReadContentBytes(ResourceKey5 key)
	{
		try
		{
			Stream stream = key.GetSource().OpenStream();
			if (key.GetSource().ShouldDisposeStream())
			{
				using (stream)
				{
					return ReadAllBytesFromStart(stream);
				}
			}
			return ReadAllBytesFromStart(stream);
		}
		catch
		{
		}
		return null;
	}

	/// <summary>
	/// Pads on the left with a StringDecoder2 string until the width is reached, then cuts to
	/// exactly that width: 7 with width 2 gains one pad, while 123 with width 2 becomes "12".
	/// </summary>
	private static string PadNumber(int value, int length)
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(value);
		while (stringBuilder.Length < length)
		{
			stringBuilder.Insert(0, StringDecoder2.GetString(1580706923));
		}
		stringBuilder.Length = length;
		return stringBuilder.ToString();
	}

	/// <summary>
	/// char.IsControl covers the C0 and C1 ranges, so tab, CR and LF are removed along with the
	/// other control characters.
	/// </summary>
	internal static string RemoveControlChars(string text)
	{
		StringBuilder stringBuilder = new StringBuilder();
		foreach (char c in text)
		{
			if (!char.IsControl(c))
			{
				stringBuilder.Append(c);
			}
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// The comparison is strict, so a tolerance of 0 never matches, and NaN on either side gives
	/// false.
	/// </summary>
	internal static bool IsWithinTolerance(double first, double second, double tolerance)
	{
		return Math.Abs(first - second) < tolerance;
	}

	/// <summary>
	/// double.Epsilon is the smallest positive double, so this holds only when the difference is
	/// exactly zero.
	/// </summary>
	internal static bool IsWithinEpsilon(double first, double second)
	{
		return Math.Abs(first - second) < double.Epsilon;
	}

	internal static bool IsPositive(double value)
	{
		if (-5E-324 < value)
		{
			return value < double.Epsilon;
		}
		return false;
	}

	internal static bool IsGreaterThanOne(double value)
	{
		if (1.0 < value)
		{
			return value < 1.0;
		}
		return false;
	}

	internal static bool IsLessThanNegativeOne(double value)
	{
		if (-1.0 < value)
		{
			return value < -1.0;
		}
		return false;
	}

	/// <summary>
	/// Exact equality is checked first, which also covers equal infinities. When either value is
	/// zero the absolute difference is used; otherwise the difference is divided by the sum of
	/// magnitudes: 100 and 101 give 1 / 201, about 0.005, which is within a tolerance of 0.01.
	/// </summary>
	internal static bool IsRelativelyEqual(double first, double second, double tolerance)
	{
		double num = Math.Abs(first);
		double num2 = Math.Abs(second);
		if (first == second)
		{
			return true;
		}
		double num3 = Math.Abs(first - second);
		if (first == 0.0 || second == 0.0 || num3 < double.Epsilon)
		{
			return num3 < tolerance;
		}
		return num3 / (num + num2) < tolerance;
	}

	/// <summary>
	/// The same reference, including both null, counts as equal; otherwise lengths must match and
	/// each pair must fall strictly within tolerance.
	/// </summary>
	internal static bool AreArraysClose(double[] first, double[] second, double tolerance)
	{
		if (first == second)
		{
			return true;
		}
		if (first == null || second == null || first.Length != second.Length)
		{
			return false;
		}
		for (int i = 0; i < first.Length; i++)
		{
			if (!IsWithinTolerance(first[i], second[i], tolerance))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// 2.5 % 1.0 is 0.5, giving true, while -3.0 % 1.0 is -0.0, which equals 0.0 and gives false;
	/// NaN and infinities also give true because their remainder is NaN.
	/// </summary>
	internal static bool IsNonInteger(double value)
	{
		return value % 1.0 != 0.0;
	}

	/// <summary>
	/// NaN is not infinite, so it is returned unchanged.
	/// </summary>
	internal static double ZeroIfInfinite(double value)
	{
		if (!double.IsInfinity(value))
		{
			return value;
		}
		return 0.0;
	}

	/// <summary>
	/// Walks a '/'-separated path, adding an empty dictionary for each segment that is missing or
	/// is not a dictionary; "a/b" gives root[a][b]. A leading or doubled slash produces an empty
	/// segment that is used as a key.
	/// </summary>
	internal static INamedValueMap GetOrCreateNode(INamedValueMap root, string path)
	{
		string[] array = path.Split('/');
		INamedValueMap current = root;
		IDocumentCursor cursor = root.GetCursor();
		string[] array2 = array;
		foreach (string text in array2)
		{
			if (!current.ContainsKey(text) || current[text].GetDictionary() == null)
			{
				current.AddChild(text, new LazyPdfObject((DocumentContext)root, cursor.GetStart(), 0, new DictionaryNode((DocumentContext)root)));
			}
			current = current[text].GetDictionary();
		}
		return current;
	}

	/// <summary>
	/// Copies only the node the reader is on and does not advance it, so the caller drives
	/// reader.Read. A non-empty element is left open until its EndElement node is copied; node
	/// types not listed, such as DocumentType, are skipped.
	/// </summary>
	internal static void CopyXmlNode(XmlReader reader, XmlWriter writer)
	{
		if (reader == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1581155244));
		}
		if (writer == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1581155233));
		}
		switch (reader.NodeType)
		{
		case XmlNodeType.Element:
			// A self-closing element has no EndElement node of its own, so it is closed at once
			// below.
			writer.WriteStartElement(reader.Prefix, reader.LocalName, reader.NamespaceURI);
			writer.WriteAttributes(reader, defattr: true);
			if (reader.IsEmptyElement)
			{
				writer.WriteEndElement();
			}
			break;
		case XmlNodeType.Text:
			writer.WriteString(reader.Value);
			break;
		case XmlNodeType.CDATA:
			writer.WriteCData(reader.Value);
			break;
		case XmlNodeType.EntityReference:
			writer.WriteEntityRef(reader.Name);
			break;
		// An XML declaration is written with WriteProcessingInstruction using the reader's name
		// and value.
		case XmlNodeType.XmlDeclaration:
		case XmlNodeType.ProcessingInstruction:
			writer.WriteProcessingInstruction(reader.Name, reader.Value);
			break;
		case XmlNodeType.Comment:
			writer.WriteComment(reader.Value);
			break;
		case XmlNodeType.EndElement:
			writer.WriteFullEndElement();
			break;
		case XmlNodeType.Whitespace:
		case XmlNodeType.SignificantWhitespace:
			writer.WriteWhitespace(reader.Value);
			break;
		}
	}

	/// <summary>
	/// Both arrays must be non-null; after the length check the loop stops at the first differing
	/// byte, and only a full pass returns true.
	/// </summary>
	internal static bool BytesEqual(byte[] first, byte[] second)
	{
		if (first.Length == second.Length)
		{
			int i;
			for (i = 0; i < first.Length && first[i] == second[i]; i++)
			{
			}
			if (i == first.Length)
			{
				return true;
			}
		}
		return false;
	}

	internal static void IgnoreException(Exception exception)
	{
	}

	internal static void IgnoreMessage(string message)
	{
	}

	/// <summary>
	/// The caller must ensure start + pattern.Length does not exceed text.Length, since each index
	/// is read without a bounds check.
	/// </summary>
	private static bool MatchesAt(string text, int start, string pattern)
	{
		bool result = true;
		for (int i = 0; i < pattern.Length; i++)
		{
			if (text[start + i] != pattern[i])
			{
				result = false;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Removes the first section running from a start marker to the next end marker found outside
	/// double quotes, plus two characters. Inside quotes a backslash skips the next character, so
	/// \" does not close the quote. If no end marker is found, the text is returned unchanged.
	/// </summary>
	internal static string RemoveQuotedSection(string text)
	{
		bool flag = false;
		int num = -1;
		int num2 = -1;
		int num3 = text.IndexOf(StringDecoder2.GetString(1581206094));
		if (num3 >= 0)
		{
			num = num3;
			for (; num3 < text.Length - 1; num3++)
			{
				if (!flag)
				{
					if (MatchesAt(text, num3, StringDecoder2.GetString(1581155258)))
					{
						num2 = num3 + 2;
						break;
					}
					if (text[num3] == '"')
					{
						flag = true;
					}
				}
				else if (text[num3] == '\\')
				{
					num3++;
				}
				else if (text[num3] == '"')
				{
					flag = false;
				}
			}
		}
		if (num >= 0 && num2 >= 0 && num < num2)
		{
			text = text.Remove(num, num2 - num);
		}
		return text;
	}

	private static string RemoveMarker(string text)
	{
		text = text.Replace(StringDecoder2.GetString(1581154893), string.Empty);
		return text;
	}

	internal static string PassThrough(string text)
	{
		return text;
	}

	/// <summary>
	/// Returns true when the first forward mismatch index equals the last backward mismatch index.
	/// With equal lengths that means exactly one differing position ("cat" and "cut"). With
	/// hasExtraChar, first is one character longer and is compared against second shifted by one
	/// from the end: "cart" and "cat" both stop at 2 and match.
	/// </summary>
	internal static bool MatchesIgnoringPrefix(string first, string second, bool hasExtraChar, bool ignoreCase)
	{
		if (string.IsNullOrEmpty(first) || string.IsNullOrEmpty(second))
		{
			return false;
		}
		if (!hasExtraChar)
		{
			if (first.Length != second.Length)
			{
				return false;
			}
		}
		else if (first.Length != second.Length + 1)
		{
			return false;
		}
		if (ignoreCase)
		{
			first = first.ToLower();
			second = second.ToLower();
		}
		int num = (hasExtraChar ? (first.Length - 1) : first.Length);
		int num2 = 0;
		for (; num2 < num; num2++)
		{
			if (first[num2] != second[num2])
			{
				break;
			}
		}
		// Identical strings of equal length run the forward scan to the end and are rejected here.
		if (!hasExtraChar && num2 == first.Length)
		{
			return false;
		}
		int num3 = (hasExtraChar ? 1 : 0);
		num = (hasExtraChar ? 1 : 0);
		int num4 = first.Length - 1;
		for (; num4 >= num; num4--)
		{
			if (first[num4] != second[num4 - num3])
			{
				break;
			}
		}
		return num2 == num4;
	}

	/// <summary>
	/// Counts differing positions without insertions or deletions: "abcd" and "abxy" differ in 2
	/// positions and pass, while strings of different length, or null or empty ones, never pass.
	/// </summary>
	internal static bool IsWithinTwoEdits(string first, string second)
	{
		if (string.IsNullOrEmpty(first) || string.IsNullOrEmpty(second))
		{
			return false;
		}
		if (first.Length != second.Length)
		{
			return false;
		}
		int num = 0;
		for (int i = 0; i < first.Length; i++)
		{
			if (first[i] != second[i])
			{
				num++;
			}
		}
		return num <= 2;
	}

	/// <summary>
	/// Every char below U+0080 encodes to one UTF-8 byte, so this is true only for all-ASCII text;
	/// an empty string gives true.
	/// </summary>
	internal static bool IsSingleByteUtf8(string text)
	{
		Encoding utf8 = Encoding.UTF8;
		return utf8.GetByteCount(text) == text.Length;
	}

	/// <summary>
	/// Returns the angle from origin to target in radians in (-π, π], taking the sign from dy;
	/// (0,0) to (0,-1) gives acos(0) * -1 = -π/2. Coincident points return -2π, which is below
	/// every real result.
	/// </summary>
	internal static double GetAngle(DraneZo.Point origin, DraneZo.Point target)
	{
		double num = target.X - origin.X;
		double num2 = target.Y - origin.Y;
		double num3 = Math.Sqrt(num * num + num2 * num2);
		if (num3 == 0.0)
		{
			return -Math.PI * 2.0;
		}
		double num4 = Math.Acos(num / num3);
		if (Math.Abs(num2) > 0.0)
		{
			num4 *= (double)Math.Sign(num2);
		}
		return num4;
	}

	/// <summary>
	/// Exact comparison in degrees; values such as 450, -90 or 89.9999 return false.
	/// </summary>
	internal static bool IsRightAngle(double angle)
	{
		if (angle == 0.0 || 90.0 == angle || 180.0 == angle || 270.0 == angle || 360.0 == angle)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Result lies in [0, 2π). An x within tolerance of zero gives π/2 when y &gt; 0 and 3π/2
	/// otherwise (including y = 0). x = -1, y = 1 gives atan(-1) + π = 3π/4, and x = 1, y = -1
	/// gives -π/4 + 2π = 7π/4.
	/// </summary>
	internal static double GetPolarAngle(double x, double y, double tolerance)
	{
		double num = ((y > 0.0) ? (Math.PI / 2.0) : (3.0 * Math.PI / 2.0));
		if (!PdfUtility.AreEqualWithinTolerance(x, 0.0, tolerance))
		{
			num = Math.Atan(y / x);
		}
		if (x < -1.0 * tolerance)
		{
			num += Math.PI;
		}
		if (num < 0.0)
		{
			num += Math.PI * 2.0;
		}
		return num;
	}

	/// <summary>
	/// Puts the two points in ascending GetAngle order around origin.
	/// </summary>
	private static void SwapByAngle(DraneZo.Point[] points, int first, int second, DraneZo.Point origin)
	{
		if (GetAngle(origin, points[first]) > GetAngle(origin, points[second]))
		{
			DraneZo.Point point = points[first];
			points[first] = points[second];
			points[second] = point;
		}
	}

	/// <summary>
	/// The first point of the group is the pivot and stays in place; the compare-swaps on pairs
	/// (1,2), (2,3), (1,2) fully sort the other three by angle.
	/// </summary>
	private static void SortQuad(DraneZo.Point[] points, int start)
	{
		if (points.Length - start < 4)
		{
			return;
		}
		DraneZo.Point origin = points[start];
		SwapByAngle(points, start + 1, start + 2, origin);
		SwapByAngle(points, start + 2, start + 3, origin);
		SwapByAngle(points, start + 1, start + 2, origin);
	}

	/// <summary>
	/// Sorts whole groups of four only: 10 points give groups at 0 and 4, and points 8 and 9 are
	/// left as they are.
	/// </summary>
	internal static void SortQuads(DraneZo.Point[] points)
	{
		for (int i = 0; i <= points.Length - 4; i += 4)
		{
			SortQuad(points, i);
		}
	}

	/// <summary>
	/// Needs four points starting at start; the minimum and maximum X and Y are passed to the
	/// Rectangle constructor in the order minX, minY, maxX, maxY.
	/// </summary>
	internal static DraneZo.Rectangle GetBoundingBox(DraneZo.Point[] points, int start)
	{
		double num = 0.0;
		double num2 = 0.0;
		double num3 = (num = points[start].X);
		double num4 = (num2 = points[start].Y);
		for (int i = start + 1; i < start + 4; i++)
		{
			num = Math.Min(num, points[i].X);
			num2 = Math.Min(num2, points[i].Y);
			num3 = Math.Max(num3, points[i].X);
			num4 = Math.Max(num4, points[i].Y);
		}
		return new DraneZo.Rectangle(num, num2, num3, num4, true);
	}

	/// <summary>
	/// Reads past whitespace bytes, then seeks back one byte so the next read returns the first
	/// non-whitespace byte; the stream must be seekable. Each byte is cast to char, so 0x85 and
	/// 0xA0 also count as whitespace.
	/// </summary>
	internal static void SkipWhitespace(Stream stream)
	{
		int num;
		do
		{
			num = stream.ReadByte();
			if (num == -1)
			{
				break;
			}
		}
		while (char.IsWhiteSpace((char)num));
		if (num != -1)
		{
			stream.Seek(-1L, SeekOrigin.Current);
		}
	}

	/// <summary>
	/// Any value not listed maps to Png.
	/// </summary>
	internal static System.Drawing.Imaging.ImageFormat ToSystemImageFormat(DraneZo.Drawing.ImageFormat format)
	{
		return format switch
		{
			DraneZo.Drawing.ImageFormat.Bmp => System.Drawing.Imaging.ImageFormat.Bmp, 
			DraneZo.Drawing.ImageFormat.Gif => System.Drawing.Imaging.ImageFormat.Gif, 
			DraneZo.Drawing.ImageFormat.Jpeg => System.Drawing.Imaging.ImageFormat.Jpeg, 
			DraneZo.Drawing.ImageFormat.Emf => System.Drawing.Imaging.ImageFormat.Emf, 
			DraneZo.Drawing.ImageFormat.Wmf => System.Drawing.Imaging.ImageFormat.Wmf, 
			DraneZo.Drawing.ImageFormat.Exif => System.Drawing.Imaging.ImageFormat.Exif, 
			DraneZo.Drawing.ImageFormat.MemoryBmp => System.Drawing.Imaging.ImageFormat.MemoryBmp, 
			DraneZo.Drawing.ImageFormat.Png => System.Drawing.Imaging.ImageFormat.Png, 
			DraneZo.Drawing.ImageFormat.Tiff => System.Drawing.Imaging.ImageFormat.Tiff, 
			_ => System.Drawing.Imaging.ImageFormat.Png, 
		};
	}

	/// <summary>
	/// ImageFormat.Equals compares the format GUIDs; a format with no match here, such as Icon,
	/// maps to Png.
	/// </summary>
	internal static DraneZo.Drawing.ImageFormat ToPdfImageFormat(System.Drawing.Imaging.ImageFormat format)
	{
		DraneZo.Drawing.ImageFormat result = DraneZo.Drawing.ImageFormat.Png;
		if (format.Equals(System.Drawing.Imaging.ImageFormat.Bmp))
		{
			result = DraneZo.Drawing.ImageFormat.Bmp;
		}
		else if (format.Equals(System.Drawing.Imaging.ImageFormat.Jpeg))
		{
			result = DraneZo.Drawing.ImageFormat.Jpeg;
		}
		else if (format.Equals(System.Drawing.Imaging.ImageFormat.Gif))
		{
			result = DraneZo.Drawing.ImageFormat.Gif;
		}
		else if (format.Equals(System.Drawing.Imaging.ImageFormat.Png))
		{
			result = DraneZo.Drawing.ImageFormat.Png;
		}
		else if (format.Equals(System.Drawing.Imaging.ImageFormat.Tiff))
		{
			result = DraneZo.Drawing.ImageFormat.Tiff;
		}
		else if (format.Equals(System.Drawing.Imaging.ImageFormat.Emf))
		{
			result = DraneZo.Drawing.ImageFormat.Emf;
		}
		else if (format.Equals(System.Drawing.Imaging.ImageFormat.MemoryBmp))
		{
			result = DraneZo.Drawing.ImageFormat.MemoryBmp;
		}
		else if (format.Equals(System.Drawing.Imaging.ImageFormat.Wmf))
		{
			result = DraneZo.Drawing.ImageFormat.Wmf;
		}
		else if (format.Equals(System.Drawing.Imaging.ImageFormat.Exif))
		{
			result = DraneZo.Drawing.ImageFormat.Exif;
		}
		return result;
	}

	internal static MatrixOrder ToMatrixOrder(MatrixOrderKind order)
	{
		return order switch
		{
			MatrixOrderKind.Prepend => MatrixOrder.Prepend, 
			MatrixOrderKind.Append => MatrixOrder.Append, 
			_ => throw new ArgumentException(StringDecoder2.GetString(1580339552)), 
		};
	}

	internal static TileMode ToPdfWrapMode(WrapMode mode)
	{
		return mode switch
		{
			WrapMode.Tile => TileMode.Tile, 
			WrapMode.TileFlipX => TileMode.TileFlipX, 
			WrapMode.TileFlipY => TileMode.TileFlipY, 
			WrapMode.TileFlipXY => TileMode.TileFlipXY, 
			WrapMode.Clamp => TileMode.Clamp, 
			_ => throw new InvalidOperationException(StringDecoder2.GetString(1581154896) + mode.ToString()), 
		};
	}

	internal static WrapMode ToSystemWrapMode(TileMode mode)
	{
		return mode switch
		{
			TileMode.Tile => WrapMode.Tile, 
			TileMode.TileFlipX => WrapMode.TileFlipX, 
			TileMode.TileFlipY => WrapMode.TileFlipY, 
			TileMode.TileFlipXY => WrapMode.TileFlipXY, 
			TileMode.Clamp => WrapMode.Clamp, 
			_ => throw new InvalidOperationException(StringDecoder2.GetString(1581154933) + mode.ToString()), 
		};
	}

	public static System.Drawing.Drawing2D.Matrix ToMatrix(IPathBuilder4 source)
	{
		MatrixWrapper3 wrapper = new MatrixWrapper3(source);
		return wrapper.GetMatrix();
	}

	internal static TransformMatrix4 ToTransform(IPathBuilder4 source)
	{
		return new TransformMatrix4(source.GetX(), source.GetY(), source.GetWidth(), source.GetHeight(), source.GetRadius(), source.GetAngle());
	}

	internal static IPathBuilder4 ToMatrixTransform(TransformMatrix4 transform)
	{
		return new MatrixWrapper3(transform.GetA(), transform.GetB(), transform.GetC(), transform.GetD(), transform.GetE(), transform.GetF());
	}

	/// <summary>
	/// Butt and Flat correspond; other GDI+ caps such as Triangle or the anchor caps are rejected
	/// in ToPdfLineCap.
	/// </summary>
	internal static LineCap ToLineCap(Alignment5 cap)
	{
		return cap switch
		{
			Alignment5.Round => LineCap.Round, 
			Alignment5.Square => LineCap.Square, 
			Alignment5.Butt => LineCap.Flat, 
			_ => throw new ArgumentException(StringDecoder2.GetString(1580339663)), 
		};
	}

	internal static Alignment5 ToPdfLineCap(LineCap cap)
	{
		return cap switch
		{
			LineCap.Round => Alignment5.Round, 
			LineCap.Square => Alignment5.Square, 
			LineCap.Flat => Alignment5.Butt, 
			_ => throw new ArgumentException(StringDecoder2.GetString(1580339663)), 
		};
	}

	/// <summary>
	/// Miter corresponds to MiterClipped only, so plain LineJoin.Miter throws in ToPdfLineJoin.
	/// </summary>
	internal static LineJoin ToLineJoin(BorderStyle4 join)
	{
		return join switch
		{
			BorderStyle4.Miter => LineJoin.MiterClipped, 
			BorderStyle4.Round => LineJoin.Round, 
			BorderStyle4.Bevel => LineJoin.Bevel, 
			_ => throw new ArgumentException(StringDecoder2.GetString(1580339503))
		};
	}

	internal static BorderStyle4 ToPdfLineJoin(LineJoin join)
	{
		return join switch
		{
			LineJoin.MiterClipped => BorderStyle4.Miter, 
			LineJoin.Round => BorderStyle4.Round, 
			LineJoin.Bevel => BorderStyle4.Bevel, 
			_ => throw new ArgumentException(StringDecoder2.GetString(1580339503))
		};
	}

	internal static FillMode ToFillMode(FillRule3 rule)
	{
		return rule switch
		{
			FillRule3.Alternate => FillMode.Alternate, 
			FillRule3.Winding => FillMode.Winding, 
			_ => throw new ArgumentException(StringDecoder2.GetString(1580339460)), 
		};
	}

	/// <summary>
	/// Divides by 2^20 and rounds to two decimals with Math.Round's default banker's rounding:
	/// 1572864 bytes gives 1.5.
	/// </summary>
	internal static double BytesToMegabytes(long bytes)
	{
		return Math.Round((double)bytes / 1048576.0, 2);
	}

	/// <summary>
	/// Compares the lists as multisets by sorting both in place, which reorders the caller's lists;
	/// [3, 1] and [1, 3] are equal. Elements must be comparable for Sort, and a null element throws
	/// at Equals.
	/// </summary>
	internal static bool ListsEqual<T>(List<T> first, List<T> second)
	{
		if (first == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1581154840));
		}
		if (second == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1581154861));
		}
		if (first == second)
		{
			return true;
		}
		if (first.Count != second.Count)
		{
			return false;
		}
		first.Sort();
		second.Sort();
		for (int i = 0; i < first.Count; i++)
		{
			if (!first[i].Equals(second[i]))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// WhenWritingDefault leaves out properties holding their type's default value, such as null, 0
	/// or false.
	/// </summary>
	internal static string SerializeToJson(object value, bool indented)
	{
		JsonSerializerOptions jsonSerializerOptions = new JsonSerializerOptions();
		jsonSerializerOptions.DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingDefault;
		jsonSerializerOptions.WriteIndented = indented;
		return JsonSerializer.Serialize(value, jsonSerializerOptions);
	}

	internal static T DeserializeJson<T>(string json)
	{
		return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions
		{
			DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingDefault
		});
	}

	/// <summary>
	/// start must be inside the array, so an empty array always throws; data of length 5 with start
	/// 2 gives 3 bytes.
	/// </summary>
	public static byte[] SkipBytes(byte[] data, int start)
	{
		if (start < 0 || start >= data.Length)
		{
			throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581154854));
		}
		int num = data.Length - start;
		byte[] array = new byte[num];
		Array.Copy(data, start, array, 0, num);
		return array;
	}

	public static byte[] TakeBytes(byte[] data, int start, int count)
	{
		if (start < 0 || start >= data.Length)
		{
			throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581154875));
		}
		// count may be 0 when start is valid, which yields an empty array.
		if (count < 0 || start + count > data.Length)
		{
			throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581155020));
		}
		byte[] array = new byte[count];
		Array.Copy(data, start, array, 0, count);
		return array;
	}

	public static T[] EmptyArray<T>()
	{
		return Array.Empty<T>();
	}

	/// <summary>
	/// threshold is in bytes and is compared against GC.GetTotalMemory without forcing a collection
	/// first; only when it is exceeded does the blocking, compacting full collection run.
	/// </summary>
	internal static bool CollectIfAboveThreshold(int threshold)
	{
		bool flag = IsMemoryAboveThreshold(threshold);
		if (flag)
		{
			ForceFullCollection();
		}
		return flag;
	}

	internal static bool IsMemoryAboveThreshold(int threshold)
	{
		long totalMemory = GC.GetTotalMemory(forceFullCollection: false);
		return totalMemory > threshold;
	}

	internal static void ForceFullCollection()
	{
		GCSettings.LargeObjectHeapCompactionMode = GCLargeObjectHeapCompactionMode.Default;
		GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced, blocking: true, compacting: true);
	}

	/// <summary>
	/// Fisher–Yates shuffle in place: each step swaps position num with a random index in 0..num,
	/// which gives every permutation the same chance; lists of 0 or 1 items are left as they are.
	/// </summary>
	internal static void Shuffle<T>(IList<T> list)
	{
		if (list == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1581155009));
		}
		Random shared = Random.Shared;
		int num = list.Count - 1;
		while (num > 0)
		{
			int index = shared.Next(num + 1);
			T value = list[num];
			list[num] = list[index];
			list[index] = value;
			num--;
		}
	}

	/// <summary>
	/// An Unspecified value is read as wall-clock time at the given offset and converted to local
	/// time: 12:00 at +02:00 becomes 10:00 on a machine at +00:00. Local values ignore offset, Utc
	/// values are converted, and the DateTime result converts implicitly to DateTimeOffset.
	/// </summary>
	internal static DateTimeOffset ToLocalOffset(DateTime dateTime, TimeSpan offset)
	{
		return dateTime.Kind switch
		{
			DateTimeKind.Unspecified => new DateTimeOffset(dateTime, offset).LocalDateTime, 
			DateTimeKind.Local => dateTime, 
			DateTimeKind.Utc => dateTime.ToLocalTime(), 
			_ => throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581154988)), 
		};
	}

	/// <summary>
	/// Trim removes every leading and trailing bracket character, so "[]" becomes empty and gives
	/// an empty array, while "[1 2 3]" gives {1, 2, 3}. Any token that is not an integer makes
	/// int.Parse throw FormatException.
	/// </summary>
	internal static int[] ParseIntArray(string text)
	{
		text = text.Trim('[', ']');
		text = NormalizeWhitespace(text);
		string[] array = text.Split(SpaceSeparator, StringSplitOptions.RemoveEmptyEntries);
		int[] array2 = new int[array.Length];
		for (int i = 0; i < array.Length; i++)
		{
			array2[i] = int.Parse(array[i]);
		}
		return array2;
	}

	/// <summary>
	/// Null, empty or all-whitespace input gives string.Empty; otherwise the trimmed text goes
	/// through a regex replacement whose pattern and replacement come from StringDecoder2.
	/// </summary>
	internal static string NormalizeWhitespace(string text)
	{
		if (string.IsNullOrWhiteSpace(text))
		{
			return string.Empty;
		}
		return RegexManager.ReplaceMatches(text.Trim(), StringDecoder2.GetString(1580694027), StringDecoder2.GetString(1580706615), RegexOptions.Compiled);
	}

	/// <summary>
	/// Encodes the value with a named encoding from StringDecoder2 and returns true only when
	/// decoding those bytes as UTF-8 gives back the same string.
	/// </summary>
	internal static bool IsRoundTripSafe(INamedValue value)
	{
		byte[] bytes = Encoding.GetEncoding(StringDecoder2.GetString(1580469545)).GetBytes(value.GetValue());
		try
		{
			return Encoding.UTF8.GetString(bytes) == value.GetValue();
		}
		catch (ArgumentException)
		{
			return false;
		}
	}
}
