/*
 * Reads and rewrites the package document inside an EPUB archive, exposing its metadata both as a
 * generic EpubPackage and as a Dublin Core package. Every public read or write first calls
 * LoadMetadata. On first use it finds the package path through a container entry, then parses and
 * caches that document and its metadata node. Writes edit this cached XML, set its encoding to
 * UTF-8 and store it back by replacing the archive entry. Each archive extraction first rewinds
 * the active stream to its start, since earlier reads leave it elsewhere.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Formats.Ebook;
using GalnoRas.Metadata.Standards.DublinCore;

internal sealed class EpubPackageFile : ZipArchiveHandler
{
	private readonly EntryExtractor archiveHandler;
	private readonly DublinCoreReader2 dcHandler;
	/// <summary>
	/// Null until LoadMetadata succeeds; a non-null value marks loading as done, and opfPath,
	/// opfDirectory and opfMetadataNode are set together with it.
	/// </summary>
	private XmlDocument opfDocumnet;
	private XmlNode opfMetadataNode;
	private String opfDirectory;
	private String opfPath = null;
	private readonly String encodingName = Encoding.UTF8.WebName;
	/// <summary>
	/// Built-in prefix name to path pair. GetSupportedMappings inverts it and keeps its name
	/// reserved when renaming declared prefixes.
	/// </summary>
	private readonly Dictionary<String, String> dc11IdPrefixMappings = new Dictionary<String, String>
	{
		{ StringTable.GetTagName(-510290826), StringTable.GetTagName(-510290880) }
	};

	private EpubPackageFile(Stream archiveStream, EntryExtractor archiveHandler, DublinCoreReader2 dcHandler) 
		: base(archiveStream)
	{
		this.archiveHandler = archiveHandler;
		this.dcHandler = dcHandler;
	}

	/// <summary>
	/// Returns true only when the base check passes and the checked entry's whole decoded content
	/// equals the expected constant with an exact ordinal match; a missing entry gives false rather
	/// than an exception.
	/// </summary>
	public override bool HasMetadata()
	{
		if (!base.HasMetadata())
		{
			return false;
		}

		this.ActiveStream().Seek(0, SeekOrigin.Begin);
		using (MemoryStream ms = this.archiveHandler.ExtractEntry(this.ActiveStream(), StringTable.GetTagName(-510290912), false))
		{
			if (ms == null)
			{
				return false;
			}

			String mediaType = this.GetConverter().GetString(ms.ToArray());
			return (String.Equals(StringTable.GetTagName(-510290895), mediaType));
		}
	}

	/// <summary>
	/// The regex split yields alternating tokens, so tokens a, b, c, d give a→b and c→d. An
	/// unpaired last token is dropped, a repeated name keeps its last path, and a missing attribute
	/// gives an empty dictionary.
	/// </summary>
	private Dictionary<String, String> LoadPrefixMappings(XmlElement packageElement)
	{
		Dictionary<String, String> idPrefixMappings = new Dictionary<String, String>();
		String prefixValue = XmlHelper.GetXmlAttribute(packageElement, StringTable.GetTagName(-510290930));
		if (prefixValue != null)
		{
			String[] parts = Regex.Split(prefixValue, StringTable.GetTagName(-510290919));
			for (int i = 0; i < parts.Length; i = i + 2)
			{
				if (i + 1 < parts.Length)
				{
					String name = parts[i].Trim();
					String path = parts[i + 1].Trim();
					idPrefixMappings[name] = path;
				}
			}
		}

		return idPrefixMappings;
	}

	/// <summary>
	/// Builds a path-to-name map. The built-in pair goes in first, so a declared prefix for a path
	/// already present is ignored. A declared name that clashes with a built-in name is formatted
	/// with a counter starting at 1. The counter is raised until the result matches neither a
	/// built-in nor a declared name.
	/// </summary>
	private Dictionary<String, String> GetSupportedMappings(Dictionary<String, String> idPrefixMappings)
	{
		Dictionary<string, string> resultMappings = new Dictionary<string, string>();
		foreach (KeyValuePair<String, String> mapping in this.dc11IdPrefixMappings)
		{
			resultMappings[mapping.Value] = mapping.Key;
		}

		foreach (KeyValuePair<String, String> mapping in idPrefixMappings)
		{
			String name = mapping.Key;
			String path = mapping.Value;
			if (!resultMappings.ContainsKey(path))
			{
				name = mapping.Key;
				if (this.dc11IdPrefixMappings.ContainsKey(name))
				{
					int suffix = 0;
					do
					{
						name = String.Format(StringTable.GetTagName(-510288918), mapping.Key, ++suffix);
					} while (this.dc11IdPrefixMappings.ContainsKey(name) || idPrefixMappings.ContainsKey(name));
				}

				resultMappings.Add(path, name);
			}
		}

		return resultMappings;
	}

	/// <summary>
	/// Stores each matched element with an empty label as a custom value keyed by qualified name.
	/// Then it adds the cover bytes, version and unique identifier, each only when present.
	/// </summary>
	public EpubPackage ReadPackage2()
	{
		this.LoadMetadata();
		EpubPackage epubMetadata = new EpubPackage();

		// get the list of supported elements
		string xPath = XmlHelper.JoinPairs(new string[] { StringTable.GetTagName(-510290497), StringTable.GetTagName(-510290633) });
		XmlNodeList dcElementNodes = this.opfMetadataNode.SelectNodes(xPath);
		if (dcElementNodes != null)
		{
			// get the namespaces
			Dictionary<string, string> prefixMappings = LoadPrefixMappings(opfDocumnet.DocumentElement);
			Dictionary<string, string> dcMappings = GetSupportedMappings(prefixMappings);

			foreach (XmlNode node in dcElementNodes)
			{
				XmlValueNode dcElement = new XmlValueNode(node, prefixMappings, dcMappings);
				if (String.IsNullOrEmpty(dcElement.Label()))
				{
					epubMetadata.SetCustomValue(dcElement.QualifiedName(), dcElement.Value());
				}
			}
		}

		XmlAssetExtractor archiveExtractor = new XmlAssetExtractor(this.ActiveStream(), opfDocumnet, opfDirectory);
		byte[] coverImageData = archiveExtractor.ReadAssetBytes();
		if (coverImageData != null)
		{
			epubMetadata.SetImageCover(coverImageData);
		}

		string version = XmlHelper.GetXmlAttribute(this.opfDocumnet.DocumentElement, StringTable.GetTagName(-510280939));
		if (version != null)
		{
			epubMetadata.SetVersion(version);
		}

		// This root attribute is formatted into an XPath that selects the identifier element. Its
		// inner XML is stored only if non-empty.
		string itemPath = XmlHelper.GetXmlAttribute(this.opfDocumnet.DocumentElement, StringTable.GetTagName(-510288907));
		if (itemPath != null)
		{
			string xPathId = string.Format(StringTable.GetTagName(-510288947), StringTable.GetTagName(-510289007), StringTable.GetTagName(-510289030), itemPath);
			XmlNode identifierNode = this.opfMetadataNode.SelectSingleNode(xPathId);
			if (identifierNode != null && !String.IsNullOrEmpty(identifierNode.InnerXml))
			{
				epubMetadata.SetUniqueIdentifier(identifierNode.InnerXml);
			}
		}

		return epubMetadata;
	}

	/// <summary>
	/// Merges the package's string properties into the cached document and saves it back. Existing
	/// elements are updated or dropped, missing addable properties are appended, and for major
	/// version 3 or higher the prefix attribute is rebuilt.
	/// </summary>
	public void WritePackage(EpubPackage package)
	{
		this.LoadMetadata();
		XmlElement element = this.opfDocumnet.DocumentElement;

		Dictionary<String, String> idPrefixMappings = LoadPrefixMappings(element);
		Dictionary<String, String> mappings = GetSupportedMappings(idPrefixMappings);
		PendingSet<String> handledNames = new PendingSet<String>();
		PendingSet<String> handledPrefixes = new PendingSet<String>();

		// A null or non-numeric version gives -1 here, so such packages get CreateNamedNode for
		// new elements and no prefix rewrite.
		bool isVersion3 = GetVersionMajor(package.Version) > 2;
		// get the list of supported elements
		string xpath = XmlHelper.JoinPairs(new string[] { StringTable.GetTagName(-510290497), StringTable.GetTagName(-510290633) });
		XmlNodeList dcElementNodes = this.opfMetadataNode.SelectNodes(xpath);
		if (dcElementNodes != null)
		{
			// A node whose qualified name maps to a string property takes that value and is
			// recorded as handled. Otherwise a node with an empty label is removed, and labelled
			// nodes stay unchanged.
			for (int i = dcElementNodes.Count - 1; i >= 0; i--)
			{
				XmlValueNode dcElement = new XmlValueNode(dcElementNodes[i], idPrefixMappings, mappings);
				if (package.Contains(dcElement.QualifiedName()) && package[dcElement.QualifiedName()].Value.Type == MetadataPropertyType.String)
				{
					dcElement.Value((string) package[dcElement.QualifiedName()].Value.RawValue);
					this.opfMetadataNode.ReplaceChild(dcElement.BuildXmlNode(), dcElementNodes[i]);
					handledNames.Add(dcElement.QualifiedName());
					if (dcElement.NamespaceUri() != null)
					{
						handledPrefixes.Add(dcElement.NamespaceUri());
					}
				}
				else if (String.IsNullOrEmpty(dcElement.Label()))
				{
					this.opfMetadataNode.RemoveChild(dcElementNodes[i]);
				}
			}
		}

		// Only properties with a descriptor allowing Add, a string value and no entry in
		// handledNames get a new element.
		foreach (MetadataProperty property in package)
		{
			if (property.Descriptor != null && (property.Descriptor.AccessLevel & PropertyAccessLevels.Add) != 0
			    && !handledNames.Contains(property.Name) && property.Value.Type == MetadataPropertyType.String)
			{
				XmlValueNode dcElement = isVersion3
					? XmlValueNode.CreateAttributeNode(property.Name, (string) property.Value.RawValue, this.opfDocumnet)
					: XmlValueNode.CreateNamedNode(property.Name, (string) property.Value.RawValue, this.opfDocumnet);

				this.opfMetadataNode.AppendChild(dcElement.BuildXmlNode());
				if (dcElement.NamespaceUri() != null)
				{
					handledPrefixes.Add(dcElement.NamespaceUri());
				}
			}
		}

		// remove unused prefixes
		if (isVersion3)
		{
			StringBuilder sb = new StringBuilder();
			// Keeps only mappings whose prefix name was used by an updated or added element. The
			// last character of the built string is trimmed after the loop.
			foreach (KeyValuePair<String, String> mapping in mappings)
			{
				if (handledPrefixes.Contains(mapping.Value))
				{
					sb.AppendFormat(StringTable.GetTagName(-510289079), mapping.Value, mapping.Key);
				}
			}

			// The old attribute is always removed, so when no used prefix remains, the root ends
			// up without it.
			element.RemoveAttribute(StringTable.GetTagName(-510290930));
			if (sb.Length > 0)
			{
				sb.Length--;
				element.SetAttribute(StringTable.GetTagName(-510290930), sb.ToString());
			}
		}

		XmlHelper.SetXmlEncoding(this.opfDocumnet, this.encodingName);
		this.WriteOpfToStream();
	}

	public DublinCorePackage ReadDublinCore()
	{
		this.LoadMetadata();
		return dcHandler.ReadPackage(this.opfMetadataNode, PropertyAccessLevels.Full);
	}

	public void WriteDublinCore(DublinCorePackage dcMetadata)
	{
		this.LoadMetadata();
		dcHandler.SyncNodes(dcMetadata, opfMetadataNode);
		XmlHelper.SetXmlEncoding(this.opfDocumnet, this.encodingName);
		this.WriteOpfToStream();
	}

	private void WriteOpfToStream()
	{
		this.ActiveStream().Seek(0, SeekOrigin.Begin);

		using (MemoryStream documentStream = new MemoryStream())
		{
			this.opfDocumnet.Save(documentStream);
			this.archiveHandler.ReplaceEntry(this.ActiveStream(), this.opfPath, documentStream.ToArray());
		}
	}

	/// <summary>
	/// Parses the text before the first dot: "3.0" gives 3, while null or "x.1" gives -1.
	/// </summary>
	private int GetVersionMajor(string version)
	{
		int verMajor;
		if (version != null && int.TryParse(version.Split('.')[0], out verMajor))
		{
			return verMajor;
		}
		return -1;
	}

	/// <summary>
	/// Parses a fixed container entry and reads an attribute from the node its three-step XPath
	/// selects. A missing entry, root, node or attribute throws InvalidFormatException. The value
	/// is URI-unescaped before use as an archive path.
	/// </summary>
	private string GetOpfPath()
	{
		this.ActiveStream().Seek(0, SeekOrigin.Begin);
		using (var contentOpfXmlStream = archiveHandler.ExtractEntry(this.ActiveStream(), StringTable.GetTagName(-510289063), true))
		{
			if (contentOpfXmlStream == null)
			{
				throw new InvalidFormatException(String.Format(StringTable.GetTagName(-510289100), StringTable.GetTagName(-510289063)));
			}

			XmlDocument document = XmlHelper.ReadXmlDocument(contentOpfXmlStream);
			if (document.DocumentElement == null)
			{
				throw new InvalidFormatException(String.Format(StringTable.GetTagName(-510289144), StringTable.GetTagName(-510289063)));
			}

			string xPath = XmlHelper.JoinPairsUnsplit(new string[]
			{
				StringTable.GetTagName(-510289179), StringTable.GetTagName(-510289185),
				StringTable.GetTagName(-510289179), StringTable.GetTagName(-510289233),
				StringTable.GetTagName(-510289179), StringTable.GetTagName(-510289217)
			});
			XmlNode filepath = document.DocumentElement.SelectSingleNode(xPath);
			if (filepath == null || filepath.Attributes == null)
			{
				throw new InvalidFormatException(String.Format(StringTable.GetTagName(-510289272), StringTable.GetTagName(-510289063)));
			}

			String result = XmlHelper.GetXmlAttribute(filepath, StringTable.GetTagName(-510289305));
			if (result == null)
			{
				throw new InvalidFormatException(String.Format(StringTable.GetTagName(-510289289), StringTable.GetTagName(-510289305), StringTable.GetTagName(-510289217)));
			}

			return XmlHelper.UnescapeUri(result);
		}
	}

	/// <summary>
	/// Does its work only while opfDocumnet is null. Later calls therefore reuse the cached
	/// document, keeping edits made by earlier writes. A failed load caches nothing, so the next
	/// call retries.
	/// </summary>
	private void LoadMetadata()
	{
		if (this.opfDocumnet == null)
		{
			this.opfPath = GetOpfPath();
			this.opfDirectory = Path.GetDirectoryName(opfPath);

			this.ActiveStream().Seek(0, SeekOrigin.Begin);
			using (MemoryStream ms = this.archiveHandler.ExtractEntry(this.ActiveStream(), opfPath, false))
			{
				if (ms == null)
				{
					throw new InvalidFormatException(String.Format(StringTable.GetTagName(-510289357), opfPath));
				}

				this.opfDocumnet = XmlHelper.ReadXmlDocument(ms);
				this.opfMetadataNode = GetMetadataNode(opfDocumnet);
			}
		}
	}

	/// <summary>
	/// Throws when there is no root; otherwise returns the first node matching the two-step XPath,
	/// or null if none matches.
	/// </summary>
	private XmlNode GetMetadataNode(XmlDocument document)
	{
		if (document.DocumentElement == null)
		{
			throw new InvalidFormatException(StringTable.GetTagName(-510289394));
		}

		string xPath = XmlHelper.JoinPairsUnsplit(new string[]
		{
			StringTable.GetTagName(-510290497), StringTable.GetTagName(-510290532),
			StringTable.GetTagName(-510290497), StringTable.GetTagName(-510280713)
		});
		return document.DocumentElement.SelectSingleNode(xPath);
	}
}
