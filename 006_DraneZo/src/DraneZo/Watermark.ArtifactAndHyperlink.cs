/*
 * Defines a Watermark, which is image data paired with the rectangle it occupies; a watermark
 * pagination artifact; and a URL hyperlink. The artifact starts with a fallback font at size 10 in
 * black. Its WriteArtifactXml attaches a new properties dictionary to a form's stream dictionary,
 * builds an XML description of the artifact's lines, font, colour, optional background and
 * rotation, Flate-encodes that XML into a new stream, and links the stream from the dictionary.
 * The hyperlink stores its URL as a single XML attribute, both when written and when read back.
 */
using System;
using System.Collections.Generic;

namespace DraneZo
{
    public partial class Watermark
    {
        private readonly Rectangle position;

        /// <summary>
        /// Create a new instance of the Watermark class.
        /// </summary>
        public Watermark(DraneZo.Drawing.PdfImage image, Rectangle rect)
        {
            // Only the raw image data is kept; Image wraps it in a new PdfImage on every read.
            this.imageData = image.GetImage();
            this.position = rect;
        }

        /// <summary>
        /// Create a instance of the Watermark class.
        /// </summary>
        public Watermark(DraneZo.Drawing.PdfImage image)
        {
            this.imageData = image.GetImage();
            // The default rectangle starts at the origin and uses the image's own size, so a 200
            // by 100 image gives (0,0) to (200,100).
            this.position = new Rectangle(0.0, 0.0, image.GetImage().Width, image.GetImage().Height, true);
        }

        /// <summary>
        /// Gets the watermark image.
        /// </summary>
        public DraneZo.Drawing.PdfImage Image
        {
            get
            {
                return new DraneZo.Drawing.PdfImage(this.imageData);
            }
        }

        /// <summary>
        /// The position of the watermark.
        /// </summary>
        public Rectangle Position
        {
            get
            {
                return this.position;
            }
        }

        /// <summary>
        /// Indicates whether the watermark image is set.
        /// </summary>
        public bool Available
        {
            get
            {
                return this.imageData != null;
            }
        }
    }

    /// <summary>Base class for watermark artifact.</summary>
    public class WatermarkArtifact : Artifact
    {
        /// <summary>
        /// Default size applied by SetDefaultPropertyValue; nothing in this class changes it
        /// afterwards.
        /// </summary>
        private float fontSize = 10f;

        /// <summary>Initializes a new instance of the WatermarkArtifact class.</summary>
        public WatermarkArtifact() : base(Artifact.ArtifactType.Pagination, Artifact.ArtifactSubtype.Watermark)
        {
            SetDefaultPropertyValue();
        }

        internal WatermarkArtifact(ArtifactCollection parent, Artifact.ArtifactKind source, List<Operator> operators, IPropertyMap originalResources) : base(parent, source, operators, originalResources)
        {
            // Runs after the base constructor, so any _textState present at that point is replaced
            // with the defaults.
            SetDefaultPropertyValue();
        }

        private void SetDefaultPropertyValue()
        {
            this._textState = new DraneZo.Text.TextState();
            this._textState.Font = GetFallBackFont();
            this._textState.FontSize = this.fontSize;
            this._textState.ForegroundColor = Color.Black;
        }

        internal override Artifact CreateInstance()
        {
            return new WatermarkArtifact();
        }

        internal override Artifact CloneArtifact()
        {
            // The cast throws InvalidCastException if the base returns an artifact of another
            // type.
            return (WatermarkArtifact)base.CloneArtifact();
        }

        internal override void WriteArtifactXml(XForm xform)
        {
            IPropertyMap dictionary = xform.StreamObject.GetDictionary();
            // The stream dictionary must also be a PdfContext, or this cast throws.
            PdfContext context = (PdfContext)dictionary;
            CosDictionaryValue group = new CosDictionaryValue(context);
            group.SetEntry(ResourceStrings.GetString(9075279), new PdfName(ResourceStrings.GetString(8421590)));
            CosDictionaryValue properties = new CosDictionaryValue(context);
            // The group is attached here before it is complete; its stream reference is added only
            // at the end, once the XML has been encoded.
            properties.SetEntry(ResourceStrings.GetString(8684398), group);
            dictionary.SetEntry(ResourceStrings.GetString(9435405), properties);
            ResourceHolder holder = new ResourceHolder(context);
            System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
            System.Xml.XmlNode xmlNode = xmlDocument.CreateElement(ResourceStrings.GetString(8740953));
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            // Lines are joined with a newline between them, so "A" and "B" give "A\nB", and no
            // lines give empty text.
            foreach (string item in this.Lines)
            {
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append('\n');
                }
                stringBuilder.Append(item);
            }
            xmlNode.InnerText = stringBuilder.ToString();
            if (this._textState != null)
            {
                System.Xml.XmlNode xmlNode2 = xmlDocument.CreateElement(ResourceStrings.GetString(8919909));
                System.Xml.XmlAttribute xmlAttribute = xmlDocument.CreateAttribute(ResourceStrings.GetString(8938136));
                // With no font, the name attribute is still appended, but with an empty value.
                if (this._textState.GetFont() != null)
                {
                    xmlAttribute.Value = this._textState.GetFont().FontName;
                }
                System.Xml.XmlAttribute xmlAttribute2 = xmlDocument.CreateAttribute(ResourceStrings.GetString(8925801));
                xmlAttribute2.Value = this._textState.FontSize.ToString(System.Globalization.CultureInfo.InvariantCulture);
                xmlNode2.Attributes.Append(xmlAttribute);
                xmlNode2.Attributes.Append(xmlAttribute2);
                xmlNode.AppendChild(xmlNode2);
            }
            System.Xml.XmlNode xmlNode3 = xmlDocument.CreateElement(ResourceStrings.GetString(8916363));
            System.Xml.XmlAttribute xmlAttribute3 = xmlDocument.CreateAttribute(ResourceStrings.GetString(8925306));
            System.Xml.XmlAttribute xmlAttribute4 = xmlDocument.CreateAttribute(ResourceStrings.GetString(8931615));
            System.Xml.XmlAttribute xmlAttribute5 = xmlDocument.CreateAttribute(ResourceStrings.GetString(8935582));
            if (this._textState != null)
            {
                // Each channel is written as its value divided by 255, so 255 gives 1 and 128
                // gives about 0.502. Invariant culture keeps the decimal point independent of
                // locale.
                xmlAttribute3.Value = ((float)this._textState.ForegroundColor.ToRgb().R / 255.0).ToString(System.Globalization.CultureInfo.InvariantCulture);
                xmlAttribute4.Value = ((float)this._textState.ForegroundColor.ToRgb().G / 255.0).ToString(System.Globalization.CultureInfo.InvariantCulture);
                xmlAttribute5.Value = ((float)this._textState.ForegroundColor.ToRgb().B / 255.0).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                // Without a text state, all three channels fall back to the same fixed resource
                // string.
                xmlAttribute3.Value = ResourceStrings.GetString(8931933);
                xmlAttribute4.Value = ResourceStrings.GetString(8931933);
                xmlAttribute5.Value = ResourceStrings.GetString(8931933);
            }
            xmlNode3.Attributes.Append(xmlAttribute3);
            xmlNode3.Attributes.Append(xmlAttribute4);
            xmlNode3.Attributes.Append(xmlAttribute5);
            xmlNode.AppendChild(xmlNode3);
            if (this._background != null)
            {
                System.Xml.XmlNode xmlNode4 = xmlDocument.CreateElement(ResourceStrings.GetString(8740929));
                System.Xml.XmlAttribute xmlAttribute6 = xmlDocument.CreateAttribute(ResourceStrings.GetString(8938136));
                System.Xml.XmlAttribute xmlAttribute7 = xmlDocument.CreateAttribute(ResourceStrings.GetString(8940175));
                // The background element carries one empty attribute and one fixed resource value;
                // no background settings are read here.
                xmlAttribute7.Value = string.Empty;
                xmlAttribute6.Value = ResourceStrings.GetString(8740912);
                xmlNode4.Attributes.Append(xmlAttribute7);
                xmlNode4.Attributes.Append(xmlAttribute6);
                xmlNode.AppendChild(xmlNode4);
            }
            System.Xml.XmlNode xmlNode5 = xmlDocument.CreateElement(ResourceStrings.GetString(8414252));
            System.Xml.XmlAttribute xmlAttribute8 = xmlDocument.CreateAttribute(ResourceStrings.GetString(8930554));
            xmlAttribute8.Value = this._rotation.ToString(System.Globalization.CultureInfo.InvariantCulture);
            xmlNode5.Attributes.Append(xmlAttribute8);
            xmlNode.AppendChild(xmlNode5);
            xmlDocument.AppendChild(xmlNode);
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            xmlDocument.Save(memoryStream);
            IStreamFilter2 filter = FilterFactory.GetFilter(EncodingKind.Flate);
            ICipher codec = CodecFactory.GetCodec(EncodingKind.Flate);
            IPropertyMap parameters = new CosDictionaryValue(context);
            // The saved XML bytes are Flate-encoded with an empty parameters dictionary. The same
            // filter and parameters are then recorded on the holder's stream alongside the encoded
            // data.
            byte[] array = codec.Encode(memoryStream.ToArray(), new object[] { parameters });
            holder.GetStream().SetData(filter, parameters, new System.IO.MemoryStream(array));
            // The reference takes the next object number from the context's sequence, uses
            // generation 0, and links the encoded stream from the group dictionary.
            group.SetEntry(ResourceStrings.GetString(8741626), new ResourceReference(context, context.GetSequence().Next(), 0, holder));
        }
    }

    /// <summary>
    /// Hyperlink whose target is a URL held as a plain string; the constructor and the setter
    /// accept any value, including null.
    /// </summary>
    public sealed class WebHyperlink : Hyperlink
    {
        private string url;

        /// <summary>Initializes a new instance of the WebHyperlink class.</summary>
        /// <param name="url">Url target address.</param>
        public WebHyperlink(string url)
        {
            this.url = url;
        }

        /// <summary>Gets or sets Url target address.</summary>
        public string Url
        {
            get
            {
                return this.url;
            }
            set
            {
                this.url = value;
            }
        }

        internal override void WriteXml(System.Xml.XmlTextWriter writer)
        {
            // Only Url is written, as a single attribute.
            writer.WriteAttributeString(ResourceStrings.GetString(9193368), this.Url);
        }

        internal override void ReadXml(System.Xml.XmlReader reader)
        {
            // Attributes are visited by index without checking their names. Url ends up with the
            // value of the last one visited, and stays unchanged when there are none.
            int attributeCount = reader.AttributeCount;
            for (int i = 0; i < attributeCount; i++)
            {
                reader.MoveToAttribute(i);
                this.Url = Convert.ToString(reader.Value);
            }
        }
    }
}
