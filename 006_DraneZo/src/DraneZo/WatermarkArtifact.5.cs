/*
 * Creates a watermark artifact whose text state defaults to the default font, size 10 and black.
 * WriteAppearance describes the artifact as an XML document holding its lines, font name and size,
 * fill colour, an optional line bounding box entry and its rotation. That XML is Flate-encoded
 * into a new stream object. The stream is referenced from a metadata dictionary nested inside a
 * container added to the appearance's resources.
 */
using System.Text;
using System.Globalization;
using System.Xml;
using System.IO;
using DraneZo.Operators;

namespace DraneZo
{
    /// <summary>
    /// Implements artifact drawn as ordinary watermark.
    /// </summary>
    public class WatermarkArtifact : Artifact
    {
        /// <summary>
        /// The field initializer runs before the constructor body, so Init always sees 10 here.
        /// </summary>
        private float _fontSize = 10;

        /// <summary>
        /// Initializes new instance of watermark artifact.
        /// </summary>
        public WatermarkArtifact()
            : base(ArtifactType.Pagination, ArtifactSubtype.Watermark)
        {
            // Init runs after the base constructor, so it overwrites any text state the base set.
            Init();
        }

        internal WatermarkArtifact(
            ArtifactCollection parent,
            Artifact.SubtypeName subtype,
            System.Collections.Generic.List<Operator> operators,
            IObjectDictionary resources)
            : base(parent, subtype, operators, resources)
        {
            Init();
        }

        private void Init()
        {
            _textState = new DraneZo.Text.TextState();
            _textState.Font = GetDefaultFont();
            _textState.FontSize = _fontSize;
            _textState.ForegroundColor = Color.Black;
        }

        internal override Artifact CreateInstance()
        {
            return new WatermarkArtifact();
        }

        internal override Artifact Clone()
        {
            // The cast throws if the base clone is not a WatermarkArtifact.
            return (WatermarkArtifact)base.Clone();
        }

        internal override void WriteAppearance(XForm appearance)
        {
            string newLine;

            // The same collection acts as the owner that later supplies the new stream's object
            // number.
            IObjectDictionary resources = appearance.ObjectNode.GetCollection();
            IDocumentNode owner = resources;

            PdfDictionaryObject metadata = new PdfDictionaryObject(resources);
            metadata.Add(StringTable2.GetString2(-1499538677), new PdfName(StringTable2.GetString2(-1500234304)));
            PdfDictionaryObject container = new PdfDictionaryObject(resources);
            // Metadata is nested in the container now but stays incomplete until the stream
            // reference is added at the end.
            container.Add(StringTable2.GetString2(-1500496612), metadata);
            resources.Add(StringTable2.GetString2(-1499779567), container);
            // The writer is created early; its stream receives data only after the XML is built.
            PdfObjectWriter writer = new PdfObjectWriter(resources);

            XmlDocument xmlDoc = new XmlDocument();

            XmlNode xmlRoot, xmlTextState, xmlNonStrokingColor, xmlLineBBox, xmlRotation;
            XmlAttribute xmlFontNameAttribute, xmlFontSizeAttribute;
            XmlAttribute xmlNonStrokingColor_R_Att;
            XmlAttribute xmlNonStrokingColor_G_Att;
            XmlAttribute xmlNonStrokingColor_B_Att;
            XmlAttribute xmlAttName, xmlAttValue;
            XmlAttribute xmlRotationDregrees;

            xmlRoot = xmlDoc.CreateElement(StringTable2.GetString2(-1500391269));
            var sb = new StringBuilder();

            // Write text line
            foreach (string ln in this.Lines)
            {
                if (ln == null)
                {
                    // A null line becomes an empty line rather than being skipped.
                    newLine = string.Empty;
                }
                else
                {
                    newLine = ln;
                }

                // The separator goes in only once the builder holds text, so leading empty lines
                // disappear: lines {"", "A"} give "A", while {"A", "", "B"} give "A\n\nB".
                if (sb.Length > 0)
                {
                    sb.Append('\n');
                }

                sb.Append(newLine);
            }

            // Set before any child element is appended, so the text node comes first in the root.
            xmlRoot.InnerText = sb.ToString();

            // Write text state
            if (_textState != null)
            {
                xmlTextState = xmlDoc.CreateElement(StringTable2.GetString2(-1499678777));
                xmlFontNameAttribute = xmlDoc.CreateAttribute(StringTable2.GetString2(-1499673030));
                // Without a font the name attribute is still appended, but no value is set on it.
                if (_textState.GetFont() != null)
                {
                    xmlFontNameAttribute.Value = _textState.GetFont().FontName;
                }
                xmlFontSizeAttribute = xmlDoc.CreateAttribute(StringTable2.GetString2(-1499685173));
                // Invariant culture keeps the decimal point as '.', so a size of 10.5 is written
                // as "10.5" whatever the current locale.
                xmlFontSizeAttribute.Value = _textState.FontSize.ToString(CultureInfo.InvariantCulture);

                xmlTextState.Attributes.Append(xmlFontNameAttribute);
                xmlTextState.Attributes.Append(xmlFontSizeAttribute);
                xmlRoot.AppendChild(xmlTextState);
            }

            xmlNonStrokingColor = xmlDoc.CreateElement(StringTable2.GetString2(-1499684567));
            xmlNonStrokingColor_R_Att = xmlDoc.CreateAttribute(StringTable2.GetString2(-1499685672));
            xmlNonStrokingColor_G_Att = xmlDoc.CreateAttribute(StringTable2.GetString2(-1499667011));
            xmlNonStrokingColor_B_Att = xmlDoc.CreateAttribute(StringTable2.GetString2(-1499663300));

            if (_textState != null)
            {
                // Each channel is scaled to the 0 to 1 range: 255 becomes 1 and 128 becomes about
                // 0.50196.
                xmlNonStrokingColor_R_Att.Value = (((float)(_textState.ForegroundColor.ToRgb().R) / 255d).ToString(CultureInfo.InvariantCulture));
                xmlNonStrokingColor_G_Att.Value = (((float)(_textState.ForegroundColor.ToRgb().G) / 255d).ToString(CultureInfo.InvariantCulture));
                xmlNonStrokingColor_B_Att.Value = (((float)(_textState.ForegroundColor.ToRgb().B) / 255d).ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                // With no text state, all three channels get the same table string.
                xmlNonStrokingColor_R_Att.Value = StringTable2.GetString2(-1499666689);
                xmlNonStrokingColor_G_Att.Value = StringTable2.GetString2(-1499666689);
                xmlNonStrokingColor_B_Att.Value = StringTable2.GetString2(-1499666689);
            }

            xmlNonStrokingColor.Attributes.Append(xmlNonStrokingColor_R_Att);
            xmlNonStrokingColor.Attributes.Append(xmlNonStrokingColor_G_Att);
            xmlNonStrokingColor.Attributes.Append(xmlNonStrokingColor_B_Att);
            xmlRoot.AppendChild(xmlNonStrokingColor);

            // Only the presence of _lineBBox is recorded; its coordinates are not written, just a
            // fixed name and an empty value attribute.
            if (_lineBBox != null)
            {
                xmlLineBBox = xmlDoc.CreateElement(StringTable2.GetString2(-1500391293));
                // Uses the same attribute name as the font name attribute above.
                xmlAttName = xmlDoc.CreateAttribute(StringTable2.GetString2(-1499673030));
                xmlAttValue = xmlDoc.CreateAttribute(StringTable2.GetString2(-1499675091));

                xmlAttValue.Value = string.Empty;
                xmlAttName.Value = StringTable2.GetString2(-1500391246);

                xmlLineBBox.Attributes.Append(xmlAttValue);
                xmlLineBBox.Attributes.Append(xmlAttName);

                xmlRoot.AppendChild(xmlLineBBox);
            }

            // Write rotation value
            xmlRotation = xmlDoc.CreateElement(StringTable2.GetString2(-1500192948));
            xmlRotationDregrees = xmlDoc.CreateAttribute(StringTable2.GetString2(-1499666344));
            // Written with invariant culture for the same reason as the font size.
            xmlRotationDregrees.Value = _rotation.ToString(CultureInfo.InvariantCulture);
            xmlRotation.Attributes.Append(xmlRotationDregrees);
            xmlRoot.AppendChild(xmlRotation);

            xmlDoc.AppendChild(xmlRoot);
            MemoryStream ms = new MemoryStream();
            xmlDoc.Save(ms);

            IStreamFilter filter = KeyFactory.CreateFilter(DecodeMode.Flate);
            IHasher encoder = CodecFactory.Create(DecodeMode.Flate);

            var dict = new PdfDictionaryObject(resources);
            // Both the encoder and the filter are Flate, so the stored bytes match the filter set
            // on the stream below.
            byte[] data = encoder.Compute(ms.ToArray(), new object[] { dict });
            writer.GetStream().SetData(
                filter,
                dict,
                new MemoryStream(data));

            // The metadata entry points to the writer's stream as a new object, numbered by the
            // owner's parent with generation 0.
            metadata.Add(
                StringTable2.GetString2(-1500390792),
                new ObjectReference(
                    owner,
                    owner.GetParent().GetNextObjectNumber(),
                    0,
                    writer));
        }
    }
}
