/*
 * Static helpers for a PDF object model that read typed entries out of dictionary-like nodes,
 * build or replace stream and dictionary objects, copy and read streams, and convert between the
 * library's drawing enums and System.Drawing ones. A second group covers tolerant double
 * comparisons, point and angle geometry, date formatting, string matching and small array and list
 * utilities. The static fields hold lazily computed font search locations: GetBasePath and
 * GetSearchPaths each compute once, cache, and reuse the result, so the platform check and any
 * SecurityException fallback happen only on the first call. Most members are independent; the
 * lookup helpers share a pattern of returning null or a caller-supplied default when a key is
 * missing or has the wrong type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using DraneZo;
using DraneZo.Operators;

internal static class PdfUtilities
{
	/// <summary>
	/// Base64 text that ReadEmbeddedText decodes and returns when no usable embedded blob is found.
	/// </summary>
	private static string defaultTextData;
	/// <summary>
	/// Split separator for ParseIntArray; only the plain space character separates numbers.
	/// </summary>
	private static readonly char[] spaceSeparator;
	/// <summary>
	/// Cache for GetBasePath; the empty string marks "not yet computed", so a computed value must
	/// never be empty or it will be recomputed on every call.
	/// </summary>
	private static string basePath;
	/// <summary>
	/// Root directories that GetUnixSearchPaths scans; entries that don't exist on disk are
	/// skipped.
	/// </summary>
	internal static string[] searchDirectories;
	internal static string[] candidateFileNames;
	internal static string[] installRoots;
	/// <summary>
	/// Null until GetSearchPaths first runs; after that the same list instance is returned to every
	/// caller.
	/// </summary>
	private static List<string> searchPaths;
	static PdfUtilities()
	{
		defaultTextData = StringTable5.Lookup(-844170646);
		spaceSeparator = new char[] { ' ' };
		basePath = string.Empty;
		searchDirectories = new string[]
		{
			StringTable5.Lookup(-844997302),
			StringTable5.Lookup(-844997260),
			StringTable5.Lookup(-844997277),
			StringTable5.Lookup(-844170533),
			StringTable5.Lookup(-844170520),
			StringTable5.Lookup(-844997245),
			StringTable5.Lookup(-844997154),
			StringTable5.Lookup(-844170502)
		};
		candidateFileNames = new string[] { StringTable5.Lookup(-844997245), StringTable5.Lookup(-844170595), StringTable5.Lookup(-844997154), StringTable5.Lookup(-844170428), StringTable5.Lookup(-844170502) };
		// On Windows this holds one entry, a looked-up subfolder of the parent of the system
		// directory with a trailing separator; on any other platform it is empty.
		installRoots = ((!IsModeActive()) ? new string[] { Path.Combine(Directory.GetParent(Environment.SystemDirectory).FullName, StringTable5.Lookup(-844997559)) + Path.DirectorySeparatorChar } : new string[0]);
		searchPaths = null;
	}

	/// <summary>
	/// Reads from the stream's current position to its end in 16 KB chunks; the source is not
	/// rewound, so bytes already consumed are not included.
	/// </summary>
	internal static byte[] ReadStreamToBytes(Stream source)
	{
		byte[] array = new byte[16384];
		using (MemoryStream memoryStream = new MemoryStream())
		{
			int num;
			while ((num = source.Read(array, 0, array.Length)) > 0)
			{
				memoryStream.Write(array, 0, num);
			}
			return memoryStream.ToArray();
		}
	}

	/// <summary>
	/// Rewinds the source only when it is seekable, then copies the rest in 16 KB chunks; the
	/// target is neither flushed nor rewound.
	/// </summary>
	internal static void CopyStream(Stream source, Stream target)
	{
		if (source.CanSeek)
		{
			source.Position = 0L;
		}
		byte[] array = new byte[16384];
		int num;
		while ((num = source.Read(array, 0, array.Length)) > 0)
		{
			target.Write(array, 0, num);
		}
	}

	/// <summary>
	/// The returned memory stream is left positioned at its end, so a caller must set Position to 0
	/// before reading it back; the source is read from its current position.
	/// </summary>
	internal static Stream CopyStreamToMemory(Stream source)
	{
		Stream stream = new MemoryStream();
		byte[] array = new byte[32768];
		int num;
		while ((num = source.Read(array, 0, array.Length)) > 0)
		{
			stream.Write(array, 0, num);
		}
		return stream;
	}

	/// <summary>
	/// Returns null when the key is missing or the value is not a text range; the node itself must
	/// not be null.
	/// </summary>
	internal static string ReadStringItem(INamedNodeCollection node, string key)
	{
		ITextRange textRange = null;
		PdfObject value = node.Get(key);
		if (value != null)
		{
			textRange = value.AsTextRange();
		}
		if (textRange == null)
		{
			return null;
		}
		return textRange.GetFont();
	}

	/// <summary>
	/// Same lookup pattern as ReadStringItem but for name values, and a null node returns null
	/// instead of throwing.
	/// </summary>
	internal static string ReadTextItem(INamedNodeCollection node, string key)
	{
		if (node == null)
		{
			return null;
		}
		INamedValue namedValue = null;
		PdfObject value = node.Get(key);
		if (value != null)
		{
			namedValue = value.AsNamedValue();
		}
		if (namedValue == null)
		{
			return null;
		}
		return namedValue.GetName();
	}

	/// <summary>
	/// Rewinds the appearance stream to position 0 before handing it back so callers always read
	/// from the start; null when the key is missing or holds no appearance.
	/// </summary>
	internal static Stream ReadStreamItem(INamedNodeCollection node, string key)
	{
		Appearance appearance = null;
		PdfObject value = node.Get(key);
		if (value != null)
		{
			appearance = value.AsAppearance();
		}
		if (appearance != null)
		{
			appearance.GetData().GetStream().Position = 0L;
			return appearance.GetData().GetStream();
		}
		return null;
	}

	/// <summary>
	/// Copies the array elements into a new list presized to the array count; null when the key is
	/// missing or its value isn't an array.
	/// </summary>
	internal static List<PdfObject> GetItemList(INamedNodeCollection node, string key)
	{
		if (node.Get(key) != null)
		{
			IItemList3 items = node.Get(key).AsItemList();
			if (items != null)
			{
				List<PdfObject> list = new List<PdfObject>(items.Count());
				foreach (PdfObject item in items)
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
	/// Null when the key is absent; when present, the result is whatever AsNodeCollection gives,
	/// which can be null if the value isn't a dictionary.
	/// </summary>
	internal static INamedNodeCollection FindChildNode(INamedNodeCollection node, string key)
	{
		INamedNodeCollection result = node;
		string text = key;
		if (!result.Contains(text))
		{
			return null;
		}
		result = node.Get(key).AsNodeCollection();
		return result;
	}

	/// <summary>
	/// An object that is already an indirect object is returned as is; a bare dictionary is wrapped
	/// in a new indirect object with the container's next object number and generation 0; anything
	/// else gives null.
	/// </summary>
	internal static IFlowNode FindParentPage(PdfObject value, INodeContainer container)
	{
		if (value is IFlowNode)
		{
			return value as IFlowNode;
		}
		if (value is INamedNodeCollection)
		{
			return PdfObjectFactory.CreateIndirectObject(container, container.GetStyle().GetNextObjectNumber(), 0, value);
		}
		return null;
	}

	/// <summary>
	/// Missing key or a non-numeric value yields defaultValue, so callers pick the fallback.
	/// </summary>
	internal static int ReadIntItem(INamedNodeCollection node, string key, int defaultValue)
	{
		INumericValue numericValue = null;
		PdfObject value = node.Get(key);
		if (value != null)
		{
			numericValue = value.AsNumeric();
		}
		if (numericValue != null)
		{
			return numericValue.GetInt();
		}
		return defaultValue;
	}

	internal static double ReadDoubleItem(INamedNodeCollection node, string key, double defaultValue)
	{
		INumericValue numericValue = null;
		PdfObject value = node.Get(key);
		if (value != null)
		{
			numericValue = value.AsNumeric();
		}
		if (numericValue != null)
		{
			return numericValue.GetDouble();
		}
		return defaultValue;
	}

	/// <summary>
	/// Missing key or a value that isn't a boolean yields defaultValue.
	/// </summary>
	internal static bool ReadBoolItem(INamedNodeCollection node, string key, bool defaultValue)
	{
		IToggleable2 toggle = null;
		PdfObject value = node.Get(key);
		if (value != null)
		{
			toggle = value.AsToggleable();
		}
		if (toggle != null)
		{
			return toggle.AsToggleable().IsEnabled();
		}
		return defaultValue;
	}

	/// <summary>
	/// Scales each 0–255 channel to 0–1; for example R = 128 becomes 128 / 255 ≈ 0.502. Alpha is
	/// dropped.
	/// </summary>
	internal static IItemList3 BuildRgbArray(INodeContainer container, System.Drawing.Color color)
	{
		PdfArray2 array = new PdfArray2(container);
		array.Append(new PdfNumber((int)color.R / 255.0));
		array.Append(new PdfNumber((int)color.G / 255.0));
		array.Append(new PdfNumber((int)color.B / 255.0));
		return array;
	}

	/// <summary>
	/// Accepts only a number within 0..1 inclusive; a non-number sets component to 0 and returns
	/// false, and an out-of-range number keeps its value but returns false.
	/// </summary>
	private static bool TryReadColorComponent(PdfObject value, out double component)
	{
		PdfNumber number = value as PdfNumber;
		if (number != null)
		{
			component = number.GetDouble();
			if (component >= 0.0)
			{
				return component <= 1.0;
			}
			return false;
		}
		component = 0.0;
		return false;
	}

	/// <summary>
	/// One component means gray and three mean RGB; any other count, or any component failing
	/// TryReadColorComponent, gives Color.Empty. Components round to nearest: 0.5 becomes
	/// (int)(127.5 + 0.5) = 128.
	/// </summary>
	internal static System.Drawing.Color ParseColorArray(IItemList3 items)
	{
		if (items == null)
		{
			return System.Drawing.Color.Empty;
		}
		int num = items.Count();
		if (num != 1)
		{
			if (num == 3)
			{
				double red;
				double green;
				double blue;
				if (TryReadColorComponent(items[0], out red) && TryReadColorComponent(items[1], out green) && TryReadColorComponent(items[2], out blue))
				{
					return System.Drawing.Color.FromArgb((int)(red * 255.0 + 0.5), (int)(green * 255.0 + 0.5), (int)(blue * 255.0 + 0.5));
				}
				return System.Drawing.Color.Empty;
			}
		}
		else
		{
			double gray;
			if (TryReadColorComponent(items[0], out gray))
			{
				int num2 = (int)(gray * 255.0 + 0.5);
				return System.Drawing.Color.FromArgb(num2, num2, num2);
			}
			return System.Drawing.Color.Empty;
		}
		return System.Drawing.Color.Empty;
	}

	internal static void AppendSuffixedName(System.Text.StringBuilder builder, string name)
	{
		// The Length > 1 check keeps Substring from throwing on names shorter than two characters.
		if (name.Length > 1 && name.Substring(name.Length - 2, 2) == StringTable5.Lookup(-845035548))
		{
			builder.Append(name);
		}
		else
		{
			builder.Append(string.Format(StringTable5.Lookup(-844170407), name));
		}
	}

	/// <summary>
	/// Appends each UTF-16 code unit's numeric value through a looked-up format string, one entry
	/// per char.
	/// </summary>
	internal static string EncodeCharCodes(string text)
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		foreach (char c in text)
		{
			stringBuilder.AppendFormat(StringTable5.Lookup(-844767661), (int)c);
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Each pair of hex digits becomes one byte and each byte maps directly to the char with the
	/// same code, so "4142" gives "AB"; an odd trailing digit is ignored and a non-hex pair makes
	/// byte.Parse throw.
	/// </summary>
	internal static string DecodeHexString(string hex)
	{
		int length = hex.Length / 2;
		byte[] array = new byte[length];
		int num;
		for (num = 0; num < length; num++)
		{
			array[num] = byte.Parse(hex.Substring(num * 2, 2), System.Globalization.NumberStyles.HexNumber);
		}
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		byte[] array2 = array;
		foreach (byte b in array2)
		{
			stringBuilder.Append((char)b);
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Finds the first entry whose key text, with a looked-up substring removed, equals name; if
	/// none matches the method returns without changing anything.
	/// </summary>
	internal static void ReplaceImageStream(IFieldNode field, string name, Stream data, INodeContainer container)
	{
		NamedValue4[] array = field.GetEntries();
		int num = -1;
		for (int i = 0; i < array.Length; i++)
		{
			NamedValue4 entry = array[i];
			if (entry.GetKey().AsTextRange().GetFont().Replace(StringTable5.Lookup(-844170270), string.Empty) == name)
			{
				num = i;
				break;
			}
		}
		if (num == -1)
		{
			return;
		}
		// Takes the nested dictionary under a looked-up key of the matched entry and removes its
		// old referenced object from the style's object registry before a replacement is built.
		INamedNodeCollection node = array[num].GetValue().AsNodeCollection()[StringTable5.Lookup(-844185627)] as INamedNodeCollection;
		node.GetStyle().RemoveObject(node[StringTable5.Lookup(-844882035)].GetReference());
		// Builds the new stream object with one name entry, no compression filter and an empty
		// parameter dictionary, then gives it its own indirect object with the next object number.
		Appearance appearance = new ItemWrapper(container);
		((INamedNodeCollection)appearance).Add(StringTable5.Lookup(-844737472), new PdfName(StringTable5.Lookup(-844170264)));
		ICodec2 codec = ArrayFactory.CreateCodec(FilterKind.None);
		PdfDictionary parameters = new PdfDictionary(container);
		appearance.GetData().SetStream(codec, parameters, data);
		IFlowNode flowNode = PdfObjectFactory.CreateIndirectObject(container, container.GetStyle().GetNextObjectNumber(), 0, appearance);
		// The old entry is removed before the new indirect reference is added under the same key.
		node.Remove(StringTable5.Lookup(-844882035));
		node.Add(StringTable5.Lookup(-844882035), (PdfObject)flowNode);
	}

	internal static string ReadEmbeddedText(Document document)
	{
		// Falls back to the Base64 default text when there is no parse state, no blob, an empty
		// blob, or the transformed bytes decode to an empty string.
		ParseState parseState = ((IOwnerHolder)document).GetParseState();
		if (parseState != null)
		{
			ResourceBlob blob = PdfAdapters.ReadResourceBlob(parseState);
			if (blob != null && blob.Bytes != null && blob.Bytes.Length != 0)
			{
				byte[] array = new byte[blob.Bytes.Length];
				for (int i = 0; i < blob.Bytes.Length; i++)
				{
					// Each byte is XORed with a fixed constant and truncated back to a byte before
					// UTF-8 decoding.
					array[i] = (byte)((int)blob.Bytes[i] ^ 0x1A1);
				}
				string text = Encoding.UTF8.GetString(array, 0, array.Length);
				if (text.Length > 0)
				{
					return text;
				}
			}
		}
		return DecodeBase64(defaultTextData);
	}

	private static string DecodeBase64(string encoded)
	{
		return Encoding.UTF8.GetString(Convert.FromBase64String(encoded));
	}

	internal static string GetPlaceholderText()
	{
		return StringTable5.Lookup(-844170363);
	}

	/// <summary>
	/// Image resources are returned directly; for a form, the name of the first Do operator in its
	/// content is looked up recursively in the form's own resources. With no Do operator the
	/// original name is reused; null when neither collection has the name.
	/// </summary>
	internal static System.Drawing.Image FindImageInResources(string name, DraneZo.Resources resources)
	{
		if (resources.Images.ContainsName(name))
		{
			return resources.Images[name].ToDrawingImage();
		}
		if (resources.Forms.ContainsName(name))
		{
			XForm xForm = resources.Forms[name];
			Do @do;
			foreach (Operator item in xForm.Contents)
			{
				Do found = item as Do;
				@do = found;
				if (@do == null)
				{
					continue;
				}
				name = @do.Name.ToString();
				break;
			}
			return FindImageInResources(name, xForm.GetResources());
		}
		return null;
	}

	/// <summary>
	/// True only on Unix; IsModeActive below is true on every platform except Windows, so the two
	/// differ for platforms that are neither.
	/// </summary>
	internal static bool IsStandardMode()
	{
		return PlatformHelper.DetectPlatform() == PlatformKind.Unix;
	}

	internal static bool IsModeActive()
	{
		return PlatformHelper.DetectPlatform() != PlatformKind.Windows;
	}

	/// <summary>
	/// On Unix a looked-up fixed path is used; otherwise the parent of the system directory,
	/// lowercased and ending with a separator.
	/// </summary>
	internal static string GetBasePath()
	{
		if (basePath == string.Empty)
		{
			try
			{
				basePath = (IsStandardMode() ? StringTable5.Lookup(-844751364) : (Directory.GetParent(Environment.SystemDirectory).FullName.ToLower() + Path.DirectorySeparatorChar.ToString()));
			}
			catch (SecurityException)
			{
				basePath = HttpContext.Current.Request.MapPath(HttpContext.Current.Request.ApplicationPath).ToLower();
			}
		}
		return basePath;
	}

	/// <summary>
	/// Built on first call and cached; the order of the list decides which copy
	/// FindFileInSearchPaths returns when a file exists in several places.
	/// </summary>
	internal static IList<string> GetSearchPaths()
	{
		if (searchPaths == null)
		{
			List<string> list = new List<string>();
			try
			{
				if (IsStandardMode())
				{
					list.AddRange(GetUnixSearchPaths());
				}
				else
				{
					list.Add(Path.Combine(GetBasePath(), StringTable5.Lookup(-844997559)) + Path.DirectorySeparatorChar);
				}
			}
			catch (SecurityException)
			{
				// Fallback for restricted environments: a looked-up subfolder under the mapped
				// application path, with separators added by hand.
				list.Add(HttpContext.Current.Request.MapPath(HttpContext.Current.Request.ApplicationPath) + Path.DirectorySeparatorChar + StringTable5.Lookup(-844997559) + Path.DirectorySeparatorChar);
			}
			searchPaths = list;
		}
		return searchPaths;
	}

	/// <summary>
	/// The user profile subfolder comes first, then each existing root from searchDirectories
	/// followed by all subdirectories under it matching a looked-up pattern, searched recursively.
	/// </summary>
	private static IList<string> GetUnixSearchPaths()
	{
		List<string> list = new List<string>();
		list.Add(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), StringTable5.Lookup(-844168107)));
		string[] array = searchDirectories;
		foreach (string text in array)
		{
			if (Directory.Exists(text))
			{
				list.Add(text);
				string[] directories = Directory.GetDirectories(text, StringTable5.Lookup(-844755688), SearchOption.AllDirectories);
				foreach (string item in directories)
				{
					list.Add(item);
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Returns the full path of the first hit in search order, or null; a path is only checked for
	/// existence, not opened.
	/// </summary>
	internal static string FindFileInSearchPaths(string fileName)
	{
		foreach (string item in GetSearchPaths())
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
	/// Writes a looked-up prefix, then year as 4 digits and month, day, hour, minute and second as
	/// 2 digits each via PadNumber; only Local-kind values get a time zone suffix.
	/// </summary>
	internal static string FormatPdfDate(DateTime date)
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(StringTable5.Lookup(-844168104));
		stringBuilder.Append(PadNumber(date.Year, 4));
		stringBuilder.Append(PadNumber(date.Month, 2));
		stringBuilder.Append(PadNumber(date.Day, 2));
		stringBuilder.Append(PadNumber(date.Hour, 2));
		stringBuilder.Append(PadNumber(date.Minute, 2));
		stringBuilder.Append(PadNumber(date.Second, 2));
		if (date.Kind == DateTimeKind.Local)
		{
			// The offset text has its colons turned into apostrophes and one more apostrophe is
			// appended.
			string text = date.ToString(StringTable5.Lookup(-844168081));
			text = text.Replace(':', '\'');
			stringBuilder.Append(text).Append('\'');
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// The source must be seekable since it is rewound unconditionally; the target is flushed after
	/// the copy.
	/// </summary>
	internal static void CopyStreamFromStart(Stream source, Stream target)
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
			target.Write(array, 0, num);
		}
		target.Flush();
	}

	/// <summary>
	/// Allocates exactly source.Length bytes and loops because Read may return fewer bytes than
	/// asked; if the stream ends early the remaining bytes stay zero.
	/// </summary>
	internal static byte[] ReadAllBytesFromStart(Stream source)
	{
		source.Seek(0L, SeekOrigin.Begin);
		byte[] array = new byte[source.Length];
		int total = 0;
		int read;
		while (total < array.Length && (read = source.Read(array, total, array.Length - total)) > 0)
			total += read;
		return array;
	}

	/// <summary>
	/// Decodes the whole stream from its start, whatever its current position was.
	/// </summary>
	internal static string ReadStreamAsText(Stream source, Encoding encoding)
	{
		byte[] bytes = ReadAllBytesFromStart(source);
		return encoding.GetString(bytes);
	}

	internal static byte[] ReadImageBytes(ResourceKey2 key)
	{
		try
		{
			// The stream is disposed only when its owner reports owning it; otherwise it stays
			// open for the owner. Any exception, including a failed seek, gives null.
			Stream stream = key.GetOwner().GetStream();
			if (key.GetOwner().OwnsStream())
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
			return null;
		}
	}

	/// <summary>
	/// Prepends the looked-up filler until the length reaches width, then truncates to width, so a
	/// value with more digits than width loses its trailing digits: 12345 with width 4 gives
	/// "1234".
	/// </summary>
	private static string PadNumber(int value, int width)
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		stringBuilder.Append(value);
		while (stringBuilder.Length < width)
		{
			stringBuilder.Insert(0, StringTable5.Lookup(-844755877));
		}
		stringBuilder.Length = width;
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Drops every char for which char.IsControl is true, such as tabs and line breaks; all others
	/// keep their order.
	/// </summary>
	internal static string RemoveControlChars(string text)
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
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
	/// Strict comparison: a difference exactly equal to tolerance counts as not close.
	/// </summary>
	internal static bool AreDoublesClose(double first, double second, double tolerance)
	{
		return System.Math.Abs(first - second) < tolerance;
	}

	/// <summary>
	/// A difference below double.Epsilon can only be zero, so this is true only for exactly equal
	/// finite values.
	/// </summary>
	internal static bool AreDoublesEqual(double first, double second)
	{
		return System.Math.Abs(first - second) < double.Epsilon;
	}

	/// <summary>
	/// The bounds are the smallest subnormal magnitudes, so only 0 and -0 fall strictly between
	/// them.
	/// </summary>
	internal static bool IsPositiveEpsilon(double value)
	{
		return -5E-324 < value && value < double.Epsilon;
	}

	internal static bool IsBetweenZeroAndOne(double value)
	{
		return 1.0 < value && value < 1.0;
	}

	internal static bool IsBelowMinusOne(double value)
	{
		return -1.0 < value && value < -1.0;
	}

	/// <summary>
	/// Identical values, including equal infinities, match at once; if either value is zero or the
	/// difference is tiny, the absolute difference is compared. Otherwise the difference is scaled
	/// by the sum of magnitudes: 100 and 101 give 1 / 201 ≈ 0.005, which passes with tolerance
	/// 0.01.
	/// </summary>
	internal static bool AreRelativelyEqual(double first, double second, double tolerance)
	{
		double num = System.Math.Abs(first);
		double num2 = System.Math.Abs(second);
		double num3 = System.Math.Abs(first - second);
		if (first == second)
		{
			return true;
		}
		if (first == 0.0 || second == 0.0 || num3 < double.Epsilon)
		{
			return num3 < tolerance;
		}
		return num3 / (num + num2) < tolerance;
	}

	/// <summary>
	/// The same reference, including both null, counts as equal; otherwise lengths must match and
	/// each pair must pass AreDoublesClose.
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
			if (!AreDoublesClose(first[i], second[i], tolerance))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// 2.5 % 1 is 0.5, so true; -3.0 % 1 is -0, so false. NaN and infinities give NaN, which is not
	/// equal to 0, so true.
	/// </summary>
	internal static bool IsNonInteger(double value)
	{
		return value % 1.0 != 0.0;
	}

	/// <summary>
	/// Only positive and negative infinity become 0; NaN passes through unchanged.
	/// </summary>
	internal static double NormalizeInfinity(double value)
	{
		if (double.IsInfinity(value))
		{
			return 0.0;
		}
		return value;
	}

	/// <summary>
	/// Walks the slash-separated path from root, creating a new empty dictionary as an indirect
	/// object for any segment that is missing or not a dictionary, which replaces a non-dictionary
	/// value. "A/B" yields A then A's child B; a leading or doubled slash produces an empty segment
	/// that is used as a key too.
	/// </summary>
	internal static INamedNodeCollection GetOrCreateNode(INamedNodeCollection root, string path)
	{
		string[] array = path.Split('/');
		INamedNodeCollection node = root;
		PageTree pageTree = root.GetStyle();
		string[] array2 = array;
		foreach (string text in array2)
		{
			if (!node.Contains(text) || node[text].AsNodeCollection() == null)
			{
				node.Set(text, new IPropertyOwner(root, pageTree.GetNextObjectNumber(), 0, new PdfDictionary(root)));
			}
			node = node[text].AsNodeCollection();
		}
		return node;
	}

	/// <summary>
	/// Copies only the reader's current node and does not advance the reader, so the caller drives
	/// Read in a loop.
	/// </summary>
	internal static void CopyXmlNode(XmlReader reader, XmlWriter writer)
	{
		if (reader == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-844168075));
		}
		if (writer == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-844168070));
		}
		switch (reader.NodeType)
		{
		default:
			return;
		case XmlNodeType.Element:
			// An empty element is closed at once, while a non-empty one stays open until its
			// EndElement node arrives and reaches WriteFullEndElement below.
			writer.WriteStartElement(reader.Prefix, reader.LocalName, reader.NamespaceURI);
			writer.WriteAttributes(reader, defattr: true);
			if (reader.IsEmptyElement)
			{
				writer.WriteEndElement();
			}
			return;
		case XmlNodeType.Text:
			writer.WriteString(reader.Value);
			return;
		case XmlNodeType.Whitespace:
		case XmlNodeType.SignificantWhitespace:
			writer.WriteWhitespace(reader.Value);
			return;
		case XmlNodeType.CDATA:
			writer.WriteCData(reader.Value);
			return;
		case XmlNodeType.EntityReference:
			writer.WriteEntityRef(reader.Name);
			return;
		// The XML declaration is emitted through the processing-instruction writer with its name
		// and value.
		case XmlNodeType.ProcessingInstruction:
		case XmlNodeType.XmlDeclaration:
			writer.WriteProcessingInstruction(reader.Name, reader.Value);
			return;
		case XmlNodeType.Comment:
			writer.WriteComment(reader.Value);
			return;
		case XmlNodeType.EndElement:
			break;
		case XmlNodeType.Attribute:
		case XmlNodeType.Entity:
		case XmlNodeType.Document:
		case XmlNodeType.DocumentType:
		case XmlNodeType.DocumentFragment:
		case XmlNodeType.Notation:
		case XmlNodeType.EndEntity:
			return;
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Arrays of different length are unequal; otherwise the loop stops at the first mismatch and
	/// equality means it ran to the end. Null arguments throw.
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

	/// <summary>
	/// Both bodies are empty, so the exception or message passed in is discarded.
	/// </summary>
	internal static void IgnoreError(Exception exception)
	{
	}

	internal static void IgnoreMessage(string message)
	{
	}

	/// <summary>
	/// The caller must make sure start plus the pattern length fits inside text, or indexing
	/// throws.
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
	/// Removes from the first opening marker through a two-character closing marker found outside
	/// double-quoted runs; inside quotes a backslash skips the next char, so an escaped quote does
	/// not end the run. Without a closing marker the text comes back unchanged.
	/// </summary>
	internal static string RemoveQuotedSection(string text)
	{
		bool flag = false;
		int num = -1;
		int num2 = -1;
		int num3 = text.IndexOf(StringTable5.Lookup(-844182298));
		if (num3 >= 0)
		{
			num = num3;
			while (num3 < text.Length - 1)
			{
				if (!flag)
				{
					if (MatchesAt(text, num3, StringTable5.Lookup(-844168177)))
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
				num3++;
			}
		}
		if (num >= 0 && num2 >= 0 && num < num2)
		{
			text = text.Remove(num, num2 - num);
		}
		return text;
	}

	/// <summary>
	/// Returns its input unchanged.
	/// </summary>
	internal static string PassThroughText(string text)
	{
		return text;
	}

	/// <summary>
	/// Without allowExtraChar, equal-length strings match when exactly one position differs: "cat"
	/// and "cot" stop the forward scan at 1 and the backward scan at 1, so true, while identical
	/// strings return false. With it, first must be one char longer and the two scans must meet at
	/// the extra char: "cart" and "cat" both stop at 2, so true.
	/// </summary>
	internal static bool MatchesPattern(string first, string second, bool allowExtraChar, bool ignoreCase)
	{
		if (string.IsNullOrEmpty(first) || string.IsNullOrEmpty(second))
		{
			return false;
		}
		if (!allowExtraChar)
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
		int num = (allowExtraChar ? (first.Length - 1) : first.Length);
		int i;
		for (i = 0; i < num && first[i] == second[i]; i++)
		{
		}
		if (!allowExtraChar && i == first.Length)
		{
			return false;
		}
		int num2 = 0;
		if (allowExtraChar)
		{
			num2 = 1;
		}
		num = 0;
		if (allowExtraChar)
		{
			num = 1;
		}
		int num3;
		// With allowExtraChar, second is read one position behind first, and index 0 is never
		// compared in this scan.
		for (num3 = first.Length - 1; num3 >= num && first[num3] == second[num3 - num2]; num3--)
		{
		}
		return i == num3;
	}

	/// <summary>
	/// Counts mismatched positions of equal-length strings, so "abcd" and "abxy" (2 differences)
	/// pass; different lengths or an empty or null argument give false.
	/// </summary>
	internal static bool HasAtMostTwoDifferences(string first, string second)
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
	/// UTF-8 uses one byte per char only for U+0000–U+007F, so this is true exactly when every char
	/// is ASCII; a null text throws.
	/// </summary>
	internal static bool IsSingleByteText(string text)
	{
		return Encoding.UTF8.GetByteCount(text) == text.Length;
	}

	/// <summary>
	/// Acos gives 0..π from the x component and the sign of dy flips it, so results lie in (-π, π]:
	/// a target straight above gives π/2, straight below -π/2, and straight left π. Coincident
	/// points return -2π, which lies outside that range.
	/// </summary>
	internal static double GetAngleBetween(DraneZo.Point origin, DraneZo.Point target)
	{
		double num = target.X - origin.X;
		double num2 = target.Y - origin.Y;
		double num3 = System.Math.Sqrt(num * num + num2 * num2);
		if (num3 == 0.0)
		{
			return System.Math.PI * -2.0;
		}
		double num4 = System.Math.Acos(num / num3);
		if (System.Math.Abs(num2) > 0.0)
		{
			num4 *= System.Math.Sign(num2);
		}
		return num4;
	}

	/// <summary>
	/// Exact comparisons in degrees, so only 0, 90, 180, 270 and 360 pass; 450 or -90 do not.
	/// </summary>
	internal static bool IsRightAngle(double angle)
	{
		if (angle != 0.0 && angle != 90.0 && angle != 180.0 && angle != 270.0)
		{
			return angle == 360.0;
		}
		return true;
	}

	/// <summary>
	/// Returns an angle in [0, 2π): x near zero gives π/2 for positive y and 3π/2 otherwise, and
	/// the other cases come from Atan. For x = -1, y = 1, Atan gives -π/4 and adding π makes 3π/4;
	/// for x = 1, y = -1, -π/4 plus 2π gives 7π/4.
	/// </summary>
	internal static double ComputeQuadrantAngle(double x, double y, double tolerance)
	{
		double num = ((!(y > 0.0)) ? (System.Math.PI * 3.0 / 2.0) : (System.Math.PI / 2.0));
		if (!MathHelper.AreClose(x, 0.0, tolerance))
		{
			num = System.Math.Atan(y / x);
		}
		if (x < -1.0 * tolerance)
		{
			num += System.Math.PI;
		}
		if (num < 0.0)
		{
			num += System.Math.PI * 2.0;
		}
		return num;
	}

	private static void SwapIfAngleGreater(DraneZo.Point[] points, int first, int second, DraneZo.Point origin)
	{
		if (GetAngleBetween(origin, points[first]) > GetAngleBetween(origin, points[second]))
		{
			DraneZo.Point point = points[first];
			points[first] = points[second];
			points[second] = point;
		}
	}

	/// <summary>
	/// The three compare-and-swap steps sort the three points after start by GetAngleBetween around
	/// points[start], which itself stays in front; fewer than four remaining points leave the array
	/// untouched.
	/// </summary>
	private static void SortPointQuad(DraneZo.Point[] points, int start)
	{
		if (points.Length - start >= 4)
		{
			DraneZo.Point origin = points[start];
			SwapIfAngleGreater(points, start + 1, start + 2, origin);
			SwapIfAngleGreater(points, start + 2, start + 3, origin);
			SwapIfAngleGreater(points, start + 1, start + 2, origin);
		}
	}

	/// <summary>
	/// Sorts each full group of four in place; 0–3 trailing points that don't fill a group are left
	/// as they are.
	/// </summary>
	internal static void SortPointQuads(DraneZo.Point[] points)
	{
		for (int i = 0; i <= points.Length - 4; i += 4)
		{
			SortPointQuad(points, i);
		}
	}

	/// <summary>
	/// Reads exactly four points starting at start, which must exist, and returns their
	/// axis-aligned min and max corners.
	/// </summary>
	internal static DraneZo.Rectangle GetBoundingRectangle(DraneZo.Point[] points, int start)
	{
		double num = (points[start].X);
		double num2 = (points[start].Y);
		double num3 = num;
		double num4 = num2;
		for (int i = start + 1; i < start + 4; i++)
		{
			num = System.Math.Min(num, points[i].X);
			num2 = System.Math.Min(num2, points[i].Y);
			num3 = System.Math.Max(num3, points[i].X);
			num4 = System.Math.Max(num4, points[i].Y);
		}
		return new DraneZo.Rectangle(num, num2, num3, num4, true);
	}

	/// <summary>
	/// Leaves the stream on the first non-whitespace byte by stepping back one after reading it,
	/// which needs a seekable stream; at end of stream nothing is stepped back.
	/// </summary>
	internal static void SkipWhitespace(Stream source)
	{
		int num;
		do
		{
			num = source.ReadByte();
			if (num == -1)
			{
				break;
			}
		}
		while (char.IsWhiteSpace((char)num));
		if (num != -1)
		{
			source.Seek(-1L, SeekOrigin.Current);
		}
	}

	/// <summary>
	/// Any format not listed maps to PNG.
	/// </summary>
	internal static System.Drawing.Imaging.ImageFormat ToSystemImageFormat(DraneZo.Drawing.ImageFormat format)
	{
		return format switch
		{
			DraneZo.Drawing.ImageFormat.Bmp => System.Drawing.Imaging.ImageFormat.Bmp, 
			DraneZo.Drawing.ImageFormat.Gif => System.Drawing.Imaging.ImageFormat.Gif, 
			DraneZo.Drawing.ImageFormat.Jpeg => System.Drawing.Imaging.ImageFormat.Jpeg, 
			DraneZo.Drawing.ImageFormat.Png => System.Drawing.Imaging.ImageFormat.Png, 
			DraneZo.Drawing.ImageFormat.Tiff => System.Drawing.Imaging.ImageFormat.Tiff, 
			DraneZo.Drawing.ImageFormat.Emf => System.Drawing.Imaging.ImageFormat.Emf, 
			DraneZo.Drawing.ImageFormat.MemoryBmp => System.Drawing.Imaging.ImageFormat.MemoryBmp, 
			DraneZo.Drawing.ImageFormat.Wmf => System.Drawing.Imaging.ImageFormat.Wmf, 
			DraneZo.Drawing.ImageFormat.Exif => System.Drawing.Imaging.ImageFormat.Exif, 
			_ => System.Drawing.Imaging.ImageFormat.Png, 
		};
	}

	/// <summary>
	/// Compares with ==, so only format objects matching the System.Drawing static properties map;
	/// anything else stays at the PNG default.
	/// </summary>
	internal static DraneZo.Drawing.ImageFormat ToPdfImageFormat(System.Drawing.Imaging.ImageFormat format)
	{
		DraneZo.Drawing.ImageFormat result = DraneZo.Drawing.ImageFormat.Png;
		if (format == System.Drawing.Imaging.ImageFormat.Bmp)
		{
			result = DraneZo.Drawing.ImageFormat.Bmp;
		}
		else if (format == System.Drawing.Imaging.ImageFormat.Jpeg)
		{
			result = DraneZo.Drawing.ImageFormat.Jpeg;
		}
		else if (format == System.Drawing.Imaging.ImageFormat.Gif)
		{
			result = DraneZo.Drawing.ImageFormat.Gif;
		}
		else if (format == System.Drawing.Imaging.ImageFormat.Png)
		{
			result = DraneZo.Drawing.ImageFormat.Png;
		}
		else if (format == System.Drawing.Imaging.ImageFormat.Tiff)
		{
			result = DraneZo.Drawing.ImageFormat.Tiff;
		}
		else if (format == System.Drawing.Imaging.ImageFormat.Emf)
		{
			result = DraneZo.Drawing.ImageFormat.Emf;
		}
		else if (format == System.Drawing.Imaging.ImageFormat.MemoryBmp)
		{
			result = DraneZo.Drawing.ImageFormat.MemoryBmp;
		}
		else if (format == System.Drawing.Imaging.ImageFormat.Wmf)
		{
			result = DraneZo.Drawing.ImageFormat.Wmf;
		}
		else if (format == System.Drawing.Imaging.ImageFormat.Exif)
		{
			result = DraneZo.Drawing.ImageFormat.Exif;
		}
		return result;
	}

	/// <summary>
	/// Any value other than Append or Prepend throws ArgumentException.
	/// </summary>
	internal static MatrixOrder ToSystemMatrixOrder(MatrixOrder2 order)
	{
		MatrixOrder2 matrixOrder = order;
		if (matrixOrder == MatrixOrder2.Append)
		{
			return MatrixOrder.Append;
		}
		if (matrixOrder == MatrixOrder2.Prepend)
		{
			return MatrixOrder.Prepend;
		}
		throw new System.ArgumentException(StringTable5.Lookup(-844911951));
	}

	/// <summary>
	/// Unlisted GDI+ wrap modes throw, with the offending value appended to the message.
	/// </summary>
	internal static PatternTileMode ToPdfWrapMode(System.Drawing.Drawing2D.WrapMode mode)
	{
		return mode switch
		{
			System.Drawing.Drawing2D.WrapMode.Clamp => PatternTileMode.Clamp, 
			System.Drawing.Drawing2D.WrapMode.Tile => PatternTileMode.Tile, 
			System.Drawing.Drawing2D.WrapMode.TileFlipX => PatternTileMode.TileFlipX, 
			System.Drawing.Drawing2D.WrapMode.TileFlipY => PatternTileMode.TileFlipY, 
			System.Drawing.Drawing2D.WrapMode.TileFlipXY => PatternTileMode.TileFlipXY, 
			_ => throw new System.InvalidOperationException(StringTable5.Lookup(-844168151) + mode.ToString()), 
		};
	}

	internal static System.Drawing.Drawing2D.WrapMode ToSystemWrapMode(PatternTileMode mode)
	{
		return mode switch
		{
			PatternTileMode.Clamp => System.Drawing.Drawing2D.WrapMode.Clamp, 
			PatternTileMode.Tile => System.Drawing.Drawing2D.WrapMode.Tile, 
			PatternTileMode.TileFlipX => System.Drawing.Drawing2D.WrapMode.TileFlipX, 
			PatternTileMode.TileFlipY => System.Drawing.Drawing2D.WrapMode.TileFlipY, 
			PatternTileMode.TileFlipXY => System.Drawing.Drawing2D.WrapMode.TileFlipXY, 
			_ => throw new System.InvalidOperationException(StringTable5.Lookup(-844167986) + mode.ToString()), 
		};
	}

	public static System.Drawing.Drawing2D.Matrix ToSystemMatrix(IMatrix matrix)
	{
		PdfMatrix pdfMatrix = new PdfMatrix(matrix);
		return pdfMatrix.ToDrawingMatrix();
	}

	/// <summary>
	/// Copies the six affine coefficients a–f in order; ToPdfMatrix below does the reverse.
	/// </summary>
	internal static TransformMatrix2 ToMatrixValues(IMatrix matrix)
	{
		return new TransformMatrix2(matrix.GetA(), matrix.GetB(), matrix.GetC(), matrix.GetD(), matrix.GetE(), matrix.GetF());
	}

	internal static IMatrix ToPdfMatrix(TransformMatrix2 matrix)
	{
		return new PdfMatrix(matrix.GetA(), matrix.GetB(), matrix.GetC(), matrix.GetD(), matrix.GetE(), matrix.GetF());
	}

	/// <summary>
	/// PDF butt caps correspond to GDI+ flat caps; any other value throws.
	/// </summary>
	internal static System.Drawing.Drawing2D.LineCap ToSystemLineCap(LineCapType cap)
	{
		return cap switch
		{
			LineCapType.Round => System.Drawing.Drawing2D.LineCap.Round, 
			LineCapType.Square => System.Drawing.Drawing2D.LineCap.Square, 
			LineCapType.Butt => System.Drawing.Drawing2D.LineCap.Flat, 
			_ => throw new System.ArgumentException(StringTable5.Lookup(-844911860)), 
		};
	}

	/// <summary>
	/// Only Round, Square and Flat convert; GDI+ caps such as Triangle or ArrowAnchor throw.
	/// </summary>
	internal static LineCapType ToPdfLineCap(System.Drawing.Drawing2D.LineCap cap)
	{
		return cap switch
		{
			System.Drawing.Drawing2D.LineCap.Round => LineCapType.Round, 
			System.Drawing.Drawing2D.LineCap.Square => LineCapType.Square, 
			System.Drawing.Drawing2D.LineCap.Flat => LineCapType.Butt, 
			_ => throw new System.ArgumentException(StringTable5.Lookup(-844911860)), 
		};
	}

	/// <summary>
	/// PDF miter joins map to GDI+ MiterClipped, so the reverse below accepts MiterClipped but
	/// throws on plain Miter.
	/// </summary>
	internal static System.Drawing.Drawing2D.LineJoin ToSystemLineJoin(LineJoinType join)
	{
		return join switch
		{
			LineJoinType.Miter => System.Drawing.Drawing2D.LineJoin.MiterClipped, 
			LineJoinType.Bevel => System.Drawing.Drawing2D.LineJoin.Bevel, 
			LineJoinType.Round => System.Drawing.Drawing2D.LineJoin.Round, 
			_ => throw new System.ArgumentException(StringTable5.Lookup(-844911764)), 
		};
	}

	internal static LineJoinType ToPdfLineJoin(System.Drawing.Drawing2D.LineJoin join)
	{
		return join switch
		{
			System.Drawing.Drawing2D.LineJoin.MiterClipped => LineJoinType.Miter, 
			System.Drawing.Drawing2D.LineJoin.Bevel => LineJoinType.Bevel, 
			System.Drawing.Drawing2D.LineJoin.Round => LineJoinType.Round, 
			_ => throw new System.ArgumentException(StringTable5.Lookup(-844911764)), 
		};
	}

	/// <summary>
	/// Only Alternate and Winding convert; any other value throws.
	/// </summary>
	internal static System.Drawing.Drawing2D.FillMode ToSystemFillMode(DrawMode mode)
	{
		DrawMode drawMode = mode;
		if (drawMode == DrawMode.Alternate)
		{
			return System.Drawing.Drawing2D.FillMode.Alternate;
		}
		if (drawMode == DrawMode.Winding)
		{
			return System.Drawing.Drawing2D.FillMode.Winding;
		}
		throw new System.ArgumentException(StringTable5.Lookup(-844911787));
	}

	/// <summary>
	/// Divides by 1024 × 1024 and rounds to two decimals: 1,572,864 bytes gives 1.5.
	/// </summary>
	internal static double BytesToMegabytes(long bytes)
	{
		return System.Math.Round((double)bytes / 1048576.0, 2);
	}

	/// <summary>
	/// Compares as multisets by sorting both lists in place, so the callers' lists are reordered as
	/// a side effect; elements need a default comparer for Sort to work.
	/// </summary>
	internal static bool AreListsEqual<T>(List<T> first, List<T> second)
	{
		if (first == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-844167967));
		}
		if (second == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-844167946));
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
	/// Copies from start to the end; start must be a valid index, so an empty array always throws.
	/// </summary>
	public static byte[] GetBytesFrom(byte[] data, int start)
	{
		if (start < 0 || start >= data.Length)
		{
			throw new ArgumentOutOfRangeException(StringTable5.Lookup(-844167941));
		}
		int num = data.Length - start;
		byte[] array = new byte[num];
		Array.Copy(data, start, array, 0, num);
		return array;
	}

	/// <summary>
	/// A zero length is allowed if start is a valid index; the range may not run past the end.
	/// </summary>
	public static byte[] GetByteRange(byte[] data, int start, int length)
	{
		if (start < 0 || start >= data.Length)
		{
			throw new ArgumentOutOfRangeException(StringTable5.Lookup(-844168064));
		}
		if (length < 0 || start + length > data.Length)
		{
			throw new ArgumentOutOfRangeException(StringTable5.Lookup(-844168043));
		}
		byte[] array = new byte[length];
		Array.Copy(data, start, array, 0, length);
		return array;
	}

	public static T[] EmptyArray<T>()
	{
		return new T[0];
	}

	/// <summary>
	/// Compares the current managed heap size, measured without forcing a collection, against limit
	/// in bytes and forces a full blocking collection only when it is exceeded; returns whether it
	/// was exceeded.
	/// </summary>
	internal static bool CollectIfAbove(int limit)
	{
		bool result = IsMemoryAbove(limit);
		if (result)
		{
			ForceGarbageCollection();
		}
		return result;
	}

	internal static bool IsMemoryAbove(int limit)
	{
		return System.GC.GetTotalMemory(forceFullCollection: false) > limit;
	}

	internal static void ForceGarbageCollection()
	{
		System.GC.Collect(System.GC.MaxGeneration, GCCollectionMode.Forced);
	}

	/// <summary>
	/// Fisher–Yates shuffle in place: each position from the end swaps with a random index at or
	/// before it. The generator is seeded from the current millisecond component.
	/// </summary>
	internal static void ShuffleList<T>(IList<T> list)
	{
		if (list == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-844168038));
		}
		DateTime now = DateTime.Now;
		Random random = new Random(now.Millisecond);
		for (int num = list.Count - 1; num > 0; num--)
		{
			int num2 = random.Next(num + 1);
			T item = list[num];
			list[num] = list[num2];
			list[num2] = item;
		}
	}

	/// <summary>
	/// A null or empty suffix is replaced by the same looked-up default that FormatDateTimeOffset
	/// uses for a zero offset.
	/// </summary>
	public static string FormatDateParts(DateTime date, string suffix)
	{
		return string.Format(StringTable5.Lookup(-844168017), date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, string.IsNullOrEmpty(suffix) ? StringTable5.Lookup(-844883947) : suffix);
	}

	public static string FormatDateTimeOffset(DateTimeOffset date)
	{
		string text;
		if (!(date.Offset == TimeSpan.Zero))
		{
			string format = StringTable5.Lookup(-844167844);
			// Hours and minutes are made positive and the sign is chosen separately: an offset of
			// -5:30 has Hours = -5 and Minutes = -30, which become 5 and 30 after the negative
			// sign.
			string sign = ((date.Offset < TimeSpan.Zero) ? StringTable5.Lookup(-844748075) : StringTable5.Lookup(-844715376));
			TimeSpan offset = date.Offset;
			text = string.Format(format, sign, System.Math.Abs(offset.Hours), System.Math.Abs(offset.Minutes));
		}
		else
		{
			text = StringTable5.Lookup(-844883947);
		}
		string text2 = text;
		return string.Format(StringTable5.Lookup(-844168017), date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, text2);
	}

	/// <summary>
	/// The offset argument is used only for Unspecified values, which are read as being at that
	/// offset and converted to local time; Local values pass through and Utc values are converted
	/// to local.
	/// </summary>
	internal static DateTimeOffset ToDateTimeOffset(DateTime date, TimeSpan offset)
	{
		if (date.Kind == DateTimeKind.Local)
		{
			return date;
		}
		if (date.Kind == DateTimeKind.Unspecified)
		{
			return new DateTimeOffset(date, offset).LocalDateTime;
		}
		if (date.Kind == DateTimeKind.Utc)
		{
			return date.ToLocalTime();
		}
		throw new ArgumentOutOfRangeException(StringTable5.Lookup(-844167819));
	}

	/// <summary>
	/// Strips surrounding brackets, normalises spacing, then parses each space-separated token; "[1
	/// 2 3]" gives {1, 2, 3}, blank input gives an empty array and a non-integer token makes
	/// int.Parse throw.
	/// </summary>
	internal static int[] ParseIntArray(string text)
	{
		text = text.Trim('[', ']');
		text = CollapseSpaces(text);
		string[] array = text.Split(spaceSeparator, StringSplitOptions.RemoveEmptyEntries);
		int[] array2 = new int[array.Length];
		for (int i = 0; i < array.Length; i++)
		{
			array2[i] = int.Parse(array[i]);
		}
		return array2;
	}

	/// <summary>
	/// Blank or null input gives an empty string; otherwise the trimmed text goes through a
	/// looked-up regex replacement.
	/// </summary>
	internal static string CollapseSpaces(string text)
	{
		if (string.IsNullOrWhiteSpace(text))
		{
			return string.Empty;
		}
		string value = text;
		return DraneZo.Text.RegexManager.ReplacePattern(value.Trim(), StringTable5.Lookup(-844701978), StringTable5.Lookup(-844756260), RegexOptions.Compiled);
	}

	/// <summary>
	/// Encodes the name with a looked-up encoding, decodes the bytes as UTF-8 and checks that the
	/// result equals the original name.
	/// </summary>
	internal static bool IsRoundTripSafe(INamedValue value)
	{
		byte[] bytes = Encoding.GetEncoding(StringTable5.Lookup(-844781688)).GetBytes(value.GetName());
		try
		{
			return Encoding.UTF8.GetString(bytes) == value.GetName();
		}
		catch (ArgumentException)
		{
			return false;
		}
	}
}
