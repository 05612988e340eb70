/*
 * Defines a pagination artifact of the watermark subtype that starts with a default black text
 * state. WriteXml first links new dictionaries into the form's resources. It then builds an XML
 * description of the watermark's lines, font, fill and stroke colours and opacity,
 * Flate-compresses that XML into a stream, and attaches a JavaScriptAction built on that stream.
 */
using System.IO;
using System.Xml;
using DraneZo.Operators;
using DraneZo.Text;

namespace DraneZo
{
    ///<summary>
    /// The class for adding watermark <see cref="Artifact"/> into <see cref="ArtifactCollection"/>.
    ///</summary>
    public class WatermarkArtifact : Artifact
    {
        #region Constructors

        ///<summary>
        /// The creation of instance of <see cref="WatermarkArtifact"/> class.
        ///</summary>
        public WatermarkArtifact()
            : base(ArtifactType.Pagination, ArtifactSubtype.Watermark)
        {
            InitTextState();
        }

        /// <summary>
        /// Because the base constructor runs first, InitTextState replaces any gyaa value the base
        /// constructor may have set.
        /// </summary>
        internal WatermarkArtifact(ArtifactCollection owner, abga operators, System.Collections.Generic.List<Operator> ops, IPropertyDictionary resources)
            : base(owner, operators, ops, resources) => InitTextState();
        #endregion Constructors

        /// <summary>
        /// Field initializers run before the base constructor, so the size is already 10 when
        /// either constructor calls InitTextState.
        /// </summary>
        private float _defaultFontSize = 10.0f; //the default size of text.

        private void InitTextState()
        {
            gyaa = new TextState { Font = gycb(), FontSize = _defaultFontSize, ForegroundColor = Color.Black };
        }

        internal override Artifact CreateEmpty()
        {
            return new WatermarkArtifact();
        }

        /// <summary>
        /// The cast throws InvalidCastException if base.Clone returns an artifact of another type.
        /// </summary>
        internal override Artifact Clone()
        {
            return (WatermarkArtifact)base.Clone();
        }

        internal override void WriteXml(XForm xform)
        {
            // The three dictionaries are nested: extGState holds xFormResources, and resources
            // holds extGState.
            var resources = xform.hfwr.GetDocument();
            var xFormResources = new CosDictionaryObject(resources);
            xFormResources.__nd60c9b6571a0230fa631a6a3(StringTable2.GetString2(2122181989),
                new PdfName(StringTable2.GetString2(2121745814)));
            var extGState = new CosDictionaryObject(resources);
            extGState.__nd60c9b6571a0230fa631a6a3(StringTable2.GetString2(2121486324), xFormResources);
            resources.__nd60c9b6571a0230fa631a6a3(StringTable2.GetString2(2121820625), extGState);
            var xObject = new PdfDocumentWriter(resources);

            var xml = new XmlDocument();
            XmlNode root = xml.CreateElement(StringTable2.GetString2(2121477963));
            var sb = new System.Text.StringBuilder();
            // Lines are joined with a newline between entries and none at the end, so lines "A"
            // and "B" give "A\nB".
            foreach (string line in Lines)
            {
                if (sb.Length > 0)
                {
                    sb.Append('\n');
                }

                sb.Append(line);
            }

            // InnerText is set before any child is appended, since setting it afterwards would
            // replace those children.
            root.InnerText = sb.ToString();
            if (gyaa != null)
            {
                XmlNode text = xml.CreateElement(StringTable2.GetString2(2122288852));
                XmlAttribute textFont = xml.CreateAttribute(StringTable2.GetString2(2122316006));
                if (gyaa.hflt() != null)
                {
                    textFont.Value = gyaa.hflt().FontName;
                }

                XmlAttribute textFontSize = xml.CreateAttribute(StringTable2.GetString2(2122295784));
                // Invariant culture keeps the decimal point, so 10.5 is written as "10.5" in every
                // locale.
                textFontSize.Value = gyaa.FontSize.ToString(System.Globalization.CultureInfo.InvariantCulture);
                text.Attributes.Append(textFont);
                text.Attributes.Append(textFontSize);
                root.AppendChild(text);
            }

            XmlNode fillColor = xml.CreateElement(StringTable2.GetString2(2122291078));
            XmlAttribute fillR = xml.CreateAttribute(StringTable2.GetString2(2122296311));
            XmlAttribute fillG = xml.CreateAttribute(StringTable2.GetString2(2122306388));
            XmlAttribute fillB = xml.CreateAttribute(StringTable2.GetString2(2122302165));
            if (gyaa != null)
            {
                // Each channel is scaled from 0–255 to 0–1, so R = 255 gives "1" and R = 128 gives
                // about 0.502.
                fillR.Value = (((float)gyaa.ForegroundColor.ToRgb().R) / 255d).ToString(System.Globalization.CultureInfo
                    .InvariantCulture);
                fillG.Value = (((float)gyaa.ForegroundColor.ToRgb().G) / 255d).ToString(System.Globalization.CultureInfo
                    .InvariantCulture);
                fillB.Value = (((float)gyaa.ForegroundColor.ToRgb().B) / 255d).ToString(System.Globalization.CultureInfo
                    .InvariantCulture);
            }
            else
            {
                fillR.Value = StringTable2.GetString2(2122307855);
                fillG.Value = StringTable2.GetString2(2122307855);
                fillB.Value = StringTable2.GetString2(2122307855);
            }

            fillColor.Attributes.Append(fillR);
            fillColor.Attributes.Append(fillG);
            fillColor.Attributes.Append(fillB);
            root.AppendChild(fillColor);

            // Only whether gyad is set decides if a stroke element is written; its attribute
            // values are fixed strings and do not depend on gyad.
            if (gyad != null)
            {
                XmlNode strokeColor = xml.CreateElement(StringTable2.GetString2(2121478051));
                XmlAttribute strokeR = xml.CreateAttribute(StringTable2.GetString2(2122316006));
                XmlAttribute strokeG = xml.CreateAttribute(StringTable2.GetString2(2122313866));
                strokeG.Value = string.Empty;
                strokeR.Value = StringTable2.GetString2(2121478036);
                strokeColor.Attributes.Append(strokeG);
                strokeColor.Attributes.Append(strokeR);
                root.AppendChild(strokeColor);
            }

            XmlNode opacity = xml.CreateElement(StringTable2.GetString2(2121778286));
            XmlAttribute opacityValue = xml.CreateAttribute(StringTable2.GetString2(2122306366));
            opacityValue.Value = gyao.ToString(System.Globalization.CultureInfo.InvariantCulture);
            opacity.Attributes.Append(opacityValue);
            root.AppendChild(opacity);

            xml.AppendChild(root);
            var ms = new System.IO.MemoryStream();
            // ToArray copies the whole buffer whatever the stream position is, so no rewind is
            // needed before compressing.
            xml.Save(ms);
            var streamFilter = LocatorFactory.fflm(PdfCompressionMode.Flate);
            var transform = ByteConverter.fwve(PdfCompressionMode.Flate);
            var xObjectDictionary = new CosDictionaryObject(resources);
            // The dictionary is passed to the transform and is then written together with the
            // compressed bytes.
            var bs = transform.Transform(ms.ToArray(), new object[] { xObjectDictionary });
            xObject.__ne6bc042ffe329aa5c8fc2351().__nb95606cae13e33d53929c4ac(streamFilter,
                xObjectDictionary, new System.IO.MemoryStream(bs));
            xFormResources.__nd60c9b6571a0230fa631a6a3(StringTable2.GetString2(2121477610),
                new JavaScriptAction(resources, resources.GetOwner().__nb70a642fd29d367211b35bf5(), 0, xObject));
        }
    }
}
