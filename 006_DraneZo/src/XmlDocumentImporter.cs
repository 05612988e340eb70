/*
 * Reads a page-description XML stream, builds pages of text blocks and images from it, and writes
 * them to a file through ContentWriter6. ParseXml walks the reader and forwards start tags, text
 * and end tags to XmlElementBuilder. Its Begin and End handlers share mutable state: the open
 * page, the current font and fill color, the open text block and the last text run. That state
 * only works when elements nest as page, then text, then text-portion or image. Font and image
 * files named by file-source are read from the output file's folder and cached per builder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;

internal sealed class XmlDocumentImporter
{
	/// <summary>
	/// Name and value pair for one attribute, filled by ReadElement with the attribute's local
	/// name.
	/// </summary>
	private sealed class XmlAttributeEntry
	{
		private string name;

		private string value;

		public XmlAttributeEntry(string name, string value)
		{
			this.name = name;
			this.value = value;
		}

		public string Name()
		{
			return this.name;
		}

		public string Value()
		{
			return this.value;
		}
	}

	private sealed class XmlElementBuilder
	{
		/// <summary>
		/// Holds the most recent text node, consumed and cleared by EndTextPortion.
		/// </summary>
		private string text = string.Empty;
		private List<SizedItem> pages = new List<SizedItem>();
		/// <summary>
		/// Both caches are keyed by the raw file-source text, so the same file named two different
		/// ways is read twice.
		/// </summary>
		private Dictionary<string, byte[]> imageCache = new Dictionary<string, byte[]>();
		private Dictionary<string, ItemSettings> fontCache = new Dictionary<string, ItemSettings>();

		private TextFont currentFont;

		private string baseDirectory;

		/// <summary>
		/// Fill color set by a text element and reused by the text portions inside it; reset to
		/// black when that element ends.
		/// </summary>
		private ColorValue9 color = ColorValue9.Black;

		private SizedItem currentPage;

		private TextBlock2 currentText;

		public XmlElementBuilder(string baseDirectory)
		{
			this.baseDirectory = baseDirectory;
		}

		public List<SizedItem> GetShapes()
		{
			// Returns the live list, not a copy.
			return this.pages;
		}

		private string ResolveSourcePath(string source)
		{
			// The trailing backslash on the root keeps a sibling folder such as "docs2" from
			// matching base "docs". GetFullPath also collapses "..", so base C:\docs with source
			// "..\a.ttf" resolves to C:\a.ttf and is rejected.
			string root = Path.GetFullPath(this.baseDirectory + "\\");
			string fullPath = Path.GetFullPath((this.baseDirectory + "\\") + source);
			if (!fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase))
			{
				throw new UnauthorizedAccessException("File source lies outside the document folder: " + source);
			}
			return fullPath;
		}

		private void BeginPage(List<XmlAttributeEntry> attributes)
		{
			// A missing width or height leaves the page at zero in that dimension.
			float width = 0f;
			float height = 0f;
			foreach (XmlAttributeEntry item in attributes)
			{
				if (item.Name() == "width")
				{
					width = ParseFloat(item.Value());
				}
				else if (item.Name() == "height")
				{
					height = ParseFloat(item.Value());
				}
			}
			this.currentPage = new SizedItem(width, height);
		}

		private void EndPage()
		{
			// Requires an open page; the page is added to the list only when its end tag arrives.
			this.pages.Add(this.currentPage);
			this.currentPage = null;
		}

		public ColorValue9 ParseColor(string value)
		{
			// The pattern is not anchored, so a matching run of hex digits anywhere in the value
			// is used.
			System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(value, "#?([0-9A-F]{6}|[0-9A-F]{8})", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			if (match.Success)
			{
				if (match.Groups[1].Value.Length == 6)
				{
					// The hex parse turns "#FF8000" into 0x00FF8000, giving R=255, G=128, B=0;
					// only the three color channels are passed on.
					Color color = Color.FromArgb(int.Parse(match.Groups[1].Value, System.Globalization.NumberStyles.HexNumber));
					return new ColorValue9(color.R, color.G, color.B);
				}
				if (match.Groups[1].Value.Length == 8)
				{
					Color color2 = Color.FromArgb(int.Parse(match.Groups[1].Value, System.Globalization.NumberStyles.HexNumber));
					return new ColorValue9(color2.A, color2.R, color2.G, color2.B);
				}
			}
			// Anything without a hex match falls back to black.
			return ColorValue9.Black;
		}

		private static float ParseFloat(string value)
		{
			// Uses the invariant culture so "12.5" reads the same under every machine locale;
			// malformed numbers throw FormatException.
			return float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
		}

		private void BeginTextStyle(List<XmlAttributeEntry> attributes)
		{
			string fontSource;
			FontStyle style;
			float fontSize = 0f;
			ItemSettings fontData;
			FileStream fileStream;
			byte[] array;
			string fontFamily = string.Empty;
			bool bold = false;
			bool italic = false;
			fontSource = string.Empty;
			foreach (XmlAttributeEntry item in attributes)
			{
				if (item.Name() == "font-size")
				{
					fontSize = ParseFloat(item.Value());
				}
				else if (item.Name() == "font-family")
				{
					fontFamily = item.Value();
				}
				else if (item.Name() == "fill")
				{
					// Fill is written straight into the shared color, before the font is built.
					this.color = this.ParseColor(item.Value());
				}
				else if (item.Name() == "font-bold")
				{
					// Only the text true, ignoring case and surrounding spaces, enables the flag.
					bold = item.Value().Trim().ToLower() == "true";
				}
				else if (item.Name() == "font-italic")
				{
					italic = item.Value().Trim().ToLower() == "true";
				}
				else if (item.Name() == "file-source")
				{
					fontSource = item.Value();
				}
			}
			{
				style = FontStyle.Regular;
				if (italic)
				{
					style |= FontStyle.Italic;
				}
				if (bold)
				{
					style |= FontStyle.Bold;
				}

				// A configured font is built first and stays in effect when no file-source is
				// given.
				this.currentFont = FontConfiguration.GetInstance().etsr("Arbitrary", fontSize, style);
				{
					{
						{
							StreamSourceBase source;
							if (fontSource.Length > 0)
							{
								// A font file is parsed once per builder; later text elements with
								// the same source reuse that data, even if they name a different
								// font-family.
								if (this.fontCache.ContainsKey(fontSource))
								{
									fontData = this.fontCache[fontSource];
								}
								else
								{
									fileStream = new FileStream(this.ResolveSourcePath(fontSource), FileMode.Open);
									try
									{
										array = new byte[fileStream.Length];
										fileStream.Read(array, 0, array.Length);
										source = new ByteArrayStream(array);
										TrueTypeFontReader fontReader = new TrueTypeFontReader();
										// The whole file is read into memory and parsed with the
										// requested font-family.
										fontData = fontReader.Read3(source, fontFamily);
										this.fontCache[fontSource] = fontData;
									}
									finally
									{
										fileStream.Dispose();
									}
								}
								this.currentFont = new TextFont(fontSize, style, fontData);
								// Returning here keeps the file-based font instead of the
								// configured one below.
								return;
							}
							this.currentFont = FontConfiguration.GetInstance().etsr("Arbitrary", fontSize, style);
						}
					}
				}
			}
		}

		private void EndTextStyle()
		{
			// Clearing the font means a text-portion outside any text element gets a null font.
			this.currentFont = null;
			this.color = ColorValue9.Black;
		}

		private void AddImage(List<XmlAttributeEntry> attributes)
		{
			string fileSource;
			byte[] bytes;
			FileStream fileStream;
			float x = 0f;
			float y = 0f;
			float width = 0f;
			float height = 0f;
			fileSource = string.Empty;
			foreach (XmlAttributeEntry item in attributes)
			{
				if (item.Name() == "x")
				{
					x = ParseFloat(item.Value());
				}
				else if (item.Name() == "y")
				{
					y = ParseFloat(item.Value());
				}
				else if (item.Name() == "width")
				{
					width = ParseFloat(item.Value());
				}
				else if (item.Name() == "height")
				{
					height = ParseFloat(item.Value());
				}
				else if (item.Name() == "file-source")
				{
					fileSource = item.Value();
				}
			}
			{
				{
					// An image without file-source adds nothing; with one, it needs an open page.
					if (fileSource.Length > 0)
					{
						// Image bytes are cached like fonts, so a repeated source is read from
						// disk once.
						if (this.imageCache.ContainsKey(fileSource))
						{
							bytes = this.imageCache[fileSource];
						}
						else
						{
							fileStream = new FileStream(this.ResolveSourcePath(fileSource), FileMode.Open);
							try
							{
								bytes = new byte[fileStream.Length];
								fileStream.Read(bytes, 0, bytes.Length);
								this.imageCache[fileSource] = bytes;
							}
							finally
							{
								fileStream.Dispose();
							}
						}

						this.currentPage.__nd6f7ae8947d1241514759a3e(new EditableImage(new PointF(x, y), new SizeF(width, height), bytes));
					}
				}
			}
		}

		private void BeginTextPortion(List<XmlAttributeEntry> attributes)
		{
			float x = 0f;
			float y = 0f;
			float width = 0f;
			float height = 0f;
			foreach (XmlAttributeEntry item in attributes)
			{
				if (item.Name() == "x")
				{
					x = ParseFloat(item.Value());
				}
				else if (item.Name() == "y")
				{
					y = ParseFloat(item.Value());
				}
				else if (item.Name() == "width")
				{
					width = ParseFloat(item.Value());
				}
				else if (item.Name() == "height")
				{
					height = ParseFloat(item.Value());
				}
			}
			// Foreground and background both take the current fill color; the block starts empty
			// and gets its text at the end tag.
			this.currentText = new TextBlock2(this.currentFont, this.color, this.color, new PointF(x, y), string.Empty, new SizeF(width, height), 0f);
		}

		private void EndTextPortion()
		{
			// Appends only the last text node seen, then clears it so the next portion starts
			// empty.
			this.currentText.AppendText(this.text, 0f);
			this.currentPage.__nd6f7ae8947d1241514759a3e(this.currentText);
			this.currentText = null;
			this.text = string.Empty;
		}

		public void BeginDocument()
		{
		}

		public void HandleElement(string namespaceUri, string localName, string name, List<XmlAttributeEntry> attributes)
		{
			// Matching is by local name only: namespaces are ignored, and unknown elements do
			// nothing.
			if (localName == "page")
			{
				BeginPage(attributes);
			}
			else if (localName == "text")
			{
				BeginTextStyle(attributes);
			}
			else if (localName == "text-portion")
			{
				BeginTextPortion(attributes);
			}
			else if (localName == "image")
			{
				AddImage(attributes);
			}
		}

		public void HandleEndElement(string namespaceUri, string localName, string name)
		{
			// Image has no end handler because AddImage finishes all its work at the start tag.
			if (localName == "page")
			{
				EndPage();
			}
			else if (localName == "text")
			{
				EndTextStyle();
			}
			else if (localName == "text-portion")
			{
				EndTextPortion();
			}
		}

		public void SetText(string value)
		{
			// Decodes these entities a second time after the reader has already decoded them once,
			// so a literal "&amp;quot;" in the source ends up as a quote character.
			this.text = value.Replace("&quot;", "\"").Replace("&apos;", "'").Replace("&gt;", ">");
		}

		public void EndDocument()
		{
		}
	}

	public void SaveDocument(Stream input, string path)
	{
		// File sources are resolved against the output path's directory, not the input's.
		XmlElementBuilder builder = new XmlElementBuilder(Path.GetDirectoryName(path));
		ParseXml(input, builder);
		RecordMetadata metadata = new RecordMetadata();
		metadata.SetVersion(StringDecoder2.GetString(1580717323));
		metadata.SetCopyright(StringDecoder2.GetString(1580717323));
		metadata.SetDescription(StringDecoder2.GetString(1580690984));
		metadata.SetAuthor(StringDecoder2.GetString(1580690984));
		metadata.SetModified(DateTime.Now);
		TrackState trackState = new TrackState();
		ContentWriter6 writer = new ContentWriter6(metadata, trackState, false);
		List<SizedItem> list = builder.GetShapes();
		foreach (SizedItem item in list)
		{
			// Pages are dispatched in document order, and the writer is flushed before the file is
			// opened.
			writer.Dispatch(item);
		}
		writer.Flush();
		// FileMode.Create replaces an existing file; since parsing and dispatch happen first, a
		// parse failure leaves the old file in place.
		FileStream fileStream = new FileStream(path, FileMode.Create);
		try
		{
			writer.GetContext().__n101fb28ee1131e2b06ae97b7(fileStream);
		}
		finally
		{
			fileStream.Dispose();
		}
	}

	private static void ParseXml(Stream input, XmlElementBuilder builder)
	{
		XmlTextReader xmlTextReader = new XmlTextReader(input);
		// A null resolver stops the reader from fetching external DTDs or entities.
		xmlTextReader.XmlResolver = null;
		try
		{
			builder.BeginDocument();
			while (xmlTextReader.Read())
			{
				XmlNodeType nodeType = xmlTextReader.NodeType;

				switch (nodeType)
				{
				case XmlNodeType.Element:
					ReadElement(builder, xmlTextReader);
					break;
				// Only Text nodes reach the builder; CDATA, whitespace and comment nodes are
				// skipped.
				case XmlNodeType.Text:
					builder.SetText(xmlTextReader.Value);
					break;
				case XmlNodeType.EndElement:
					builder.HandleEndElement(xmlTextReader.NamespaceURI, xmlTextReader.LocalName, xmlTextReader.Name);
					break;
				}
			}
			builder.EndDocument();
		}
		finally
		{
			// Closes the reader on both success and failure, unless it is already closed.
			if (xmlTextReader.ReadState != ReadState.Closed)
			{
				xmlTextReader.Close();
			}
		}
	}

	private static void ReadElement(XmlElementBuilder builder, XmlTextReader reader)
	{
		List<XmlAttributeEntry> list = new List<XmlAttributeEntry>();
		while (reader.MoveToNextAttribute())
		{
			// LocalName drops any prefix, so "x:width" is stored as "width".
			list.Add(new XmlAttributeEntry(reader.LocalName, reader.Value));
		}
		// Moves back from the last attribute so the element's own name and IsEmptyElement are
		// read, not the attribute's.
		reader.MoveToElement();
		builder.HandleElement(reader.NamespaceURI, reader.LocalName, reader.Name, list);
		// A self-closing tag such as <page width="100"/> produces no EndElement node, so its end
		// handler runs here.
		if (reader.IsEmptyElement)
		{
			builder.HandleEndElement(reader.NamespaceURI, reader.LocalName, reader.Name);
		}
	}
}
