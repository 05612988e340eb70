/*
 * Rewrites a zip package in place so that it holds XML digital-signature parts for each signature
 * in the inherited collection. WritePackage opens the archive and builds one numbered signature
 * part per signature. It then writes content types, root relationships and origin relationships
 * into a new in-memory archive, copies the remaining entries, and replaces the original stream's
 * contents. The keepExisting flag decides whether existing signature entries are kept and
 * numbering continues after them, or whether they are replaced. The Build methods assemble each
 * part's references and digests from the package entries.
 */
using System;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;
using Aspose.Cells.DigitalSignatures;

internal sealed class CalcChainWriter : DigitalSignatureXmlBuilder
{
	[BoolFlag(true)]
	public CalcChainWriter(DigitalSignatureCollection signatureCollection, bool keepExisting) : base(signatureCollection)
	{
		this.keepExisting = keepExisting;
	}

	/// <summary>
	/// Writes an entry copied from the source archive under the given name, stamped with the
	/// current time, then flushes the output.
	/// </summary>
	private void WriteEntry(ArchiveEntry entry, string name, ZipArchive archive, ArchiveEntryStream output)
	{
		output.CreateEntry(name).vqt(DateTime.Now);
		PackageEntryHelper.CopyEntryToStream(archive, entry, output);
		output.Flush();
	}

	public void Write(Stream stream)
	{
		WritePackage(stream);
	}

	/// <summary>
	/// Returns null, so the caller adds no reference, when the name is null or empty or when vqu()
	/// of the entry is zero or less. Otherwise the entry stream goes to BuildStreamReferenceNode
	/// and is disposed even if that call throws.
	/// </summary>
	private XmlNode BuildPartReference(ZipArchive archive, string partName, string contentType)
	{
		if (partName == null || partName.Length <= 0)
		{
			return null;
		}
		ArchiveEntry entry = archive.GetEntry(partName);
		if (entry.vqu() <= 0L)
		{
			return null;
		}
		Stream stream = archive.OpenEntryStream(entry);
		XmlNode result;
		try
		{
			result = BuildStreamReferenceNode(stream, contentType);
		}
		finally
		{
			if (stream != null)
			{
				stream.Dispose();
			}
		}
		return result;
	}

	/// <summary>
	/// Builds a relationship-transform reference for one relationships entry. It adds a
	/// TransformParam carrying the Id of each relationship whose SourceId does not start with "ide"
	/// and whose Target is non-empty and does not start with "http".
	/// </summary>
	private XmlNode BuildRelationshipReference(ZipArchive archive, ArchiveEntry entry)
	{
		ChartSheetTree tree = new ChartSheetTree();
		Stream stream = archive.OpenEntryStream(entry);
		tree.Save(stream);
		XmlNode reference = new XmlNode("SignedInfo", string.Empty);
		reference.bgcy.Add(new XmlAttribute("Id", "/" + entry.vqz() + "ContentType"));
		XmlNode transforms = new XmlNode("Reference", string.Empty);
		reference.bjtu(transforms);
		XmlNode transform = new XmlNode("Transform", string.Empty);
		transform.bgcy.Add(new XmlAttribute("Algorithm", "http://schemas.openxmlformats.org/package/2006/RelationshipTransform"));
		transforms.bjtu(transform);
		XmlElement referenceTransform = new XmlElement("Transform");
		referenceTransform.ttk.Add(new XmlAttribute("Algorithm", "http://schemas.openxmlformats.org/package/2006/RelationshipTransform#RelationshipReference"));
		transforms.bjtu(referenceTransform);
		foreach (Node node in tree.GetNode2().bcpp())
		{
			string sourceId = PackageUtil.annl(node, "SourceId");
			if (sourceId == null || !sourceId.StartsWith("ide"))
			{
				string target = PackageUtil.annl(node, "Target");
				if (target != null && target.Length > 0 && !target.StartsWith("http"))
				{
					XmlElement parameter = new XmlElement("TransformParam");
					parameter.ttk.Add(new XmlAttribute("Id", PackageUtil.annl(node, "Id")));
					transform.bjtu(parameter);
				}
			}
		}
		string name = string.Empty;
		// The serialization and the name computation run under a lock on PackageUtil.annk, so
		// concurrent callers cannot interleave these steps. The digest is then taken over the
		// resulting name and stored in base-64.
		lock (PackageUtil.annk)
		{
			PackageUtil.annl();
			string text = string.Empty;
			reference.ttl(ref text);
			PackageUtil.annl(text, ref name, archive);
		}
		reference.bjtu(this.ayys);
		byte[] digest = this.ComputeStringDigest(name);
		XmlNode digestValue = new XmlNode("DigestValue", Convert.ToBase64String(digest));
		reference.bjtu(digestValue);
		stream.Close();
		return reference;
	}

	/// <summary>
	/// Reorders the child references by the value of each child's first attribute, using
	/// SortedList's default comparer. SortedList.Add throws on a duplicate key, so two references
	/// with the same first attribute value make this call fail.
	/// </summary>
	private void SortReferences(XmlNode references)
	{
		SortedList sortedList = new SortedList();
		foreach (object obj in references.bjtt)
		{
			XmlNode node = (XmlNode)obj;
			XmlAttribute attribute = (XmlAttribute)node.bgcy[0];
			sortedList.Add(attribute.aqvu, node);
		}
		references.bjtt.Clear();
		IEnumerator enumerator = sortedList.Keys.GetEnumerator();
		while (enumerator.MoveNext())
		{
			object key = enumerator.Current;
			references.bjtu((XmlNode)sortedList[key]);
		}
	}

	/// <summary>
	/// Builds the package object reference in two parts. First come relationship references for
	/// entries whose names contain "_xmlsignatures/" and lie outside the package signature folder.
	/// Then come part references for each "xl/" entry that is not a relationships file, typed from
	/// _rels/origin.sigs.rels.
	/// </summary>
	private XmlNode BuildPackageObjectNode(ZipArchive archive, DigitalSignature signature)
	{
		XmlNode reference = new XmlNode("Reference", string.Empty);
		reference.bgcy.Add(new XmlAttribute("Id", "/package/services/digital-signature/xml-signature/origin.psdor"));
		reference.bgcy.Add(new XmlAttribute("Type", "http://schemas.openxmlformats.org/package/2006/digital-signature/reference"));
		XmlNode transforms = new XmlNode("Transforms", string.Empty);
		XmlNode timeNode = this.BuildSignatureTimeNode(signature);
		reference.bjtu(transforms);
		reference.bjtu(timeNode);
		foreach (ArchiveEntry entry in archive)
		{
			if (entry.vqz().IndexOf("_xmlsignatures/") >= 0 && !entry.vqz().StartsWith("package/services/digital-signature/xml-signature/") && !entry.vrh())
			{
				transforms.bjtu(this.BuildRelationshipReference(archive, entry));
			}
		}
		ArchiveEntry typesEntry = archive.GetEntry("_rels/origin.sigs.rels");
		ChartSheetTree tree = new ChartSheetTree();
		Stream stream = archive.OpenEntryStream(typesEntry);
		try
		{
			tree.Save(stream);
			NamedValueNode root = tree.GetNode2();
			Hashtable overrides = new Hashtable();
			Hashtable defaults = new Hashtable();
			foreach (NamedValueNode node in root.bcpp())
			{
				// A Relationship node maps its target, without the leading slash, to
				// "/target:type". For example, Target "xl/a.xml" with Type T gives key "xl/a.xml"
				// and value "/xl/a.xml:T". A Default node maps ".extension" to ":type", which is
				// completed with the entry name below.
				if (node.bcpo() == "Relationship")
				{
					string partName = PackageUtil.annl(node, "Target");
					string contentType = PackageUtil.annl(node, "Type");
					if (!partName.StartsWith("/"))
					{
						partName = "/" + partName;
					}
					overrides[partName.TrimStart(new char[]
					{
						'/'
					})] = partName + ":" + contentType;
				}
				else if (node.bcpo() == "Default")
				{
					string extension = PackageUtil.annl(node, "Extension");
					string defaultType = PackageUtil.annl(node, "Type");
					defaults["." + extension] = ":" + defaultType;
				}
			}
			foreach (ArchiveEntry entry in archive)
			{
				if (!entry.vqz().EndsWith(".rels") && !(entry.vqz() == "_rels/origin.sigs.rels") && entry.vqz().StartsWith("xl/"))
				{
					// A per-name entry takes precedence over an extension default, and an entry
					// that matches neither gets no reference.
					if (overrides[entry.vqz()] != null)
					{
						transforms.bjtu(this.BuildPartReference(archive, entry.vqz(), (string)overrides[entry.vqz()]));
					}
					else if (defaults[Path.GetExtension(entry.vqz())] != null)
					{
						transforms.bjtu(this.BuildPartReference(archive, entry.vqz(), "/" + entry.vqz() + (string)defaults[Path.GetExtension(entry.vqz())]));
					}
				}
			}
			// Sorting happens only after both kinds of reference are added, so they end up in one
			// ordering.
			this.SortReferences(transforms);
		}
		finally
		{
			if (stream != null)
			{
				stream.Dispose();
			}
		}
		return reference;
	}

	/// <summary>
	/// SignedInfo is built from the object, properties and optional XAdES nodes before the
	/// signature value is computed over it, so those nodes must be complete first. The children are
	/// then appended in a fixed order, and the XAdES node is added only when one was built.
	/// </summary>
	private SignatureSection BuildSignatureSection(ZipArchive archive, DigitalSignature signature, int number)
	{
		SignatureSection section = new SignatureSection();
		XmlNode signatureNode = new XmlNode("Signature", string.Empty);
		signatureNode.bgcy.Add(new XmlAttribute("Id", "http://www.w3.org/2000/09/xmldsig#"));
		signatureNode.bgcy.Add(new XmlAttribute("ContentType", "idPackageSignature"));
		XmlNode objectNode = this.BuildPackageObjectNode(archive, signature);
		XmlNode propertiesNode = this.BuildSignaturePropertiesNode(signature);
		XmlNode xadesNode = this.BuildXadesSignatureNode(signature);
		XmlNode signedInfo = this.BuildSignedInfoNode(objectNode, propertiesNode, xadesNode, signature);
		signatureNode.bjtu(signedInfo);
		signatureNode.bjtu(this.BuildSignatureValueNode(signature, signedInfo));
		signatureNode.bjtu(this.BuildX509DataNode(signature));
		signatureNode.bjtu(objectNode);
		signatureNode.bjtu(propertiesNode);
		if (xadesNode != null)
		{
			signatureNode.bjtu(xadesNode);
		}
		section.bjtu(signatureNode);
		return section;
	}

	/// <summary>
	/// Numbers new parts from 1, or, with keepExisting, from one past the highest existing number.
	/// For example, existing sig1 and sig3 make the new parts sig4, sig5 and so on.
	/// InitializeAlgorithms runs for each signature before its section is built.
	/// </summary>
	private CompositeNode BuildSignatureParts(ZipArchive archive)
	{
		CompositeNode parts = new CompositeNode("package/");
		int number = 0;
		if (this.keepExisting)
		{
			number = this.GetLastSignatureNumber(archive);
		}
		foreach (DigitalSignature digitalSignature in this.signatures)
		{
			number++;
			this.InitializeAlgorithms(digitalSignature.cdfz().bqte());
			NodeTreeLoader part = new NodeTreeLoader("_xmlsignatures/sig" + NumberFormatter.FormatInt(number) + ".xml");
			part.bjtu(this.BuildSignatureSection(archive, digitalSignature, number));
			parts.bjtu(part);
		}
		return parts;
	}

	/// <summary>
	/// With keepExisting, the existing [Content_Types].xml is loaded and the first child of its
	/// first section receives the new elements. Otherwise a new section and node are created. Each
	/// part whose name matches the signature regex gets a Relationship element whose Id is "/" plus
	/// its number and whose Target is the full match.
	/// </summary>
	private void WriteContentTypes(CompositeNode parts, ZipArchive archive, ArchiveEntryStream output)
	{
		NodeTreeLoader contentTypes = new NodeTreeLoader("[Content_Types].xml");
		XmlNode overrides;
		if (this.keepExisting)
		{
			contentTypes.LoadFromPackage(archive, "[Content_Types].xml");
			overrides = (XmlNode)((SignatureSection)contentTypes.bjtt[0]).bjtt[0];
		}
		else
		{
			SignatureSection section = new SignatureSection("Overrides");
			contentTypes.bjtu(section);
			overrides = new XmlNode("Override", string.Empty);
			section.bjtu(overrides);
			overrides.bgcy.Add(new XmlAttribute("ContentType", "application/vnd.openxmlformats-package.digital-signature-xmlsignature+xml"));
		}
		foreach (NodeTreeLoader part in parts.bjtt)
		{
			Match match = CalcChainWriter.signaturePartRegex.Match(part.bjts);
			if (match.Success)
			{
				string value = match.Groups[0].Value;
				string str = "/" + match.Groups[1].Value;
				XmlElement element = new XmlElement("Relationship");
				element.ttk.Add(new XmlAttribute("Id", str));
				element.ttk.Add(new XmlAttribute("Type", "application/vnd.openxmlformats-package.digital-signature-xmlsignature+xml"));
				element.ttk.Add(new XmlAttribute("Target", value));
				overrides.bjtu(element);
			}
		}
		SourceWrapper writer = new SourceWrapper(output);
		contentTypes.WriteTo(writer);
		// Existing "package/" XML entries with vqu() above zero are copied here, because
		// WritePackage skips that folder when it copies the rest.
		if (this.keepExisting)
		{
			foreach (ArchiveEntry entry in archive)
			{
				if (entry.vqu() > 0L && entry.vqz().StartsWith("package/") && entry.vqz().EndsWith(".xml"))
				{
					output.CreateEntry(entry.vqz()).vqt(entry.vqs());
					PackageEntryHelper.CopyEntryToStream(archive, entry, output);
					output.Reserved();
				}
			}
		}
		// The origin part is added only after the content-type loop, and its name does not start
		// with "_xmlsignatures/sig". As a result, neither that loop nor WriteOriginRelationships
		// treats it as a signature part.
		parts.bjtu(new NodeTreeLoader("/_xmlsignatures/origin.sigs"));
		writer = new SourceWrapper(output);
		parts.Visit(writer);
	}

	/// <summary>
	/// The stream must support reading, writing, seeking and SetLength. The finished archive is
	/// built in memory and then copied over the truncated original, after the source archive is
	/// closed.
	/// </summary>
	private void WritePackage(Stream stream)
	{
		ZipArchive archive = ZipArchive.Open(stream);
		MemoryStream memoryStream = new MemoryStream();
		ArchiveEntryStream output = new ArchiveEntryStream(memoryStream);
		output.SetCompressionMethod(CompressionMethod.Deflate);
		output.SetArchiveFormat(ArchiveFormat.Default);
		CompositeNode parts = this.BuildSignatureParts(archive);
		this.WriteContentTypes(parts, archive, output);
		this.WriteRootRelationships(parts, archive, output);
		this.WriteOriginRelationships(parts, archive, output);
		output.Flush();
		output.Reserved();
		// Copies every other entry with vqu() above zero. It leaves out the signature, package and
		// origin-relationship entries already written above.
		foreach (ArchiveEntry entry in archive)
		{
			if (entry.vqu() > 0L && !entry.vqz().StartsWith("_xmlsignatures/") && !entry.vqz().StartsWith("package/") && !entry.vqz().StartsWith("_rels/origin.sigs.rels"))
			{
				output.CreateEntry(entry.vqz()).vqt(entry.vqs());
				PackageEntryHelper.CopyEntryToStream(archive, entry, output);
				output.Reserved();
			}
		}
		output.Finish();
		archive.Close();
		stream.Position = 0L;
		stream.SetLength(0L);
		memoryStream.Position = 0L;
		StreamUtilities.CopyStream(memoryStream, stream);
		stream.Flush();
	}

	/// <summary>
	/// The origin relationship is attached, through AttachUniqueNode, only when existing signatures
	/// are not kept.
	/// </summary>
	private void WriteRootRelationships(CompositeNode parts, ZipArchive archive, ArchiveEntryStream output)
	{
		NodeTreeLoader relationships = new NodeTreeLoader("_rels/.rels");
		relationships.LoadFromPackage(archive, "_rels/.rels");
		if (!this.keepExisting)
		{
			XmlElement relationship = new XmlElement("Relationship");
			relationship.ttk.Add(new XmlAttribute("Id", "/"));
			relationship.ttk.Add(new XmlAttribute("Type", "http://schemas.openxmlformats.org/package/2006/relationships/digital-signature/signature"));
			relationship.ttk.Add(new XmlAttribute("Target", "/_xmlsignatures/origin.sigs"));
			relationships.AttachUniqueNode("/Relationships", relationship);
		}
		SourceWrapper writer = new SourceWrapper(output);
		relationships.WriteTo(writer);
	}

	/// <summary>
	/// Collects the matching elements first and removes them after the loop, because removing from
	/// root.bjtt while enumerating it would invalidate the enumerator. An element matches when any
	/// of its attribute values starts with "/_xmlsignatures/sig".
	/// </summary>
	private void RemoveSignatureRelationships(NodeTreeLoader relationships)
	{
		ArrayList arrayList = new ArrayList();
		XmlNode root = (XmlNode)((SignatureSection)relationships.bjtt[0]).bjtt[0];
		foreach (object obj in root.bjtt)
		{
			XmlElement element = (XmlElement)obj;
			foreach (object obj2 in element.ttk)
			{
				XmlAttribute attribute = (XmlAttribute)obj2;
				if (attribute.aqvu.StartsWith("/_xmlsignatures/sig"))
				{
					arrayList.Add(element);
					break;
				}
			}
		}
		foreach (object obj3 in arrayList)
		{
			XmlElement item = (XmlElement)obj3;
			root.bjtt.Remove(item);
		}
	}

	/// <summary>
	/// When existing signatures are not kept, old signature relationships are removed and a Default
	/// element is added. Then each new sig part gets a Relationship whose Target is its name with a
	/// leading slash.
	/// </summary>
	private void WriteOriginRelationships(CompositeNode parts, ZipArchive archive, ArchiveEntryStream output)
	{
		NodeTreeLoader relationships = new NodeTreeLoader("_rels/origin.sigs.rels");
		relationships.LoadFromPackage(archive, "_rels/origin.sigs.rels");
		if (!this.keepExisting)
		{
			this.RemoveSignatureRelationships(relationships);
			XmlElement first = new XmlElement("Default");
			first.ttk.Add(new XmlAttribute("Extension", "sig0"));
			first.ttk.Add(new XmlAttribute("Type", "http://schemas.openxmlformats.org/package/2006/relationships/digital-signature/signature"));
			relationships.AttachNode("Relationships", first);
		}
		foreach (VisitableNode item in parts.bjtt)
		{
			if (item is NodeTreeLoader)
			{
				NodeTreeLoader part = (NodeTreeLoader)item;
				if (part.bjts.StartsWith("_xmlsignatures/sig"))
				{
					XmlElement relationship = new XmlElement("Relationship");
					relationship.ttk.Add(new XmlAttribute("Target", "/" + part.bjts));
					relationship.ttk.Add(new XmlAttribute("Type", "http://schemas.openxmlformats.org/package/2006/relationships/digital-signature/signature"));
					relationships.AttachNode("Relationships", relationship);
				}
			}
		}
		SourceWrapper writer = new SourceWrapper(output);
		relationships.WriteTo(writer);
	}

	/// <summary>
	/// Returns the highest sig number among signature-type relationships in _rels/origin.sigs.rels,
	/// or 0 when there are none. int.Parse throws OverflowException for a digit run beyond the int
	/// range.
	/// </summary>
	private int GetLastSignatureNumber(ZipArchive archive)
	{
		int last = 0;
		ArchiveEntry entry = archive.GetEntry("_rels/origin.sigs.rels");
		ChartSheetTree tree = new ChartSheetTree();
		Stream stream = archive.OpenEntryStream(entry);
		tree.Save(stream);
		foreach (NamedValueNode node in tree.GetNode2().bcpp())
		{
			if (node.bcpo() == "Relationship" && PackageUtil.annl(node, "Type") == "http://schemas.openxmlformats.org/package/2006/relationships/digital-signature/signature")
			{
				string value = PackageUtil.annl(node, "Target");
				Match match = CalcChainWriter.signaturePartRegex.Match(value);
				if (match.Success)
				{
					int number = int.Parse(match.Groups[1].Value);
					if (number > last)
					{
						last = number;
					}
				}
			}
		}
		stream.Dispose();
		return last;
	}

	/// <summary>
	/// Group 1 captures the signature number. The leading slash is optional, so both part names and
	/// relationship targets match.
	/// </summary>
	private static Regex signaturePartRegex = new Regex("\\/?_xmlsignatures/sig(\\d+).xml");

	/// <summary>
	/// Set only by the constructor, and read by the numbering step and by every write step.
	/// </summary>
	private bool keepExisting;
}
