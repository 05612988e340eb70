/*
 * Abstract base for linkbase references: it holds the owning collection, the loaded XmlDocument
 * and the node that refers to it, and lazily created role and arcrole lists, and it can write a
 * locally held document into a directory.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;

namespace Aspose.Finance.Xbrl
{
	/// <summary>
    /// Represents XBRL link:*LinkbaseRef base.
	/// </summary>
	public abstract class LinkbaseRef: SimpleLink
	{
		private LinkbaseRefCollection owningCollection;
		/// <summary>
		/// Set from outside this class; while it is null, SaveToDirectory writes nothing.
		/// </summary>
		private XmlDocument xmlDocument;
		private XmlNode xmlNode;
		private List<RoleReference> roleReferences;
		private List<ArcroleReference> arcroleReferences;

		/// <summary>
		/// Instantiantes a new instance of a Linkbase reference.
		/// </summary>
		public LinkbaseRef()
		{
		}

		internal LinkbaseRef(XmlNode element):base(element)
		{
		}

		internal LinkbaseRef(Dom.Element element):base(element)
		{
		}


		internal LinkbaseRefCollection GetOwningCollection()
		{
			return owningCollection;
		}

		internal void SetOwningCollection(LinkbaseRefCollection value)
		{
			this.owningCollection = value;
		}

		internal XmlDocument GetXmlDocument()
		{
			return xmlDocument;
		}

		internal void SetXmlDocument(XmlDocument value)
		{
			this.xmlDocument = value;
		}

		internal XmlNode GetXmlNode()
		{
			return xmlNode;
		}

		internal void SetXmlNode(XmlNode value)
		{
			this.xmlNode = value;
		}

        /// <summary>
        /// Gets or sets the list of RoleReference elements of this Linkbase Reference.
        /// </summary>
		public List<RoleReference> RoleReferences
		{
			get
			{
				// Created on first read, so after the setter stores null, the next read makes a
				// fresh empty list.
				if(roleReferences == null)
				{
					roleReferences = new List<RoleReference>();
				}
				return roleReferences;
			}
			set
			{
				this.roleReferences = value;
			}
		}

        /// <summary>
        /// Gets or sets the list of ArcroleReference elements of this Linkbase reference.
        /// </summary>
		public List<ArcroleReference> ArcroleReferences
		{
			get
			{
				if(arcroleReferences == null)
				{
					arcroleReferences = new List<ArcroleReference>();
				}
				return arcroleReferences;
			}
			set
			{
				this.arcroleReferences = value;
			}
		}

		internal void SaveToDirectory(string path)
		{
			// Remote hrefs and documents that were never loaded are skipped without notice.
			if(!XbrlNames2.IsRemoteLocation(Href) && GetXmlDocument() != null)
			{
				string ih = Path.GetFileName(Href);
				// Plain concatenation, so path must end with a directory separator; "out/" with
				// href "x/lab.xml" gives "out/lab.xml".
				string oq = path + ih;

				// The label and the node attribute under the same key that Locator reads into Href
				// are both rewritten to the bare file name, matching the written copy.
				SetLabel(ih);

				if(xmlNode != null)
					XbrlNames2.SetAttributeValue(xmlNode, StringTable2.fmp(1901502082), ih);
				

				// FileMode.Create overwrites any existing file of the same name.
				using(FileStream fs = new FileStream(oq, FileMode.Create, FileAccess.Write))
				{
					XmlTextWriter tw = new XmlTextWriter(fs, Encoding.UTF8);
					tw.Formatting = Formatting.Indented;
					GetXmlDocument().WriteTo(tw);

					tw.Flush();
				}
			}
		}

	}
}
