/*
 * Serializes a workbook's custom XML data store in one of two layouts, chosen by which constructor
 * built the object. One layout is a zip package of customXml/itemN.xml parts with their itemProps
 * and relationship parts. The other is a storage tree under an "MsoDataStore" storage. Write
 * dispatches to Write03 for the FileSystem constructor and to Write07 for the zip constructor.
 * Both first emit the workbook's stored custom XML parts, numbered from 1 by collection position.
 * When content-type properties exist, both then group them by namespace and append generated parts
 * after the last index: a content-type schema, a property-value part in the zip case only, and a
 * form-templates part. The item and itemProps writers share CreateWrite, which sends output either
 * to a zip entry or to a caller-supplied MemoryStream.
 */
using Aspose.Cells.Properties;
using Aspose.Cells.Zip;
using Aspose.Ss;
using System;
using System.Collections;
using System.IO;
using Aspose.Cells.Markup;
using Aspose.Cells.QueryTables;
using Aspose.Cells.Xml;
using System.Text;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.OpenXML
{
	/// <summary>
	/// State is set once by a constructor and read by every writer method; each constructor assigns
	/// only one of _s and _fs.
	/// </summary>
	internal class ExpCustomXml
	{
		/// <summary>
		/// Zip-package constructor: the ds namespace and the customXmlProps relationship type come
		/// from the shared export helpers, and _fs stays null, so Write chooses Write07.
		/// </summary>
		internal ExpCustomXml(DataExpWhole expData, ZipOutputStream s)
		{
			_s = s;
			this._expData = expData;
			xmlnsds = expData.SchemasHelper.CustomXml;
			customXmlPropsRel = expData.RelHelper.CustomXmlProps;
			this.workbook = expData.Workbook;
			prptes = this.workbook.m_ContentTypeProperties;
		}

		/// <summary>
		/// Storage-tree constructor: the two URIs are set directly because there is no DataExpWhole
		/// here, and _s and _expData stay null, so only the Write03 path can be used with this
		/// instance.
		/// </summary>
		internal ExpCustomXml(Workbook workbook, FileSystem fs)
		{
			xmlnsds = "http://schemas.openxmlformats.org/officeDocument/2006/customXml";
			customXmlPropsRel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/customXmlProps";
			_fs = fs;
			this.workbook = workbook;
			prptes = this.workbook.m_ContentTypeProperties;
		}

		internal void Write()
		{
			// An interrupt requested on the workbook returns before anything is written, so
			// neither zip entries nor the MsoDataStore storage are produced.
			if (workbook.m_InterruptMonitor.CheckInterrupt())
				return;
			// _fs is set only by the FileSystem constructor, so it selects the storage-tree
			// layout; otherwise output goes to the zip stream.
			if (_fs != null)
			{
				Write03();
			}
			else
			{
				Write07();
			}
		}

		internal void Write03()
		{
			// storage becomes the MsoDataStore storage; each child storage is named by a 1-based
			// decimal index and holds an item stream plus an optional Properties stream.
			var storage = new MemoryStorage();
			MemoryStorage item = null;
			// num doubles as the next free index; after the loop it is Count + 1, so the generated
			// storages continue the numbering.
			int num = 1;
			CustomXmlPartCollection customXmlParts = this.workbook.m_CustomXmlParts;
			if (customXmlParts != null && customXmlParts.Count > 0)
			{
				num = 1;
				while (num <= customXmlParts.Count)
				{
					CustomXmlPart customXmlPart = customXmlParts[num - 1];
					string name = OpenXMLUtil.CvtToString(num);
					item = new MemoryStorage();
					// The mashup branch runs only when the part is flagged as a data mashup and
					// the workbook holds mashup package data; otherwise even a flagged part falls
					// back to its raw bytes.
					if (customXmlPart.IsDataMashup && @ExpCustomXml.CheckDataMashup(this.workbook._DataMashup))
					{
						var ms = new MemoryStream();
						var writer = new XmlTextWriter(ms, Encoding.UTF8);
						this.WriteMashup(writer);
						// Rewinds to the start, since writing left the position at the end of the
						// mashup content.
						ms.Seek(0, SeekOrigin.Begin);
						item.Add("Item", ms);
					}
					else
					{
						// A part with no bytes gets no storage, but num still advances, leaving a
						// gap: parts with data, null, data are stored as 1 and 3.
						if (customXmlPart.m_Data == null)
						{
							num++;
							continue;
						}
						item.Add("item", new MemoryStream(customXmlPart.m_Data));
					}
					// Schema data goes into the same child storage as the item, so item and
					// Properties stay paired by index.
					if (customXmlPart.m_SchemaData != null)
					{
						item.Add("Properties", new MemoryStream(customXmlPart.m_SchemaData));
					}
					storage.Add(OpenXMLUtil.CvtToString(num), item);
					num++;
				}
			}
			// Without content-type properties, MsoDataStore is added only if at least one part was
			// stored; a workbook with nothing to store gets no such storage.
			if (this.prptes == null || this.prptes.Count == 0)
			{
				if (storage.Count > 0)
				{
					this._fs.Root.Add("MsoDataStore", storage);
				}
				return;
			}
			// objs maps each namespace URI to the list of its properties in collection order.
			var objs = new Hashtable();
			var properties = workbook.CustomDocumentProperties;
			// Besides grouping by namespace, each property's value is mirrored into the workbook's
			// custom document properties: an existing entry with the same name is overwritten, and
			// a missing one is added only when m_value is set.
			foreach (ContentTypeProperty contentTypeProperty in prptes)
			{
				if (contentTypeProperty.m_ns == null)
				{
					continue;
				}
				var arrayList = (ArrayList)objs[contentTypeProperty.m_ns];
				if (arrayList == null)
				{
					arrayList = new ArrayList();
					objs.Add(contentTypeProperty.m_ns, arrayList);
				}
				arrayList.Add(contentTypeProperty);
				
				if (properties[contentTypeProperty.Name] == null)
				{
					if (contentTypeProperty.m_value != null)
					{
						properties.Add(contentTypeProperty.Name, contentTypeProperty.Value);
					}
				}
				else
				{
					// This branch assigns Value whether or not m_value is set, unlike the add
					// branch above.
					properties[contentTypeProperty.Name].Value = contentTypeProperty.Value;
				}
			}
			// Schema and itemProps go into memory streams (the null names make CreateWrite use the
			// stream) under index num; with two stored parts num is 3 here, and the form templates
			// take 4.
			var item2 = new MemoryStream();
			WriteItem1(null, objs, item2);
			item2.Flush();
			var item3 = new MemoryStream();
			WriteItemProps1(null, objs, item3);
			item3.Flush();
			item = new MemoryStorage();
			item.Add("item", item2);
			item.Add("Properties", item3);
			storage.Add(OpenXMLUtil.CvtToString(num), item);
			num++;
			// The form-templates pair takes the next index. This layout has no property-value
			// part; the values are carried by the custom document properties updated above.
			item2 = new MemoryStream();
			WriteItem3(null, item2);
			item2.Flush();
			item3 = new MemoryStream();
			WriteItemProps3(null, item3);
			item3.Flush();
			item = new MemoryStorage();
			item.Add("item", item2);
			item.Add("Properties", item3);
			storage.Add(OpenXMLUtil.CvtToString(num), item);
			// Reaching this point, storage holds at least the two generated child storages, so
			// MsoDataStore is always added.
			this._fs.Root.Add("MsoDataStore", storage);
		}

		/// <summary>
		/// Returns true only when a mashup object exists and carries package data; both export
		/// paths use it to decide whether a data-mashup part is written.
		/// </summary>
		internal static bool CheckDataMashup(DataMashup mashup)
		{
			if (mashup == null || mashup.packageData == null)
				return false;

			return true;
		}

		/// <summary>
		/// Delegates serialization to ExpDataMashup and flushes so buffered output reaches the zip
		/// entry or memory stream before the caller continues.
		/// </summary>
		private void WriteMashup(XmlTextWriter writer)
		{
			ExpDataMashup mashup = new ExpDataMashup(this.workbook);
			mashup.Write(writer);
			writer.Flush();
		}

		/// <summary>
		/// Zip-package path: writes each part as customXml/itemN.xml, its schema data as
		/// customXml/itemPropsN.xml and a relationship file linking the two, then the generated
		/// content-type parts.
		/// </summary>
		internal void Write07()
		{
			int num = 1;
			CustomXmlPartCollection customXmlParts = this.workbook.m_CustomXmlParts;
			if (customXmlParts != null && customXmlParts.Count > 0)
			{
				num = 1;
				while (num <= customXmlParts.Count)
				{
					CustomXmlPart customXmlPart = customXmlParts[num - 1];
					string str = OpenXMLUtil.CvtToString(num);
					// Paths use the 1-based position, e.g. the second part becomes
					// customXml/item2.xml and, if it has schema data, customXml/itemProps2.xml.
					string path = "customXml/item" + str + ".xml";
					if (customXmlPart.IsDataMashup && @ExpCustomXml.CheckDataMashup(this.workbook._DataMashup))
					{
						var writer = PalXmlStreamUtil.CreateXmlWriter(path, this._s, true);
						this.WriteMashup(writer);
					}
					else
					{
						// Same skip as in Write03: no entry is written, but the index is consumed,
						// so later parts keep their positional numbers.
						if (customXmlPart.m_Data == null)
						{
							num++;
							continue;
						}

						Abstract07Writer.WriteData(this._s, path, customXmlPart.m_Data, 0, customXmlPart.m_Data.Length);
					}
					// Only parts with schema data get an itemProps part and a relationship file; a
					// part without it is written as a lone item file.
					if (customXmlPart.m_SchemaData != null)
					{
						// Updating is invoked before m_SchemaData is written, so any change it
						// makes to the part is reflected in the written bytes.
						customXmlPart.Updating();
						string path2 = "customXml/itemProps" + str + ".xml";
						Abstract07Writer.WriteData(this._s, path2, customXmlPart.m_SchemaData, 0, customXmlPart.m_SchemaData.Length);
						this.WriteRel("item" + str + ".xml", "itemProps" + str + ".xml");
					}
					num++;
				}
			}
			else
			{
				// With no stored parts, a workbook that still has mashup package data gets it
				// written as item1, paired with a fixed itemProps1 whose only schema reference is
				// the DataMashup namespace.
				if (_expData.Workbook._DataMashup != null && @ExpCustomXml.CheckDataMashup(this.workbook._DataMashup))
				{
					string path = "customXml/item1.xml";
					var writer = PalXmlStreamUtil.CreateXmlWriter(path, this._s, true);
					this.WriteMashup(writer);
					// The item ID in this literal is a fixed value, written the same on every
					// save.
					string s = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?>\r\n<ds:datastoreItem ds:itemID=\"{0D973319-78F4-4D24-B431-DE6F3791C010}\" xmlns:ds=\"http://schemas.openxmlformats.org/officeDocument/2006/customXml\"><ds:schemaRefs><ds:schemaRef ds:uri=\"http://schemas.microsoft.com/DataMashup\"/></ds:schemaRefs></ds:datastoreItem>";
					byte[] bytes = Encoding.UTF8.GetBytes(s);
					string path2 = "customXml/itemProps1.xml";
					Abstract07Writer.WriteData(this._s, path2, bytes, 0, bytes.Length);
					this.WriteRel("item1.xml", "itemProps1.xml");
				}
			}
			// Without content-type properties, the three generated parts and their relationship
			// files are not written.
			if (this.prptes == null || this.prptes.Count == 0)
			{
				return;
			}
			// Like Write03, this grouping skips properties with a null namespace.
			var maps = new Hashtable();
			foreach (ContentTypeProperty contentTypeProperty in this.prptes)
			{
				if (contentTypeProperty.m_ns == null)
				{
					continue;
				}
				var arrayList = (ArrayList)maps[contentTypeProperty.m_ns];
				if (arrayList == null)
				{
					arrayList = new ArrayList();
					maps.Add(contentTypeProperty.m_ns, arrayList);
				}
				arrayList.Add(contentTypeProperty);
			}
			// The three generated parts take num, num + 1 and num + 2: item1 to item3 when there
			// are no stored parts, item3 to item5 with two stored parts.
			string name = "item" + OpenXMLUtil.CvtToString(num) + ".xml";
			string text = "itemProps" + OpenXMLUtil.CvtToString(num) + ".xml";
			this.WriteItem1(name, maps, null);
			this.WriteItemProps1(text, maps, null);
			this.WriteRel(name, text);
			num++;
			name = "item" + OpenXMLUtil.CvtToString(num) + ".xml";
			text = "itemProps" + OpenXMLUtil.CvtToString(num) + ".xml";
			// Unlike Write03, the zip path also writes a part holding the property values, whose
			// itemProps lists every grouped namespace.
			this.WriteItem2(name);
			this.WriteItemProps2(text, maps);
			this.WriteRel(name, text);
			num++;
			name = "item" + OpenXMLUtil.CvtToString(num) + ".xml";
			text = "itemProps" + OpenXMLUtil.CvtToString(num) + ".xml";
			this.WriteItem3(name, null);
			this.WriteItemProps3(text, null);
			this.WriteRel(name, text);
		}

		/// <summary>
		/// Writes the property-value document: a p:properties root with a documentManagement child
		/// that holds one element per property whose name has no colon, each element declaring the
		/// property's namespace as its default namespace.
		/// </summary>
		private void WriteItem2(string name)
		{
			string path = "customXml/" + name;
			var xmlTextWriter = PalXmlStreamUtil.CreateXmlWriter(path, this._s, true);
			xmlTextWriter.WriteStartDocument(true);
			xmlTextWriter.WriteStartElement("p:properties");
			xmlTextWriter.WriteAttributeString("xmlns", "p", null, "http://schemas.microsoft.com/office/2006/metadata/properties");
			xmlTextWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
			xmlTextWriter.WriteStartElement("documentManagement");
			int num = 0;
			// Iterates prptes directly rather than the namespace groups, so properties left out of
			// the grouping for a null namespace are still visited here.
			while (num < this.prptes.Count)
			{
				ContentTypeProperty contentTypeProperty = this.prptes[num];
				string name2 = contentTypeProperty.Name;
				// Names containing ':' are left out of this part.
				if (name2.IndexOf(':') == -1)
				{
					string value = contentTypeProperty.Value;
					xmlTextWriter.WriteStartElement(null, name2, true);
					xmlTextWriter.WriteAttributeString("xmlns", null, contentTypeProperty.m_ns);
					
					// A null or empty value is written as an empty element marked xsi:nil="true",
					// using the xsi prefix declared on the root.
					if(string.IsNullOrEmpty(value))
					{
					    xmlTextWriter.WriteAttributeString("xsi:nil", "true");
                    }
					else
					{
					    // WriteRaw inserts the value without escaping, so it must already be valid
					    // XML content; a value such as a<b would produce a malformed document.
					    xmlTextWriter.WriteRaw(value);
					}
						
					
					xmlTextWriter.WriteEndElement(true);
				}
				num++;
			}
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndDocument();
			xmlTextWriter.Flush();
		}

		/// <summary>
		/// Datastore item for the property-value part: a fixed item ID, eight fixed schema
		/// references, then one reference per namespace key of maps in Hashtable enumeration order.
		/// </summary>
		private void WriteItemProps2(string name, Hashtable maps)
		{
			string path = "customXml/" + name;
			var xmlTextWriter = PalXmlStreamUtil.CreateXmlWriter(path, this._s, true);
			xmlTextWriter.WriteStartDocument(true);
			xmlTextWriter.WriteStartElement("ds:datastoreItem");
			xmlTextWriter.WriteAttributeString("ds:itemID", null, "{BBB4F38B-0799-4886-B61C-8DBB46B47F73}");
			xmlTextWriter.WriteAttributeString("xmlns", "ds", null, this.xmlnsds);
			xmlTextWriter.WriteStartElement("ds:schemaRefs", null);
			xmlTextWriter.WriteStartElement("ds:schemaRef", null);
			xmlTextWriter.WriteAttributeString("ds:uri", "http://schemas.microsoft.com/office/2006/metadata/properties");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement("ds:schemaRef", null);
			xmlTextWriter.WriteAttributeString("ds:uri", "http://purl.org/dc/elements/1.1/");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement("ds:schemaRef", null);
			xmlTextWriter.WriteAttributeString("ds:uri", "http://purl.org/dc/dcmitype/");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement("ds:schemaRef", null);
			xmlTextWriter.WriteAttributeString("ds:uri", "http://schemas.microsoft.com/office/2006/documentManagement/types");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement("ds:schemaRef", null);
			xmlTextWriter.WriteAttributeString("ds:uri", "http://purl.org/dc/terms/");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement("ds:schemaRef", null);
			xmlTextWriter.WriteAttributeString("ds:uri", "http://schemas.microsoft.com/office/infopath/2007/PartnerControls");
			xmlTextWriter.WriteEndElement();								
			xmlTextWriter.WriteStartElement("ds:schemaRef", null);
			xmlTextWriter.WriteAttributeString("ds:uri", "http://www.w3.org/XML/1998/namespace");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement("ds:schemaRef", null);
			xmlTextWriter.WriteAttributeString("ds:uri", "http://schemas.openxmlformats.org/package/2006/metadata/core-properties");
			xmlTextWriter.WriteEndElement();
			// The namespace references come from the same groups that WriteItem1 turns into
			// schemas, so both parts list the same namespaces.
			foreach (object obj in maps.Keys)
			{
				var text = (string)obj;
				xmlTextWriter.WriteStartElement("ds:schemaRef", null);
				xmlTextWriter.WriteAttributeString("ds:uri", text);
				xmlTextWriter.WriteEndElement();
			}
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndDocument();
			xmlTextWriter.Flush();
		}

		/// <summary>
		/// With ms null, the document becomes zip entry fn in _s; otherwise it is written into ms
		/// and fn is ignored. Write03 relies on the second form and passes null names.
		/// </summary>
		private Aspose.Cells.Xml.XmlTextWriter CreateWrite(String fn, MemoryStream ms)
		{
            Aspose.Cells.Xml.XmlTextWriter writer = null;
			if(ms == null)
			{
                writer = PalXmlStreamUtil.CreateXmlWriter(fn, this._s, true);
			}
			else
			{
                writer = PalXmlStreamUtil.CreateXmlWriter(ms, true);
			} 
			return writer;
		}

		/// <summary>
		/// Writes the fixed form-templates document, setting DocumentLibraryForm for Display, Edit
		/// and New; its content does not depend on any property data.
		/// </summary>
		private void WriteItem3(string name, MemoryStream ms)
		{
			string fn = "customXml/" + name;
			var xmlTextWriter = CreateWrite(fn, ms);
			xmlTextWriter.WriteStartDocument(true);
			xmlTextWriter.WriteStartElement("FormTemplates");
			xmlTextWriter.WriteAttributeString("xmlns", null, "http://schemas.microsoft.com/sharepoint/v3/contenttype/forms");
			xmlTextWriter.WriteElementString("Display", "DocumentLibraryForm");
			xmlTextWriter.WriteElementString("Edit", "DocumentLibraryForm");
			xmlTextWriter.WriteElementString("New", "DocumentLibraryForm");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndDocument();
			xmlTextWriter.Flush();
		}

		/// <summary>
		/// Datastore item for the form-templates part; it references only the forms namespace and
		/// carries its own fixed item ID.
		/// </summary>
		private void WriteItemProps3(string name, MemoryStream ms)
		{
			string fn = "customXml/" + name;
			var xmlTextWriter = CreateWrite(fn, ms);
			xmlTextWriter.WriteStartDocument(true);
			xmlTextWriter.WriteStartElement("ds:datastoreItem");
			xmlTextWriter.WriteAttributeString("ds:itemID", null, "{3847F8EF-8AAF-48C9-9DFE-A66AC49D528B}");
			xmlTextWriter.WriteAttributeString("xmlns", "ds", null, xmlnsds);
			xmlTextWriter.WriteStartElement("ds:schemaRefs", null);
			xmlTextWriter.WriteStartElement("ds:schemaRef", null);
			xmlTextWriter.WriteAttributeString("ds:uri", "http://schemas.microsoft.com/sharepoint/v3/contenttype/forms");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndDocument();
			xmlTextWriter.Flush();
		}

		/// <summary>
		/// Writes the content-type schema part. The root's first xsd:schema declares a
		/// documentManagement element that references every grouped property. It is followed by one
		/// schema per namespace defining those properties, a fixed core-properties schema and any
		/// kept raw fragments.
		/// </summary>
		private void WriteItem1(string itemName, Hashtable maps, MemoryStream ms)
		{
			string fn = "customXml/" + itemName;
			var xmlTextWriter = CreateWrite(fn, ms);
			xmlTextWriter.WriteStartDocument(true);
			xmlTextWriter.WriteStartElement("ct:contentTypeSchema");
			xmlTextWriter.WriteAttributeString("ct:_", null, "");
			xmlTextWriter.WriteAttributeString("ma:_", null, "");
			xmlTextWriter.WriteAttributeString("ma:contentTypeName", null, "Document");
			// The content type ID and version here, and the hex IDs below, are fixed literals
			// written unchanged on every save.
			xmlTextWriter.WriteAttributeString("ma:contentTypeID", null, "0x01010002CD4CE788C0924AAB9A9AF8274C3BA0");
			xmlTextWriter.WriteAttributeString("ma:contentTypeVersion", null, "4");
			xmlTextWriter.WriteAttributeString("ma:contentTypeDescription", null, "Create a new document.");
			xmlTextWriter.WriteAttributeString("ma:contentTypeScope", null, "");
			xmlTextWriter.WriteAttributeString("ma:versionID", null, "273ab99c845a0ab368c691b7cbc8d5c9");
			xmlTextWriter.WriteAttributeString("xmlns", "ct", null, "http://schemas.microsoft.com/office/2006/metadata/contentType");
			xmlTextWriter.WriteAttributeString("xmlns", "ma", null, "http://schemas.microsoft.com/office/2006/metadata/properties/metaAttributes");
			xmlTextWriter.WriteStartElement("xsd:schema", null);
			xmlTextWriter.WriteAttributeString("targetNamespace", "http://schemas.microsoft.com/office/2006/metadata/properties");
			xmlTextWriter.WriteAttributeString("ma:root", "true");
			xmlTextWriter.WriteAttributeString("ma:fieldsID", "cc735bd373cf9519d82bcfd02363e949");
			xmlTextWriter.WriteAttributeString("ns1:_", "");
			xmlTextWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
			xmlTextWriter.WriteAttributeString("xmlns", "xs", null, "http://www.w3.org/2001/XMLSchema");
			xmlTextWriter.WriteAttributeString("xmlns", "p", null, "http://schemas.microsoft.com/office/2006/metadata/properties");
			// keys is enumerated four times. The nsK prefixes declared here must line up with the
			// groups in the xsd:all loop. They do because the same unmodified Hashtable enumerates
			// in the same order each time.
			ICollection keys = maps.Keys;
			int num = 1;
			foreach (object obj in keys)
			{
				var text4 = (string)obj;
				// With namespaces A then B in enumeration order, this declares xmlns:ns1 = A and
				// xmlns:ns2 = B.
				xmlTextWriter.WriteAttributeString("xmlns", "ns" + PalFormatter.IntToStr(num), null, text4);
				num++;
			}
			foreach (object obj2 in keys)
			{
				var text5 = (string)obj2;
				xmlTextWriter.WriteStartElement("xsd:import", null);
				xmlTextWriter.WriteAttributeString("namespace", text5);
				xmlTextWriter.WriteEndElement();
			}
			xmlTextWriter.WriteStartElement("xsd:element", null);
			xmlTextWriter.WriteAttributeString("name", "properties");
			xmlTextWriter.WriteStartElement("xsd:complexType", null);
			xmlTextWriter.WriteStartElement("xsd:sequence", null);
			xmlTextWriter.WriteStartElement("xsd:element", null);
			xmlTextWriter.WriteAttributeString("name", "documentManagement");
			xmlTextWriter.WriteStartElement("xsd:complexType", null);
			xmlTextWriter.WriteStartElement("xsd:all", null);
			// num restarts at 1 and advances once per namespace, so property X in A and Z in B
			// become refs ns1:X and ns2:Z, each optional through minOccurs 0.
			num = 1;
			foreach (object obj3 in keys)
			{
				var text6 = (string)obj3;
				var arrayList = (ArrayList)maps[text6];
				foreach (object obj4 in arrayList)
				{
					var contentTypeProperty = (ContentTypeProperty)obj4;
					xmlTextWriter.WriteStartElement("xsd:element", null);
					xmlTextWriter.WriteAttributeString("ref", "ns" + PalFormatter.IntToStr(num) + ":" + contentTypeProperty.Name);
					xmlTextWriter.WriteAttributeString("minOccurs", "0");
					xmlTextWriter.WriteEndElement();
				}
				num++;
			}
			// Closes, in order, xsd:all, the inner complexType, the documentManagement element,
			// xsd:sequence, the outer complexType, the properties element and the first
			// xsd:schema; the root stays open for the schemas below.
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndElement();
			// One schema per namespace defines that namespace's properties; each imports the
			// documentManagement types and PartnerControls namespaces that its dms and pc prefixes
			// refer to.
			foreach (object obj5 in keys)
			{
				var text7 = (string)obj5;
				xmlTextWriter.WriteStartElement("xsd:schema", null);
				xmlTextWriter.WriteAttributeString("targetNamespace", text7);
				xmlTextWriter.WriteAttributeString("elementFormDefault", "qualified");
				xmlTextWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
				xmlTextWriter.WriteAttributeString("xmlns", "xs", null, "http://www.w3.org/2001/XMLSchema");
				xmlTextWriter.WriteAttributeString("xmlns", "dms", null, "http://schemas.microsoft.com/office/2006/documentManagement/types");
				xmlTextWriter.WriteAttributeString("xmlns", "pc", null, "http://schemas.microsoft.com/office/infopath/2007/PartnerControls");
				xmlTextWriter.WriteStartElement("xsd:import", null);
				xmlTextWriter.WriteAttributeString("namespace", "http://schemas.microsoft.com/office/2006/documentManagement/types");
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteStartElement("xsd:import", null);
				xmlTextWriter.WriteAttributeString("namespace", "http://schemas.microsoft.com/office/infopath/2007/PartnerControls");
				xmlTextWriter.WriteEndElement();
				var arrayList2 = (ArrayList)maps[text7];
				foreach (object obj6 in arrayList2)
				{
					var contentTypeProperty2 = (ContentTypeProperty)obj6;
					xmlTextWriter.WriteStartElement("xsd:element", null);
					xmlTextWriter.WriteAttributeString("name", contentTypeProperty2.Name);
					xmlTextWriter.WriteAttributeString("ma:index", OpenXMLUtil.CvtToString(contentTypeProperty2.Index));
					// Display name and internal name fall back to Name when unset, so both
					// attributes are present on every property element.
					xmlTextWriter.WriteAttributeString("ma:displayName", contentTypeProperty2.DisplayName == null ? contentTypeProperty2.Name : contentTypeProperty2.DisplayName);
					if (contentTypeProperty2.DefaultValue != null)
					{
						xmlTextWriter.WriteAttributeString("ma:default", contentTypeProperty2.DefaultValue);
					}
					if (contentTypeProperty2.m_format != null)
					{
						xmlTextWriter.WriteAttributeString("ma:format", contentTypeProperty2.m_format);
					}
					xmlTextWriter.WriteAttributeString("ma:internalName", contentTypeProperty2.internalName == null ? contentTypeProperty2.Name : contentTypeProperty2.internalName);
					if (contentTypeProperty2.m_isNillable)
					{
						xmlTextWriter.WriteAttributeString("nillable", "true");
					}
					// Extra attributes are copied by their stored name and value, each value cast
					// to string.
					if (contentTypeProperty2.m_OtherProperties != null)
					{
						foreach (object obj7 in contentTypeProperty2.m_OtherProperties.Keys)
						{
							var key = (string)obj7;
							xmlTextWriter.WriteAttributeString(key, (string)contentTypeProperty2.m_OtherProperties[key]);
						}
					}
					// A kept complex-type body is inserted raw inside xsd:complexType; otherwise a
					// simple type is built whose restriction base defaults to dms:Text when m_base
					// is null.
					if (contentTypeProperty2.m_keep != null)
					{
						xmlTextWriter.WriteStartElement("xsd:complexType", null);
						xmlTextWriter.WriteRaw(contentTypeProperty2.m_keep);
						xmlTextWriter.WriteEndElement();
					}
					else
					{
						xmlTextWriter.WriteStartElement("xsd:simpleType", null);
						xmlTextWriter.WriteStartElement("xsd:restriction", null);
						if (contentTypeProperty2.m_base != null)
						{
							xmlTextWriter.WriteAttributeString("base", contentTypeProperty2.m_base);
						}
						else
						{
							xmlTextWriter.WriteAttributeString("base", "dms:Text");
						}
						// Requires m_enumlist to be non-null here; each entry, cast to string,
						// becomes one enumeration value, and an empty list yields a restriction
						// with only its base.
						for (int k = 0; k < contentTypeProperty2.m_enumlist.Count; k++)
						{
							xmlTextWriter.WriteStartElement("xsd:enumeration ", null);
							xmlTextWriter.WriteAttributeString("value", (string)contentTypeProperty2.m_enumlist[k]);
							xmlTextWriter.WriteEndElement();
						}
						xmlTextWriter.WriteEndElement();
						xmlTextWriter.WriteEndElement();
					}
					xmlTextWriter.WriteEndElement();
				}
				xmlTextWriter.WriteEndElement();
			}
			// The core-properties schema is fixed text, independent of the workbook; the three
			// closes after its last element end xsd:all, the CT_coreProperties type and this
			// schema.
			xmlTextWriter.WriteStartElement("xsd:schema", null);
			xmlTextWriter.WriteAttributeString("targetNamespace", "http://schemas.openxmlformats.org/package/2006/metadata/core-properties");
			xmlTextWriter.WriteAttributeString("elementFormDefault", "qualified");
			xmlTextWriter.WriteAttributeString("attributeFormDefault", "unqualified");
			xmlTextWriter.WriteAttributeString("blockDefault", "#all");
			xmlTextWriter.WriteAttributeString("xmlns", null, "http://schemas.openxmlformats.org/package/2006/metadata/core-properties");
			xmlTextWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
			xmlTextWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
			xmlTextWriter.WriteAttributeString("xmlns", "dc", null, "http://purl.org/dc/elements/1.1/");
			xmlTextWriter.WriteAttributeString("xmlns", "dcterms", null, "http://purl.org/dc/terms/");
			xmlTextWriter.WriteAttributeString("xmlns", "odoc", null, "http://schemas.microsoft.com/internal/obd");
			xmlTextWriter.WriteStartElement("xsd:import", null);
			xmlTextWriter.WriteAttributeString("namespace", "http://purl.org/dc/elements/1.1/");
			xmlTextWriter.WriteAttributeString("schemaLocation", "http://dublincore.org/schemas/xmls/qdc/2003/04/02/dc.xsd");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement("xsd:import", null);
			xmlTextWriter.WriteAttributeString("namespace", "http://purl.org/dc/terms/");
			xmlTextWriter.WriteAttributeString("schemaLocation", "http://dublincore.org/schemas/xmls/qdc/2003/04/02/dcterms.xsd");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement("xsd:element", null);
			xmlTextWriter.WriteAttributeString("name", "coreProperties");
			xmlTextWriter.WriteAttributeString("type", "CT_coreProperties");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement("xsd:complexType ", null);
			xmlTextWriter.WriteAttributeString("name", "CT_coreProperties");
			xmlTextWriter.WriteStartElement("xsd:all ", null);
			xmlTextWriter.WriteStartElement("xsd:element", null);
			xmlTextWriter.WriteAttributeString("ref", "dc:creator");
			xmlTextWriter.WriteAttributeString("minOccurs", "0");
			xmlTextWriter.WriteAttributeString("maxOccurs", "1");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement("xsd:element", null);
			xmlTextWriter.WriteAttributeString("ref", "dcterms:created");
			xmlTextWriter.WriteAttributeString("minOccurs", "0");
			xmlTextWriter.WriteAttributeString("maxOccurs", "1");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement("xsd:element", null);
			xmlTextWriter.WriteAttributeString("ref", "dc:identifier");
			xmlTextWriter.WriteAttributeString("minOccurs", "0");
			xmlTextWriter.WriteAttributeString("maxOccurs", "1");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement("xsd:element", null);
			xmlTextWriter.WriteAttributeString("name", "contentType");
			xmlTextWriter.WriteAttributeString("minOccurs", "0");
			xmlTextWriter.WriteAttributeString("maxOccurs", "1");
			xmlTextWriter.WriteAttributeString("type", "xsd:string");
			xmlTextWriter.WriteAttributeString("ma:index", "0");
			xmlTextWriter.WriteAttributeString("ma:displayName", "Content Type");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement("xsd:element", null);
			xmlTextWriter.WriteAttributeString("ref", "dc:title");
			xmlTextWriter.WriteAttributeString("minOccurs", "0");
			xmlTextWriter.WriteAttributeString("maxOccurs", "1");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement("xsd:element", null);
			xmlTextWriter.WriteAttributeString("ref", "dc:subject");
			xmlTextWriter.WriteAttributeString("minOccurs", "0");
			xmlTextWriter.WriteAttributeString("maxOccurs", "1");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement("xsd:element", null);
			xmlTextWriter.WriteAttributeString("ref", "dc:description");
			xmlTextWriter.WriteAttributeString("minOccurs", "0");
			xmlTextWriter.WriteAttributeString("maxOccurs", "1");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement("xsd:element", null);
			xmlTextWriter.WriteAttributeString("name", "keywords");
			xmlTextWriter.WriteAttributeString("minOccurs", "0");
			xmlTextWriter.WriteAttributeString("maxOccurs", "1");
			xmlTextWriter.WriteAttributeString("type", "xsd:string");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement("xsd:element", null);
			xmlTextWriter.WriteAttributeString("ref", "dc:language");
			xmlTextWriter.WriteAttributeString("minOccurs", "0");
			xmlTextWriter.WriteAttributeString("maxOccurs", "1");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement("xsd:element", null);
			xmlTextWriter.WriteAttributeString("name", "category");
			xmlTextWriter.WriteAttributeString("minOccurs", "0");
			xmlTextWriter.WriteAttributeString("maxOccurs", "1");
			xmlTextWriter.WriteAttributeString("type", "xsd:string");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement("xsd:element", null);
			xmlTextWriter.WriteAttributeString("name", "version");
			xmlTextWriter.WriteAttributeString("minOccurs", "0");
			xmlTextWriter.WriteAttributeString("maxOccurs", "1");
			xmlTextWriter.WriteAttributeString("type", "xsd:string");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement("xsd:element", null);
			xmlTextWriter.WriteAttributeString("name", "revision");
			xmlTextWriter.WriteAttributeString("minOccurs", "0");
			xmlTextWriter.WriteAttributeString("maxOccurs", "1");
			xmlTextWriter.WriteAttributeString("type", "xsd:string");
			xmlTextWriter.WriteStartElement("xsd:annotation", null);
			xmlTextWriter.WriteElementString("xsd:documentation", "This value indicates the number of saves or revisions. The application is responsible for updating this value after each revision.");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement("xsd:element", null);
			xmlTextWriter.WriteAttributeString("name", "lastModifiedBy");
			xmlTextWriter.WriteAttributeString("minOccurs", "0");
			xmlTextWriter.WriteAttributeString("maxOccurs", "1");
			xmlTextWriter.WriteAttributeString("type", "xsd:string");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement("xsd:element", null);
			xmlTextWriter.WriteAttributeString("ref", "dcterms:modified");
			xmlTextWriter.WriteAttributeString("minOccurs", "0");
			xmlTextWriter.WriteAttributeString("maxOccurs", "1");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement("xsd:element", null);
			xmlTextWriter.WriteAttributeString("name", "contentStatus");
			xmlTextWriter.WriteAttributeString("minOccurs", "0");
			xmlTextWriter.WriteAttributeString("maxOccurs", "1");
			xmlTextWriter.WriteAttributeString("type", "xsd:string");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndElement();
			// Kept fragments are appended raw after the generated schemas and before the root
			// closes, so each must be well-formed XML content on its own.
			if (this.prptes._kept != null)
			{
				foreach (string s in this.prptes._kept)
				{
					xmlTextWriter.WriteRaw(s);
				}
			}
			// Closes the ct:contentTypeSchema root opened at the top of the method.
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndDocument();
			xmlTextWriter.Flush();
		}

		/// <summary>
		/// Datastore item for the content-type schema part: four fixed references, one per grouped
		/// namespace, then six more fixed references, under its own fixed item ID.
		/// </summary>
		private void WriteItemProps1(string name, Hashtable maps, MemoryStream ms)
		{
			string fn = "customXml/" + name;
			var xmlTextWriter = CreateWrite(fn, ms);
			xmlTextWriter.WriteStartDocument(true);
			xmlTextWriter.WriteStartElement("ds:datastoreItem");
			xmlTextWriter.WriteAttributeString("ds:itemID", null, "{CFA01330-14A1-4347-A117-D4993E0979C9}");
			xmlTextWriter.WriteAttributeString("xmlns", "ds", null, xmlnsds);
			xmlTextWriter.WriteStartElement("ds:schemaRefs", null);
			xmlTextWriter.WriteStartElement("ds:schemaRef", null);
			xmlTextWriter.WriteAttributeString("ds:uri", "http://schemas.microsoft.com/office/2006/metadata/contentType");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement("ds:schemaRef", null);
			xmlTextWriter.WriteAttributeString("ds:uri", "http://schemas.microsoft.com/office/2006/metadata/properties/metaAttributes");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement("ds:schemaRef", null);
			xmlTextWriter.WriteAttributeString("ds:uri", "http://www.w3.org/2001/XMLSchema");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement("ds:schemaRef", null);
			xmlTextWriter.WriteAttributeString("ds:uri", "http://schemas.microsoft.com/office/2006/metadata/properties");
			xmlTextWriter.WriteEndElement();
			foreach (object obj in maps.Keys)
			{
				string text = (string)obj;
				xmlTextWriter.WriteStartElement("ds:schemaRef", null);
				xmlTextWriter.WriteAttributeString("ds:uri", text);
				xmlTextWriter.WriteEndElement();
			}
			xmlTextWriter.WriteStartElement("ds:schemaRef", null);
			xmlTextWriter.WriteAttributeString("ds:uri", "http://schemas.microsoft.com/office/2006/documentManagement/types");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement("ds:schemaRef", null);
			xmlTextWriter.WriteAttributeString("ds:uri", "http://schemas.microsoft.com/office/infopath/2007/PartnerControls");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement("ds:schemaRef", null);
			xmlTextWriter.WriteAttributeString("ds:uri", "http://schemas.openxmlformats.org/package/2006/metadata/core-properties");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement("ds:schemaRef", null);
			xmlTextWriter.WriteAttributeString("ds:uri", "http://purl.org/dc/elements/1.1/");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement("ds:schemaRef", null);
			xmlTextWriter.WriteAttributeString("ds:uri", "http://purl.org/dc/terms/");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement("ds:schemaRef", null);
			xmlTextWriter.WriteAttributeString("ds:uri", "http://schemas.microsoft.com/internal/obd");
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndDocument();
			xmlTextWriter.Flush();
		}

		/// <summary>
		/// Writes customXml/_rels/&lt;item&gt;.rels with a single relationship from the item to its
		/// itemProps part. The target is a bare file name in the same customXml folder. rId1 does
		/// not clash because each item gets its own rels file.
		/// </summary>
		private void WriteRel(string itemName, string itemPropName)
		{
			var arrayList = new ArrayList();
			var dataRelationship = new DataRelationship();
			dataRelationship.Id = "rId1";
			dataRelationship.Type = this.customXmlPropsRel;
			dataRelationship.Target = itemPropName;
			arrayList.Add(dataRelationship);
			string path = "customXml/_rels/" + itemName + ".rels";
			var writer = PalXmlStreamUtil.CreateXmlWriter(path, this._s, true);
			ExpRelationships.WriteRelations(writer, arrayList);
			writer.Flush();
		}

		/// <summary>
		/// Zip output for the package path; set only by the DataExpWhole constructor.
		/// </summary>
		[CXXRawPointerMember]
		internal ZipOutputStream _s;

		/// <summary>
		/// Storage-tree target; when non-null, Write takes the Write03 path.
		/// </summary>
		[CXXRawPointerMember]
		internal FileSystem _fs;

		/// <summary>
		/// Set only by the zip constructor; Write07 reads the workbook's mashup through it when
		/// there are no stored parts.
		/// </summary>
		[CXXRawPointerMember]
		private DataExpWhole _expData;

		/// <summary>
		/// Namespace URI bound to the ds prefix in every datastoreItem written here.
		/// </summary>
		private string xmlnsds;

		/// <summary>
		/// Relationship type used in every rels file written by WriteRel.
		/// </summary>
		private string customXmlPropsRel;

		[CXXRawPointerMember]
		internal Workbook workbook;

		/// <summary>
		/// Content-type properties read by every generated part; Write03 also pushes their values
		/// into the workbook's custom document properties.
		/// </summary>
		[CXXRawPointerMember]
		internal ContentTypePropertyCollection prptes;
	}
}
