/*
 * Defines a pagination artifact of the watermark subtype whose text style starts as a fixed font,
 * size 10 and black, whichever constructor is used. WriteArtifactXml writes the artifact's text
 * lines, font name and size, color, an optional image marker and the gxdl value into a small XML
 * document. It Flate-encodes that document and stores it as a stream through a PdfResourceWriter.
 * A reference to that stream is then placed in a dictionary nested inside the form's resources.
 * Clone defers to the base clone, and CloneEmpty returns a new instance with the default style.
 */
using System.Collections.Generic;
using DraneZo.Text;
using System.Globalization;
using System.Xml;
using System.IO;

namespace DraneZo
{
    /// <summary>
    /// <para> </para>
    /// <para> This class represents Watermark artifact in PDF document and consits of one or several lines of watermark text.  </para>
    /// <para> Artifact.Watermark(Intervening Content) is content drawn as part of the
    /// pagination process that visually overlays with
    /// page content. [11.3.6 of PDF specification]
    /// </para>
    /// <para> </para>
    /// <para> To create watermark artifact, please use the constructor <see cref="WatermarkArtifact()"/>.  </para>
    /// <para> After that, the text style is set using <see cref="TextState"/> class with defined properties <see cref="Artifact.TextState"/>  </para>
    /// <para> After that, a watermark image is added using the <see cref="Artifact.BackgroundImage"/> property and the Background property may be set to false and the Opacity value may be adjusted.  </para>
    /// </summary>
    public class WatermarkArtifact : Artifact
    {
        /// <summary>
        /// Read only by InitializeTextState. As a field initializer, it is set before either
        /// constructor body runs.
        /// </summary>
        private float defaultFontSize = 10;

        /// <summary>
        /// Initializes a new instance of the <see cref="WatermarkArtifact"/> class.
        /// </summary>
        public WatermarkArtifact()
            : base(ArtifactType.Pagination, ArtifactSubtype.Watermark)
        {
            InitializeTextState();
        }

        internal WatermarkArtifact(ArtifactCollection artifacts, ArtifactOwner parentArtifactEntry,
            List<Operator> contentOperators,
            ISymbolMap formResources)
            : base(artifacts, parentArtifactEntry, contentOperators, formResources)
        {
            InitializeTextState();
        }

        private void InitializeTextState()
        {
            // A new TextState is created each time, so both constructors end with the same
            // defaults no matter what the base constructor set up.
            this.gxcx = new TextState();
            this.gxcx.Font = FontRepository.FindFont(StringTable.cpps(-1036691523), true);
            this.gxcx.FontSize = this.defaultFontSize;
            this.gxcx.ForegroundColor = Color.Black;
        }

        internal override Artifact CloneEmpty()
        {
            return new WatermarkArtifact();
        }

        internal override Artifact Clone()
        {
            // The cast throws InvalidCastException if base.Clone returns any type other than
            // WatermarkArtifact.
            var artifactPlaceholder = (WatermarkArtifact) base.Clone();
            return artifactPlaceholder;
        }

        internal override void WriteArtifactXml(XForm
            xForm)
        {
            string text;
            XmlDocument xmlDocument;
            // resources is used as a dictionary. The chain built below is resources, then
            // parentDictionary, then dictionary, and the stream reference is added to dictionary
            // at the end of the method.
            var resources = xForm.heta.GetNumber();
            INodeInfo nodeInfo = resources;
            XmlNode node;
            var dictionary = new DictionaryObject(nodeInfo);
            dictionary.Add(StringTable.cpps(-1036567811), new NameObject(StringTable.cpps(-1036142153)));
            var parentDictionary = new DictionaryObject(nodeInfo);
            parentDictionary.Add(StringTable.cpps(-1036411656), dictionary);

            resources.Add(StringTable.cpps(-1036862450), parentDictionary);
            var resourceWriter = new PdfResourceWriter(nodeInfo);
            xmlDocument = new XmlDocument();
            var xmlElement = xmlDocument.CreateElement(StringTable.cpps(-1036388391));
            // With no text lines, the root element is left with no inner text.
            if (this.gxcw != null)
            {
                text = string.Empty;
                foreach (string text2 in this.gxcw)
                {
                    // The separator goes only between items, so ["A","B"] gives A, separator, B.
                    // Because the check tests the text built so far, a leading empty line adds no
                    // separator: ["", "B"] gives just "B".
                    if (text != string.Empty)
                        text += StringTable.cpps(-1036706490);

                    text += text2;
                }

                xmlElement.InnerText = text;
            }

            if (this.gxcx != null)
            {
                node = xmlDocument.CreateElement(StringTable.cpps(-1036692097));
                var xmlAttribute = xmlDocument.CreateAttribute(StringTable.cpps(-1036702532));
                // With no font, the attribute is still appended, but its value is never set.
                if (this.gxcx.GetFont() != null)
                    xmlAttribute.Value = this.gxcx.GetFont().FontName;

                var xmlAttribute2 = xmlDocument.CreateAttribute(StringTable.cpps(-1036682125));
                xmlAttribute2.Value = this.gxcx.FontSize.ToString(CultureInfo.InvariantCulture);
                node.Attributes.Append(xmlAttribute);
                node.Attributes.Append(xmlAttribute2);
                xmlElement.AppendChild(node);
            }

            node = xmlDocument.CreateElement(StringTable.cpps(-1036697007));
            var xmlAttribute3 = xmlDocument.CreateAttribute(StringTable.cpps(-1036681630));
            var xmlAttribute4 = xmlDocument.CreateAttribute(StringTable.cpps(-1036712131));
            var xmlAttribute5 = xmlDocument.CreateAttribute(StringTable.cpps(-1036708162));
            if (this.gxcx != null)
            {
                // Each 0–255 channel is scaled to 0–1 and written in invariant culture: 255
                // becomes "1" and 0 becomes "0".
                xmlAttribute3.Value = (this.gxcx.ForegroundColor.ToRgb().R / 255d).ToString(CultureInfo.InvariantCulture);
                xmlAttribute4.Value = (this.gxcx.ForegroundColor.ToRgb().G / 255d).ToString(CultureInfo.InvariantCulture);
                xmlAttribute5.Value = (this.gxcx.ForegroundColor.ToRgb().B / 255d).ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                // With no text state, all three channels get the same fallback string.
                xmlAttribute3.Value = StringTable.cpps(-1036698392);
                xmlAttribute4.Value = StringTable.cpps(-1036698392);
                xmlAttribute5.Value = StringTable.cpps(-1036698392);
            }

            node.Attributes.Append(xmlAttribute3);
            node.Attributes.Append(xmlAttribute4);
            node.Attributes.Append(xmlAttribute5);
            xmlElement.AppendChild(node);
            // Only a marker is written for the background image. Its value attribute is empty, and
            // no image data goes into the XML.
            if (this.gxda != null)
            {
                node = xmlDocument.CreateElement(StringTable.cpps(-1036388367));
                var imageTypeAttribute = xmlDocument.CreateAttribute(StringTable.cpps(-1036702532));
                var imageValueAttribute = xmlDocument.CreateAttribute(StringTable.cpps(-1036703923));
                imageValueAttribute.Value = string.Empty;
                imageTypeAttribute.Value = StringTable.cpps(-1036388478);
                node.Attributes.Append(imageValueAttribute);
                node.Attributes.Append(imageTypeAttribute);
                xmlElement.AppendChild(node);
            }

            node = xmlDocument.CreateElement(StringTable.cpps(-1036183998));
            var xmlAttribute6 = xmlDocument.CreateAttribute(StringTable.cpps(-1036712734));
            xmlAttribute6.Value = this.gxdl.ToString(CultureInfo.InvariantCulture);
            node.Attributes.Append(xmlAttribute6);
            xmlElement.AppendChild(node);
            xmlDocument.AppendChild(xmlElement);
            var writer = new MemoryStream();
            // The whole saved XML buffer is Flate-encoded in one call, with an empty dictionary as
            // the decode parameters.
            xmlDocument.Save(writer);
            StreamKey streamKey = FilterFactory.glyl(FilterKind.Flate);
            IByteTransform2 transform = FilterRegistry.gqcg(FilterKind.Flate);
            ISymbolMap decodeParameters = new DictionaryObject(nodeInfo);
            var encodedData = transform.Transform(writer.ToArray(), new object[]
                {
                    decodeParameters
                });
            // The encoded bytes are registered with the resource writer together with the Flate
            // stream key and the same parameter dictionary.
            resourceWriter.__n8006e4726be28a2141499714().__n570e9dfd5baf06aaa8da2101(streamKey, decodeParameters, new
                MemoryStream(encodedData));

            // The reference takes its object number from the node's namespace and uses generation
            // 0, pointing at the stream that resourceWriter holds.
            dictionary.Add(StringTable.cpps(-1036388936), new PdfResourceReference(nodeInfo,
                nodeInfo.GetNamespace().__na82c926c022366216f036007(), 0, resourceWriter));
        }
    }
}
