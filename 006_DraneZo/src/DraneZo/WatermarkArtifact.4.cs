/*
 * Builds watermark text artifacts and writes their content into an XForm as a compressed XML
 * stream. Init runs from both constructors and sets a default text state: font from hcpm, size 10
 * and black. WriteXmlContent nests dictionaries under the form's resources and builds an XML
 * document from Lines, the font, the colour, an optional text node and the rotation. It then
 * Flate-encodes the document into a content group and links that group from the inner dictionary
 * as the last step.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using DraneZo.Facades;
using DraneZo.Text;
namespace DraneZo
{
    /// <summary>
    /// Watermark artifact
    /// </summary>
    public class WatermarkArtifact : Artifact
    {
        /// <summary>
        /// Default size that Init copies into the text state and that WriteXmlContent writes in the
        /// fonts node.
        /// </summary>
        private float _fontSize = 10f;

        public WatermarkArtifact()
            : base(ArtifactType.Pagination, ArtifactSubtype.Watermark)
        {
            Init();
        }

        internal WatermarkArtifact(ArtifactCollection coll, ArtifactKind kind, List<Operator> ops, INameValueMap doc)
            : base(coll, kind, ops, doc)
        {
            Init();
        }

        private void Init()
        {
            // Replaces any earlier text state, so both constructors start from the same default
            // font, size and colour.
            hcnl = new TextState();
            hcnl.Font = hcpm();
            hcnl.FontSize = _fontSize;
            hcnl.ForegroundColor = Color.Black;
        }

        #region Artifact Members

        internal override Artifact CreateInstance()
        {
            return new WatermarkArtifact();
        }

        internal override Artifact Clone()
        {
            return (WatermarkArtifact)base.Clone();
        }

        internal override void WriteXmlContent(XForm form)
        {
            INameValueMap resources = form.hkov.__n1fc074184ec6d0c8d1fa7a2c();
            IDocumentContext context = resources;

            // The inner dictionary goes inside the outer one, and the outer one into the
            // resources; the inner one later also receives the reference to the content group.
            ActionDictionary innerDictionary = new ActionDictionary(resources);
            innerDictionary.__n6ef9a7d31799fd4990cacc3a(StringTable3.fnyf(-1480034818), new PdfName(StringTable3.fnyf(-1480395451)));
            ActionDictionary outerDictionary = new ActionDictionary(resources);
            outerDictionary.__n6ef9a7d31799fd4990cacc3a(StringTable3.fnyf(-1480133769), innerDictionary);
            resources.__n6ef9a7d31799fd4990cacc3a(StringTable3.fnyf(-1479703638), outerDictionary);
            ContentGroup contentGroup = new ContentGroup(resources);

            //create xml file with watermark text and text state information
            XmlDocument doc = new XmlDocument();
            XmlNode textNode = doc.CreateElement("text");

            StringBuilder text = new StringBuilder();

            // Lines are joined with '\n' only between entries, so ["A","B"] becomes "A\nB", and no
            // Lines gives empty text.
            foreach (var line in Lines)
            {
                if (text.Length > 0)
                    text.Append('\n');
                text.Append(line);
            }

            // InnerText replaces all child nodes, so it has to be set before the fonts, color,
            // text and rotate nodes are appended.
            textNode.InnerText = text.ToString();

            if (hcnl != null)
            {
                XmlNode stateInfoNode = doc.CreateElement("fonts");

                XmlAttribute nameAttr = doc.CreateAttribute("name");
                // Without a font, the name attribute is still appended but gets no value.
                if (hcnl.GetFont() != null)
                {
                    nameAttr.Value = hcnl.GetFont().FontName;
                }
                XmlAttribute sizeAttr = doc.CreateAttribute("size");
                // Invariant culture keeps the decimal point fixed, for example "10.5" rather than
                // "10,5".
                sizeAttr.Value = hcnl.FontSize.ToString(CultureInfo.InvariantCulture);

                stateInfoNode.Attributes.Append(nameAttr);
                stateInfoNode.Attributes.Append(sizeAttr);

                textNode.AppendChild(stateInfoNode);
            }

            XmlNode colorNode = doc.CreateElement("color");

            XmlAttribute rAttr = doc.CreateAttribute("r");
            XmlAttribute gAttr = doc.CreateAttribute("g");
            XmlAttribute bAttr = doc.CreateAttribute("b");


            if (hcnl != null)
            {
                // Channels are scaled from 0–255 to 0–1, for example R = 128 gives 128/255 ≈ 0.502
                // and R = 255 gives "1".
                rAttr.Value = (hcnl.ForegroundColor.ToRgb().R / 255d).ToString(CultureInfo.InvariantCulture);
                gAttr.Value = (hcnl.ForegroundColor.ToRgb().G / 255d).ToString(CultureInfo.InvariantCulture);
                bAttr.Value = (hcnl.ForegroundColor.ToRgb().B / 255d).ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                // With no text state the colour falls back to 0, 0, 0.
                rAttr.Value = "0";
                gAttr.Value = "0";
                bAttr.Value = "0";
            }

            colorNode.Attributes.Append(rAttr);
            colorNode.Attributes.Append(gAttr);
            colorNode.Attributes.Append(bAttr);

            textNode.AppendChild(colorNode);

            // The nested text node appears only when hcno is set; its lines attribute stays empty.
            if (hcno != null)
            {
                XmlNode textStringNode = doc.CreateElement("text");

                XmlAttribute textLinesAttr = doc.CreateAttribute("lines");
                XmlAttribute textAttr = doc.CreateAttribute("name");

                textLinesAttr.Value = string.Empty;
                textAttr.Value = StringTable3.fnyf(-1480108918);

                textStringNode.Attributes.Append(textLinesAttr);
                textStringNode.Attributes.Append(textAttr);

                textNode.AppendChild(textStringNode);
            }

            XmlNode rotateNode = doc.CreateElement("rotate");
            XmlAttribute valueAttr = doc.CreateAttribute("value");
            valueAttr.Value = hcnz.ToString(CultureInfo.InvariantCulture);

            rotateNode.Attributes.Append(valueAttr);

            textNode.AppendChild(rotateNode);

            doc.AppendChild(textNode);

            var ms = new MemoryStream();
            // Save writes the document into the memory stream, and ToArray below reads all of it
            // whatever the stream position is.
            doc.Save(ms);

            IStreamFilter filter = FilterFactory.ezms(CodecKind.Flate);
            IDigestProvider encoder = CodecFactory.csuf(CodecKind.Flate);
            INameValueMap streamDictionary = new ActionDictionary(resources);

            // The returned bytes are the Flate output, and they become the stream body together
            // with the dictionary passed in.
            byte[] filteredContents = encoder.ComputeHash(ms.ToArray(), new object[] { streamDictionary });
            contentGroup.__n24d01e4857c655c8326cec10().__n64b48983a50694b43f646cd4(filter, streamDictionary, new MemoryStream(filteredContents));
            // The reference is added only after the content group's stream has been written, so it
            // always points to finished content.
            innerDictionary.__n6ef9a7d31799fd4990cacc3a(StringTable3.fnyf(-1480108736),
                new PdfReference(context, context.Scope().__naddaae1762dc0d2ae0edebec(), 0, contentGroup));
        }

        #endregion
    }
}
