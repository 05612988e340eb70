/*
 * Holds a package as a tree of path-named parts, filled from a stream of entries or by generator
 * methods, and writes it back out. Load adds each entry's path to the tree, indexes the part by a
 * Url built from that path, and copies the entry's bytes into memory. It then requires the
 * manifest part and reads its link entries into the links list. Only Load fills partsByUrl, so
 * FindPart does not see parts added by WriteStaticPart or WriteManifest. Save writes every leaf
 * part's content by its path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

internal sealed class DocumentPackage
{
	private readonly ResourceProvider3 resourceProvider;
	private readonly PathNode root = new PathNode(string.Empty, null);
	private readonly List<ElementItem> links = new List<ElementItem>();
	/// <summary>
	/// Keyed by the part path with leading slashes removed, so lookups from Load and ReadManifest
	/// match however the path was written.
	/// </summary>
	private Dictionary<Url, PathNode> partsByUrl = new Dictionary<Url, PathNode>();
	internal DocumentPackage(ResourceProvider3 provider)
	{
		resourceProvider = provider;
	}
	internal PathNode GetRootPart()
	{
		return root;
	}
	internal List<ElementItem> GetLinks()
	{
		return links;
	}
	public void Load(string fileName, DocumentSession2 session)
	{
		using (Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
		{
			Load(stream, session);
		}
	}
	public void Load(Stream stream, DocumentSession2 session)
	{
		PathNode part = null;
		StreamEntryReader reader = new StreamEntryReader(resourceProvider, stream);
		while (reader.Advance())
		{
			part = GetRootPart().GetOrAddPath(reader.ReadString());
			if (part != null)
			{
				// Backslashes are trimmed before forward slashes, so "\\/a/b" becomes "a/b", but
				// "/\\a" only loses its first "/".
				Url key = new Url(part.GetPath().TrimStart(new char[]
				{
					'\\'
				}).TrimStart(new char[]
				{
					'/'
				}), CachedFileHandler.ProtocolInfo.Href);
				// A repeated path overwrites the earlier entry, so the last one read wins.
				partsByUrl[key] = part;
				// The entry's next string decides whether its bytes are copied; when it ends with
				// the checked suffix, the part gets no content stream here.
				if (!reader.ReadString().TrimEnd(new char[]
				{
					' '
				}).EndsWith(StringDecoder2.GetString(1580711127)))
				{
					part.SetContentStream(new MemoryStream());
					reader.WriteTo(part.GetContentStream());
				}
			}
		}
		Url manifestKey = new Url(StringDecoder2.GetString(1580670322), CachedFileHandler.ProtocolInfo.Href);
		PathNode manifest = FindPart(manifestKey);
		// A package without the manifest part is rejected after all entries are read.
		if (manifest == null)
		{
			throw new Exception(StringDecoder2.GetString(1580670225));
		}
		// The binding lasts only while the manifest is parsed and is disposed afterwards.
		using (Registrations.StreamRegistrations.BindStreamFlag(session.ActiveDocument, session, manifest.GetContentStream(), true))
		{
			ReadManifest(manifest, session);
		}
	}
	public PathNode FindPart(Url url)
	{
		PathNode result;
		partsByUrl.TryGetValue(url, out result);
		return result;
	}
	public void Save(Stream stream)
	{
		DiagnosticSink sink = new DiagnosticSink(resourceProvider, stream);
		List<PathNode> list = new List<PathNode>();
		root.CollectLeaves(list);
		foreach (PathNode current in list)
		{
			// Rewinding makes each part write from its start, whatever position earlier reads or
			// writes left.
			current.GetContentStream().Seek(0L, SeekOrigin.Begin);
			sink.WriteNamedStream(current.GetPath(), current.GetContentStream());
		}
		// Called once, after every leaf has been written.
		sink.AttachStream();
	}
	internal void WriteStaticPart()
	{
		PathNode part = GetRootPart().GetOrAddPath(StringDecoder2.GetString(1580670401));
		part.SetContentStream(new MemoryStream(Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580670422))));
	}
	internal void WriteManifest()
	{
		PathNode part = GetRootPart().GetOrAddPath(StringDecoder2.GetString(1580670459));
		part.SetContentStream(new MemoryStream());
		XmlTextWriter xmlTextWriter = new XmlTextWriter(part.GetContentStream(), Encoding.UTF8)
		{
			Formatting = System.Xml.Formatting.Indented
		};
		xmlTextWriter.WriteStartDocument();
		xmlTextWriter.WriteStartElement(StringDecoder2.GetString(1580670366), StringDecoder2.GetString(1580670382));
		xmlTextWriter.WriteAttributeString(StringDecoder2.GetString(1580670036), StringDecoder2.GetString(1580670058));
		xmlTextWriter.WriteStartElement(StringDecoder2.GetString(1580670076));
		xmlTextWriter.WriteStartElement(StringDecoder2.GetString(1580669964));
		xmlTextWriter.WriteAttributeString(StringDecoder2.GetString(1580669981), StringDecoder2.GetString(1580669997));
		xmlTextWriter.WriteAttributeString(StringDecoder2.GetString(1580670010), StringDecoder2.GetString(1580670149));
		xmlTextWriter.WriteEndElement();
		xmlTextWriter.WriteEndElement();
		xmlTextWriter.WriteEndElement();
		xmlTextWriter.WriteEndDocument();
		// Flush pushes buffered XML into the memory stream; the writer is not closed, so the
		// stream stays open for Save.
		xmlTextWriter.Flush();
	}
	private void ReadManifest(PathNode manifest, DocumentSession2 session)
	{
		XmlReaderWrapper reader = new XmlReaderWrapper(manifest.GetContentStream());
		while (reader.SeekElement(StringDecoder2.GetString(1580670366)))
		{
			if (reader.GetLocalName() == StringDecoder2.GetString(1580670076))
			{
				while (reader.SeekElement(StringDecoder2.GetString(1580670076)))
				{
					if (reader.GetLocalName() == StringDecoder2.GetString(1580669964))
					{
						// Every attribute of the matching element is visited; only those with the
						// checked local name become links.
						while (reader.HasNamespacedAttribute())
						{
							if (reader.GetLocalName() == StringDecoder2.GetString(1580669981))
							{
								PathNode target = FindPart(new Url(reader.GetValue().TrimStart(new char[] { '\\' }).TrimStart(new char[] { '/' }), CachedFileHandler.ProtocolInfo.Href));
								// A target path with no matching part is ignored, not reported.
								if (target != null)
								{
									links.Add(new ElementItem(target, session));
								}
							}
						}
					}
					else
					{
						// Any other child element is skipped whole, so its attributes add no
						// links.
						reader.SkipUntilEnd();
					}
				}
			}
			else
			{
				reader.SkipUntilEnd();
			}
		}
	}
}
