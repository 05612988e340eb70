using DraneZo;
using DraneZo.Annotations;

/// <summary>
/// Writes a document's annotations or form values as FDF-style XML. The writer is flushed but never
/// closed, so the caller keeps ownership of the stream.
/// </summary>
internal sealed class FormXmlExporter
{
    public static void SaveAnnotations(System.IO.Stream output, DraneZo.Document pdfDocument, int start = 1, int end = int.MaxValue)
    {
        // Validate the parameters
        if (output == null)
            throw new System.ArgumentNullException("output");
        if (pdfDocument == null)
            throw new System.ArgumentNullException("pdfDocument");

        // XmlTextWriter writes UTF-8, while the root element declares WinEncoding ISO-8859-1; the
        // attribute is only written out and does not change the output bytes.
        System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(output, System.Text.Encoding.UTF8);
        writer.Formatting = System.Xml.Formatting.Indented;

        writer.WriteStartDocument();
        writer.WriteStartElement("FDFDoc");
        writer.WriteAttributeString("xmlns", "http://ns.adobe.com/fdf/1.0/");
        writer.WriteAttributeString("WinEncoding", "ISO-8859-1");
        if (pdfDocument.FileName != null)
        {
            writer.WriteStartElement("Source");
            writer.WriteAttributeString("File", pdfDocument.FileName);
            writer.WriteEndElement();
        }
        if (pdfDocument.Id != null)
        {
            writer.WriteStartElement("Ids");
            writer.WriteAttributeString("Original", pdfDocument.Id.Original);
            writer.WriteAttributeString("Modified", pdfDocument.Id.Modified);
            writer.WriteEndElement();
        }
        writer.WriteStartElement("Annots");
        // Pages are visited in document order and annotations in page order, so that is the order
        // of the output.
        foreach (Page page in pdfDocument.Pages)
        {
            // Only pages start to end are written; by default that is every page.
            if (page.Number < start || page.Number > end)
                continue;
            foreach (Annotation annot in page.Annotations)
            {
                // Popup annotations are skipped and are not written on their own.
                if (!(annot is PopupAnnotation))
                    annot.WriteFdf(writer);
            }
        }
        writer.WriteEndElement();
        writer.WriteEndElement();
        writer.WriteEndDocument();
        writer.Flush();
    }
    /// <summary>
    /// Walks the XFA template and writes one field element per named subform or field instance.
    /// Paths take the form "form1[0].Page1[0].TextField[0]", and unnamed nodes pass their parent's
    /// path down unchanged.
    /// </summary>
    static void VerifyXfaData(System.Xml.XmlNodeList nodes, System.Xml.XmlTextWriter writer, string basePath, DraneZo.Document pdfDoc)
    {
        System.Xml.XmlNode node = null;
        foreach (System.Xml.XmlNode tempNode in nodes)
        {
            node = tempNode;
            if (node.NodeType != System.Xml.XmlNodeType.Element)
                continue;

            // Suppose current node is subform or field
            if (node.Name == "subform" || node.Name == "field")
            {
                // Loop for repeated subform or field
                int index = 0;
                string pdfFieldName = null;
                string fieldName = null;
                string fieldPath = basePath;
                if (node.Attributes != null)
                {
                    if (node.Attributes["name"] != null)
                    {
                        pdfFieldName = node.Attributes["name"].Value;
                    }
                }
                // Instance 0 is always written. Later indexes continue only while the form's hide
                // check returns true for the built path, and the loop stops after index 999.
                do
                {
                    // Concat node name and Index to build full data path, like "form1[0].Page1[0].TextField[0]"
                    if (pdfFieldName != null)
                    {
                        fieldName = System.String.Format("{0}[{1}]", pdfFieldName, index);
                        // At the top level there is no base path, so the name alone is used, for
                        // example "form1[0]" rather than ".form1[0]".
                        if (basePath == string.Empty || basePath == null)
                            fieldPath = fieldName;
                        else
                            fieldPath = basePath + "." + fieldName;
                    }

                    // Break while we meet the end of repeated subform or field
                    if (index > 0 && (pdfFieldName == null || !pdfDoc.Form.XFA.hide(fieldPath)))
                        break;

                    if (pdfFieldName != null)
                    {
                        writer.WriteStartElement("field");
                        writer.WriteAttributeString("name", fieldName);
                    }

                    // If it is subform, continue to retrieve child node
                    if (node.Name == "subform")
                    {
                        if (pdfFieldName != null)
                            writer.WriteStartElement("subform");

                        // An unnamed subform writes no wrapper of its own, so its children are
                        // written into the enclosing element.
                        VerifyXfaData(node.ChildNodes, writer, fieldPath, pdfDoc);
                        if (pdfFieldName != null)
                            writer.WriteEndElement();
                    }
                    // Else the node is field, save the field value
                    else if (node.Name == "field")
                    {
                        string fieldValue = pdfDoc.Form.XFA[fieldPath];
                        // Empty and null values produce no value element, so the field element is
                        // written with no content.
                        if ((fieldValue != string.Empty && fieldValue != null))
                        {
                            writer.WriteStartElement("value");
                            writer.WriteString(fieldValue);
                            writer.WriteEndElement();
                        }
                    }
                    if (pdfFieldName != null)
                        writer.WriteEndElement();

                    index++;
                } while (index < 1000);
            }
            else
                VerifyXfaData(node.ChildNodes, writer, basePath, pdfDoc);
        }
    }
    /// <summary>
    /// Writes the XFA data section. Repeated sibling element names are numbered in order, so two
    /// "item" siblings become "item[0]" and "item[1]".
    /// </summary>
    static void VerifyData(System.Xml.XmlNodeList nodes, System.Xml.XmlTextWriter writer)
    {
        System.Xml.XmlNode node = null;
        // The counts are kept per call, so the numbering restarts at each level of nesting.
        System.Collections.Generic.Dictionary<object, object> dic = new System.Collections.Generic.Dictionary<object, object>();
        foreach (System.Xml.XmlNode tempNode in nodes)
        {
            node = tempNode;
            if (node.NodeType != System.Xml.XmlNodeType.Element)
                continue;

            writer.WriteStartElement("field");

            // With element name as key, save the current count of current field
            int index = 0;
            if (dic.ContainsKey(node.Name))
                index = (int)dic[node.Name];
            writer.WriteAttributeString("name", System.String.Format("{0}[{1}]", node.Name, index));
            index++;
            dic[node.Name] = index;

            // Check the node is leaf or not in the data section of XFA file
            // Next node is subform if not leaf
            if (IsNotLeaf(node))
            {
                writer.WriteStartElement("subform");
                VerifyData(node.ChildNodes, writer); // Recursive call
                writer.WriteEndElement();
            }
            else
            {
                // Next node is field if it's the leaf
                string fieldName = string.Empty;
                // Only the first child's text is taken. An element with no children writes an
                // empty value element.
                if (node.FirstChild != null)
                    fieldName = node.FirstChild.InnerText;
                writer.WriteStartElement("value");
                writer.WriteString(fieldName);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }
    /// <summary>
    /// A node counts as non-leaf only if it has an element child; text and comment children alone
    /// make it a leaf.
    /// </summary>
    static bool IsNotLeaf(System.Xml.XmlNode tn)
    {
        bool notLeaf = false;
        if (tn.HasChildNodes)
        {
            foreach (System.Xml.XmlNode nodeItem in tn.ChildNodes)
            {
                if (nodeItem.NodeType == System.Xml.XmlNodeType.Element)
                {
                    notLeaf = true;
                    break;
                }
            }
        }

        return notLeaf;
    }
    /// <summary>
    /// Check boxes are written as "Yes" or "Off", and a null value becomes an empty string.
    /// </summary>
    static string GetValue(DraneZo.Forms.Field field)
    {
        string value = field.Value;

        if (field is DraneZo.Forms.CheckboxField)
            value = ((field as DraneZo.Forms.CheckboxField).Checked) ? "Yes" : "Off";

        if (value == null)
            value = string.Empty;

        return value;
    }
    static void VerifyForm(System.Collections.Generic.ICollection<DraneZo.Annotations.WidgetAnnotation> fields, System.Xml.XmlTextWriter writer)
    {
        DraneZo.Forms.Field field = null;
        foreach (DraneZo.Forms.Field tmp in fields)
        {
            field = tmp;
            // Button fields have no data value and are left out.
            if (field is DraneZo.Forms.ButtonField)
                continue;

            writer.WriteStartElement("field");
            writer.WriteAttributeString("name", field.PartialName);
            if (field.IsGroup)
            {
                // A group field is passed back in as the collection of its children, which nest
                // inside its own field element.
                VerifyForm(field, writer);
            }
            else
            {
                writer.WriteStartElement("value");
                writer.WriteString(GetValue(field));
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }
    }
    public static void SaveFormData(System.IO.Stream output, DraneZo.Document pdfDocument)
    {
        System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(output, System.Text.Encoding.UTF8);
        writer.Formatting = System.Xml.Formatting.Indented;
        writer.WriteStartDocument();
        writer.WriteStartElement("FDFDoc");
        writer.WriteAttributeString("xmlns", "http://ns.adobe.com/fdf/1.0/");
        writer.WriteAttributeString("WinEncoding", "ISO-8859-1");

        writer.WriteStartElement("subform");
        if (pdfDocument.Form.HasXfa)
        {
            // The selected node is not used; only the template walk below writes output.
            if (pdfDocument.Form.XfaData.Datasets != null)
                pdfDocument.Form.XfaData.Datasets.SelectSingleNode("//data", pdfDocument.Form.XfaData.NamespaceManager);
            VerifyXfaData(pdfDocument.Form.XFA.Template.ChildNodes, writer, System.String.Empty, pdfDocument);
        }
        else
        {
            VerifyForm(pdfDocument.Form, writer);
        }

        writer.WriteEndElement();
        writer.WriteEndDocument();
        writer.Flush();
    }
}
