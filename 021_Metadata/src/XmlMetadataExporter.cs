/*
 * Serializes a set of metadata properties into an XML tree, detects zip archives, and groups items
 * under keys. It also maps word-processing load formats, walks and rewrites length-prefixed binary
 * chunks, translates numeric codes into names, and reads a header of five strings. In the
 * exporter, a call to LoadFrom or LoadFromPath creates a fresh XmlDocument with one root element.
 * ExportProperties then walks the properties and recurses through ExportPackages and ExportPackage
 * for nested packages, and the finished document is saved. The chunk reader seeks past a fixed
 * signature and collects chunk records until a terminating chunk type appears. The header reader
 * takes five 16-bit lengths first and then reads the five strings they describe.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Export;
using GalnoRas.Metadata.Formats.Archive;
using GalnoRas.Metadata.Formats.Document;
using GalnoRas.Metadata.Options;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

/// <summary>
/// Turns the properties passed to the base constructor into an XML document and writes it to a
/// stream or file. The document field is shared state, created anew by each LoadFrom or
/// LoadFromPath call before any element is built.
/// </summary>
internal sealed class XmlMetadataExporter : MetadataHolder
{
	private readonly XmlExportOptions exportOptions;

	/// <summary>
	/// Used by every export helper to create nodes, so it must be assigned before ExportProperties
	/// runs; the two entry points assign it first.
	/// </summary>
	private XmlDocument document;

	internal XmlMetadataExporter(IEnumerable<MetadataProperty> propertiesToExport, XmlExportOptions options) : base(propertiesToExport)
	{
		exportOptions = options;
	}

	/// <summary>
	/// Writes rather than reads: it builds a new document whose single root element holds the
	/// exported properties, then saves it into the given stream.
	/// </summary>
	internal override void LoadFrom(Stream stream)
	{
		document = new XmlDocument();
		XmlNode xmlNode = document.CreateElement(StringTable.GetTagName(-510276124));
		document.AppendChild(xmlNode);
		ExportProperties(Properties(), xmlNode);
		document.Save(stream);
	}

	/// <summary>
	/// Same as LoadFrom, but saves the finished document to a file at the given path instead of a
	/// stream.
	/// </summary>
	internal override void LoadFromPath(string path)
	{
		document = new XmlDocument();
		XmlNode xmlNode = document.CreateElement(StringTable.GetTagName(-510276124));
		document.AppendChild(xmlNode);
		ExportProperties(Properties(), xmlNode);
		document.Save(path);
	}

	/// <summary>
	/// Adds one element for a nested package under the parent and exports the package's own
	/// properties into it, so nesting in the data becomes nesting in the XML. A null package adds
	/// nothing.
	/// </summary>
	private void ExportPackage(MetadataPackage package, XmlNode parent)
	{
		if (package != null)
		{
			// The element is named after the package's runtime class name, so packages of the same
			// class produce elements with the same tag.
			XmlNode xmlNode = document.CreateElement(package.GetType().Name);
			parent.AppendChild(xmlNode);
			// The package is enumerated as a sequence of properties, which recurses back into
			// ExportProperties for each level of nesting.
			ExportProperties((IEnumerable<MetadataProperty>)package, xmlNode);
		}
	}

	/// <summary>
	/// Emits one element per property that has a printable value, and pushes nested packages
	/// directly under the same parent as siblings. Null properties, and properties whose value is
	/// null or reports a null value, produce nothing at all.
	/// </summary>
	private void ExportProperties(IEnumerable<MetadataProperty> properties, XmlNode parent)
	{
		foreach (MetadataProperty metadataProperty in properties)
		{
			if (metadataProperty == null)
			{
				continue;
			}
			XmlAttribute nameAttribute = document.CreateAttribute(StringTable.GetTagName(-510265123));
			nameAttribute.Value = metadataProperty.Name;
			XmlAttribute typeAttribute = null;
			XmlAttribute valueAttribute = null;
			// The type attribute is built only here, so a property without a value never gets a
			// type and is dropped by the final check.
			if (metadataProperty.Value != null && !metadataProperty.Value.IsNullValue())
			{
				typeAttribute = document.CreateAttribute(StringTable.GetTagName(-510275987));
				typeAttribute.Value = metadataProperty.Value.Type.ToString();
				switch (metadataProperty.Value.Type)
				{
				// A property holding a package, or an array of packages, gets no element of its
				// own. Its package elements are added under the current parent instead, and
				// valueAttribute stays null.
				case MetadataPropertyType.Metadata:
					ExportPackage((MetadataPackage)metadataProperty.Value.RawValue, parent);
					break;
				case MetadataPropertyType.MetadataArray:
					ExportPackages((MetadataPackage[])metadataProperty.Value.RawValue, parent);
					break;
				// Mixed arrays are split into packages and plain values. If there is at least one
				// plain value, only the plain values are formatted into one value attribute and
				// the packages are dropped. Only an array made entirely of packages exports them
				// as child elements. Example: [pkgA, 5, "x"] gives a value built from [5, "x"] and
				// no pkgA element.
				case MetadataPropertyType.PropertyValueArray:
				{
					PropertyValue[] array = (PropertyValue[])metadataProperty.Value.RawValue;
					if (array == null)
					{
						break;
					}
					List<MetadataPackage> list = new List<MetadataPackage>();
					List<object> list2 = new List<object>();
					foreach (PropertyValue propertyValue in array)
					{
						if (propertyValue.Type == MetadataPropertyType.Metadata)
						{
							list.Add((MetadataPackage)propertyValue.RawValue);
						}
						else
						{
							list2.Add(propertyValue.RawValue);
						}
					}
					if (list2.Count > 0)
					{
						valueAttribute = document.CreateAttribute(StringTable.GetTagName(-510275974));
						valueAttribute.Value = Container().FormatValue(list2.ToArray());
					}
					else
					{
						// Reached also for an empty array, where the package list is empty and
						// nothing is exported.
						ExportPackages(list.ToArray(), parent);
					}
					break;
				}
				// Any other type is formatted as a single value through the container's formatter,
				// and this path always yields a value attribute.
				default:
					valueAttribute = document.CreateAttribute(StringTable.GetTagName(-510275974));
					valueAttribute.Value = Container().FormatValue(metadataProperty.Value.RawValue);
					break;
				}
			}
			// nameAttribute is never null and typeAttribute is set whenever a value exists, so in
			// practice this admits exactly the properties that got a value attribute: scalar
			// values and arrays containing at least one non-package item.
			if (nameAttribute != null && typeAttribute != null && valueAttribute != null)
			{
				XmlElement xmlElement = document.CreateElement(StringTable.GetTagName(-510276101));
				xmlElement.Attributes.Append(nameAttribute);
				xmlElement.Attributes.Append(typeAttribute);
				xmlElement.Attributes.Append(valueAttribute);
				parent.AppendChild(xmlElement);
			}
		}
	}

	/// <summary>
	/// A null array is ignored, and each entry is exported in order; null entries are skipped
	/// inside ExportPackage.
	/// </summary>
	private void ExportPackages(MetadataPackage[] packages, XmlNode parent)
	{
		if (packages != null)
		{
			foreach (MetadataPackage package in packages)
			{
				ExportPackage(package, parent);
			}
		}
	}
}
/// <summary>
/// Reports the zip format and produces a root package only when the stream passes the archive
/// check.
/// </summary>
internal sealed class ZipFormatHandler : MetadataLoaderBase
{
	internal override FileFormat GetFileFormat()
	{
		return FileFormat.Zip;
	}

	protected override RootMetadataPackage LoadPackage(Stream stream, LoadOptions loadOptions)
	{
		// The same stream is handed to the root package after validation. A stream that fails the
		// check yields null rather than an exception.
		if (new ZipArchiveHandler(stream).IsValidArchive())
		{
			return new ZipRootPackage(stream);
		}
		return null;
	}
}
/// <summary>
/// Keeps a list of items for each key, creating the list on the first insert for that key.
/// </summary>
internal sealed class MultiValueDictionary<TKey, TValue>
{
	public delegate void GroupAction<in TGroupKey, in TGroupValues>(TGroupKey key, TGroupValues value);

	public delegate int ItemComparer(TValue a, TValue b);

	/// <summary>
	/// A key is present only after one of the Add methods has run for it; Clear removes every key
	/// and list.
	/// </summary>
	private readonly Dictionary<TKey, List<TValue>> groups = new Dictionary<TKey, List<TValue>>();

	public void Add(TKey key, TValue item)
	{
		List<TValue> value;
		if (!groups.TryGetValue(key, out value))
		{
			value = (groups[key] = new List<TValue>());
		}
		value.Add(item);
	}

	/// <summary>
	/// Keeps a preferred item for the key. A new key stores the item. Otherwise the item is
	/// compared with the first stored one and replaces it only when the comparer returns a negative
	/// value. Example: with group [a] and comparer(a, b) = -1, the group becomes [b]; with 0 or
	/// more, b is discarded.
	/// </summary>
	public void AddPreferred(TKey key, TValue item, ItemComparer comparer)
	{
		List<TValue> value;
		if (!groups.TryGetValue(key, out value))
		{
			value = (groups[key] = new List<TValue>());
			value.Add(item);
		}
		else
		{
			// The group must hold at least one item. A group created by AddRange with an empty
			// array makes value[0] throw ArgumentOutOfRangeException.
			TValue current = value[0];
			if (comparer(current, item) < 0)
			{
				// Removing index 0 and appending keeps the count the same, but in a group with
				// several items from Add, the replacement moves to the end.
				value.RemoveAt(0);
				value.Add(item);
			}
		}
	}

	/// <summary>
	/// Appends all items to the key's list, creating an empty list first if needed; an empty array
	/// still creates the key.
	/// </summary>
	public void AddRange(TKey key, TValue[] items)
	{
		List<TValue> value;
		if (!groups.TryGetValue(key, out value))
		{
			value = (groups[key] = new List<TValue>());
		}
		value.AddRange(items);
	}

	public void Clear()
	{
		groups.Clear();
	}

	/// <summary>
	/// Hands each key with an array copy of its list to the action, so the action can keep the
	/// array without seeing later changes. Enumeration order follows the Dictionary's order.
	/// </summary>
	public void ForEachGroup(GroupAction<TKey, TValue[]> action)
	{
		foreach (KeyValuePair<TKey, List<TValue>> item in groups)
		{
			action(item.Key, item.Value.ToArray());
		}
	}
}
/// <summary>
/// Translates the load format held by the settings into the word-processing format enum used by
/// this library.
/// </summary>
internal sealed class WordFormatMapper
{
	private readonly LoadSettings loadSettings;

	public WordFormatMapper(LoadSettings documentLoadOptions)
	{
		loadSettings = documentLoadOptions;
	}

	public WordProcessingFormat ToWordFormat()
	{
		switch (loadSettings.GetLoadFormat())
		{
		// Both older binary variants map to the same Doc value. Any load format not listed,
		// including formats the settings may add later, becomes Unknown.
		case ZenbeMex.LoadFormat.Doc:
		case ZenbeMex.LoadFormat.DocPreWord60:
			return WordProcessingFormat.Doc;
		case ZenbeMex.LoadFormat.Docx:
			return WordProcessingFormat.Docx;
		case ZenbeMex.LoadFormat.Docm:
			return WordProcessingFormat.Docm;
		case ZenbeMex.LoadFormat.Dotx:
			return WordProcessingFormat.Dotx;
		case ZenbeMex.LoadFormat.Dotm:
			return WordProcessingFormat.Dotm;
		case ZenbeMex.LoadFormat.Dot:
			return WordProcessingFormat.Dot;
		case ZenbeMex.LoadFormat.Odt:
			return WordProcessingFormat.Odt;
		default:
			return WordProcessingFormat.Unknown;
		}
	}
}
/// <summary>
/// Reads and rewrites a file laid out as a fixed signature followed by chunks. Each chunk is a
/// 4-byte length, a 4-character type, that many data bytes, and a 4-byte checksum.
/// </summary>
internal class ChunkedFormatHandler : BinaryStreamBase
{
	private static readonly System.Text.Encoding TextEncoding;

	/// <summary>
	/// Only its length is used here, as the offset of the first chunk.
	/// </summary>
	private static readonly byte[] FileSignature = new byte[8] { 137, 80, 78, 71, 13, 10, 26, 10 };

	/// <summary>
	/// Passing null disables the type filter in ReadChunks, so every chunk up to and including the
	/// terminator is returned.
	/// </summary>
	internal List<DataChunk> ReadAllChunks()
	{
		return ReadChunks((string)null);
	}

	/// <summary>
	/// Scans from just past the signature, recording each chunk whose type matches, or every chunk
	/// when the type is null. It returns as soon as the terminating type is read and throws if the
	/// stream ends first, so a file without a terminator yields no list.
	/// </summary>
	internal List<DataChunk> ReadChunks(string chunkTypeRequired)
	{
		// The scan always restarts from the fixed offset, whatever the stream position was before
		// the call.
		base.ActiveStream().Seek(FileSignature.Length, SeekOrigin.Begin);
		List<DataChunk> list = new List<DataChunk>();
		// Each pass advances by 12 bytes plus the data length. Example: a chunk at position 8 with
		// length 13 puts the next chunk at 8 + 4 + 4 + 13 + 4 = 33.
		while (base.ActiveStream().Position < base.ActiveStream().Length)
		{
			long position = base.ActiveStream().Position;
			uint length = GetConverter().ReadUInt32(base.ActiveStream(), 4);
			string type = GetConverter().ReadString(base.ActiveStream(), 4);
			// The data is skipped, not read, so the record keeps only position, length, type and
			// the trailing four bytes.
			base.ActiveStream().Seek(length, SeekOrigin.Current);
			byte[] crc = GetConverter().ReadBytes(base.ActiveStream(), 4);
			if (chunkTypeRequired == null || type == chunkTypeRequired)
			{
				DataChunk item = new DataChunk();
				item.Position(position);
				item.Count((int)length);
				item.Name(type);
				item.Data(crc);
				list.Add(item);
			}
			// The terminator is checked after filtering, so it is included in the result when it
			// matches the requested type or when no filter is given.
			if (type == StringTable.GetTagName(-510292315))
			{
				return list;
			}
		}
		throw new InvalidFormatException(StringTable.GetTagName(-510292302));
	}

	/// <summary>
	/// Writes a full chunk at chunkStart: the length, the type, the data, then a checksum over the
	/// type and data. The range check covers the 12 bytes of framing plus the data.
	/// </summary>
	protected void WriteChunk(long chunkStart, string chunkType, byte[] chunkData)
	{
		GetConverter().ValidateRange(base.ActiveStream(), chunkStart, chunkStart + chunkData.Length + 4 + 4 + 4);
		base.ActiveStream().Seek(chunkStart, SeekOrigin.Begin);
		GetConverter().WriteInt32(base.ActiveStream(), chunkData.Length);
		GetConverter().WriteString(base.ActiveStream(), chunkType);
		GetConverter().WriteBytes(base.ActiveStream(), chunkData);
		// The checksum is computed over the type bytes followed by the data, not over the length
		// field.
		GetConverter().WriteBytes(base.ActiveStream(), ComputeChunkCrc(chunkType, chunkData));
	}

	/// <summary>
	/// Writes at the chunk's recorded position whatever the converter produces from the chunk's
	/// CalculateSize result, leaving the stream at that offset.
	/// </summary>
	protected void WriteRecord(DataChunk chunk)
	{
		GetConverter().OverwriteAt(base.ActiveStream(), chunk.Position(), chunk.CalculateSize());
	}

	/// <summary>
	/// Concatenates the type's bytes and the data in a memory stream, rewinds it so the hash reads
	/// from the start, and converts the resulting hash value to bytes with the converter.
	/// </summary>
	private byte[] ComputeChunkCrc(string chunkType, byte[] chunkData)
	{
		using (MemoryStream memoryStream = new MemoryStream())
		{
			byte[] array = GetConverter().GetBytes2(chunkType);
			memoryStream.Write(array, 0, array.Length);
			memoryStream.Write(chunkData, 0, chunkData.Length);
			memoryStream.Seek(0L, SeekOrigin.Begin);
			Crc32Calculator crc32 = new Crc32Calculator();
			return GetConverter().GetBytes(crc32.ComputeHash(memoryStream));
		}
	}
}
/// <summary>
/// Looks up display names for integer codes. The codes are sparse and include -1 and 65535, so an
/// absent code has no entry rather than a default name.
/// </summary>
internal sealed class CodeNameMap : EnumValueInterpreter<int>
{
	/// <summary>
	/// Each name is fetched from the string table once, when the class is first initialized.
	/// </summary>
	private static readonly Dictionary<int, string> CodeNames = new Dictionary<int, string>
	{
		{ -1, StringTable.GetTagName(-510310068) },
		{ 1, StringTable.GetTagName(-510314749) },
		{ 2, StringTable.GetTagName(-510314727) },
		{ 3, StringTable.GetTagName(-510314815) },
		{ 4, StringTable.GetTagName(-510314847) },
		{ 5, StringTable.GetTagName(-510314863) },
		{ 6, StringTable.GetTagName(-510314896) },
		{ 7, StringTable.GetTagName(-510314961) },
		{ 8, StringTable.GetTagName(-510314993) },
		{ 9, StringTable.GetTagName(-510315072) },
		{ 10, StringTable.GetTagName(-510315044) },
		{ 11, StringTable.GetTagName(-510315122) },
		{ 13, StringTable.GetTagName(-510315162) },
		{ 14, StringTable.GetTagName(-510315196) },
		{ 15, StringTable.GetTagName(-510315223) },
		{ 16, StringTable.GetTagName(-510315249) },
		{ 17, StringTable.GetTagName(-510315283) },
		{ 18, StringTable.GetTagName(-510315309) },
		{ 20, StringTable.GetTagName(-510315342) },
		{ 21, StringTable.GetTagName(-510315374) },
		{ 22, StringTable.GetTagName(-510315405) },
		{ 23, StringTable.GetTagName(-510315426) },
		{ 24, StringTable.GetTagName(-510315460) },
		{ 25, StringTable.GetTagName(-510313494) },
		{ 26, StringTable.GetTagName(-510313515) },
		{ 27, StringTable.GetTagName(-510313594) },
		{ 28, StringTable.GetTagName(-510313625) },
		{ 29, StringTable.GetTagName(-510313642) },
		{ 30, StringTable.GetTagName(-510313679) },
		{ 31, StringTable.GetTagName(-510313705) },
		{ 32, StringTable.GetTagName(-510313792) },
		{ 33, StringTable.GetTagName(-510313816) },
		{ 35, StringTable.GetTagName(-510313837) },
		{ 36, StringTable.GetTagName(-510313871) },
		{ 37, StringTable.GetTagName(-510313904) },
		{ 38, StringTable.GetTagName(-510313982) },
		{ 39, StringTable.GetTagName(-510314011) },
		{ 40, StringTable.GetTagName(-510314043) },
		{ 41, StringTable.GetTagName(-510314076) },
		{ 42, StringTable.GetTagName(-510314107) },
		{ 43, StringTable.GetTagName(-510314124) },
		{ 44, StringTable.GetTagName(-510314156) },
		{ 45, StringTable.GetTagName(-510314182) },
		{ 46, StringTable.GetTagName(-510314270) },
		{ 47, StringTable.GetTagName(-510314304) },
		{ 48, StringTable.GetTagName(-510314328) },
		{ 49, StringTable.GetTagName(-510314350) },
		{ 50, StringTable.GetTagName(-510314379) },
		{ 51, StringTable.GetTagName(-510314402) },
		{ 52, StringTable.GetTagName(-510314489) },
		{ 53, StringTable.GetTagName(-510312466) },
		{ 54, StringTable.GetTagName(-510312489) },
		{ 60, StringTable.GetTagName(-510312513) },
		{ 63, StringTable.GetTagName(-510312557) },
		{ 80, StringTable.GetTagName(-510312596) },
		{ 81, StringTable.GetTagName(-510312623) },
		{ 82, StringTable.GetTagName(-510312650) },
		{ 94, StringTable.GetTagName(-510312684) },
		{ 95, StringTable.GetTagName(-510312719) },
		{ 103, StringTable.GetTagName(-510312751) },
		{ 106, StringTable.GetTagName(-510312830) },
		{ 112, StringTable.GetTagName(-510312855) },
		{ 117, StringTable.GetTagName(-510312918) },
		{ 124, StringTable.GetTagName(-510312980) },
		{ 125, StringTable.GetTagName(-510312993) },
		{ 126, StringTable.GetTagName(-510313030) },
		{ 127, StringTable.GetTagName(-510313066) },
		{ 129, StringTable.GetTagName(-510313149) },
		{ 130, StringTable.GetTagName(-510313181) },
		{ 131, StringTable.GetTagName(-510313156) },
		{ 132, StringTable.GetTagName(-510313230) },
		{ 134, StringTable.GetTagName(-510313263) },
		{ 135, StringTable.GetTagName(-510313296) },
		{ 136, StringTable.GetTagName(-510313328) },
		{ 137, StringTable.GetTagName(-510313355) },
		{ 138, StringTable.GetTagName(-510313426) },
		{ 139, StringTable.GetTagName(-510313458) },
		{ 140, StringTable.GetTagName(-510319634) },
		{ 141, StringTable.GetTagName(-510319666) },
		{ 142, StringTable.GetTagName(-510319693) },
		{ 143, StringTable.GetTagName(-510319728) },
		{ 144, StringTable.GetTagName(-510319807) },
		{ 145, StringTable.GetTagName(-510319835) },
		{ 146, StringTable.GetTagName(-510319858) },
		{ 147, StringTable.GetTagName(-510319888) },
		{ 148, StringTable.GetTagName(-510319911) },
		{ 149, StringTable.GetTagName(-510319940) },
		{ 150, StringTable.GetTagName(-510319969) },
		{ 151, StringTable.GetTagName(-510320054) },
		{ 152, StringTable.GetTagName(-510320086) },
		{ 153, StringTable.GetTagName(-510320101) },
		{ 154, StringTable.GetTagName(-510320172) },
		{ 155, StringTable.GetTagName(-510320256) },
		{ 156, StringTable.GetTagName(-510320276) },
		{ 160, StringTable.GetTagName(-510320345) },
		{ 161, StringTable.GetTagName(-510320415) },
		{ 162, StringTable.GetTagName(-510320431) },
		{ 163, StringTable.GetTagName(-510320458) },
		{ 164, StringTable.GetTagName(-510320500) },
		{ 165, StringTable.GetTagName(-510320536) },
		{ 166, StringTable.GetTagName(-510320563) },
		{ 167, StringTable.GetTagName(-510320581) },
		{ 168, StringTable.GetTagName(-510318621) },
		{ 169, StringTable.GetTagName(-510318641) },
		{ 170, StringTable.GetTagName(-510318657) },
		{ 171, StringTable.GetTagName(-510318738) },
		{ 172, StringTable.GetTagName(-510318776) },
		{ 173, StringTable.GetTagName(-510318790) },
		{ 174, StringTable.GetTagName(-510318866) },
		{ 175, StringTable.GetTagName(-510318886) },
		{ 176, StringTable.GetTagName(-510318913) },
		{ 177, StringTable.GetTagName(-510319006) },
		{ 178, StringTable.GetTagName(-510319039) },
		{ 179, StringTable.GetTagName(-510319068) },
		{ 180, StringTable.GetTagName(-510319099) },
		{ 181, StringTable.GetTagName(-510319120) },
		{ 182, StringTable.GetTagName(-510319184) },
		{ 183, StringTable.GetTagName(-510319246) },
		{ 184, StringTable.GetTagName(-510319319) },
		{ 185, StringTable.GetTagName(-510319348) },
		{ 186, StringTable.GetTagName(-510319376) },
		{ 187, StringTable.GetTagName(-510319401) },
		{ 188, StringTable.GetTagName(-510319425) },
		{ 189, StringTable.GetTagName(-510319519) },
		{ 190, StringTable.GetTagName(-510319543) },
		{ 191, StringTable.GetTagName(-510319572) },
		{ 193, StringTable.GetTagName(-510319585) },
		{ 194, StringTable.GetTagName(-510317572) },
		{ 195, StringTable.GetTagName(-510317658) },
		{ 196, StringTable.GetTagName(-510317688) },
		{ 197, StringTable.GetTagName(-510317716) },
		{ 198, StringTable.GetTagName(-510317785) },
		{ 199, StringTable.GetTagName(-510317805) },
		{ 200, StringTable.GetTagName(-510317829) },
		{ 201, StringTable.GetTagName(-510317860) },
		{ 202, StringTable.GetTagName(-510317948) },
		{ 208, StringTable.GetTagName(-510317972) },
		{ 209, StringTable.GetTagName(-510317999) },
		{ 210, StringTable.GetTagName(-510318025) },
		{ 211, StringTable.GetTagName(-510318060) },
		{ 212, StringTable.GetTagName(-510318082) },
		{ 213, StringTable.GetTagName(-510318174) },
		{ 214, StringTable.GetTagName(-510318187) },
		{ 215, StringTable.GetTagName(-510318210) },
		{ 217, StringTable.GetTagName(-510318299) },
		{ 220, StringTable.GetTagName(-510318315) },
		{ 224, StringTable.GetTagName(-510318351) },
		{ 225, StringTable.GetTagName(-510318373) },
		{ 226, StringTable.GetTagName(-510318458) },
		{ 227, StringTable.GetTagName(-510318477) },
		{ 228, StringTable.GetTagName(-510318498) },
		{ 229, StringTable.GetTagName(-510318592) },
		{ 230, StringTable.GetTagName(-510316570) },
		{ 231, StringTable.GetTagName(-510316604) },
		{ 232, StringTable.GetTagName(-510316618) },
		{ 233, StringTable.GetTagName(-510316702) },
		{ 234, StringTable.GetTagName(-510316728) },
		{ 235, StringTable.GetTagName(-510316799) },
		{ 236, StringTable.GetTagName(-510316822) },
		{ 237, StringTable.GetTagName(-510316852) },
		{ 238, StringTable.GetTagName(-510316880) },
		{ 239, StringTable.GetTagName(-510316903) },
		{ 240, StringTable.GetTagName(-510316977) },
		{ 241, StringTable.GetTagName(-510317053) },
		{ 242, StringTable.GetTagName(-510317028) },
		{ 243, StringTable.GetTagName(-510317120) },
		{ 244, StringTable.GetTagName(-510317139) },
		{ 245, StringTable.GetTagName(-510317164) },
		{ 246, StringTable.GetTagName(-510317247) },
		{ 247, StringTable.GetTagName(-510317276) },
		{ 248, StringTable.GetTagName(-510317302) },
		{ 249, StringTable.GetTagName(-510317317) },
		{ 250, StringTable.GetTagName(-510317352) },
		{ 251, StringTable.GetTagName(-510317432) },
		{ 252, StringTable.GetTagName(-510317449) },
		{ 253, StringTable.GetTagName(-510317529) },
		{ 254, StringTable.GetTagName(-510317551) },
		{ 255, StringTable.GetTagName(-510323767) },
		{ 368, StringTable.GetTagName(-510323780) },
		{ 488, StringTable.GetTagName(-510323845) },
		{ 489, StringTable.GetTagName(-510323935) },
		{ 490, StringTable.GetTagName(-510323959) },
		{ 491, StringTable.GetTagName(-510323982) },
		{ 492, StringTable.GetTagName(-510324059) },
		{ 493, StringTable.GetTagName(-510324081) },
		{ 494, StringTable.GetTagName(-510324151) },
		{ 495, StringTable.GetTagName(-510324179) },
		{ 496, StringTable.GetTagName(-510324254) },
		{ 499, StringTable.GetTagName(-510324283) },
		{ 502, StringTable.GetTagName(-510324303) },
		{ 503, StringTable.GetTagName(-510324383) },
		{ 504, StringTable.GetTagName(-510324416) },
		{ 505, StringTable.GetTagName(-510324443) },
		{ 506, StringTable.GetTagName(-510324474) },
		{ 507, StringTable.GetTagName(-510324504) },
		{ 508, StringTable.GetTagName(-510324531) },
		{ 624, StringTable.GetTagName(-510324546) },
		{ 747, StringTable.GetTagName(-510324615) },
		{ 748, StringTable.GetTagName(-510324684) },
		{ 749, StringTable.GetTagName(-510322696) },
		{ 750, StringTable.GetTagName(-510322766) },
		{ 751, StringTable.GetTagName(-510322847) },
		{ 752, StringTable.GetTagName(-510322869) },
		{ 753, StringTable.GetTagName(-510322900) },
		{ 754, StringTable.GetTagName(-510322926) },
		{ 757, StringTable.GetTagName(-510322949) },
		{ 758, StringTable.GetTagName(-510322980) },
		{ 1136, StringTable.GetTagName(-510323065) },
		{ 4142, StringTable.GetTagName(-510323089) },
		{ 4143, StringTable.GetTagName(-510323116) },
		{ 4144, StringTable.GetTagName(-510323181) },
		{ 4145, StringTable.GetTagName(-510323219) },
		{ 4146, StringTable.GetTagName(-510323249) },
		{ 4147, StringTable.GetTagName(-510323275) },
		{ 4148, StringTable.GetTagName(-510323299) },
		{ 4149, StringTable.GetTagName(-510323388) },
		{ 4150, StringTable.GetTagName(-510323407) },
		{ 4152, StringTable.GetTagName(-510323425) },
		{ 4153, StringTable.GetTagName(-510323514) },
		{ 4154, StringTable.GetTagName(-510323540) },
		{ 4155, StringTable.GetTagName(-510323572) },
		{ 4156, StringTable.GetTagName(-510323589) },
		{ 4157, StringTable.GetTagName(-510323627) },
		{ 4158, StringTable.GetTagName(-510323710) },
		{ 4159, StringTable.GetTagName(-510321686) },
		{ 4160, StringTable.GetTagName(-510321718) },
		{ 4208, StringTable.GetTagName(-510321743) },
		{ 36910, StringTable.GetTagName(-510321820) },
		{ 36912, StringTable.GetTagName(-510321838) },
		{ 61182, StringTable.GetTagName(-510321857) },
		{ 61491, StringTable.GetTagName(-510321934) },
		{ 61492, StringTable.GetTagName(-510321965) },
		{ 61494, StringTable.GetTagName(-510322004) },
		{ 61495, StringTable.GetTagName(-510322035) },
		{ 61496, StringTable.GetTagName(-510322067) },
		{ 65535, StringTable.GetTagName(-510322098) }
	};
}
/// <summary>
/// Maps the two integer values 0 and 1 to names taken from the string table.
/// </summary>
internal sealed class FlagNameMap : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> FlagNames = new Dictionary<int, string>
	{
		{ 0, StringTable.GetTagName(-510310708) },
		{ 1, StringTable.GetTagName(-510310719) }
	};
}
/// <summary>
/// Reads the element at index 2 of an integer-array value and replaces it with the matching name;
/// it also converts single values back into one-element arrays.
/// </summary>
internal sealed class EnumValueInterpreter2 : ValueInterpreterBase, IEnumValueInterpreter
{
	private static readonly Dictionary<int, string> ValueNames = new Dictionary<int, string>
	{
		{ 0, StringTable.GetTagName(-510310054) },
		{ 1, StringTable.GetTagName(-510341562) },
		{ 2, StringTable.GetTagName(-510341542) },
		{ 3, StringTable.GetTagName(-510341588) },
		{ 4, StringTable.GetTagName(-510341625) },
		{ 5, StringTable.GetTagName(-510341610) },
		{ 6, StringTable.GetTagName(-510341660) },
		{ 7, StringTable.GetTagName(-510309164) },
		{ 8, StringTable.GetTagName(-510309207) },
		{ 9, StringTable.GetTagName(-510322263) },
		{ 12, StringTable.GetTagName(-510308922) },
		{ 13, StringTable.GetTagName(-510308910) },
		{ 14, StringTable.GetTagName(-510308818) },
		{ 15, StringTable.GetTagName(-510322269) }
	};

	/// <summary>
	/// Reports the element type of the array type declared by the property descriptor. A missing
	/// descriptor, or a non-array type, yields Empty.
	/// </summary>
	public override MetadataPropertyType InterpretedValueType
	{
		get
		{
			if (GetPropertyDescriptor() != null)
			{
				switch (GetPropertyDescriptor().Type)
				{
				case MetadataPropertyType.LongArray:
					return MetadataPropertyType.Long;
				case MetadataPropertyType.IntegerArray:
					return MetadataPropertyType.Integer;
				case MetadataPropertyType.DoubleArray:
					return MetadataPropertyType.Double;
				case MetadataPropertyType.StringArray:
					return MetadataPropertyType.String;
				}
			}
			return MetadataPropertyType.Empty;
		}
	}

	public GalnoRas.Metadata.Common.IReadOnlyList<string> OutputValueRange { get; }

	/// <summary>
	/// Returns a string value only when the raw value passes IsValidValue, is an integer array, and
	/// its third element has a name in the table. Example: [0, 0, 3] returns the name for 3, while
	/// [0, 0, 10] returns null because 10 is not a key.
	/// </summary>
	internal override PropertyValue InterpretValue(PropertyValue value)
	{
		// The cast and index assume at least three elements. A shorter integer array that passes
		// IsValidValue makes the indexer throw IndexOutOfRangeException.
		if (IsValidValue(value.RawValue) && value.Type == MetadataPropertyType.IntegerArray && ValueNames.ContainsKey(((int[])value.RawValue)[2]))
		{
			return new PropertyValue(ValueNames[((int[])value.RawValue)[2]]);
		}
		return null;
	}

	/// <summary>
	/// Wraps a scalar of type Long, Integer, Double or String into a one-element array of the same
	/// kind. Other types, including Boolean, DateTime and TimeSpan, give null.
	/// </summary>
	internal override PropertyValue UninterpretValue(PropertyValue value)
	{
		switch (value.Type)
		{
		case MetadataPropertyType.Long:
			return new PropertyValue(new long[1] { (long)value.RawValue });
		case MetadataPropertyType.Integer:
			return new PropertyValue(new int[1] { (int)value.RawValue });
		case MetadataPropertyType.Double:
			return new PropertyValue(new double[1] { (double)value.RawValue });
		case MetadataPropertyType.String:
			return new PropertyValue(new string[1] { (string)value.RawValue });
		case MetadataPropertyType.Boolean:
		case MetadataPropertyType.DateTime:
		case MetadataPropertyType.TimeSpan:
			return null;
		default:
			return null;
		}
	}
}
/// <summary>
/// Holds five strings read from a binary object. The only setters are private, so the values change
/// only through ReadFields.
/// </summary>
internal sealed class ContainerHeader : AsfObjectBase
{
	private string firstValue;

	private string secondValue;

	private string thirdValue;

	private string fourthValue;

	private string fifthValue;

	/// <summary>
	/// Parsed from the string table when the class is initialized; GetFormatIdentifier returns this
	/// same value for every instance.
	/// </summary>
	public static readonly Guid FormatIdentifier = new Guid(StringTable.GetTagName(-510351378));

	public override Guid GetFormatIdentifier()
	{
		return FormatIdentifier;
	}

	public string GetFirstValue()
	{
		return firstValue;
	}

	private void SetFirstValue(string value)
	{
		firstValue = value;
	}

	public string GetSecondValue()
	{
		return secondValue;
	}

	private void SetSecondValue(string value)
	{
		secondValue = value;
	}

	public string GetThirdValue()
	{
		return thirdValue;
	}

	private void SetThirdValue(string value)
	{
		thirdValue = value;
	}

	public string GetFourthValue()
	{
		return fourthValue;
	}

	private void SetFourthValue(string value)
	{
		fourthValue = value;
	}

	public string GetFifthValue()
	{
		return fifthValue;
	}

	private void SetFifthValue(string value)
	{
		fifthValue = value;
	}

	/// <summary>
	/// All five 16-bit lengths come before any string data, so the lengths must be read first and
	/// in the same order as the strings they size.
	/// </summary>
	protected override void ReadFields(BinaryStreamReader reader)
	{
		ushort firstLength = reader.ReadUInt16();
		ushort secondLength = reader.ReadUInt16();
		ushort thirdLength = reader.ReadUInt16();
		ushort fourthLength = reader.ReadUInt16();
		ushort fifthLength = reader.ReadUInt16();
		// Each string uses the length read in the same position above, so changing the order of
		// either group would pair strings with the wrong lengths.
		SetFirstValue(reader.ReadString(firstLength));
		SetSecondValue(reader.ReadString(secondLength));
		SetThirdValue(reader.ReadString(thirdLength));
		SetFourthValue(reader.ReadString(fourthLength));
		SetFifthValue(reader.ReadString(fifthLength));
	}
}
