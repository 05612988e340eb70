/*
 * A pagination artifact of subtype Watermark. Both constructors give it a fresh text state: a font
 * found by FindAcceptableFont, size 10 and black text. WriteXml turns the artifact's lines, text
 * state, colours and opacity into an XML document, passes the bytes through the FlateDecode
 * processor and stores them in a stream object. A reference to that stream is then added to
 * dictionaries nested inside the XForm's canvas dictionary.
 */
using DraneZo.Text;
using System.Xml;
using System.Collections.Generic;

namespace DraneZo
{
    /// <summary>
    /// Does a pagination artifact with subtype Watermark represent watermark.
    /// </summary>
    public class WatermarkArtifact : Artifact
    {
        /// <summary>
        /// This is the default size that Init copies into TextState.FontSize.
        /// </summary>
        private float _watermarkFontSize = 10;

        /// <summary>
        /// Initializes a new instance of the <see cref="WatermarkArtifact"/> class.
        /// </summary>
        public WatermarkArtifact()
            : base(ArtifactType.Pagination, ArtifactSubtype.Watermark)
        {
            Init();
        }

        internal WatermarkArtifact(ArtifactCollection collection, Artifact.ArtifactInfo info, List<Operator> ops, PdfDictionary res)
            : base(collection, info, ops, res)
        {
            // Init runs after the base constructor, so it replaces whatever TextState the artifact
            // had at that point with the defaults.
            Init();
        }

        private void Init()
        {
            TextState = new TextState();
            TextState.Font = FindAcceptableFont();
            TextState.FontSize = _watermarkFontSize;
            TextState.ForegroundColor = Color.Black;
        }

        internal override Artifact CreateEmpty()
        {
            return new WatermarkArtifact();
        }

        internal override Artifact Clone()
        {
            // The cast throws InvalidCastException if base.Clone returns an artifact of a
            // different type.
            return (WatermarkArtifact)base.Clone();
        }

        /// <summary>
        /// Writes the artifact as XML into the specified XForm.
        /// </summary>
        /// <param name="xform">The XForm.</param>
        internal override void WriteXml(XForm xform)
        {
            string newline;
            PdfDictionary contents = xform.StyleContext.GetCanvas();
            IDocumentNode owner = contents;
            //dictionary
            var inner = new PdfDictionary2(contents);
            // The dictionaries are nested as canvas, then resources, then inner. The inner
            // dictionary gets its last entry, the stream reference, only at the end of this
            // method.
            inner.Add(StringTable.Get(-293085071), new PdfName(StringTable.Get(-292719701)));
            var resources = new PdfDictionary2(contents);
            resources.Add(StringTable.Get(-292982524), inner);
            contents.Add(StringTable.Get(-293442228), resources);
            // The stream object is created empty here. It receives its compressed XML content once
            // the document has been built.
            var xformStream = new PdfStreamObject(contents);

            // xml - stream
            var xmlDocument = new XmlDocument();
            var artifactElement = xmlDocument.CreateElement(@"artifact");
            var textValue = new System.Text.StringBuilder();
            foreach (string line in Lines)
            {
                // Lines are joined with a newline between them and none at the end. For example,
                // "A" and "B" give "A\nB", and no lines give empty inner text.
                newline = line;
                if (textValue.Length > 0)
                    textValue.Append('\n');
                textValue.Append(newline);
            }
            artifactElement.InnerText = textValue.ToString();
            //textState
            if (TextState != null)
            {
                var textStateElement = xmlDocument.CreateElement(@"text-state");
                var fontName = xmlDocument.CreateAttribute(@"font");
                // When no font is available, the font attribute is still written, with no value
                // set.
                if (TextState.GetOrCreateFont() != null)
                    fontName.Value = TextState.GetOrCreateFont().FontName;
                var fontSize = xmlDocument.CreateAttribute(@"font-size");
                // The invariant culture keeps the decimal point stable across locales, so 10.5 is
                // written as "10.5" and never "10,5".
                fontSize.Value = TextState.FontSize.ToString(System.Globalization.CultureInfo.InvariantCulture);
                textStateElement.Attributes.Append(fontName);
                textStateElement.Attributes.Append(fontSize);
                artifactElement.AppendChild(textStateElement);
            }
            //forecolor
            var colorElement = xmlDocument.CreateElement(@"foreground");
            var r = xmlDocument.CreateAttribute(@"r");
            var g = xmlDocument.CreateAttribute(@"g");
            var b = xmlDocument.CreateAttribute(@"b");
            if (TextState != null)
            {
                // Each channel is scaled from 0–255 to 0–1. For example, R = 255 gives "1" and R =
                // 51 gives "0.2".
                r.Value = (TextState.ForegroundColor.ToRgb().R / 255d).ToString(System.Globalization.CultureInfo.InvariantCulture);
                g.Value = (TextState.ForegroundColor.ToRgb().G / 255d).ToString(System.Globalization.CultureInfo.InvariantCulture);
                b.Value = (TextState.ForegroundColor.ToRgb().B / 255d).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                // Without a text state, the foreground is written as black.
                r.Value = "0";
                g.Value = "0";
                b.Value = "0";
            }
            colorElement.Attributes.Append(r);
            colorElement.Attributes.Append(g);
            colorElement.Attributes.Append(b);
            artifactElement.AppendChild(colorElement);

            //backgroundcolor
            if (BackgroundColor != null)
            {
                var bcolorElement = xmlDocument.CreateElement(@"background");
                var rBack = xmlDocument.CreateAttribute(@"r");
                var gBack = xmlDocument.CreateAttribute(@"font");
                rBack.Value = string.Empty;
                gBack.Value = "1";
                bcolorElement.Attributes.Append(rBack);
                bcolorElement.Attributes.Append(gBack);
                artifactElement.AppendChild(bcolorElement);
            }
            //  Opacity
            var opacityElement = xmlDocument.CreateElement(@"opacity");
            var opacity = xmlDocument.CreateAttribute(@"value");
            opacity.Value = StateAlpha.ToString(System.Globalization.CultureInfo.InvariantCulture);
            opacityElement.Attributes.Append(opacity);
            artifactElement.AppendChild(opacityElement);

            // The artifact element becomes the document root only after all of its children have
            // been appended.
            xmlDocument.AppendChild(artifactElement);
            var stream = new System.IO.MemoryStream();
            // ToArray below returns the whole buffer whatever the stream position, so the stream
            // is not rewound after Save.
            xmlDocument.Save(stream);

            ICompressionStream compression = ObjectFactory2.CreateCompression(ObjectKind.FlateDecode);
            IBinaryProcessor processor = SerializerRegistry.GetProcessor(ObjectKind.FlateDecode);
            PdfDictionary parameters = new PdfDictionary2(contents);
            // The XML bytes are run through the FlateDecode processor with the parameters
            // dictionary. The result, together with the compression object and the same
            // parameters, becomes the stream's content.
            byte[] data = processor.Process(stream.ToArray(), new object[] { parameters });
            xformStream.GetData().SetContent(compression, parameters, new System.IO.MemoryStream(data));
            // The reference takes the document's next object number with generation 0 and points
            // at the now-filled stream object.
            inner.Add(StringTable.Get(-293023250), new IndirectReference(owner, owner.GetDocument().GetNextObjectNumber(), 0, xformStream));
        }
    }
}
