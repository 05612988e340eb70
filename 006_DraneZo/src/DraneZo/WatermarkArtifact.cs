/*
 * Describes a watermark artifact whose text state defaults to the default font, size 10 and black.
 * WriteMarkup adds to a form's dictionary a dictionary nested inside another dictionary, builds an
 * XML Stamp description from the artifact's lines, font, color, image presence and rotation, and
 * Flate-compresses it. The compressed XML is stored as a new indirect stream object referenced
 * from the inner dictionary.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using DraneZo.Operators;
using DraneZo.Text;

namespace DraneZo
{
    /// <summary>
    /// Provides the ability to work with watermark artifacts for text content
    /// </summary>
    public class WatermarkArtifact : Artifact
    {
        /// <summary>
        /// Default font size applied to TextState by Initialize.
        /// </summary>
        private float _fontSize = 10;

        /// <summary>
        /// Initializes a new instance of the <see cref="WatermarkArtifact"/> class.
        /// </summary>
        public WatermarkArtifact() : base(ArtifactType.Pagination, ArtifactSubtype.Watermark)
        {
            // Both constructors call Initialize, so a new artifact starts with a non-null
            // TextState.
            Initialize();
        }

        private void Initialize()
        {
            TextState = new TextState();
            TextState.Font = GetDefaultFont();
            TextState.FontSize = _fontSize;
            TextState.ForegroundColor = Color.Black;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WatermarkArtifact"/> class
        /// using specified artifact collection, artifact data, contents and an enclosing XObject
        /// </summary>
        /// <param name="collection">Artifact collection</param>
        /// <param name="type">Artifact data</param>
        /// <param name="contents">Contents</param>
        /// <param name="anEnclosingXObject">An enclosing XObject</param>
        internal WatermarkArtifact(ArtifactCollection collection, ArtifactData type, List<Operator> contents, INamedValueMap anEnclosingXObject)
            : base(collection, type, contents, anEnclosingXObject)
        {
            Initialize();
        }

        /// <summary>
        /// Creates a new empty instance of the <see cref="Artifact"/> class.
        /// </summary>
        /// <returns></returns>
        internal override Artifact CreateEmpty()
        {
            // The empty instance comes from the public constructor and so carries the default text
            // state.
            return new WatermarkArtifact();
        }

        internal override Artifact CloneArtifact()
        {
            return (WatermarkArtifact)base.CloneArtifact();
        }

        internal override void WriteMarkup(XForm xform)
        {
            string line = string.Empty;

            INamedValueMap formDictionary = xform.EngineObject.GetDictionary();
            DocumentContext context = formDictionary;
            DictionaryNode privateData = new DictionaryNode(context);
            // Builds a chain of nested dictionaries: privateData sits inside pieceInfo, which is
            // added to the form dictionary; the keys are decoded at run time.
            privateData.AddChild(StringDecoder2.GetString(1580571656), new PathReference(StringDecoder2.GetString(1581219273)));
            DictionaryNode pieceInfo = new DictionaryNode(context);
            pieceInfo.AddChild(StringDecoder2.GetString(1580957076), privateData);
            formDictionary.AddChild(StringDecoder2.GetString(1580232102), pieceInfo);
            // Its source stream receives the compressed XML at the end.
            LayeredContent content = new LayeredContent(context);

            var document = new XmlDocument();
            var descr = document.CreateElement("Stamp");

            StringBuilder builder = new StringBuilder();
            // Lines are joined with '\n' and no trailing newline, e.g. ["A", "B"] gives "A\nB";
            // with no lines the Stamp text is empty.
            foreach (string s in Lines)
            {
                line = s;
                if (builder.Length > 0)
                {
                    builder.Append('\n');
                }
                builder.Append(line);
            }

            descr.InnerText = builder.ToString();

            // construct a <FontDesc> element
            if (TextState != null)
            {
                var fontDesc = document.CreateElement("FontDesc");

                // The font-family attribute is always appended, but it gets the font name only
                // when a font is set.
                XmlAttribute fontFamily = document.CreateAttribute(StringDecoder2.GetString(1580696750));
                if (TextState.Font != null)
                {
                    fontFamily.Value = TextState.Font.FontName;
                }

                XmlAttribute size = document.CreateAttribute("Size");
                // Invariant culture keeps '.' as the decimal separator, e.g. size 10.5 becomes
                // "10.5" under any locale.
                size.Value = TextState.FontSize.ToString(System.Globalization.CultureInfo.InvariantCulture);

                fontDesc.Attributes.Append(fontFamily);
                fontDesc.Attributes.Append(size);
                descr.AppendChild(fontDesc);
            }

            var color = document.CreateElement("Color");
            XmlAttribute red = document.CreateAttribute("Red");
            XmlAttribute green = document.CreateAttribute("Green");
            XmlAttribute blue = document.CreateAttribute("Blue");

            if (TextState != null)
            {
                // Each 0–255 component is scaled to 0–1, e.g. R = 51 gives "0.2" and R = 255 gives
                // "1".
                red.Value = ((float)TextState.ForegroundColor.ToRgb().R / 255d).ToString(System.Globalization.CultureInfo.InvariantCulture);
                green.Value = ((float)TextState.ForegroundColor.ToRgb().G / 255d).ToString(System.Globalization.CultureInfo.InvariantCulture);
                blue.Value = ((float)TextState.ForegroundColor.ToRgb().B / 255d).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                // Without a text state the color is written as black, all three components being
                // "0".
                red.Value = 0.ToString(System.Globalization.CultureInfo.InvariantCulture);
                green.Value = 0.ToString(System.Globalization.CultureInfo.InvariantCulture);
                blue.Value = 0.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            color.Attributes.Append(red);
            color.Attributes.Append(green);
            color.Attributes.Append(blue);

            descr.AppendChild(color);

            // Only an Image element with an empty name and a fixed decoded source value is
            // written; no image data goes into the XML.
            if (Image != null)
            {
                var imageEl = document.CreateElement("Image");
                var source = document.CreateAttribute(StringDecoder2.GetString(1580696750));
                var name = document.CreateAttribute("Name");
                name.Value = string.Empty;
                source.Value = StringDecoder2.GetString(1580898508);
                imageEl.Attributes.Append(name);
                imageEl.Attributes.Append(source);
                descr.AppendChild(imageEl);
            }

            var rotation = document.CreateElement("Rotation");
            var value = document.CreateAttribute("Value");
            // Rotation is written with invariant culture for the same locale reason as the font
            // size.
            value.Value = Rotation.ToString(System.Globalization.CultureInfo.InvariantCulture);
            rotation.Attributes.Append(value);
            descr.AppendChild(rotation);

            document.AppendChild(descr);

            var stream = new MemoryStream();
            // The whole XML document, with its declaration, is saved into memory before
            // compression.
            document.Save(stream);

            // The filter recorded on the stream and the codec that compresses the bytes are both
            // of the Flate kind, so the stored data matches its declared filter.
            IStreamFilter2 filter = ResultFactory3.CreateByKind(ObjectKind3.Flate);
            ByteCodec2 codec = ObjectFactory8.Create(ObjectKind3.Flate);
            INamedValueMap filterParams = new DictionaryNode(context);

            // The empty parameter dictionary is passed to the encoder and later stored next to the
            // data.
            byte[] obj = codec.Encode(stream.ToArray(), new object[] { filterParams });

            content.Source().SetData(filter, filterParams, new MemoryStream(obj));

            // The content becomes a new indirect object with the registry's next object number and
            // generation 0, referenced from privateData.
            privateData.AddChild(StringDecoder2.GetString(1580900090), new LazyPdfObject(context, context.GetRegistry().NextObjectNumber(), 0, content));
        }
    }
}
