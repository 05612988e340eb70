/*
 * Builds a watermark artifact of the pagination type and watermark subtype that starts with its
 * own text state, and writes its settings into an XForm. Both constructors give the artifact a
 * fresh text state with a default font, size 10 and black. WriteWatermarkXml serializes the text
 * lines, font, color, an optional image entry and the angle into a small XML document. It then
 * Flate-compresses that XML into an embedded file stream and links it to the XForm's dictionary
 * through two nested dictionaries.
 */
namespace DraneZo
{
    using System.Collections.Generic;

    using DraneZo.Text;
    
    /// <summary>
    /// <see cref="Artifact">Artifact</see> to work with watermarks.
    /// </summary>
    /// <remarks>
    /// Contains a set of properties for <see cref="Font">font</see>.
    /// Size can be set separately through an artifact property,
    /// all other font properties can be set <see cref="Artifact.TextState">here</see>.
    /// </remarks>
    public class WatermarkArtifact : Artifact
    {
        #region Fields

        /// <summary>
        /// Font size.
        /// </summary>
        private float _fontSize = 10;

        #endregion
        
        #region Constructors

        /// <summary>
        /// Creates <see cref="WatermarkArtifact"/> instance.
        /// </summary>
        public WatermarkArtifact() : base(ArtifactType.Pagination, ArtifactSubtype.Watermark) { InitTextState(); }

        /// <summary>
        /// Processes artifact from content.
        /// </summary>
        /// <inheritdoc/>
        internal WatermarkArtifact(ArtifactCollection collection, ArtifactData data, List<Operator> artifactOperators, INamedObjectCollection state) 
            : base(collection, data, artifactOperators, state) { InitTextState(); }
        
        /// <summary>
        /// Runs after the base constructor, so it replaces any text state the base may already have
        /// set.
        /// </summary>
        private void InitTextState()
        {
            _textState = new TextState();
            _textState.Font = GetDefaultFont();

            // _fontSize is initialized to 10 at its declaration, so every new text state starts at
            // size 10.
            _textState.FontSize = _fontSize;
            _textState.ForegroundColor = Color.Black;
        }

        #endregion

        #region Methods

        /// <inheritdoc/>
        internal override Artifact CreateNew() { return new WatermarkArtifact(); }

        /// <inheritdoc/>
        internal override Artifact Clone() { return (WatermarkArtifact)base.Clone(); }

        /// <inheritdoc/>
        internal override void WriteWatermarkXml(XForm xForm)
        {
            // Lines are joined with '\n' only after text is already present, so lines "A" and "B"
            // give "A\nB" with no trailing break.
            var sb = string.Empty;
            var xmlDoc = new System.Xml.XmlDocument();

            // This dictionary owns every new dictionary below and becomes the owner of the
            // indirect object added at the end.
            INamedObjectCollection xFormDictionary = xForm.EngineObject.ToDictionary();
            INodeBase owner = xFormDictionary;
            // The nesting is XForm dictionary, then pieceData, then formData; formData receives
            // the "FRM" reference to the compressed XML as the last step.
            var formData = new PdfDictionary(xFormDictionary);
            formData.Add(ResourceStrings.GetString(936789060), new PdfName(ResourceStrings.GetString(937214797)));
            var pieceData = new PdfDictionary(xFormDictionary);
            pieceData.Add(ResourceStrings.GetString(936952954), formData);
            xFormDictionary.Add(ResourceStrings.GetString(936620928), pieceData);
            // Created now but left empty until the compressed XML is written into it at the end.
            var fileStream = new EmbeddedFileStream(xFormDictionary);

            var xmlRoot = xmlDoc.CreateElement("artifact");

            foreach (var lineTemp in Lines) 
            {
                if (sb.Length > 0) { sb += '\n'; }
                sb += lineTemp;
            }

            xmlRoot.InnerText = sb;

            // With no text state, the font node is left out entirely; with one, fontName stays
            // empty when ResolveFont returns null.
            if (_textState != null)
            {
                var xmlFontNode = xmlDoc.CreateElement("font");

                var fontName = xmlDoc.CreateAttribute("fontName");
                if (_textState.ResolveFont() != null) { fontName.Value = _textState.ResolveFont().FontName; }
                var fontSize = xmlDoc.CreateAttribute("fontSize");
                // Invariant culture keeps '.' as the decimal separator, so 10.5 is written as
                // "10.5" on any system locale.
                fontSize.Value = _textState.FontSize.ToString(System.Globalization.CultureInfo.InvariantCulture);

                xmlFontNode.Attributes.Append(fontName);
                xmlFontNode.Attributes.Append(fontSize);

                xmlRoot.AppendChild(xmlFontNode);
            }

            var xmlColorNode = xmlDoc.CreateElement("color");
            var red = xmlDoc.CreateAttribute("R");
            var green = xmlDoc.CreateAttribute("G");
            var blue = xmlDoc.CreateAttribute("B");

            // Each channel is divided by 255 to give a fraction, so 255 becomes "1" and 0 becomes
            // "0"; with no text state, mid-gray 0.5 is written instead.
            if (_textState != null)
            {
                red.Value = (_textState.ForegroundColor.ToRgb().R / 255d).ToString(System.Globalization.CultureInfo.InvariantCulture);
                green.Value = (_textState.ForegroundColor.ToRgb().G / 255d).ToString(System.Globalization.CultureInfo.InvariantCulture);
                blue.Value = (_textState.ForegroundColor.ToRgb().B / 255d).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                red.Value = "0.5";
                green.Value = "0.5";
                blue.Value = "0.5";
            }

            xmlColorNode.Attributes.Append(red);
            xmlColorNode.Attributes.Append(green);
            xmlColorNode.Attributes.Append(blue);

            xmlRoot.AppendChild(xmlColorNode);

            // The image node is written only when XImage is set, and it reuses the fontName and
            // fontSize attribute names, with an empty size.
            if (XImage != null)
            {
                var xmlImageNode = xmlDoc.CreateElement("image");
                var imageName = xmlDoc.CreateAttribute("fontName");
                var imageSize = xmlDoc.CreateAttribute("fontSize");
                imageSize.Value = string.Empty;
                imageName.Value = ResourceStrings.GetString(936995304);

                xmlImageNode.Attributes.Append(imageSize);
                xmlImageNode.Attributes.Append(imageName);

                xmlRoot.AppendChild(xmlImageNode);
            }

            var xmlAngleNode = xmlDoc.CreateElement("view");
            var angle = xmlDoc.CreateAttribute("angle");
            angle.Value = Angle.ToString(System.Globalization.CultureInfo.InvariantCulture);
            xmlAngleNode.Attributes.Append(angle);

            xmlRoot.AppendChild(xmlAngleNode);

            xmlDoc.AppendChild(xmlRoot);

            // The XML is saved to memory so its bytes can be compressed as a whole.
            System.IO.MemoryStream docStream = new System.IO.MemoryStream();
            xmlDoc.Save(docStream);

            // The stream's stored filter and the encoder both use FlateDecode, so the data is read
            // back with the same method that compressed it.
            IStreamFilter filter = DecodeParmsResolver.GetFilter(EncryptionMode.FlateDecode);
            IStreamFilter2 encoder = StreamFilterFactory.CreateFilter(EncryptionMode.FlateDecode);
            var decodeParams = new PdfDictionary(xFormDictionary);
            var compressed = encoder.Process(docStream.ToArray(), new object[] { decodeParams });
            fileStream.GetStream().SetData(filter, decodeParams, new System.IO.MemoryStream(compressed));
            // The stream is wrapped in a new indirect object with the owner's next object number
            // and generation 0, which completes the chain from the XForm.
            formData.Add("FRM", new PdfIndirectObject(owner, owner.GetStyle().GetNextObjectNumber(), 0, fileStream));
        }

        #endregion
    }
}
