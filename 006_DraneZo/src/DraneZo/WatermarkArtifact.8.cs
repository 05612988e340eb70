/*
 * Defines a watermark-subtype pagination artifact whose text state starts, in both constructors,
 * as the default font at size 10 in black. UpdateXFormMarkUp writes the artifact's lines, font,
 * color, an alignment marker and the rotation into a small XML document, encodes it, and stores it
 * as a stream in a dictionary that it places in the form's resources. In this way the watermark
 * settings travel with the form.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

using DraneZo.Text;

namespace DraneZo
{
    /// <summary>
    /// A watermark artifact - represents the background pagination artifact.
    /// </summary>
    public class WatermarkArtifact : Artifact
    {
        private float _fontSize = 10;

        /// <inheritdoc />
        public WatermarkArtifact() : base(ArtifactType.Pagination, ArtifactSubtype.Watermark)
        {
            FillTextState();
        }

        internal WatermarkArtifact(ArtifactCollection collection, AbstractArtifactProperty property, List<Operator> contentStream, INodeCollection nodes)
            : base(collection, property, contentStream, nodes)
        {
            FillTextState();
        }

        private void FillTextState()
        {
            // Replaces any existing text state with a new one, so both constructors start from the
            // default font, size 10 and black.
            _textState = new TextState();
            _textState.Font = GetDefaultFont();
            _textState.FontSize = _fontSize;
            _textState.ForegroundColor = Color.Black;
        }

        /// <inheritdoc />
        internal override Artifact CreateInstance()
        {
            return new WatermarkArtifact();
        }

        /// <inheritdoc />
        internal override Artifact Clone()
        {
            return (WatermarkArtifact)base.Clone();
        }

        /// <inheritdoc />
        internal override void UpdateXFormMarkUp(XForm xform)
        {
            INodeCollection resources = xform.EngineObject.GetNodeCollection();
            IElementContext context = resources;

            // markUp is the dictionary that finally receives the encoded XML stream; it is nested
            // in container, which is written into the form's resources under a key from the
            // resource strings.
            var markUp = new PdfDictionary2(context);
            markUp.SetItem(ResourceStrings.GetString(1336775653), new PdfName(ResourceStrings.GetString(1336370005)));

            var container = new PdfDictionary2(context);
            container.SetItem(ResourceStrings.GetString(1336110968), markUp);
            resources.SetItem(ResourceStrings.GetString(1336415445), container);

            var markUpStream = new PdfStreamObject(context);

            var doc = new XmlDocument();

            var root = doc.CreateElement("contents");

            var sb = new StringBuilder();

            // Lines are joined with a newline between entries and none at the end: for lines "A"
            // and "B" the text is "A\nB", and no lines give an empty string.
            foreach (var line in Lines)
            {
                var l = line;

                if (sb.Length > 0)
                {
                    sb.Append('\n');
                }

                sb.Append(l);
            }

            // InnerText is set before any child element is appended, because setting it later
            // would replace the font, color, alignment and rotate children with a single text
            // node.
            root.InnerText = sb.ToString();

            if (_textState != null)
            {
                // write font name and size
                var font = doc.CreateElement("font");

                var charCode = doc.CreateAttribute("value");
                if (_textState.GetFont() != null)
                {
                    charCode.Value = _textState.GetFont().FontName;
                }

                var textResource = doc.CreateAttribute("size");
                // The invariant culture keeps a dot as the decimal separator, so size 10.5 is
                // written as "10.5" in any locale.
                textResource.Value = _textState.FontSize.ToString(CultureInfo.InvariantCulture);
                font.Attributes.Append(charCode);
                font.Attributes.Append(textResource);

                root.AppendChild(font);
            }

            // write color
            var color = doc.CreateElement("color");

            var attrR = doc.CreateAttribute("r");
            var attrG = doc.CreateAttribute("g");
            var attrB = doc.CreateAttribute("b");

            if (_textState != null)
            {
                // Each 0–255 channel is scaled to the range 0–1: black gives 0, 0, 0, a channel of
                // 255 gives "1", and 128 gives about 0.502.
                attrR.Value = (_textState.ForegroundColor.ToRgb().R / 255.0).ToString(CultureInfo.InvariantCulture);
                attrG.Value = (_textState.ForegroundColor.ToRgb().G / 255.0).ToString(CultureInfo.InvariantCulture);
                attrB.Value = (_textState.ForegroundColor.ToRgb().B / 255.0).ToString(CultureInfo.InvariantCulture);
            }
            else
            {//gray fill by default
                attrR.Value = "0.75";
                attrG.Value = "0.75";
                attrB.Value = "0.75";
            }

            color.Attributes.Append(attrR);
            color.Attributes.Append(attrG);
            color.Attributes.Append(attrB);

            root.AppendChild(color);

            if (_horizontalAlignment != null)
            {
                // write horisontal alignment
                var alignment = doc.CreateElement("alignment");

                var attrHorAlign = doc.CreateAttribute("value");
                var attrHor = doc.CreateAttribute("align");
                attrHor.Value = string.Empty;
                attrHorAlign.Value = "H";
                alignment.Attributes.Append(attrHor);
                alignment.Attributes.Append(attrHorAlign);

                root.AppendChild(alignment);
            }

            // write rotation
            var rotate = doc.CreateElement("rotate");
            var attrAngle = doc.CreateAttribute("angle");
            attrAngle.Value = _rotation.ToString(CultureInfo.InvariantCulture);
            rotate.Attributes.Append(attrAngle);
            root.AppendChild(rotate);

            doc.AppendChild(root);

            var stream = new MemoryStream();
            doc.Save(stream);

            IStreamFilter filter = StreamFilterFactory.Create(EncodingFilter.RunLengthDecode);
            IByteEncoder encoder = ByteEncoderFactory.Create(EncodingFilter.RunLengthDecode);
            INodeCollection decodeParameters = new PdfDictionary2(context);

            // The encoder is made for the same filter that is recorded with the stream data, and
            // the same empty decodeParameters dictionary goes to both, so the stored bytes and
            // their filter entry agree.
            byte[] encodedStream = encoder.Encrypt(stream.ToArray(), new object[] { decodeParameters });

            markUpStream.GetStream().SetData(filter, decodeParameters, new MemoryStream(encodedStream));
            // The stream gets a new object number from the registry with generation 0 and is
            // linked from markUp, which is already nested in the resources.
            markUp.SetItem(ResourceStrings.GetString(1336052842), new PdfAnnotationObject(context, context.GetRegistry().GetNextObjectNumber(), 0, markUpStream));
        }
    }
}
