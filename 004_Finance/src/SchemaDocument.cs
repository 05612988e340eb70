/*
 * Holds a loaded XML schema document with its file name, the node that links to it, a schema
 * reference and child documents, and saves the whole tree to a directory. Save writes children
 * before their parent. It skips documents whose location counts as remote and those with no
 * XmlDocument.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

internal sealed class SchemaDocument
{
	private string fileName;

	private XmlNode linkNode;

	private XmlDocument document;

	private Aspose.Finance.Xbrl.SchemaRef schemaReference;

	private List<SchemaDocument> children;

	public SchemaDocument()
	{
	}

	internal Aspose.Finance.Xbrl.SchemaRef SchemaReference()
	{
		return this.schemaReference;
	}

	internal void SchemaReference(Aspose.Finance.Xbrl.SchemaRef value)
	{
		this.schemaReference = value;
	}

	internal XmlDocument Document()
	{
		return this.document;
	}

	internal void Document(XmlDocument value)
	{
		this.document = value;
	}

	internal string FileName()
	{
		return this.fileName;
	}

	internal void FileName(string value)
	{
		this.fileName = value;
	}

	internal XmlNode LinkNode()
	{
		return this.linkNode;
	}

	internal void LinkNode(XmlNode value)
	{
		this.linkNode = value;
	}

	internal List<SchemaDocument> Children()
	{
		if (this.children == null)
		{
			this.children = new List<SchemaDocument>();
		}
		return this.children;
	}

	internal void Save(string directory)
	{
		if (!XbrlNames2.IsRemoteLocation(this.fileName))
		{
			if (this.Document() != null)
			{
				// Children are saved first. If a child's link node sits in this document, its
				// updated attribute is in place when this document is written.
				if (this.children != null && this.children.Count > 0)
				{
					foreach (SchemaDocument child in this.Children())
					{
						child.Save(directory);
					}
				}
				string name = Path.GetFileName(this.fileName);
				// Plain concatenation, so the directory must end with a path separator.
				string path = directory + name;
				if (this.linkNode != null)
				{
					XbrlNames2.SetAttributeValue(this.linkNode, StringTable2.fmp(1901535143), name);
				}
				// FileMode.Create overwrites an existing file of the same name.
				using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
				{
					XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);
					writer.Formatting = Formatting.Indented;
					this.Document().WriteTo(writer);
					writer.Flush();
				}
			}
		}
	}

	internal bool HasNoFileName()
	{
		return XbrlNames2.IsRemoteLocation(this.fileName);
	}
}
