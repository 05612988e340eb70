/*
 * Describes a watermark artifact whose text state defaults to black text of size 10 in the default
 * font. PrepareForm writes the watermark's settings into a form dictionary. It nests two new
 * dictionaries under the form and serializes an XML description of the text lines, font, size,
 * fill color, an optional shadow and opacity. That XML is Flate-encoded into a stream object, and
 * a reference to it is stored with a new object number in the inner dictionary.
 */
using System.Text;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Represents artifacts which are type is artifact watermark.
    /// </summary>
    public class WatermarkArtifact : Artifact
    {
        /// <summary>
        /// The size that Init applies to every new instance.
        /// </summary>
        private float defaultFontSize = 10;

        /// <summary>
        /// Initializes a new instance of the <see cref="WatermarkArtifact" /> class.
        /// </summary>
        public WatermarkArtifact()
            : base(Artifact.ArtifactType.Pagination, Artifact.ArtifactSubtype.Watermark)
        {
            // Both constructors run Init, so each new instance starts with the same default text
            // state.
            Init();
        }

        internal WatermarkArtifact(ArtifactCollection artifactCollection, Artifact.ArtifactContext artifactContext, System.Collections.Generic.List<DraneZo.Operators.Operator> operators, INamedNodeCollection namedNodes) : base(artifactCollection, artifactContext, operators, namedNodes)
        {
            Init();
        }

        private void Init()
        {
            textState = new DraneZo.Text.TextState();
            textState.Font = CreateDefaultFont();
            textState.FontSize = defaultFontSize;
            textState.ForegroundColor = Color.Black;
        }

        internal override Artifact CreateInstance()
        {
            return new WatermarkArtifact();
        }

        internal override Artifact Clone()
        {
            // The cast succeeds only if the base clone is a WatermarkArtifact, otherwise it throws
            // InvalidCastException.
            var artifact = (WatermarkArtifact)base.Clone();

            return artifact;
        }

        internal override void PrepareForm(XForm form)
        {
            INamedNodeCollection formDictionary = form.EngineObject.GetDictionary();
            INodeContainer container = formDictionary;
            // Nesting is formDictionary → layoutNode → typeNode. The typeNode holds a name value
            // and, at the end, the reference to the metadata stream.
            var typeNode = new PdfDictionary(formDictionary);
            typeNode.Set(StringTable5.Lookup(-844877577), new PdfName(StringTable5.Lookup(-844187680)));

            var layoutNode = new PdfDictionary(formDictionary);
            layoutNode.Set(StringTable5.Lookup(-844450334), typeNode);

            formDictionary.Set(StringTable5.Lookup(-845035733), layoutNode);

            var metadataItem = new ItemWrapper(formDictionary);
            var xmlDataDocument = new XmlDocument();
            var xpWatermarkNode = xmlDataDocument.CreateElement(StringTable5.Lookup(-844426890));

            var watermarkText = new StringBuilder();
            // Lines are joined with '\n' and no trailing separator, so lines "A" and "B" give
            // "A\nB", and no lines give empty text.
            foreach (var line in this.Lines)
            {
                if (watermarkText.Length > 0)
                {
                    watermarkText.Append('\n');
                }
                watermarkText.Append(line);
            }
            xpWatermarkNode.InnerText = watermarkText.ToString();
            if (textState != null)
            {
                var xpTextStare = xmlDataDocument.CreateElement(StringTable5.Lookup(-844735422));
                var fontFamilyAttr = xmlDataDocument.CreateAttribute(StringTable5.Lookup(-844749392));
                // Without a font, the font attribute is still written but has no value.
                if (textState.GetFontOrDefault() != null)
                {
                    fontFamilyAttr.Value = textState.GetFontOrDefault().FontName;
                }
                var fontSizeAttr = xmlDataDocument.CreateAttribute(StringTable5.Lookup(-844729154));
                // Invariant culture keeps '.' as the decimal separator on any locale, so 10.5 is
                // written as "10.5" and never "10,5".
                fontSizeAttr.Value = textState.FontSize.ToString(System.Globalization.CultureInfo.InvariantCulture);
                xpTextStare.Attributes.Append(fontFamilyAttr);
                xpTextStare.Attributes.Append(fontSizeAttr);
                xpWatermarkNode.AppendChild(xpTextStare);
            }
            var xpFillColorNode = xmlDataDocument.CreateElement(StringTable5.Lookup(-844739952));
            var mesaAttr = xmlDataDocument.CreateAttribute(StringTable5.Lookup(-844728657));
            var medaAttr = xmlDataDocument.CreateAttribute(StringTable5.Lookup(-844755262));
            var monoAttr = xmlDataDocument.CreateAttribute(StringTable5.Lookup(-844752831));
            if (textState != null)
            {
                // Each 0–255 channel is scaled to the range 0..1, for example R=255 gives 1 and
                // R=51 gives 0.2.
                mesaAttr.Value = (((float)textState.ForegroundColor.ToRgb().R) / 255d).ToString(System.Globalization.CultureInfo.InvariantCulture);
                medaAttr.Value = (((float)textState.ForegroundColor.ToRgb().G) / 255d).ToString(System.Globalization.CultureInfo.InvariantCulture);
                monoAttr.Value = (((float)textState.ForegroundColor.ToRgb().B) / 255d).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                // Without a text state, all three color attributes get the same constant.
                mesaAttr.Value = StringTable5.Lookup(-844755877);
                medaAttr.Value = StringTable5.Lookup(-844755877);
                monoAttr.Value = StringTable5.Lookup(-844755877);
            }

            xpFillColorNode.Attributes.Append(mesaAttr);
            xpFillColorNode.Attributes.Append(medaAttr);
            xpFillColorNode.Attributes.Append(monoAttr);
            xpWatermarkNode.AppendChild(xpFillColorNode);
            // The shadow node is added only when an image stream is set, and its offset attribute
            // is written empty.
            if (imageStream != null)
            {
                var xpShadowNode = xmlDataDocument.CreateElement(StringTable5.Lookup(-844426994));
                var angleAttr = xmlDataDocument.CreateAttribute(StringTable5.Lookup(-844749392));
                var offsetAttr = xmlDataDocument.CreateAttribute(StringTable5.Lookup(-844747364));

                offsetAttr.Value = string.Empty;
                angleAttr.Value = StringTable5.Lookup(-844426979);

                xpShadowNode.Attributes.Append(offsetAttr);
                xpShadowNode.Attributes.Append(angleAttr);

                xpWatermarkNode.AppendChild(xpShadowNode);
            }

            var xpOpacityNode = xmlDataDocument.CreateElement(StringTable5.Lookup(-844220802));
            var attrMenu = xmlDataDocument.CreateAttribute(StringTable5.Lookup(-844755475));
            // Opacity is written with invariant culture for the same locale reason as the font
            // size.
            attrMenu.Value = opacity.ToString(System.Globalization.CultureInfo.InvariantCulture);
            xpOpacityNode.Attributes.Append(attrMenu);

            xpWatermarkNode.AppendChild(xpOpacityNode);

            xmlDataDocument.AppendChild(xpWatermarkNode);

            var metadataStream = new System.IO.MemoryStream();
            xmlDataDocument.Save(metadataStream);
            ICodec2 codec = ArrayFactory.CreateCodec(FilterKind.Flate);
            IBlockTransform transform = CipherFactory.CreateTransform(FilterKind.Flate);
            INamedNodeCollection filterParameters = new PdfDictionary(formDictionary);
            // The saved XML bytes are Flate-encoded with a new, empty parameter dictionary. The
            // same codec and parameters are then stored with the stream data.
            var encodedData = transform.Transform(metadataStream.ToArray(), new object[] { filterParameters });
            metadataItem.GetStreamObject().SetStreamData(codec, filterParameters, new System.IO.MemoryStream(encodedData));

            // The reference takes the container's next object number with generation 0 and points
            // at the stream wrapper filled just above.
            typeNode.Set(StringTable5.Lookup(-844425257), new IPropertyOwner(container, container.GetStyle().GetNextObjectNumber(), 0, metadataItem));
        }
    }
}
