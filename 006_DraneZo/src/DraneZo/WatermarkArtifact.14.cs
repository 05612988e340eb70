/*
 * Writes a watermark artifact into a form as an XML description stored in a resource stream. Both
 * constructors give the artifact an Arial, black text state at the default size. WriteXmlContent
 * nests a new dictionary inside the form's resources, builds XML from the text lines, font, size,
 * colour, an image placeholder and the rotation, and runs the serialized bytes through the XML
 * transformer and codec. The resulting stream object is then stored in the innermost dictionary.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using DraneZo.Text;

namespace DraneZo;

public class WatermarkArtifact : Artifact
{
    /// <summary>
    /// This is the default size that InitializeTextState copies into the text state; later changes
    /// to the field do not update an existing text state.
    /// </summary>
    private float _fontSize = 10f;

    public WatermarkArtifact()
        : base(ArtifactType.Pagination, ArtifactSubtype.Watermark)
    {
        // WriteXmlContent reads font, size and colour from gwod, so both constructors initialise
        // it.
        InitializeTextState();
    }

    internal WatermarkArtifact(ArtifactCollection artifacts, ArtifactCategory top, List<Operator> operators, IAttributeMap4 resources)
        : base(artifacts, top, operators, resources)
    {
        InitializeTextState();
    }

    private void InitializeTextState()
    {
        gwod = new TextState();
        gwod.Font = FontRepository.FindFont("Arial", true);
        gwod.FontSize = _fontSize;
        gwod.ForegroundColor = Color.Black;
    }

    internal override Artifact __nbef27147c480c97a7fad600a()
    {
        // Returns a fresh artifact with default settings instead of copying this one.
        return new WatermarkArtifact();
    }

    internal override Artifact __ne4c434b59a5a2f4b9defed18()
    {
        return (WatermarkArtifact)base.__ne4c434b59a5a2f4b9defed18();
    }

    internal override void WriteXmlContent(XForm a)
    {
        // The form's resources serve both as the parent document for each new dictionary and as
        // the place where the nested entries are stored.
        IAttributeMap4 formResources = a.heek.__n6dbbe2eebf78226b9dd674f4();
        IDocumentNode3 document = formResources;
        DictionaryObject xmlEntry = new DictionaryObject(document);
        // xmlEntry receives a name entry now and the encoded stream at the end of this method; it
        // sits inside propertyDictionary, which is stored in formResources.
        xmlEntry.Put(StringTable.aeqn(-566728437), new NameObject(StringTable.aeqn(-567089453)));
        DictionaryObject propertyDictionary = new DictionaryObject(document);
        propertyDictionary.Put(StringTable.aeqn(-566835948), xmlEntry);
        formResources.Put(StringTable.aeqn(-566370266), propertyDictionary);
        PdfStreamWriter streamWriter = new PdfStreamWriter(document);
        XmlDocument xmlDocument = new XmlDocument();
        XmlNode xmlNode = xmlDocument.CreateElement("watermark");
        if (gwoc != null)
        {
            // Lines are joined with "\n" without a leading separator, so {"DRAFT","COPY"} gives
            // "DRAFT\nCOPY". Because the check is on the accumulated text, leading empty items add
            // no separator.
            string text = string.Empty;
            foreach (string item in gwoc)
            {
                if (text != string.Empty)
                {
                    text += "\n";
                }

                text += item;
            }

            xmlNode.InnerText = text;
        }

        if (gwod != null)
        {
            XmlNode xmlNode2 = xmlDocument.CreateElement("watermarktextstate");
            XmlAttribute xmlAttribute = xmlDocument.CreateAttribute(StringTable.aeqn(-566595353));
            // When hdto() is null, the font attribute is still appended but keeps its default
            // value.
            if (gwod.hdto() != null)
            {
                xmlAttribute.Value = gwod.hdto().FontName;
            }

            XmlAttribute xmlAttribute2 = xmlDocument.CreateAttribute("fontsize");
            // The invariant culture keeps "." as the decimal point whatever the locale, so 10.5 is
            // written as "10.5".
            xmlAttribute2.Value = gwod.FontSize.ToString(CultureInfo.InvariantCulture);
            xmlNode2.Attributes.Append(xmlAttribute);
            xmlNode2.Attributes.Append(xmlAttribute2);
            xmlNode.AppendChild(xmlNode2);
        }

        XmlNode xmlNode3 = xmlDocument.CreateElement("watermarkcolor");
        XmlAttribute xmlAttribute3 = xmlDocument.CreateAttribute("R");
        XmlAttribute xmlAttribute4 = xmlDocument.CreateAttribute("G");
        XmlAttribute xmlAttribute5 = xmlDocument.CreateAttribute("B");
        if (gwod != null)
        {
            // Each channel is scaled from 0–255 to 0–1; for example, R 255 gives "1" and R 0 gives
            // "0". The colour element is written even without a text state, with all zeros.
            xmlAttribute3.Value = (gwod.ForegroundColor.ToRgb()
                .R / 255.0)
                .ToString(CultureInfo.InvariantCulture);
            xmlAttribute4.Value = (gwod.ForegroundColor.ToRgb()
                .G / 255.0)
                .ToString(CultureInfo.InvariantCulture);
            xmlAttribute5.Value = (gwod.ForegroundColor.ToRgb()
                .B / 255.0)
                .ToString(CultureInfo.InvariantCulture);
        }
        else
        {
            xmlAttribute3.Value = "0";
            xmlAttribute4.Value = "0";
            xmlAttribute5.Value = "0";
        }

        xmlNode3.Attributes.Append(xmlAttribute3);
        xmlNode3.Attributes.Append(xmlAttribute4);
        xmlNode3.Attributes.Append(xmlAttribute5);
        xmlNode.AppendChild(xmlNode3);
        // Only a placeholder element with a fixed file name and an empty name is written; no image
        // data is emitted here.
        if (gwog != null)
        {
            XmlNode xmlNode4 = xmlDocument.CreateElement("watermarkimage");
            XmlAttribute xmlAttribute6 = xmlDocument.CreateAttribute(StringTable.aeqn(-566595353));
            XmlAttribute xmlAttribute7 = xmlDocument.CreateAttribute("name");
            xmlAttribute7.Value = string.Empty;
            xmlAttribute6.Value = "watermarkimage.jpg";
            xmlNode4.Attributes.Append(xmlAttribute7);
            xmlNode4.Attributes.Append(xmlAttribute6);
            xmlNode.AppendChild(xmlNode4);
        }

        XmlNode xmlNode5 = xmlDocument.CreateElement("rotation");
        XmlAttribute xmlAttribute8 = xmlDocument.CreateAttribute("angle");
        // The rotation angle is written in invariant form, the same as the font size.
        xmlAttribute8.Value = gwor.ToString(CultureInfo.InvariantCulture);
        xmlNode5.Attributes.Append(xmlAttribute8);
        xmlNode.AppendChild(xmlNode5);
        xmlDocument.AppendChild(xmlNode);
        // The saved XML bytes go through the transformer with a fresh resources dictionary; the
        // output is then written into streamWriter with the XML codec and that same dictionary.
        MemoryStream memoryStream = new MemoryStream();
        xmlDocument.Save(memoryStream);
        IStreamCodec codec = ObjectFactory.gfyv(ObjectKind.Xml);
        IBinaryTransformer transformer = CodecFactory.byxs(ObjectKind.Xml);
        IAttributeMap4 resources = new DictionaryObject(document);
        byte[] data = transformer.__n5fee2c3deaf93e86e1a2047b(memoryStream.ToArray(), new object[] { resources });
        streamWriter.__n8192ba53d2a7ccfde259b7a6()
            .__n42db98bb2d00e85e66b4f7d9(codec, resources, new MemoryStream(data));
        // Attaches the stream written above to xmlEntry under the final key.
        xmlEntry.Put(
            StringTable.aeqn(-566842776),
            new PdfStreamObject(document, document.GetOptions().__nac7cea6fac524d8ed3d7960f(), 0, streamWriter));
    }
}
