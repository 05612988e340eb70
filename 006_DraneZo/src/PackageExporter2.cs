/*
 * Writes a list of items into a package stream. WritePackage creates a PackageWriter2, hands its
 * root part to an ExportSession, and lets DocumentFactory push pages, images, files and media into
 * the session according to the export mode. Each session call stores a stream in a node under the
 * root and records an item entry in the shared ProjectDocument. After the export, WritePackage
 * adds fixed parts and metadata, saves the document and then writes the package to the output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

internal sealed class PackageExporter2
{
	private sealed class ExportSession : ITextCodec
	{
		private int htmlCount;

		/// <summary>
		/// Shared by AddImageBytes and AddStreamFile, so an image followed by a file get the
		/// numbers 1 and 2 in their keys.
		/// </summary>
		private int fileCount;

		private int mediaCount;

		private readonly ResourceNode root;

		private readonly ProjectDocument document;

		public ExportSession(ResourceNode rootNode)
		{
			root = rootNode;
			// The document lives in the node with an empty name, and its source lives in a second
			// node created here.
			document = new ProjectDocument(root.GetOrCreateNode(string.Empty));
			document.SetSource(root.GetOrCreateNode(StringDecoder2.GetString(1580886931)));
		}

		public ProjectDocument Workbook()
		{
			return document;
		}

		public PathParts CreateHeader()
		{
			PathParts parts = new PathParts(StringDecoder2.GetString(1580886968));
			parts.djjg(StringDecoder2.GetString(1580886598));
			parts.djjc(StringDecoder2.GetString(1580461200));
			parts.djje(StringDecoder2.GetString(1580886619));
			return parts;
		}

		/// <summary>
		/// MemoryStream wraps data without copying it, so later changes to the array show in the
		/// stored part. The method returns the entry's label, not the node path.
		/// </summary>
		public string AddImageBytes(byte[] data, ImageFormat5 format, string name)
		{
			string text = string.Format(StringDecoder2.GetString(1580886637), StringDecoder2.GetString(1580886598), StringDecoder2.GetString(1580461200), name);
			root.GetOrCreateNode(text).SetStream(new MemoryStream(data));
			ProjectDocument.ItemEntry entry = new ProjectDocument.ItemEntry();
			string keyFormat = StringDecoder2.GetString(1580886655);
			int num = fileCount + 1;
			fileCount = num;
			entry.SetKey(string.Format(keyFormat, num));
			entry.SetLabel(string.Format(StringDecoder2.GetString(1580269865), StringDecoder2.GetString(1580461200), name));
			// The target depends on the image format. Two formats share one target, and formats
			// not listed leave the target unset.
			switch (format)
			{
			case ImageFormat5.bimj:
				entry.SetTarget(StringDecoder2.GetString(1580723888));
				break;
			case ImageFormat5.bimk:
				entry.SetTarget(StringDecoder2.GetString(1580723872));
				break;
			case ImageFormat5.aJG:
				entry.SetTarget(StringDecoder2.GetString(1580723857));
				break;
			case ImageFormat5.aND:
				entry.SetTarget(StringDecoder2.GetString(1580723841));
				break;
			case ImageFormat5.__N83C3B20DE566F85438D237E1:
			case ImageFormat5.aQO:
				entry.SetTarget(StringDecoder2.GetString(1580722515));
				break;
			case ImageFormat5.aKW:
				entry.SetTarget(StringDecoder2.GetString(1580722496));
				break;
			}
			document.Items().Add(entry);
			return entry.GetLabel();
		}

		public string __nbe1a9242bebb2d8bdaf1f108(byte[] data, ImageFormat5 format, string name)
		{
			return Path.GetFileName(AddImageBytes(data, format, name));
		}

		/// <summary>
		/// Never finds a value and leaves result unchanged.
		/// </summary>
		public bool __n0b184161d1af6615bfac1890(string name, ref string result)
		{
			return false;
		}

		public void __na4eafa7fec8d70fef51328ff(string name, string value)
		{
		}

		/// <summary>
		/// Stores the caller's stream object itself in the node, unlike AddStreamMedia, which fills
		/// a new MemoryStream.
		/// </summary>
		public string AddStreamFile(Stream stream, string name)
		{
			string text = string.Format(StringDecoder2.GetString(1580886541), StringDecoder2.GetString(1580886598), name);
			root.GetOrCreateNode(text).SetStream(stream);
			ProjectDocument.ItemEntry entry = new ProjectDocument.ItemEntry();
			string keyFormat = StringDecoder2.GetString(1580886553);
			int num = fileCount + 1;
			fileCount = num;
			entry.SetKey(string.Format(keyFormat, num));
			entry.SetLabel(string.Format(StringDecoder2.GetString(1580886575), name));
			// Path.GetExtension keeps the leading dot and the comparison is case-sensitive, so
			// only an exact extension match picks the first target.
			if (Path.GetExtension(name) == StringDecoder2.GetString(1580698079))
			{
				entry.SetTarget(StringDecoder2.GetString(1580375069));
			}
			else
			{
				entry.SetTarget(StringDecoder2.GetString(1580375175));
			}
			document.Items().Add(entry);
			// The returned reference is built from the name alone, not from the node path.
			return string.Format(StringDecoder2.GetString(1580886591), name);
		}

		/// <summary>
		/// The node gets a fresh MemoryStream filled from the input, so the caller keeps its own
		/// stream. Media keys use their own counter, and nothing is returned.
		/// </summary>
		public void AddStreamMedia(Stream stream, string name)
		{
			string text = string.Format(StringDecoder2.GetString(1580886637), StringDecoder2.GetString(1580886598), StringDecoder2.GetString(1580886619), name);
			ResourceNode node = root.GetOrCreateNode(text);
			MemoryStream memoryStream = new MemoryStream();
			UtilityHelpers.CopyStream(stream, memoryStream);
			node.SetStream(memoryStream);
			ProjectDocument.ItemEntry entry = new ProjectDocument.ItemEntry();
			string keyFormat = StringDecoder2.GetString(1580886728);
			int num = mediaCount + 1;
			mediaCount = num;
			entry.SetKey(string.Format(keyFormat, num));
			entry.SetLabel(StringDecoder2.GetString(1580886750) + Path.GetFileName(name));
			entry.SetTarget(StringDecoder2.GetString(1580698802));
			document.Items().Add(entry);
		}

		public string FormatCellRef(int row, int column)
		{
			return string.Format(StringDecoder2.GetString(1580886739), row, column);
		}

		/// <summary>
		/// The stream must be seekable, because it is rewound to position 0 and read whole as text
		/// by StreamReader with its default UTF-8 detection. The page is then rewritten and stored
		/// as UTF-8 bytes.
		/// </summary>
		public string AddHtmlPage(Stream stream, string name)
		{
			string text = Path.GetFileNameWithoutExtension(name) + StringDecoder2.GetString(1580278946);
			string text2 = string.Format(StringDecoder2.GetString(1580269865), StringDecoder2.GetString(1580886598), text);
			ResourceNode node = root.GetOrCreateNode(text2);
			stream.Position = 0L;
			string content = new StreamReader(stream).ReadToEnd();
			content = content.Replace(StringDecoder2.GetString(1580725075), StringDecoder2.GetString(1580671663));
			// The second replacement runs only when the case-insensitive pattern finds no match in
			// the page.
			if (!Regex.Match(content, StringDecoder2.GetString(1580886779), RegexOptions.IgnoreCase).Success)
			{
				content = Regex.Replace(content, StringDecoder2.GetString(1580886685), StringDecoder2.GetString(1580886703));
			}
			content = Regex.Replace(content, StringDecoder2.GetString(1580889433), StringDecoder2.GetString(1580889466));
			node.SetStream(new MemoryStream(Encoding.UTF8.GetBytes(content ?? string.Empty)));
			ProjectDocument.ItemEntry entry = new ProjectDocument.ItemEntry();
			string keyFormat = StringDecoder2.GetString(1580699602);
			int num = htmlCount + 1;
			htmlCount = num;
			entry.SetKey(string.Format(keyFormat, num));
			entry.SetLabel(text);
			entry.SetTarget(StringDecoder2.GetString(1580375489));
			document.Items().Add(entry);
			// Each page is also listed by key in Names and gets a link whose title is the key and
			// whose rel is the page label.
			document.Names().Add(entry.GetKey());
			ProjectDocument.ResourceLink link = new ProjectDocument.ResourceLink();
			link.SetHref(StringDecoder2.GetString(1580669769));
			link.SetTitle(entry.GetKey());
			link.SetRel(entry.GetLabel());
			document.Links().Add(link);
			// Returns the node path, unlike the label returned by AddImageBytes.
			return text2;
		}

		public string GetBaseUrl()
		{
			return null;
		}
	}

	public static void WritePackage(IList<SizedItem> items, LabeledContent content, Stream output)
	{
		PackageWriter2 writer = new PackageWriter2();
		// Content types and core properties are added before the session takes the root part.
		writer.AddDefaultContentTypes();
		writer.AddCorePropertiesPart();
		ExportSession session = new ExportSession(writer.GetRootPart());
		TextStyleBase options = new DefaultDocumentOptions();
		// Modes other than the three below export no items, but the fixed parts and metadata are
		// still written.
		switch (content.GetContent())
		{
		case LabeledContent.ExportMode.bsby:
			options.SetIsEnabled(false);
			DocumentFactory.Export(StringDecoder2.GetString(1580889344), options, items, session);
			break;
		case LabeledContent.ExportMode.bsbx:
			DocumentFactory.Serialize(StringDecoder2.GetString(1580889344), items, session);
			break;
		case LabeledContent.ExportMode.bsbz:
			options.SetIsEnabled(true);
			options.SetIsHidden(true);
			DocumentFactory.Export(StringDecoder2.GetString(1580889344), options, items, session);
			break;
		}
		// One GUID is used both in the text part written next and in the metadata, so the two
		// match.
		string text = Guid.NewGuid().ToString();
		WriteText(string.Format(StringDecoder2.GetString(1580889366), text), writer.GetRootPart().GetOrCreateNode(StringDecoder2.GetString(1580889277)));
		List<ProjectDocument.ItemEntry> list = session.Workbook().Items();
		ProjectDocument.ItemEntry entry = new ProjectDocument.ItemEntry();
		entry.SetKey(StringDecoder2.GetString(1580670880));
		entry.SetLabel(StringDecoder2.GetString(1580889934));
		entry.SetTarget(StringDecoder2.GetString(1580375432));
		list.Add(entry);
		WriteText(StringDecoder2.GetString(1580889948), writer.GetRootPart().GetOrCreateNode(StringDecoder2.GetString(1580889720)));
		List<ProjectDocument.ItemEntry> list2 = session.Workbook().Items();
		ProjectDocument.ItemEntry entry2 = new ProjectDocument.ItemEntry();
		entry2.SetKey(StringDecoder2.GetString(1580670677));
		entry2.SetLabel(StringDecoder2.GetString(1580889607));
		entry2.SetTarget(StringDecoder2.GetString(1580375489));
		entry2.SetNote(StringDecoder2.GetString(1580670894));
		list2.Add(entry2);
		session.Workbook().Metadata().aodc(StringDecoder2.GetString(1580717323));
		session.Workbook().Metadata().aocl(content.GetLabel());
		session.Workbook().Metadata().aodo(DateTime.Now.ToString(StringDecoder2.GetString(1580889623)));
		session.Workbook().Metadata().aodc(string.Format(StringDecoder2.GetString(1580889656), text));
		session.Workbook().Metadata().aodg(StringDecoder2.GetString(1580670590));
		// The document is saved before writer.Save, which writes the package to output last.
		session.Workbook().Save();
		writer.Save(output);
	}

	/// <summary>
	/// StreamWriter encodes as UTF-8 by default. Flush pushes the text into the node's stream
	/// because the writer is never disposed, and leaving it undisposed keeps that stream open.
	/// </summary>
	private static void WriteText(string text, ResourceNode node)
	{
		node.SetStream(new MemoryStream());
		StreamWriter streamWriter = new StreamWriter(node.GetStream());
		streamWriter.Write(text);
		streamWriter.Flush();
	}
}
