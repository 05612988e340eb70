/*
 * Assembles the parts of a WordprocessingML package inside a ResourcePack. The constructor
 * registers the main document entry, and later calls add settings, property, image, font and
 * relationship entries to the pack's entry list (ektu), linking them through relationship
 * collections reached by ektv or bjoq. Body XML flows through the shared document_xml writer,
 * which PrepareStream replaces and WriteDocument drives via DocumentSerializer; smaller parts are
 * serialized by WriteXmlDocument or stored as fixed UTF-8 text. WriteRelationships scans the
 * entries registered so far to emit the content-types listing, so entries added after it are not
 * listed. Image and font counters and caches live in per-instance state, which belongs to one
 * package.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

internal sealed class PackageWriter
{
	private readonly ResourcePack docx;
	/// <summary>
	/// Main document entry, created by the constructor; its relationship collection (bjoq) receives
	/// the links added by AddDrawing, AddSettings, AddItem, AddImage, WriteAppProperties and
	/// WriteThemePart.
	/// </summary>
	private ArchiveEntry2 document;
	/// <summary>
	/// Core-properties entry shared by AddSettings and ResolveImagePart, each of which creates it
	/// if it is still null; WriteUserInfo declares a local of the same name and leaves this field
	/// alone.
	/// </summary>
	private ArchiveEntry2 doc_props_core;
	/// <summary>
	/// Number of images added so far; AddImage pre-increments it, so media names start at image1.
	/// </summary>
	private int media_counter;
	private XmlDocumentWriter document_xml = new XmlDocumentWriter();
	/// <summary>
	/// Maps a font key to its generated uuid so a repeated key reuses the part made for its first
	/// use.
	/// </summary>
	private readonly Dictionary<string, string> key_table = new Dictionary<string, string>();
	/// <summary>
	/// Maps a uuid to the value returned when its font relationship was created.
	/// </summary>
	private readonly Dictionary<string, string> key_path_table = new Dictionary<string, string>();

	/// <summary>
	/// Registers the main document entry in the pack and links it from the pack-level relationships
	/// (ektv) with the officeDocument type before any content is written.
	/// </summary>
	public PackageWriter(ResourcePack docx)
	{
		this.docx = docx;

		if (document is null)
			document = new ArchiveEntry2(":word:document.xml", "word/document.xml");

		this.docx.ektu().fyme(document);

		this.docx.ektv().cntc("http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument", ":word:document.xml", false);
	}

	/// <summary>
	/// Serializes node into output as a complete document with its own writer, leaving document_xml
	/// untouched; WriteStartDocument(true) emits standalone="yes" in the declaration, and the final
	/// Flush pushes buffered text into output before returning.
	/// </summary>
	private static void WriteXmlDocument(ChildNode2 node, System.IO.Stream output)
	{
		XmlDocumentWriter xml_writer = new XmlDocumentWriter();
		xml_writer.bmkv(new IContentWriter(output, false));
		xml_writer.bmku().dmdd().Namespaces = true;
		xml_writer.bmku().dmdd().WriteStartDocument(true);

		xml_writer.bmkz(node);

		xml_writer.bmku().dmdd().WriteEndDocument();
		xml_writer.bmku().dmdd().Flush();
	}

	/// <summary>
	/// BeginDocument and FinishDocument bracket the body on whichever writer PrepareStream last
	/// installed and are meant to be called as a pair; FinishDocument flushes before handing back
	/// the document entry so its stream holds the finished XML.
	/// </summary>
	internal void BeginDocument()
	{
		document_xml.bmku().dmdd().WriteStartDocument();
	}

	internal ArchiveEntry2 FinishDocument()
	{
		document_xml.bmku().dmdd().WriteEndDocument();
		document_xml.bmku().dmdd().Flush();
		return this.document;
	}

	/// <summary>
	/// WriteNode, Flush3 and WriteElement forward straight to document_xml, so they write into the
	/// stream chosen by the latest PrepareStream call.
	/// </summary>
	internal void WriteNode(ChildNode2 node)
	{
		document_xml.bmkx(node);
	}

	internal void Flush3()
	{
		document_xml.bmky();
	}

	internal void WriteElement(ChildNode2 node)
	{
		document_xml.bmkz(node);
	}

	/// <summary>
	/// Each call creates and registers a new settings entry, fills it by serializing node, which
	/// must implement IStyleCatalog or the cast throws InvalidCastException, and relates it from
	/// the main document.
	/// </summary>
	internal void AddDrawing(ExportSectionBuilder node)
	{
		ArchiveEntry2 settings = new ArchiveEntry2(":word:settings.xml", "word/settings.xml");
		this.docx.ektu().fyme(settings);

		WriteXmlDocument(new ChildNode2(":openxmlformat:settings.xml", (IStyleCatalog)node) { }, settings.bjon());

		document.bjoq().cntc(":openxmlformat:settings.xml", ":word:settings.xml", false);
	}

	/// <summary>
	/// Passes null, so the body goes to the main document entry's own stream.
	/// </summary>
	internal void WriteDocument(Document8 pmf_element)
	{
		WriteDocument(pmf_element, null);
	}

	/// <summary>
	/// PrepareStream binds a fresh writer to o, or to the document entry's stream when o is null;
	/// DocumentSerializer.cawr then walks pmf_element and receives this object so it can call back
	/// into the writer methods, with the start/end pair bracketing everything it writes. Rewinding
	/// output lets a reader start at its first byte; the document entry's stream is returned either
	/// way.
	/// </summary>
	internal Stream WriteDocument(Document8 pmf_element, Stream o)
	{
		Stream output = PrepareStream(o);

		document_xml.bmku().dmdd().WriteStartDocument(true);

		new DocumentSerializer().cawr(pmf_element, this);

		document_xml.bmku().dmdd().WriteEndDocument();
		document_xml.bmku().dmdd().Flush();

		output.Position = 0;

		return document.bjon();
	}

	/// <summary>
	/// Replaces document_xml with a new writer, so nothing buffered in the previous writer carries
	/// over; namespaces are switched on before any element is written.
	/// </summary>
	internal Stream PrepareStream(Stream document_output)
	{
		Stream output;
		if (document_output == null)
			output = document.bjon();
		else
			output = document_output;

		document_xml = new XmlDocumentWriter();
		document_xml.bmkv(new IContentWriter(output, false));
		document_xml.bmku().dmdd().Namespaces = true;

		return output;
	}

	/// <summary>
	/// Creates the core-properties entry only on first use, but registers it and writes node into
	/// it on every call; the relationship goes into the main document's collection.
	/// </summary>
	internal void AddSettings(ChannelSetup node)
	{
		if (doc_props_core == null)
			doc_props_core = new ArchiveEntry2(":opc:core-properties.xml", "/docProps/core.xml");

		this.docx.ektu().fyme(doc_props_core);
		WriteXmlDocument(new ChildNode2(":openxmlformat:core-properties.xml", (IStyleCatalog)node) { }, doc_props_core.bjon());
		document.bjoq().cntc(":openxmlformat:metadata/core-properties", ":opc:core-properties.xml", false);
	}

	/// <summary>
	/// Does nothing when node.fhoe() is true; otherwise adds a fresh properties entry, serializes
	/// node into it and relates it from the main document.
	/// </summary>
	internal void AddItem(ContentItem3 node)
	{
		if (node.fhoe())
			return;

		ArchiveEntry2 app_properties = new ArchiveEntry2(":docpropsapp", ":xml:document-properties");

		this.docx.ektu().fyme(app_properties);
		WriteXmlDocument(new ChildNode2(":openxmlformat:products:document-properties", (IStyleCatalog)node) { }, app_properties.bjon());
		document.bjoq().cntc(":openxmlformat:extended-properties", ":docpropsapp", false);
	}

	/// <summary>
	/// Picks a content type and extension from image_format, stores the bytes in a new numbered
	/// media entry, and returns whatever the main document's relationship collection returns for
	/// the new link. Formats outside the switch keep the EMF defaults; if the second image added is
	/// a PNG, its media_path ends in image2.png.
	/// </summary>
	internal string AddImage(byte[] image_content, BlipType image_format)
	{
		string relationship_type = ":media:image/emf;";
		string image_ext = ".emf";

		switch (image_format)
		{
			case BlipType.MsoblipJpeg:
			case BlipType.MsoblipCmykjpeg:
				relationship_type = ":media:image/jpeg;";
				image_ext = ".jpeg";
				break;

			case BlipType.MsoblipPng:
				relationship_type = ":media:image/png;";
				image_ext = ".png";
				break;

			case BlipType.MsoblipWmf:
				relationship_type = ":media:image/wmf;";
				image_ext = ".wmf";
				break;

			case BlipType.MsoblipPict:
				relationship_type = ":media:image/pict;";
				image_ext = ".pict";
				break;

			case BlipType.MsoblipEmf:
				relationship_type = ":media:image/emf;";
				image_ext = ".emf";
				break;

			case BlipType.MsoblipTiff:
				relationship_type = ":media:image/tiff;";
				image_ext = ".tiff";
				break;

			case BlipType.MsoblipDib:
				relationship_type = ":media:image/bmp;";
				image_ext = ".bmp";
				break;
		}
		string media_path = string.Format(":apositive/image{0}{1}", ++media_counter, image_ext);

		ArchiveEntry2 media_element = new ArchiveEntry2(media_path, relationship_type);
		this.docx.ektu().fyme(media_element);
		media_element.bjoo(new MemoryStream(image_content));

		if (document is null)
			document = new ArchiveEntry2(":word:document.xml", "word/document.xml");

		return document.bjoq().cntc(":openxmlformat:images/media", media_path, false);
	}

	/// <summary>
	/// Builds the content-types entry from every entry registered so far: relationship parts are
	/// skipped since the fixed rels default below covers them, image types and two more types from
	/// StringTable5 become defaults keyed by bjok, and every other entry becomes an override keyed
	/// by bjoj.
	/// </summary>
	internal void WriteRelationships()
	{
		OrderedMap2<string> media_defaults = new OrderedMap2<string>();
		OrderedMap2<string> part_overrides = new OrderedMap2<string>();
		foreach (ArchiveEntry2 part in this.docx.ektu())
		{
			string part_type = part.bjol();

			switch (part_type)
			{
				case ":media:relationships+xml":
					break;

				// The TIFF and BMP types produced by AddImage are not listed here, so they reach
				// the default branch and become defaults only if they match one of the two
				// looked-up types.
				case ":media:image/pict;":
				case ":media:image/emf;":
				case ":media:image/wmf;":
				case ":media:image/jpeg;":
				case ":media:image/png;":
					media_defaults[part.bjok()] = part.bjol();
					break;

				default:
					if (part_type == StringTable5.Lookup(-844738669) || part_type == StringTable5.Lookup(-844732454))
						media_defaults[part.bjok()] = part.bjol();
					else
						part_overrides.Add(part.bjoj(), part.bjol());
					break;
			}
		}

		// Created only after the loop, so the content-types entry never lists itself and the
		// collection is not changed while it is being enumerated.
		ArchiveEntry2 content_types = new ArchiveEntry2(":contenttypes:[content.types].xml", string.Empty);
		this.docx.ektu().fyme(content_types);

		IContentWriter types = new IContentWriter(content_types.bjon(), false);
		types.dmde(":content:types");
		types.dmdp(":content:xmlns", ":content:relationships");

		foreach (KeyValuePair<string, string> mime_type in media_defaults)
			Write_content_types_default(mime_type.Key, mime_type.Value, types);

		// The rels and xml defaults follow the media defaults, and the per-part overrides come
		// last.
		Write_content_types_default("rels", ":media:relationships+xml", types);

		Write_content_types_default("xml", ":media:xml", types);

		foreach (KeyValuePair<string, string> part in part_overrides)
		{
			Write_content_types_defaults(part.Key, part.Value, types);
		}

		types.dmdf();
	}

	/// <summary>
	/// Writes one default element mapping an extension to a content type; dmdg opens it, the two
	/// dmdp calls supply the values and dmdh closes it.
	/// </summary>
	private static void Write_content_types_default(string ext, string content_type, IContentWriter writer)
	{
		writer.dmdg(":content:default");
		writer.dmdp(":content:extension", ext);
		writer.dmdp(":content:content", content_type);
		writer.dmdh();
	}

	/// <summary>
	/// Writes one per-part element pairing a part name with its content type, in the same open, two
	/// values, close pattern as the default writer.
	/// </summary>
	private static void Write_content_types_defaults(string part_name, string content_type, IContentWriter writer)
	{
		writer.dmdg(":content:relationships");
		writer.dmdp(":data:path", part_name);
		writer.dmdp(":content:content", content_type);
		writer.dmdh();
	}

	/// <summary>
	/// Stores a fixed package relationship list whose three entries point at word/document.xml,
	/// /docProps/core.xml and /docProps/app.xml, and relates the new entry from the main document.
	/// The text is fixed, so it does not change when other methods add or skip those parts.
	/// </summary>
	internal void WriteAppProperties()
	{
		ArchiveEntry2 package_rels = new ArchiveEntry2(@".\_rels\.rels", "/_rels/.rels");
		this.docx.ektu().fyme(package_rels);

		byte[] data = System.Text.Encoding.UTF8.GetBytes(@"<?xml version='1.0' encoding='utf-8'?>
<Relationships xmlns=""http://schemas.openxmlformats.org/package/2006/relationships""><Relationship Id=""rId1"" Type=""http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument"" Target=""word/document.xml""/><Relationship Id=""rId2"" Type=""http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties"" Target=""/docProps/core.xml""/><Relationship Id=""rId3"" Type=""http://schemas.openxmlformats.org/officeDocument/2006/relationships/extended-properties"" Target=""/docProps/app.xml""/></Relationships>
");

		package_rels.bjoo(new MemoryStream(data));
		document.bjoq().cntc(":openxmlformat:package/relationships", ".\\_rels\\.rels", false);
	}

	/// <summary>
	/// Adds a fixed extended-properties entry naming the application and relates it from the main
	/// document under the extended-properties type.
	/// </summary>
	internal void WriteThemePart()
	{
		ArchiveEntry2 doc_props_app = new ArchiveEntry2(":opc:extended-properties.xml", ":docprops:extended-properties.xml");
		this.docx.ektu().fyme(doc_props_app);

		byte[] data = System.Text.Encoding.UTF8.GetBytes(@"<?xml version='1.0' encoding='UTF-8' standalone='yes'?><Properties xmlns=""http://schemas.openxmlformats.org/officeDocument/2006/extended-properties""><Application>Microsoft Office Word</Application></Properties>");

		doc_props_app.bjoo(new MemoryStream(data));
		document.bjoq().cntc(":openxmlformat:extended-properties", ":opc:extended-properties.xml", false);
	}

	/// <summary>
	/// Writes core properties directly with XmlTextWriter: creator and lastModifiedBy come from
	/// Environment.UserName, revision is 1, and created and modified share one UTC time read once
	/// into date_now. The local doc_props_core hides the field, so this entry is separate from the
	/// one AddSettings and ResolveImagePart use.
	/// </summary>
	internal void WriteUserInfo()
	{
		ArchiveEntry2 doc_props_core = new ArchiveEntry2(@"/docProps/core.xml", "/docProps/core.xml");
		doc_props_core.bjoo(new MemoryStream());
		this.docx.ektu().fyme(doc_props_core);

		this.docx.ektv().cntc(":openxmlformat:metadata/core-properties", "/docProps/core.xml", false);

		XmlTextWriter props_writer = new XmlTextWriter(doc_props_core.bjon(), System.Text.Encoding.UTF8);
		props_writer.Formatting = Formatting.None;
		props_writer.WriteStartDocument();
		props_writer.WriteStartElement("cp", "coreProperties", "coreProperties");
		props_writer.WriteStartElement("dc", "creator", "coreProperties");
		props_writer.WriteString(Environment.UserName);
		props_writer.WriteEndElement();
		props_writer.WriteStartElement("lastModifiedBy");
		props_writer.WriteString(Environment.UserName);
		props_writer.WriteEndElement();
		props_writer.WriteStartElement("revision");
		props_writer.WriteString("1");
		props_writer.WriteEndElement();
		DateTime date_now = DateTime.UtcNow;
		props_writer.WriteStartElement("dcterms", "created", "coreProperties");
		props_writer.WriteAttributeString("xsi", "type", "http://www.w3.org/2001/XMLSchema-instance", "dcterms:W3CDTF");
		// T and Z are not format specifiers and are copied literally, so a time of 14:05:09 UTC
		// ends the text with T14:05:09Z.
		props_writer.WriteString(date_now.ToString("yyyy-MM-ddTHH:mm:ssZ"));
		props_writer.WriteEndElement();
		props_writer.WriteStartElement("dcterms", "modified", "coreProperties");
		props_writer.WriteAttributeString("xsi", "type", "http://www.w3.org/2001/XMLSchema-instance", "dcterms:W3CDTF");
		props_writer.WriteString(date_now.ToString("yyyy-MM-ddTHH:mm:ssZ"));
		props_writer.WriteEndElement();
		props_writer.WriteEndElement();
		props_writer.WriteEndDocument();
		props_writer.Flush();
		// The writer is flushed but not closed, and rewinding lets a later reader of the entry's
		// stream start at its first byte.
		props_writer.BaseStream.Seek(0, SeekOrigin.Begin);
	}

	/// <summary>
	/// Writes a summary properties entry with XmlTextWriter and relates it from the pack-level
	/// collection. Element names and most fixed values come from StringTable5; the variable values
	/// are five getters on summary.culn().dvit() plus summary.culb, each turned into text with
	/// ToString. The ten locals hold names and values reused across several elements.
	/// </summary>
	internal void WriteSummaryInfo(SummaryData summary)
	{
		string summary_path = StringTable5.Lookup(-844731684);
		ArchiveEntry2 summary_part = new ArchiveEntry2(summary_path, StringTable5.Lookup(-844731660));
		summary_part.bjoo(new MemoryStream());
		this.docx.ektu().fyme(summary_part);

		this.docx.ektv().cntc(StringTable5.Lookup(-844731720), summary_path, false);

		string list_prefix = StringTable5.Lookup(-844729121);
		string list_namespace = StringTable5.Lookup(-844729111);
		string list_element = StringTable5.Lookup(-844729114);
		string entry_element = StringTable5.Lookup(-844729004);
		string text_element = StringTable5.Lookup(-844728986);
		string size_attribute = StringTable5.Lookup(-844729154);
		string type_attribute = StringTable5.Lookup(-844729021);
		string one_value = StringTable5.Lookup(-844736497);
		string first_flag = StringTable5.Lookup(-844729238);
		string second_flag = StringTable5.Lookup(-844729282);

		XmlTextWriter summary_writer = new XmlTextWriter(summary_part.bjon(), Encoding.UTF8);
		summary_writer.Formatting = Formatting.None;
		summary_writer.WriteStartDocument();
		summary_writer.WriteStartElement(StringTable5.Lookup(-844731622), StringTable5.Lookup(-844731607));

		summary_writer.WriteStartElement(StringTable5.Lookup(-844731399));
		summary_writer.WriteString(StringTable5.Lookup(-844731510));
		summary_writer.WriteEndElement();

		summary_writer.WriteStartElement(StringTable5.Lookup(-844731491));
		summary_writer.WriteString(StringTable5.Lookup(-844731475));
		summary_writer.WriteEndElement();

		summary_writer.WriteStartElement(StringTable5.Lookup(-844731467));
		summary_writer.WriteString(summary.culn().dvit().bufg().ToString());
		summary_writer.WriteEndElement();

		summary_writer.WriteStartElement(StringTable5.Lookup(-844731463));
		summary_writer.WriteString(summary.culn().dvit().bufm().ToString());
		summary_writer.WriteEndElement();

		summary_writer.WriteStartElement(StringTable5.Lookup(-844729267));
		summary_writer.WriteString(summary.culn().dvit().bufo().ToString());
		summary_writer.WriteEndElement();

		summary_writer.WriteStartElement(StringTable5.Lookup(-844729252));
		summary_writer.WriteString(first_flag);
		summary_writer.WriteEndElement();

		summary_writer.WriteStartElement(StringTable5.Lookup(-844729219));
		summary_writer.WriteString(StringTable5.Lookup(-844755877));
		summary_writer.WriteEndElement();

		summary_writer.WriteStartElement(StringTable5.Lookup(-844729333));
		summary_writer.WriteString(summary.culn().dvit().bufi().ToString());
		summary_writer.WriteEndElement();

		summary_writer.WriteStartElement(StringTable5.Lookup(-844729313));
		summary_writer.WriteString(summary.culn().dvit().bufk().ToString());
		summary_writer.WriteEndElement();

		summary_writer.WriteStartElement(StringTable5.Lookup(-844729298));
		summary_writer.WriteString(second_flag);
		summary_writer.WriteEndElement();

		// Two-entry list: a text item followed by a numeric item
		summary_writer.WriteStartElement(StringTable5.Lookup(-844729150));
		// The size attribute and type attribute describe the list's contents, and each item is an
		// entry element holding one typed value in the list namespace.
		summary_writer.WriteStartElement(list_prefix, list_element, list_namespace);
		summary_writer.WriteAttributeString(size_attribute, StringTable5.Lookup(-844753496));
		summary_writer.WriteAttributeString(type_attribute, entry_element);
		summary_writer.WriteStartElement(list_prefix, entry_element, list_namespace);
		summary_writer.WriteStartElement(list_prefix, text_element, list_namespace);
		summary_writer.WriteString(StringTable5.Lookup(-844728982));
		summary_writer.WriteEndElement();
		summary_writer.WriteEndElement();
		summary_writer.WriteStartElement(list_prefix, entry_element, list_namespace);
		summary_writer.WriteStartElement(list_prefix, StringTable5.Lookup(-844728964), list_namespace);
		summary_writer.WriteString(one_value);
		summary_writer.WriteEndElement();
		summary_writer.WriteEndElement();
		summary_writer.WriteEndElement();
		summary_writer.WriteEndElement();

		// Single-entry list holding one empty text item
		summary_writer.WriteStartElement(StringTable5.Lookup(-844729085));
		// Here the size is one_value and the declared type is text_element, matching the single
		// empty text item written below.
		summary_writer.WriteStartElement(list_prefix, list_element, list_namespace);
		summary_writer.WriteAttributeString(size_attribute, one_value);
		summary_writer.WriteAttributeString(type_attribute, text_element);
		summary_writer.WriteStartElement(list_prefix, text_element, list_namespace);
		summary_writer.WriteEndElement();
		summary_writer.WriteEndElement();
		summary_writer.WriteEndElement();

		summary_writer.WriteStartElement(StringTable5.Lookup(-844729057));
		summary_writer.WriteString(first_flag);
		summary_writer.WriteEndElement();

		summary_writer.WriteStartElement(StringTable5.Lookup(-844729055));
		summary_writer.WriteString(second_flag);
		summary_writer.WriteEndElement();

		summary_writer.WriteStartElement(StringTable5.Lookup(-844729027));
		summary_writer.WriteString(summary.culb.ToString());
		summary_writer.WriteEndElement();

		summary_writer.WriteStartElement(StringTable5.Lookup(-844728878));
		summary_writer.WriteString(second_flag);
		summary_writer.WriteEndElement();

		summary_writer.WriteStartElement(StringTable5.Lookup(-844728862));
		summary_writer.WriteString(second_flag);
		summary_writer.WriteEndElement();

		summary_writer.WriteStartElement(StringTable5.Lookup(-844728838));
		summary_writer.WriteString(StringTable5.Lookup(-844728951));
		summary_writer.WriteEndElement();

		summary_writer.WriteEndElement();
		summary_writer.WriteEndDocument();

		summary_writer.Flush();
		// Rewinds so a later reader of the entry starts at the first byte; the writer stays open.
		summary_writer.BaseStream.Seek(0, SeekOrigin.Begin);
	}

	/// <summary>
	/// Hashes input two characters at a time into two int accumulators: each loop step packs
	/// characters as (second &lt;&lt; 16) + first and mixes that pair into hash1 and the next pair
	/// into hash2, then the two are combined. In an unchecked context the shifts, additions and
	/// final multiply wrap around. Null input throws at input.Length; empty input skips the loop
	/// and combines the starting values.
	/// </summary>
	private static int ComputeKeyHash(string input)
	{
		int hash1 = 352654597;
		int hash2 = hash1;
		int index = 0;

		for (int remaining = input.Length; remaining > 0; remaining -= 4)
		{
			int first = input[index];
			int second = remaining > 1 ? input[index + 1] : 0;
			int third = remaining > 2 ? input[index + 2] : 0;
			int fourth = remaining > 3 ? input[index + 3] : 0;

			int low_pair = (second << 16) + first;
			int high_pair = (fourth << 16) + third;

			hash1 = ((hash1 << 5) + hash1 + (hash1 >> 27)) ^ low_pair;
			// With two or fewer characters left there is no high pair, so the loop ends before
			// hash2 changes. For "ab", low_pair = (98 << 16) + 97 = 6422625 goes into hash1 and
			// hash2 keeps its seed; for length 3, fourth is 0 and both hashes change before
			// remaining drops to -1.
			if (remaining <= 2)
				break;

			hash2 = ((hash2 << 5) + hash2 + (hash2 >> 27)) ^ high_pair;
			index += 4;
		}

		return hash1 + hash2 * 1566083941;
	}

	/// <summary>
	/// XORs the first 32 bytes of fontRawData in place with the GUID's bytes read from the end
	/// backwards, wrapping with the modulo; for a 16-byte array i = 0 uses element 15, i = 15
	/// element 0 and i = 16 element 15 again. The caller's array is changed and also returned, data
	/// shorter than 32 bytes throws IndexOutOfRangeException, and new Guid throws FormatException
	/// for text it cannot parse.
	/// </summary>
	private static byte[] ProcessEmbeddedFontContent(byte[] fontRawData, string uuid)
	{
		byte[] tempUuidArray = StreamCopier.beri(new System.Guid(uuid));

		for (int i = 0; i < 32; i++)
		{
			int index = tempUuidArray.Length - (i % tempUuidArray.Length) - 1;
			fontRawData[i] ^= tempUuidArray[index];
		}

		return fontRawData;
	}

	/// <summary>
	/// Returns a uuid and relationship value for key, creating them only on its first use: the uuid
	/// is built from ComputeKeyHash(key) written into 16 bytes, formatted, and wrapped in two
	/// StringTable5 affixes, and the processed font bytes go to a new /word/fonts entry. Later
	/// calls with the same key read both values from the tables. On the first call fontRaw is
	/// modified in place.
	/// </summary>
	internal void ResolveImagePart(string key, byte[] fontRaw, out string uuid, out string pathTemp)
	{
		if (key_table.ContainsKey(key))
			uuid = key_table[key];
		else
			uuid = null;

		if (uuid == null)
		{
			byte[] guidBytes = new byte[16];
			StreamCopier.bepp(ComputeKeyHash(key), guidBytes, 0);

			var guid = new Guid(guidBytes);
			string guidText = guid.ToString(StringTable5.Lookup(-844728932)).ToUpperInvariant();
			uuid = StringTable5.Lookup(-844751017) + guidText + StringTable5.Lookup(-844751289);

			key_table.Add(key, uuid);

			// Numbered after the Add, so the first new key gives dev1.odttf and the third gives
			// dev3.odttf.
			var pathFont = string.Format("/word/fonts/dev{0}.odttf", key_table.Count);

			ArchiveEntry2 payloadFontPart = new ArchiveEntry2(pathFont, ":xml:application/vnd.openxmlformats-officedocument.obfuscatedFont");
			this.docx.ektu().fyme(payloadFontPart);

			var fontRawTemp = ProcessEmbeddedFontContent(fontRaw, uuid);
			payloadFontPart.bjon().Write(fontRawTemp, 0, fontRawTemp.Length);

			// The font relationship hangs off the core-properties entry, which is created here if
			// AddSettings has not run yet.
			if (doc_props_core is null)
				doc_props_core = new ArchiveEntry2(":opc:core-properties.xml", "/docProps/core.xml");

			pathTemp = doc_props_core.bjoq().cntc(":word:fonts", pathFont, false);

			key_path_table.Add(uuid, pathTemp);
		}

		// Reading back from key_path_table gives cached and new keys the same route to the out
		// value.
		pathTemp = key_path_table[uuid];
	}
}
