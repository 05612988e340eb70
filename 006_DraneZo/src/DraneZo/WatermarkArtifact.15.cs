/*
 * Defines the watermark kind of pagination artifact, with a default text state of a looked-up
 * font, size 10 and black. WriteArtifactXml builds an XML description from the artifact's text
 * strings, font, text color, background marker and opacity. It Flate-encodes that XML into a
 * stream object. It then links the stream from a properties dictionary, which sits inside another
 * dictionary added to the XForm's document. Both constructors call SetDefaults after the base
 * constructor.
 */
namespace DraneZo
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Xml;
    
    public class WatermarkArtifact : Artifact
    {
        /// <summary>
        /// Default font size, copied into the text state by SetDefaults.
        /// </summary>
        private float _fontSize = 10F;

        public WatermarkArtifact() : base(Artifact.ArtifactType.Pagination, Artifact.ArtifactSubtype.Watermark)
        {
            SetDefaults();
        }

        internal WatermarkArtifact(ArtifactCollection parent, Artifact.ArtifactSettings settings, List<Operator> content, IDocumentCollection document)
            : base(parent, settings, content, document)
        {
            // SetDefaults runs after the base constructor, so the text state it assigns replaces
            // any text state set while the base was being built.
            SetDefaults();
        }

        private void SetDefaults()
        {
            _textState = new DraneZo.Text.TextState();
            _textState.Font = Text.FontRepository.FindFont(StringTable.GetString(-1309890148), true);
            _textState.FontSize = _fontSize;
            _textState.ForegroundColor = Color.Black;
        }

        internal override Artifact CreateNew()
        {
            return new WatermarkArtifact();
        }

        internal override Artifact Clone()
        {
            // The cast throws InvalidCastException unless base.Clone returns a WatermarkArtifact.
            WatermarkArtifact artifact = (WatermarkArtifact)base.Clone();
            return artifact;
        }

        internal override void WriteArtifactXml(XForm xForm)
        {
            string toAppend;
            XmlDocument xmlWatermarkInfo;
            IDocumentCollection document = xForm.EngineObject.GetDocument();
            IObjectNode owner = document;
            // The properties dictionary holds one name entry and later the stream reference, and
            // it is nested in pieceInfo, which is added to the XForm's document.
            PdfDictionary properties = new PdfDictionary(document);
            properties.Add(StringTable.GetString(-1309753307), new PdfName(StringTable.GetString(-1310431884)));
            PdfDictionary pieceInfo = new PdfDictionary(document);
            pieceInfo.Add(StringTable.GetString(-1310685621), properties);
            document.Add(StringTable.GetString(-1309974561), pieceInfo);
            PdfStreamObject stream = new PdfStreamObject(document);
            xmlWatermarkInfo = new XmlDocument();
            XmlNode xmlWatermarkInformation = xmlWatermarkInfo.CreateElement(StringTable.GetString(-1310707900));

            // The strings are joined with a separator that goes only between entries: ["A","B"]
            // gives "A" + separator + "B". While the text so far is empty no separator is added,
            // so ["","B"] gives "B".
            if (_textStrings != null)
            {
                toAppend = string.Empty;
                foreach (string str in _textStrings)
                {
                    if (toAppend != string.Empty)
                    {
                        toAppend += StringTable.GetString(-1309875375);
                    }

                    toAppend += str;
                }

                // InnerText is set before any child element is appended.
                xmlWatermarkInformation.InnerText = toAppend;
            }

            if (_textState != null)
            {
                //2. TextProperties
                XmlNode xmlTextProperty = xmlWatermarkInfo.CreateElement(StringTable.GetString(-1309889702));
                XmlAttribute xmlTextPropertyFont = xmlWatermarkInfo.CreateAttribute(StringTable.GetString(-1309879640));

                // When there is no actual font, the font attribute is left without a value.
                if (_textState.GetActualFont() != null)
                {
                    xmlTextPropertyFont.Value = _textState.GetActualFont().FontName;
                }

                XmlAttribute xmlTextPropertyFontsize = xmlWatermarkInfo.CreateAttribute(StringTable.GetString(-1309899866));
                // The invariant culture keeps '.' as the decimal separator whatever the machine's
                // locale.
                xmlTextPropertyFontsize.Value = _textState.FontSize.ToString(CultureInfo.InvariantCulture);

                xmlTextProperty.Attributes.Append(xmlTextPropertyFont);
                xmlTextProperty.Attributes.Append(xmlTextPropertyFontsize);

                xmlWatermarkInformation.AppendChild(xmlTextProperty);
            }

            //3. Color
            XmlNode xmlColor = xmlWatermarkInfo.CreateElement(StringTable.GetString(-1309885048));

            XmlAttribute xmlRed = xmlWatermarkInfo.CreateAttribute(StringTable.GetString(-1309900361));
            XmlAttribute xmlGreen = xmlWatermarkInfo.CreateAttribute(StringTable.GetString(-1309869606));
            XmlAttribute xmlBlue = xmlWatermarkInfo.CreateAttribute(StringTable.GetString(-1309872295));

            if (_textState != null)
            {
                // Each 0 to 255 channel is scaled to 0 to 1: R = 255 gives 1, and R = 128 gives
                // about 0.502.
                xmlRed.Value = (((float)_textState.ForegroundColor.ToRgb().R) / 255d).ToString(CultureInfo.InvariantCulture);
                xmlGreen.Value = (((float)_textState.ForegroundColor.ToRgb().G) / 255d).ToString(CultureInfo.InvariantCulture);
                xmlBlue.Value = (((float)_textState.ForegroundColor.ToRgb().B) / 255d).ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                // With no text state, all three channels get the same string-table value.
                xmlRed.Value = StringTable.GetString(-1309871264);
                xmlGreen.Value = StringTable.GetString(-1309871264);
                xmlBlue.Value = StringTable.GetString(-1309871264);
            }

            xmlColor.Attributes.Append(xmlRed);
            xmlColor.Attributes.Append(xmlGreen);
            xmlColor.Attributes.Append(xmlBlue);

            xmlWatermarkInformation.AppendChild(xmlColor);

            //4. Color/Transparency
            if (_backgroundColor != null)
            {
                // This element is written only when a background color is set. Its attributes hold
                // fixed values rather than values taken from the color, and the second attribute
                // is appended before the first.
                XmlNode xmlBgColor = xmlWatermarkInfo.CreateElement(StringTable.GetString(-1310707860));
                XmlAttribute xmlBgColorFirst = xmlWatermarkInfo.CreateAttribute(StringTable.GetString(-1309879640));
                XmlAttribute xmlBgColorSecond = xmlWatermarkInfo.CreateAttribute(StringTable.GetString(-1309877628));
                xmlBgColorSecond.Value = string.Empty;
                xmlBgColorFirst.Value = StringTable.GetString(-1310707941);

                xmlBgColor.Attributes.Append(xmlBgColorSecond);
                xmlBgColor.Attributes.Append(xmlBgColorFirst);

                xmlWatermarkInformation.AppendChild(xmlBgColor);
            }

            XmlNode xmlTransparency = xmlWatermarkInfo.CreateElement(StringTable.GetString(-1310399058));
            XmlAttribute xmlTransparencyValue = xmlWatermarkInfo.CreateAttribute(StringTable.GetString(-1309869712));
            // Opacity is always written, even when no text strings or text state exist.
            xmlTransparencyValue.Value = _opacity.ToString(CultureInfo.InvariantCulture);
            xmlTransparency.Attributes.Append(xmlTransparencyValue);

            xmlWatermarkInformation.AppendChild(xmlTransparency);

            xmlWatermarkInfo.AppendChild(xmlWatermarkInformation);

            // The XML is saved to memory and Flate-encoded. It is then stored as the stream's
            // data, together with a Flate filter and an empty parameters dictionary.
            MemoryStream memStream = new MemoryStream();
            xmlWatermarkInfo.Save(memStream);

            IStreamFilter filter = SerializerFactory.CreateFilter(CodecKind.Flate);
            StreamCodec codec = CodecFactory.CreateCodec(CodecKind.Flate);
            IDocumentCollection decodeParams = new PdfDictionary(document);
            byte[] encoded = codec.Encode(memStream.ToArray(), new object[] { decodeParams });
            stream.GetStreamData().SetData(filter, decodeParams, new MemoryStream(encoded));
            // The stream is referenced through a lookup that takes the next object number from the
            // document's namespace, with 0 as its second number, and is stored in the properties
            // dictionary.
            properties.Add(StringTable.GetString(-1310709467), new LookupBase(owner, owner.GetNamespace().GetNextObjectNumber(), 0, stream));
        }
    }
}
