/*
 * Builds a package and writes it to a stream. A container with a text part and an XML part is
 * created first. A codec wraps the root part and records each resource handed to it as a manifest
 * entry. The HTML writer produces the body in the chosen mode and calls back into the codec for
 * images, fonts, stylesheets and content documents. The fixed parts follow: a text part carrying a
 * new GUID, navigation and cover entries, and metadata. The manifest is saved before the container
 * is written to the output stream.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;

internal sealed class PackageBuilder
{
	public static void WritePackage(IList<ResizableBox> a, ExportOptions b, Stream c)
	{
		PackageContainer container = new PackageContainer();
		container.AddTextPart();
		container.AddXmlPart();
		PackageBuilder.PackageCodec codec = new PackageBuilder.PackageCodec(container.GetRootPart());
		BaseElement writer = new FixedLayoutWriter();
		// Flow and Fixed both use the layout writer; Fixed also splits pages. Plain writes nodes
		// without the layout writer. Any other mode writes no body at all.
		switch (b.GetMode())
		{
		case ExportOptions.ExportMode.Flow:
			writer.SetFixedLayout(false);
			HtmlDocumentWriter.WriteDocument(StringTable5.Lookup(-844389512), writer, a, codec);
			break;
		case ExportOptions.ExportMode.Plain:
			HtmlDocumentWriter.WriteNodes(StringTable5.Lookup(-844389512), a, codec);
			break;
		case ExportOptions.ExportMode.Fixed:
			writer.SetFixedLayout(true);
			writer.SetSplitPages(true);
			HtmlDocumentWriter.WriteDocument(StringTable5.Lookup(-844389512), writer, a, codec);
			break;
		}
		// The same GUID goes into the text part written next and into the metadata line further
		// down, so the two always match.
		string id = Guid.NewGuid().ToString();
		PackageBuilder.WriteText(string.Format(StringTable5.Lookup(-844389622), id), container.GetRootPart().GetPart(StringTable5.Lookup(-844387163)));
		ProjectManifest.LinkEntry navigationEntry = new ProjectManifest.LinkEntry();
		navigationEntry.SetName(StringTable5.Lookup(-844710146));
		navigationEntry.SetValue(StringTable5.Lookup(-844387150));
		navigationEntry.SetKind(StringTable5.Lookup(-844941367));
		codec.GetPackage().Entries().Add(navigationEntry);
		PackageBuilder.WriteText(StringTable5.Lookup(-844387004), container.GetRootPart().GetPart(StringTable5.Lookup(-844386720)));
		ProjectManifest.LinkEntry coverEntry = new ProjectManifest.LinkEntry();
		coverEntry.SetName(StringTable5.Lookup(-844710109));
		coverEntry.SetValue(StringTable5.Lookup(-844386693));
		coverEntry.SetKind(StringTable5.Lookup(-844941550));
		coverEntry.SetOwner(StringTable5.Lookup(-844710168));
		codec.GetPackage().Entries().Add(coverEntry);
		codec.GetPackage().Document().AddMetadata(StringTable5.Lookup(-844729238));
		codec.GetPackage().Document().SetTitle(b.GetTitle());
		// The date is taken from the local clock at write time.
		codec.GetPackage().Document().SetDate(DateTime.Now.ToString(StringTable5.Lookup(-844386805)));
		codec.GetPackage().Document().AddMetadata(string.Format(StringTable5.Lookup(-844386784), id));
		codec.GetPackage().Document().SetCreator(StringTable5.Lookup(-844710216));
		codec.GetPackage().Save();
		container.Save(c);
	}

	/// <summary>
	/// Replaces the part's stream with a fresh MemoryStream and writes the text using
	/// StreamWriter's default UTF-8 encoding. The writer is flushed but not disposed, so the stream
	/// stays open with its position at the end.
	/// </summary>
	private static void WriteText(string a, DocumentStore b)
	{
		b.SetStream(new MemoryStream());
		StreamWriter writer = new StreamWriter(b.GetStream());
		writer.Write(a);
		writer.Flush();
	}

	/// <summary>
	/// Writer callback that stores each resource as a part under the root and adds a matching
	/// manifest entry. The counters number the entries in the order of calls.
	/// </summary>
	private sealed class PackageCodec : IStreamTextCodec
	{
		private int documentCount;

		/// <summary>
		/// Shared by Encode and ReadText. If two images are encoded and then one text resource is
		/// read, the text entry gets number 3.
		/// </summary>
		private int imageCount;

		private int fontCount;

		private readonly DocumentStore root;

		private readonly ProjectManifest manifest;

		public PackageCodec(DocumentStore a)
		{
			this.root = a;
			// The manifest is built on the part with the empty name, and its source is a separate
			// named part.
			this.manifest = new ProjectManifest(this.root.GetPart(string.Empty));
			this.manifest.SetSource(this.root.GetPart(StringTable5.Lookup(-844389993)));
		}

		public ProjectManifest GetPackage()
		{
			return this.manifest;
		}

		/// <summary>
		/// Builds a new config on each call, naming the root, image and font folders.
		/// </summary>
		public ConfigNode4 GetEncoder()
		{
			ConfigNode4 config = new ConfigNode4(StringTable5.Lookup(-844389984));
			config.SetRootFolder(StringTable5.Lookup(-844389958));
			config.SetImageFolder(StringTable5.Lookup(-845004744));
			config.SetFontFolder(StringTable5.Lookup(-844389809));
			return config;
		}

		/// <summary>
		/// The part path joins the root folder, the image folder and name c. The returned entry
		/// value uses only the image folder and c. The entry kind depends on the format: Emf and
		/// Wmf share one kind, and any format not listed leaves the kind unset.
		/// </summary>
		public string Encode(byte[] a, ImageFormat2 b, string c)
		{
			string text = string.Format(StringTable5.Lookup(-844389803), StringTable5.Lookup(-844389958), StringTable5.Lookup(-845004744), c);
			DocumentStore part = this.root.GetPart(text);
			part.SetStream(new MemoryStream(a));
			ProjectManifest.LinkEntry entry = new ProjectManifest.LinkEntry();
			entry.SetName(string.Format(StringTable5.Lookup(-844389789), ++this.imageCount));
			entry.SetValue(string.Format(StringTable5.Lookup(-845112456), StringTable5.Lookup(-845004744), c));
			switch (b)
			{
			case ImageFormat2.Bmp:
				entry.SetKind(StringTable5.Lookup(-844738653));
				break;
			case ImageFormat2.Gif:
				entry.SetKind(StringTable5.Lookup(-844738669));
				break;
			case ImageFormat2.Jpeg:
				entry.SetKind(StringTable5.Lookup(-844738684));
				break;
			case ImageFormat2.Png:
				entry.SetKind(StringTable5.Lookup(-844738572));
				break;
			case ImageFormat2.Emf:
			case ImageFormat2.Wmf:
				entry.SetKind(StringTable5.Lookup(-844740542));
				break;
			case ImageFormat2.Tiff:
				entry.SetKind(StringTable5.Lookup(-844738637));
				break;
			}
			this.manifest.Entries().Add(entry);
			return entry.Value();
		}

		/// <summary>
		/// Calls Encode, so it also stores the part and adds an entry, then returns only the
		/// file-name part of the path.
		/// </summary>
		public string Decode(byte[] a, ImageFormat2 b, string c)
		{
			return Path.GetFileName(this.Encode(a, b, c));
		}

		/// <summary>
		/// Never finds anything, and b is left as passed.
		/// </summary>
		public bool TryLookup(string a, ref string b)
		{
			return false;
		}

		public void RegisterAlias(string a, string b)
		{
		}

		/// <summary>
		/// Stores the given stream as a part under the root folder and numbers the entry with the
		/// image counter. The kind depends on an exact, case-sensitive comparison of b's extension.
		/// The returned reference is built from b, not from the part path.
		/// </summary>
		public string ReadText(Stream a, string b)
		{
			string text = string.Format(StringTable5.Lookup(-844389771), StringTable5.Lookup(-844389958), b);
			DocumentStore part = this.root.GetPart(text);
			part.SetStream(a);
			ProjectManifest.LinkEntry entry = new ProjectManifest.LinkEntry();
			entry.SetName(string.Format(StringTable5.Lookup(-844389887), ++this.imageCount));
			entry.SetValue(string.Format(StringTable5.Lookup(-844389869), b));
			if (Path.GetExtension(b) == StringTable5.Lookup(-844748738))
			{
				entry.SetKind(StringTable5.Lookup(-844943266));
			}
			else
			{
				entry.SetKind(StringTable5.Lookup(-844943148));
			}
			this.manifest.Entries().Add(entry);
			return string.Format(StringTable5.Lookup(-844389853), b);
		}

		/// <summary>
		/// Copies the input into a new MemoryStream before storing it. The part path uses b in
		/// full, but the entry value keeps only b's file name after a fixed prefix.
		/// </summary>
		public void WriteStream(Stream a, string b)
		{
			string text = string.Format(StringTable5.Lookup(-844389803), StringTable5.Lookup(-844389958), StringTable5.Lookup(-844389809), b);
			DocumentStore part = this.root.GetPart(text);
			MemoryStream memoryStream = new MemoryStream();
			StreamCopier.CopyStream(a, memoryStream);
			part.SetStream(memoryStream);
			ProjectManifest.LinkEntry entry = new ProjectManifest.LinkEntry();
			entry.SetName(string.Format(StringTable5.Lookup(-844389840), ++this.fontCount));
			entry.SetValue(StringTable5.Lookup(-844389694) + Path.GetFileName(b));
			entry.SetKind(StringTable5.Lookup(-844747359));
			this.manifest.Entries().Add(entry);
		}

		public string FormatRange(int a, int b)
		{
			return string.Format(StringTable5.Lookup(-844389673), a, b);
		}

		/// <summary>
		/// Rewrites a content document and stores it as a UTF-8 part under the root folder. The
		/// part name is b's file name without its extension plus a fixed suffix. The document is
		/// registered in three places: the entries, the name list, and an item added to Fields with
		/// the entry's name and value. Returns the part path.
		/// </summary>
		public string ReadToken(Stream a, string b)
		{
			string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(b);
			string text = fileNameWithoutExtension + StringTable5.Lookup(-845121395);
			string text2 = string.Format(StringTable5.Lookup(-845112456), StringTable5.Lookup(-844389958), text);
			DocumentStore part = this.root.GetPart(text2);
			// Rewinds before reading so earlier writes to the stream are included; this requires a
			// seekable stream. The reader is not disposed, so a stays open.
			a.Position = 0L;
			StreamReader streamReader = new StreamReader(a);
			string text3 = streamReader.ReadToEnd();
			text3 = text3.Replace(StringTable5.Lookup(-844737982), StringTable5.Lookup(-844725362));
			Match match = Regex.Match(text3, StringTable5.Lookup(-844389649), RegexOptions.IgnoreCase);
			// The conditional replacement runs only when the first pattern is absent. The
			// replacement after it runs on every input.
			if (!match.Success)
			{
				text3 = Regex.Replace(text3, StringTable5.Lookup(-844389755), StringTable5.Lookup(-844389741));
			}
			text3 = Regex.Replace(text3, StringTable5.Lookup(-844389567), StringTable5.Lookup(-844389522));
			part.SetStream(new MemoryStream(Encoding.UTF8.GetBytes(text3)));
			ProjectManifest.LinkEntry entry = new ProjectManifest.LinkEntry();
			entry.SetName(string.Format(StringTable5.Lookup(-844747071), ++this.documentCount));
			entry.SetValue(text);
			entry.SetKind(StringTable5.Lookup(-844941550));
			this.manifest.Entries().Add(entry);
			this.manifest.Names().Add(entry.Name());
			ProjectManifest.ItemEntry item = new ProjectManifest.ItemEntry();
			item.SetId(StringTable5.Lookup(-844711529));
			item.SetLabel(entry.Name());
			item.SetDetail(entry.Value());
			this.manifest.Fields().Add(item);
			return text2;
		}

		/// <summary>
		/// Always returns null.
		/// </summary>
		public string GetSeparator()
		{
			return null;
		}
	}
}
