/*
 * Builds a watermark artifact whose text state starts as the default font at size 10 in black, set
 * by both constructors. When written into an XForm, it hangs two nested dictionaries off the
 * form's root. It serialises its lines, font, colour, image flag and opacity into a small XML
 * document. That XML is Flate-compressed into a content stream, which the inner dictionary
 * references as a new indirect object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

using DraneZo.Text;

namespace DraneZo
{
    
    /// <summary>
    /// Represents watermark artifact (background watermark)
    /// </summary>
    public class WatermarkArtifact : Artifact
    {
        /// <summary>
        /// Read only by SetState, so it sets the starting font size of each new instance.
        /// </summary>
        private float textSize = 10f;

        /// <summary>
        /// Creates new instance of WatermarkArtifact class
        /// </summary>
        public WatermarkArtifact() : base(ArtifactType.Pagination, ArtifactSubtype.Watermark)
        {
            SetState();
        }

        internal WatermarkArtifact(ArtifactCollection artifactCollection, ArtifactOwner owner, List<Operator> operators, IMutableDictionary dictionary)
            : base(artifactCollection, owner, operators, dictionary)
        {
            // SetState runs after the base constructor, so a loaded artifact also starts from the
            // default font, size and colour.
            SetState();
        }

        /// <summary>
        /// Defines default font, font size and text color
        /// </summary>
        private void SetState()
        {
            this.textState = new TextState {Font = GetDefaultFont(), FontSize = this.textSize, ForegroundColor = Color.Black};
        }

        internal override Artifact CreateNew()
        {
            return new WatermarkArtifact();
        }

        internal override Artifact Clone()
        {
            // The cast throws InvalidCastException if base.Clone returns an artifact of another
            // type.
            return (WatermarkArtifact) base.Clone();
        }

        internal override void WriteContent(XForm xForm)
        {
            // Root, outer and inner dictionaries share one document node; the inner dictionary
            // first gets one name entry here and later the stream reference.
            IMutableDictionary dictionary = xForm.EngineObject.GetRoot();
            IDocumentNode documentNode = dictionary;
            var innerDictionary = new PdfDictionary(documentNode);
            innerDictionary.Add(StringTable.GetString(1814940440), new PdfName(StringTable.GetString(1814519444)));
            var outerDictionary = new PdfDictionary(documentNode);
            outerDictionary.Add(StringTable.GetString(1814258105), innerDictionary);
            dictionary.Add(StringTable.GetString(1814579925), outerDictionary);
            var contentStream = new ContentStream(documentNode);

            var xmlDocument = new XmlDocument();
            var xmlElement = xmlDocument.CreateElement("data");
            var stringBuilder = new System.Text.StringBuilder();
            // Lines are joined with '\n' and no trailing newline, so ["A", "B"] becomes "A\nB",
            // and no lines gives empty text.
            foreach (var line in Lines)
            {
                if (stringBuilder.Length > 0)
                    stringBuilder.Append('\n');
                stringBuilder.Append(line);
            }
            xmlElement.InnerText = stringBuilder.ToString();
            if (this.textState != null)
            {
                var xmlElement1 = xmlDocument.CreateElement("fontstyle");
                var xmlAttribute1 = xmlDocument.CreateAttribute("name");
                // With no font, the name attribute keeps an empty value but is still written.
                if (this.textState.GetFont() != null)
                    xmlAttribute1.Value = textState.GetFont().FontName;
                var xmlAttribute2 = xmlDocument.CreateAttribute("size");
                // Invariant culture keeps the decimal point stable across locales, so 10.5 is
                // written as "10.5".
                xmlAttribute2.Value = this.textState.FontSize.ToString((IFormatProvider) CultureInfo.InvariantCulture);
                xmlElement1.Attributes.Append(xmlAttribute1);
                xmlElement1.Attributes.Append(xmlAttribute2);
                xmlElement.AppendChild(xmlElement1);
            }
            var xmlElement2 = xmlDocument.CreateElement("background");
            var xmlAttribute3 = xmlDocument.CreateAttribute("red");
            var xmlAttribute4 = xmlDocument.CreateAttribute("green");
            var xmlAttribute5 = xmlDocument.CreateAttribute("blue");
            if (this.textState != null)
            {
                // Each channel is scaled from 0..255 to 0..1; for example R = 51 gives "0.2" and R
                // = 255 gives "1".
                xmlAttribute3.Value = (this.textState.ForegroundColor.ToRgb().R / (double)byte.MaxValue).ToString((IFormatProvider) CultureInfo.InvariantCulture);
                xmlAttribute4.Value = (this.textState.ForegroundColor.ToRgb().G / (double)byte.MaxValue).ToString((IFormatProvider) CultureInfo.InvariantCulture);
                xmlAttribute5.Value = (this.textState.ForegroundColor.ToRgb().B / (double)byte.MaxValue).ToString((IFormatProvider) CultureInfo.InvariantCulture);
            }
            else
            {
                // Without a text state, the three attributes are still written, but empty.
                xmlAttribute3.Value = string.Empty;
                xmlAttribute4.Value = string.Empty;
                xmlAttribute5.Value = string.Empty;
            }
            xmlElement2.Attributes.Append(xmlAttribute3);
            xmlElement2.Attributes.Append(xmlAttribute4);
            xmlElement2.Attributes.Append(xmlAttribute5);
            xmlElement.AppendChild(xmlElement2);
            // Only the presence of an image is recorded: filename is empty and name is a fixed
            // table string.
            if (this.Image != null)
            {
                var xmlElement1 = xmlDocument.CreateElement("image");
                var xmlAttribute1 = xmlDocument.CreateAttribute("name");
                var xmlAttribute2 = xmlDocument.CreateAttribute("filename");
                xmlAttribute2.Value = string.Empty;
                xmlAttribute1.Value = StringTable.GetString(1814232711);
                xmlElement1.Attributes.Append(xmlAttribute2);
                xmlElement1.Attributes.Append(xmlAttribute1);
                xmlElement.AppendChild(xmlElement1);
            }
            var xmlElement3 = xmlDocument.CreateElement("opacity");
            var xmlAttribute6 = xmlDocument.CreateAttribute("percent");
            // Opacity is written as stored, in invariant culture, with no scaling.
            xmlAttribute6.Value = this.Opacity.ToString((IFormatProvider) CultureInfo.InvariantCulture);
            xmlElement3.Attributes.Append(xmlAttribute6);
            xmlElement.AppendChild(xmlElement3);
            xmlDocument.AppendChild(xmlElement);
            MemoryStream memoryStream = new MemoryStream();
            // ToArray below reads the whole buffer, so the stream position after Save does not
            // matter.
            xmlDocument.Save(memoryStream);
            IStreamTransform streamTransform = ObjectKeyFactory.Create(KeyKind.FlateDecode);
            IBinaryCipher filter = SerializerFactory.CreateCipher(KeyKind.FlateDecode);
            IMutableDictionary streamDictionary = new PdfDictionary(documentNode);
            // The same stream dictionary is passed to the compressor and then stored with the
            // data, alongside the matching Flate transform.
            var compressedXml = filter.Transform(memoryStream.ToArray(), new object[] { streamDictionary });
            contentStream.GetData().SetData(streamTransform, streamDictionary, new MemoryStream(compressedXml));
            // Wraps the stream in an indirect object that takes the container's next object number
            // and generation 0.
            innerDictionary.Add(StringTable.GetString(1814232945), new PdfIndirectObject(documentNode, documentNode.GetContainer().GetNextObjectNumber(), 0, contentStream));
        }
    }

}
