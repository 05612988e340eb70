/*
 * Assembles parts in the sink. The part-writing methods create a PartEntry, add it to sink.csgi()
 * with fwzn and fill its stream. Most of them then register a relation to it, either at sink level
 * through csgj() or on the resolver of relationsPart or workbookRelationsPart. Only WriteStyles,
 * WriteNumbering and AddMediaPart create relationsPart, so one of them must run before
 * WriteCustomXml, WriteFootnotes, WriteHeader, WriteRootRelations or WriteThemePart, which
 * dereference it directly. WriteManifest lists only the parts present when it runs, so it belongs
 * after every other part has been added.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

internal sealed class PackageBuilder2
{
		private readonly ReportSink sink;
		private vch writer;
		/// <summary>
		/// WriteStyles and WriteNumbering both write into this part's stream, and its resolver
		/// collects the relations added by WriteCustomXml, WriteFootnotes, WriteHeader,
		/// AddMediaPart, WriteRootRelations and WriteThemePart.
		/// </summary>
		private PartEntry relationsPart;
		/// <summary>
		/// Created by WriteFootnotes or EmbedFont, whichever runs first; WriteFootnotes writes its
		/// stream and links it from relationsPart, and its resolver holds the font relations.
		/// </summary>
		private PartEntry workbookRelationsPart;
		/// <summary>
		/// Count of media parts added so far; the next part number is this count plus one.
		/// </summary>
		private int mediaCount;
		/// <summary>
		/// Maps each font name to its generated file name, so a name seen before is embedded only
		/// once.
		/// </summary>
		private readonly Dictionary<string, string> embeddedNames = new Dictionary<string, string>();
		/// <summary>
		/// Maps each generated file name to the relation id returned when that font part was
		/// linked.
		/// </summary>
		private readonly Dictionary<string, string> relationIds = new Dictionary<string, string>();

		public PackageBuilder2(ReportSink sink)
		{
			this.sink = sink;
		}

		/// <summary>
		/// Builds the document in memory, with external resource resolution disabled, a declaration
		/// taken from the string table and content filled in by XmlTransformer from the node, then
		/// writes it to output as unindented UTF-8.
		/// </summary>
		private static void SaveXml(ChildNode node, Stream output)
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			XmlDeclaration xmlDeclaration = xmlDocument.CreateXmlDeclaration(StringTable5.Lookup(-844710732), null, null);
			xmlDeclaration.Encoding = StringTable5.Lookup(-845107705);
			xmlDeclaration.Standalone = StringTable5.Lookup(-845107701);
			xmlDocument.AppendChild(xmlDeclaration);
			XmlTransformer transformer = new XmlTransformer();
			transformer.gylv(xmlDocument);
			transformer.gyly(node);
			XmlTextWriter xmlTextWriter = new XmlTextWriter(output, Encoding.UTF8);
			xmlTextWriter.Formatting = Formatting.None;
			xmlDocument.Save(xmlTextWriter);
		}

		internal void WriteCustomXml(ResourceContainer container)
		{
			PartEntry part = new PartEntry(StringTable5.Lookup(-844733323), StringTable5.Lookup(-844733426));
			this.sink.csgi().fwzn(part);
			PackageBuilder2.SaveXml(new ChildNode(StringTable5.Lookup(-844733218), container), part.GetStream());
			this.relationsPart.GetResolver().bohc(StringTable5.Lookup(-844733215), StringTable5.Lookup(-844733323), false);
		}

		internal void WriteStyles(StyleSheet styles)
		{
			if (this.relationsPart == null)
			{
				this.relationsPart = new PartEntry(StringTable5.Lookup(-844735698), StringTable5.Lookup(-844735547));
			}
			// If both WriteStyles and WriteNumbering run, the same part goes to fwzn twice and
			// both documents are written into its one stream; the relation goes on the sink-level
			// resolver.
			this.sink.csgi().fwzn(this.relationsPart);
			PackageBuilder2.SaveXml(new ChildNode(StringTable5.Lookup(-844726724), styles), this.relationsPart.GetStream());
			this.sink.csgj().bohc(StringTable5.Lookup(-844735586), StringTable5.Lookup(-844735698), false);
		}

		internal void WriteNumbering(NodeHost host)
		{
			if (this.relationsPart == null)
			{
				this.relationsPart = new PartEntry(StringTable5.Lookup(-844735698), StringTable5.Lookup(-844735547));
			}
			this.sink.csgi().fwzn(this.relationsPart);
			PackageBuilder2.SaveXml(new ChildNode(StringTable5.Lookup(-844726724), host), this.relationsPart.GetStream());
			this.sink.csgj().bohc(StringTable5.Lookup(-844735586), StringTable5.Lookup(-844735698), false);
		}

		internal void WriteFootnotes(FormParameters parameters)
		{
			// If EmbedFont already created this part, it is reused here, and this is the only
			// method that adds it to the sink.
			if (this.workbookRelationsPart == null)
			{
				this.workbookRelationsPart = new PartEntry(StringTable5.Lookup(-844733264), StringTable5.Lookup(-844733098));
			}
			this.sink.csgi().fwzn(this.workbookRelationsPart);
			PackageBuilder2.SaveXml(new ChildNode(StringTable5.Lookup(-844733149), parameters), this.workbookRelationsPart.GetStream());
			this.relationsPart.GetResolver().bohc(StringTable5.Lookup(-844733129), StringTable5.Lookup(-844733264), false);
		}

		internal void WriteHeader(HeaderPart header)
		{
			// When agbo() is true for the header, no part and no relation are added.
			if (header.agbo())
			{
				return;
			}
			PartEntry part = new PartEntry(StringTable5.Lookup(-844733053), StringTable5.Lookup(-844733031));
			this.sink.csgi().fwzn(part);
			PackageBuilder2.SaveXml(new ChildNode(StringTable5.Lookup(-844732810), header), part.GetStream());
			this.relationsPart.GetResolver().bohc(StringTable5.Lookup(-844732922), StringTable5.Lookup(-844733053), false);
		}

		internal string AddMediaPart(byte[] data, CodecId codec)
		{
			string contentType = StringTable5.Lookup(-844738653);
			string extension = StringTable5.Lookup(-844748990);
			switch (codec)
			{
			case CodecId.Jpeg:
			case CodecId.Jfif:
				contentType = StringTable5.Lookup(-844738684);
				extension = StringTable5.Lookup(-844749129);
				break;
			case CodecId.Png:
				contentType = StringTable5.Lookup(-844738572);
				extension = StringTable5.Lookup(-844749156);
				break;
			case CodecId.Wmf:
				contentType = StringTable5.Lookup(-844732718);
				extension = StringTable5.Lookup(-844748962);
				break;
			case CodecId.Pcx:
				contentType = StringTable5.Lookup(-844732704);
				extension = StringTable5.Lookup(-844732674);
				break;
			case CodecId.Emf:
				contentType = StringTable5.Lookup(-844732796);
				extension = StringTable5.Lookup(-844748984);
				break;
			case CodecId.Tiff:
				contentType = StringTable5.Lookup(-844738637);
				extension = StringTable5.Lookup(-844749150);
				break;
			case CodecId.Svg:
				contentType = StringTable5.Lookup(-844732782);
				extension = StringTable5.Lookup(-844732766);
				break;
			}
			string format = StringTable5.Lookup(-844732760);
			// Numbers start at 1 and rise with each call, so the third media part gets index 3,
			// formatted together with its extension into the part path.
			int index = this.mediaCount + 1;
			this.mediaCount = index;
			string partPath = string.Format(format, index, extension);
			PartEntry part = new PartEntry(partPath, contentType);
			this.sink.csgi().fwzn(part);
			// MemoryStream(byte[]) wraps the caller's array without copying it, so later changes
			// to data show up in the part.
			part.SetStream(new MemoryStream(data));
			// Created here if needed, but it is added to the sink only by WriteStyles or
			// WriteNumbering.
			if (this.relationsPart == null)
			{
				this.relationsPart = new PartEntry(StringTable5.Lookup(-844735698), StringTable5.Lookup(-844735547));
			}
			// Returns the id that the relationsPart resolver produces for the new media path.
			return this.relationsPart.GetResolver().bohc(StringTable5.Lookup(-844732599), partPath, false);
		}

		internal void WriteManifest()
		{
			OrderedMap3<string> defaults = new OrderedMap3<string>();
			OrderedMap3<string> overrides = new OrderedMap3<string>();
			// Parts are sorted three ways: one kind is skipped because a fixed default for it is
			// written below, eight kinds get one default entry per extension, and every other part
			// gets an override keyed by its path.
			foreach (PartEntry part in this.sink.csgi())
			{
				string contentType = part.GetName();
				if (contentType == StringTable5.Lookup(-844732647))
				{
					continue;
				}
				// The list holds the fallback, PNG, JPEG, EMF, PCX and WMF media types, the font
				// type from EmbedFont and one further type, but not the TIFF or SVG types, so TIFF
				// and SVG media each get their own override.
				if (contentType == StringTable5.Lookup(-844738653) || contentType == StringTable5.Lookup(-844738669) || contentType == StringTable5.Lookup(-844738572) || contentType == StringTable5.Lookup(-844738684) || contentType == StringTable5.Lookup(-844732796) || contentType == StringTable5.Lookup(-844732704) || contentType == StringTable5.Lookup(-844732718) || contentType == StringTable5.Lookup(-844728764))
				{
					// Because the indexer assigns, parts that share an extension leave a single
					// entry, holding the last type seen.
					defaults[part.GetExtension()] = part.GetName();
					continue;
				}
				overrides.Add(part.GetPath(), part.GetName());
			}
			// The manifest part is added after the scan, so it never lists itself.
			PartEntry manifestPart = new PartEntry(StringTable5.Lookup(-844732523), string.Empty);
			this.sink.csgi().fwzn(manifestPart);
			this.writer = new vch(manifestPart.GetStream(), false);
			this.writer.flvq(StringTable5.Lookup(-844732502));
			this.writer.flwa(StringTable5.Lookup(-844732482), StringTable5.Lookup(-844734398));
			foreach (KeyValuePair<string, string> entry in defaults)
			{
				PackageBuilder2.WriteDefault(entry.Key, entry.Value, this.writer);
			}
			// Two fixed defaults follow the collected ones; the first maps its extension to the
			// type that the scan skipped.
			PackageBuilder2.WriteDefault(StringTable5.Lookup(-844734449), StringTable5.Lookup(-844732647), this.writer);
			PackageBuilder2.WriteDefault(StringTable5.Lookup(-844734444), StringTable5.Lookup(-844734438), this.writer);
			foreach (KeyValuePair<string, string> entry2 in overrides)
			{
				PackageBuilder2.WriteOverride(entry2.Key, entry2.Value, this.writer);
			}
			this.writer.flvr();
		}

		private static void WriteDefault(string extension, string contentType, vch output)
		{
			output.flvs(StringTable5.Lookup(-844734412));
			output.flwa(StringTable5.Lookup(-844734266), extension);
			output.flwa(StringTable5.Lookup(-844734250), contentType);
			output.flvt();
		}

		private static void WriteOverride(string partName, string contentType, vch output)
		{
			output.flvs(StringTable5.Lookup(-844734236));
			output.flwa(StringTable5.Lookup(-844734219), partName);
			output.flwa(StringTable5.Lookup(-844734250), contentType);
			output.flvt();
		}

		internal void WriteRootRelations()
		{
			PartEntry part = new PartEntry(StringTable5.Lookup(-844734330), StringTable5.Lookup(-844734307));
			this.sink.csgi().fwzn(part);
			// The part's body is a fixed string from the table, encoded as UTF-8.
			byte[] bytes = Encoding.UTF8.GetBytes(StringTable5.Lookup(-844734101));
			part.SetStream(new MemoryStream(bytes));
			this.relationsPart.GetResolver().bohc(StringTable5.Lookup(-844730958), StringTable5.Lookup(-844734330), false);
		}

		internal void WriteThemePart()
		{
			PartEntry part = new PartEntry(StringTable5.Lookup(-844730865), StringTable5.Lookup(-844730845));
			this.sink.csgi().fwzn(part);
			byte[] bytes = Encoding.UTF8.GetBytes(StringTable5.Lookup(-844730626));
			part.SetStream(new MemoryStream(bytes));
			this.relationsPart.GetResolver().bohc(StringTable5.Lookup(-844732334), StringTable5.Lookup(-844730865), false);
		}

		internal void WriteDocProps()
		{
			PartEntry part = new PartEntry(StringTable5.Lookup(-844732372), StringTable5.Lookup(-844732221));
			part.SetStream(new MemoryStream());
			this.sink.csgi().fwzn(part);
			this.sink.csgj().bohc(StringTable5.Lookup(-844732286), StringTable5.Lookup(-844732372), false);
			XmlTextWriter xmlTextWriter = new XmlTextWriter(part.GetStream(), Encoding.UTF8);
			xmlTextWriter.Formatting = Formatting.None;
			xmlTextWriter.WriteStartDocument();
			xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844732058), StringTable5.Lookup(-844732047));
			xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844731965), StringTable5.Lookup(-844731958), StringTable5.Lookup(-844731940));
			xmlTextWriter.WriteValue(XmlConstants.bxus);
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844732027));
			xmlTextWriter.WriteValue(XmlConstants.bxus);
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844732016));
			xmlTextWriter.WriteValue(StringTable5.Lookup(-844736497));
			xmlTextWriter.WriteEndElement();
			// DateTime.Now is read once, so both date elements carry the same local time in the
			// table's format.
			DateTime now = DateTime.Now;
			string datePrefix = StringTable5.Lookup(-844731999);
			string dateNamespace = StringTable5.Lookup(-844731835);
			string dateFormat = StringTable5.Lookup(-844731850);
			xmlTextWriter.WriteStartElement(datePrefix, StringTable5.Lookup(-844731981), dateNamespace);
			xmlTextWriter.WriteAttributeString(StringTable5.Lookup(-844731803), StringTable5.Lookup(-844747364), StringTable5.Lookup(-844731797), StringTable5.Lookup(-844731877));
			xmlTextWriter.WriteValue(now.ToString(dateFormat));
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement(datePrefix, StringTable5.Lookup(-844731701), dateNamespace);
			xmlTextWriter.WriteAttributeString(StringTable5.Lookup(-844731803), StringTable5.Lookup(-844747364), StringTable5.Lookup(-844731797), StringTable5.Lookup(-844731877));
			xmlTextWriter.WriteValue(now.ToString(dateFormat));
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndDocument();
			// Flushing instead of closing keeps the memory stream open, since closing an
			// XmlTextWriter closes its stream; rewinding to 0 lets the part be read from the
			// start.
			xmlTextWriter.Flush();
			xmlTextWriter.BaseStream.Seek(0L, SeekOrigin.Begin);
		}

		internal void WriteDocumentXml()
		{
			PartEntry part = new PartEntry(StringTable5.Lookup(-844731684), StringTable5.Lookup(-844731660));
			part.SetStream(new MemoryStream());
			this.sink.csgi().fwzn(part);
			this.sink.csgj().bohc(StringTable5.Lookup(-844731720), StringTable5.Lookup(-844731684), false);
			XmlTextWriter xmlTextWriter = new XmlTextWriter(part.GetStream(), Encoding.UTF8);
			xmlTextWriter.Formatting = Formatting.None;
			xmlTextWriter.WriteStartDocument();
			// A root element holds simple text elements, then two blocks of elements in the prefix
			// namespace, then three trailing elements that share one value.
			xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844731622), StringTable5.Lookup(-844731607));
			xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844731399));
			xmlTextWriter.WriteValue(StringTable5.Lookup(-844731510));
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement(StringTable5.Lookup(-845107695));
			xmlTextWriter.WriteValue(XmlConstants.bxus);
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844729057));
			xmlTextWriter.WriteValue(XmlConstants.bxut);
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement(StringTable5.Lookup(-845107677));
			xmlTextWriter.WriteValue(XmlConstants.bxuu);
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844731491));
			xmlTextWriter.WriteValue(StringTable5.Lookup(-844731475));
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844729298));
			xmlTextWriter.WriteValue(StringTable5.Lookup(-844729282));
			xmlTextWriter.WriteEndElement();
			string prefix = StringTable5.Lookup(-844729121);
			string vectorNamespace = StringTable5.Lookup(-844729111);
			xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844729150));
			xmlTextWriter.WriteStartElement(prefix, StringTable5.Lookup(-844729114), vectorNamespace);
			xmlTextWriter.WriteAttributeString(StringTable5.Lookup(-844729154), StringTable5.Lookup(-844753496));
			xmlTextWriter.WriteAttributeString(StringTable5.Lookup(-844729021), StringTable5.Lookup(-844729004));
			xmlTextWriter.WriteStartElement(prefix, StringTable5.Lookup(-844729004), vectorNamespace);
			xmlTextWriter.WriteStartElement(prefix, StringTable5.Lookup(-844728986), vectorNamespace);
			xmlTextWriter.WriteValue(StringTable5.Lookup(-844728982));
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement(prefix, StringTable5.Lookup(-844729004), vectorNamespace);
			xmlTextWriter.WriteStartElement(prefix, StringTable5.Lookup(-844728964), vectorNamespace);
			xmlTextWriter.WriteValue(StringTable5.Lookup(-844736497));
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844729085));
			xmlTextWriter.WriteStartElement(prefix, StringTable5.Lookup(-844729114), vectorNamespace);
			xmlTextWriter.WriteAttributeString(StringTable5.Lookup(-844729154), StringTable5.Lookup(-844736497));
			xmlTextWriter.WriteAttributeString(StringTable5.Lookup(-844729021), StringTable5.Lookup(-844728986));
			xmlTextWriter.WriteStartElement(prefix, StringTable5.Lookup(-844728986), vectorNamespace);
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844729055));
			xmlTextWriter.WriteValue(StringTable5.Lookup(-844729282));
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844728878));
			xmlTextWriter.WriteValue(StringTable5.Lookup(-844729282));
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844728862));
			xmlTextWriter.WriteValue(StringTable5.Lookup(-844729282));
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndDocument();
			xmlTextWriter.Flush();
			// Flushed and rewound as in WriteDocProps, leaving the stream open at position 0.
			xmlTextWriter.BaseStream.Seek(0L, SeekOrigin.Begin);
		}

		/// <summary>
		/// Walks the text four characters per step, packing characters 0 and 1 into one int and
		/// characters 2 and 3 into another, with the second of each pair shifted left by 16. It
		/// mixes these into two running hashes seeded with the same constant. The result depends
		/// only on the characters, so a font name always maps to the same value. Empty text skips
		/// the loop and returns seed + seed * 1566083941.
		/// </summary>
		private static int ComputeHash(string text)
		{
			int hash1 = 352654597;
			int hash2 = hash1;
			int position = 0;
			for (int remaining = text.Length; remaining > 0; remaining -= 4)
			{
				int c0 = (int)text[position];
				int c1 = 0;
				if (remaining > 1)
				{
					c1 = (int)text[position + 1];
				}
				int c2 = 0;
				if (remaining > 2)
				{
					c2 = (int)text[position + 2];
				}
				int c3 = 0;
				if (remaining > 3)
				{
					c3 = (int)text[position + 3];
				}
				int low = c1;
				low <<= 16;
				low += c0;
				int high = c3;
				high <<= 16;
				high += c2;
				hash1 = ((hash1 << 5) + hash1 + (hash1 >> 27) ^ low);
				// With two or fewer characters left, only hash1 takes this group; for "ab", hash1
				// mixes ('b' << 16) + 'a' and hash2 keeps its seed.
				if (remaining <= 2)
				{
					break;
				}
				hash2 = ((hash2 << 5) + hash2 + (hash2 >> 27) ^ high);
				position += 4;
			}
			return hash1 + hash2 * 1566083941;
		}

		/// <summary>
		/// XORs the first 32 bytes of data in place with the bytes that NumberConverter.ctyn gives
		/// for the GUID parsed from key, walking the key bytes backwards from the last one and
		/// wrapping around; with a 16-byte key, bytes 0 and 16 both use the last key byte. The same
		/// array is returned, so the caller's buffer changes. key must be text that Guid can parse,
		/// and data needs at least 32 bytes.
		/// </summary>
		private static byte[] ObfuscateBytes(byte[] data, string key)
		{
			byte[] keyBytes = NumberConverter.ctyn(new Guid(key));
			for (int i = 0; i < 32; i++)
			{
				int keyIndex = keyBytes.Length - i % keyBytes.Length - 1;
				data[i] ^= keyBytes[keyIndex];
			}
			return data;
		}

		/// <summary>
		/// Returns a file name and relation id for the font and creates the part only the first
		/// time a name is seen; later calls with the same name return the stored pair.
		/// </summary>
		internal void EmbedFont(string fontName, byte[] fontData, out string fileName, out string relationId)
		{
			if (this.embeddedNames.ContainsKey(fontName))
			{
				fileName = this.embeddedNames[fontName];
			}
			else
			{
				fileName = null;
			}
			if (fileName == null)
			{
				byte[] guidBytes = new byte[16];
				// The name's hash goes into a zeroed 16-byte buffer at offset 0, and the GUID
				// built from that buffer is formatted and upper-cased to form the file name.
				NumberConverter.ctwz(PackageBuilder2.ComputeHash(fontName), guidBytes, 0);
				Guid guid = new Guid(guidBytes);
				string guidText = guid.ToString(StringTable5.Lookup(-844728932)).ToUpperInvariant();
				fileName = StringTable5.Lookup(-844751017) + guidText + StringTable5.Lookup(-844751289);
				this.embeddedNames.Add(fontName, fileName);
				// The count is read after the Add, so the first embedded font gets part number 1.
				string partPath = string.Format(StringTable5.Lookup(-844728924), this.embeddedNames.Count);
				PartEntry part = new PartEntry(partPath, StringTable5.Lookup(-844728764));
				this.sink.csgi().fwzn(part);
				// The generated file name is itself the XOR key, so the scrambled bytes depend
				// only on the font name and the font data.
				byte[] obfuscated = PackageBuilder2.ObfuscateBytes(fontData, fileName);
				part.GetStream().Write(obfuscated, 0, obfuscated.Length);
				// Created the same way as in WriteFootnotes; the part reaches the sink only if
				// WriteFootnotes runs.
				if (this.workbookRelationsPart == null)
				{
					this.workbookRelationsPart = new PartEntry(StringTable5.Lookup(-844733264), StringTable5.Lookup(-844733098));
				}
				relationId = this.workbookRelationsPart.GetResolver().bohc(StringTable5.Lookup(-844728831), partPath, false);
				this.relationIds.Add(fileName, relationId);
			}
			relationId = this.relationIds[fileName];
		}
}
