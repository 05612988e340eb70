/*
 * Models a pagination watermark artifact and can serialize its settings into a form XObject. Both
 * constructors seed a default text state. WriteToXForm then builds an XML description of the text,
 * font, color, optional image scaling and rotation. It encodes that XML and stores it as a stream
 * referenced from dictionaries added to the form's catalog.
 */
using DraneZo.Operators;
using DraneZo.Text;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Class that represents watermark pagination artifact
    /// </summary>
    public class WatermarkArtifact : Artifact
    {
        /// <summary>
        /// Field initializers run before constructor bodies, so InitTextState already sees this
        /// value of 10.
        /// </summary>
        private float _defaultFontSize = 10;

        /// <summary>
        /// Inits an instance of <see cref="WatermarkArtifact" /> class
        /// </summary>
        public WatermarkArtifact() : base(ArtifactType.Pagination, ArtifactSubtype.Watermark)
        {
            InitTextState();
        }

        internal WatermarkArtifact(ArtifactCollection artifactCollection, ArtifactFactory factory,
            List<Operator> operatorses, IPdfDictionary dictionary) : base(artifactCollection, factory, operatorses, dictionary)
        {
            InitTextState();
        }

        /// <summary>
        /// Gives every new watermark black text at the default size, in a font looked up by name
        /// through FontRepository.
        /// </summary>
        private void InitTextState()
        {
            _textState = new TextState();
            _textState.Font = FontRepository.FindFont(ResourceStrings.GetText(-924814636), true);
            _textState.FontSize = _defaultFontSize;
            _textState.ForegroundColor = Color.Black;
        }

        /// <summary>
        /// Returns a fresh watermark with only the default text state, not a copy of this one's
        /// settings.
        /// </summary>
        internal override Artifact CreateNew()
        {
            return new WatermarkArtifact();
        }

        internal override Artifact Clone()
        {
            // The cast throws InvalidCastException if the base clone is not a WatermarkArtifact.
            return (WatermarkArtifact)base.Clone();
        }

        internal override void WriteToXForm(XForm form)
        {
            IPdfDictionary dictionary = form.EngineObject.GetCatalog();
            IContentNode2 owner = dictionary;
            // Two nested dictionaries are attached to the catalog. The data dictionary holds a
            // name entry now and receives the stream entry at the end, and the info dictionary
            // wraps it.
            var dataDictionary = new DictionaryObject(owner);
            dataDictionary.Add(ResourceStrings.GetText(-924708857), new NameObject(ResourceStrings.GetText(-924278817)));
            var infoDictionary = new DictionaryObject(owner);
            infoDictionary.Add(ResourceStrings.GetText(-924009448), dataDictionary);
            dictionary.Add(ResourceStrings.GetText(-924346070), infoDictionary);
            var content = new ContentWrapper(owner);

            var document = new XmlDocument();
            var watermarkStruct = document.CreateElement(ResourceStrings.GetText(-924003067));
            if (_textLines != null)
            {
                string strText = string.Empty;
                // Joins the lines with a separator added only once text has accumulated. Lines A
                // and B give A, separator, B, while leading empty lines add nothing.
                foreach (string strData in _textLines)
                {
                    if (strText != string.Empty)
                        strText += ResourceStrings.GetText(-924833819);
                    strText += strData;
                }
                watermarkStruct.InnerText = strText;
            }

            if (_textState != null)
            {
                var fontElement = document.CreateElement(ResourceStrings.GetText(-924815338));
                var fontNameAttribute = document.CreateAttribute(ResourceStrings.GetText(-924841493));
                // Without a font the name attribute is still appended, but with no value set.
                if (_textState.GetFont() != null)
                    fontNameAttribute.Value = _textState.GetFont().FontName;
                var fontSizeAttribute = document.CreateAttribute(ResourceStrings.GetText(-924821222));
                // Invariant culture keeps a decimal point regardless of the machine locale, so
                // 10.5 stays 10.5.
                fontSizeAttribute.Value = _textState.FontSize.ToString(CultureInfo.InvariantCulture);
                fontElement.Attributes.Append(fontNameAttribute);
                fontElement.Attributes.Append(fontSizeAttribute);
                watermarkStruct.AppendChild(fontElement);
            }
            var colorElement = document.CreateElement(ResourceStrings.GetText(-924817672));
            var colorRedAttribute = document.CreateAttribute(ResourceStrings.GetText(-924820727));
            var colorGreenAttribute = document.CreateAttribute(ResourceStrings.GetText(-924835220));
            var colorBlueAttribute = document.CreateAttribute(ResourceStrings.GetText(-924830739));
            if (_textState != null)
            {
                // Each channel is scaled from 0–255 to 0–1: 255 gives 1, 0 gives 0, and 128 gives
                // about 0.502.
                colorRedAttribute.Value = (((float)_textState.ForegroundColor.ToRgb().R) / 255d).ToString(
                    CultureInfo.InvariantCulture);
                colorGreenAttribute.Value = (((float)_textState.ForegroundColor.ToRgb().G) / 255d).ToString(
                    CultureInfo.InvariantCulture);
                colorBlueAttribute.Value = (((float)_textState.ForegroundColor.ToRgb().B) / 255d).ToString(
                    CultureInfo.InvariantCulture);
            }
            else
            {
                // Without a text state all three channels get the same fixed value from the
                // resources.
                colorRedAttribute.Value = ResourceStrings.GetText(-924831757);
                colorGreenAttribute.Value = ResourceStrings.GetText(-924831757);
                colorBlueAttribute.Value = ResourceStrings.GetText(-924831757);
            }
            colorElement.Attributes.Append(colorRedAttribute);
            colorElement.Attributes.Append(colorGreenAttribute);
            colorElement.Attributes.Append(colorBlueAttribute);
            watermarkStruct.AppendChild(colorElement);
            // The scale element is written only when an image is set.
            if (_image != null)
            {
                var scaleElement = document.CreateElement(ResourceStrings.GetText(-924003027));

                var scaleDownAttribute = document.CreateAttribute(ResourceStrings.GetText(-924841493));
                var scaleUpAttribute = document.CreateAttribute(ResourceStrings.GetText(-924843524));
                scaleUpAttribute.Value = string.Empty;
                scaleDownAttribute.Value = ResourceStrings.GetText(-924003010);
                scaleElement.Attributes.Append(scaleUpAttribute);
                scaleElement.Attributes.Append(scaleDownAttribute);
                watermarkStruct.AppendChild(scaleElement);
            }

            var rotationElement = document.CreateElement(ResourceStrings.GetText(-924306536));
            var rotationAttribute = document.CreateAttribute(ResourceStrings.GetText(-924835455));
            // Rotation is written as-is, using invariant culture.
            rotationAttribute.Value = _rotation.ToString(CultureInfo.InvariantCulture);
            rotationElement.Attributes.Append(rotationAttribute);
            watermarkStruct.AppendChild(rotationElement);

            document.AppendChild(watermarkStruct);
            var memory = new MemoryStream();
            // The XML is serialized into memory and run through the Flate-kind encoder from
            // CodecFactory, with the filter dictionary as argument. The result becomes the content
            // stream's data.
            document.Save(memory);
            var compressor = CodecKindMap.GetCompressor(EncodingKind.Flate);
            var encoder = CodecFactory.CreateHashComputer(EncodingKind.Flate);
            var filter = new DictionaryObject(owner);
            var encoded = encoder.ComputeHash(memory.ToArray(), new object[] { filter });
            content.GetStream().SetData(compressor, filter, new MemoryStream(encoded));
            // The stream is registered as a new indirect object with a freshly allocated object
            // number and generation 0, and the data dictionary points to it.
            dataDictionary.Add(ResourceStrings.GetText(-924003484), new PdfEntry(owner, owner.GetKind().AllocateObjectNumber(), 0, content));
        }
    }
}
