/*
 * Defines a pagination artifact of watermark subtype whose text state starts at a default font,
 * size 10 and black. BuildContentXml stores an entry under nested dictionaries in the dictionary
 * obtained from form.hfpl. It serializes the lines, font, color, optional image and opacity to an
 * XML document, Flate-compresses it, and attaches the result through res to that entry.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace DraneZo
{
    public class WatermarkArtifact : Artifact
    {
        /// <summary>
        /// Used by InitTextState for every new instance.
        /// </summary>
        private float defaultFontSize = 10f;

        public WatermarkArtifact()
            : base(Artifact.ArtifactType.Pagination, Artifact.ArtifactSubtype.Watermark)
        {
            InitTextState();
        }

        internal WatermarkArtifact(ArtifactCollection parent, Artifact.abfm obj, List<Operator> ops, IPdfDictionary kz)
            : base(parent, obj, ops, kz)
        {
            InitTextState();
        }

        /// <summary>
        /// Called last in both constructors, so any text state that the base constructor set on
        /// gxtb is replaced.
        /// </summary>
        private void InitTextState()
        {
            gxtb = new DraneZo.Text.TextState();
            gxtb.Font = gxvc();
            gxtb.FontSize = defaultFontSize;
            gxtb.ForegroundColor = Color.Black;
        }

        internal override Artifact __n5235dbefde1ec91cb6d068bc()
        {
            return new WatermarkArtifact();
        }

        internal override Artifact CloneArtifact()
        {
            // Throws InvalidCastException if the base clone is not a WatermarkArtifact.
            return (WatermarkArtifact)base.CloneArtifact();
        }

        internal override void BuildContentXml(XForm form)
        {
            string text;

            IPdfDictionary cm = form.hfpl.__n2f260c82fa61d34b1d6cf5ae();
            IChildCollection owner = cm;

            // Added to subtype before it is complete; the entry appended at the end of this method
            // goes into this same dictionary.
            ActionDictionary artifact = new ActionDictionary(owner);
            artifact.Add(ResourceStrings.gsqx(643992137), new NativeNameObject(ResourceStrings.gsqx(644358666)));
            ActionDictionary subtype = new ActionDictionary(owner);
            subtype.Add(ResourceStrings.gsqx(644622374), artifact);
            cm.Add(ResourceStrings.gsqx(644288126), subtype);

            uit res = new uit(owner);

            XmlDocument xmlDoc = new XmlDocument();
            XmlNode xmlArtifact = xmlDoc.CreateElement(ResourceStrings.gsqx(644631533));

            // Lines are joined with a '\n' separator and no trailing one, so {"A","B"} becomes
            // "A\nB" and an empty Lines gives empty text.
            StringBuilder factAttrs = new StringBuilder();
            foreach (string t in Lines)
            {
                text = t;
                if (factAttrs.Length > 0)
                {
                    factAttrs.Append('\n');
                }
                factAttrs.Append(text);
            }
            xmlArtifact.InnerText = factAttrs.ToString();

            if (gxtb != null)
            {
                // Font
                XmlNode xmlFont = xmlDoc.CreateElement(ResourceStrings.gsqx(643885560));
                XmlAttribute attrFont = xmlDoc.CreateAttribute(ResourceStrings.gsqx(643866570));
                // If hfen() is null the font attribute is still appended, with no value set.
                if (gxtb.hfen() != null)
                {
                    attrFont.Value = gxtb.hfen().FontName;
                }

                XmlAttribute attrFontSize = xmlDoc.CreateAttribute(ResourceStrings.gsqx(643878596));
                // Invariant culture keeps '.' as the decimal separator in every locale, for
                // example 10.5.
                attrFontSize.Value = gxtb.FontSize.ToString(CultureInfo.InvariantCulture);

                xmlFont.Attributes.Append(attrFont);
                xmlFont.Attributes.Append(attrFontSize);

                xmlArtifact.AppendChild(xmlFont);
            }

            // Font color
            XmlNode xmlFontColor = xmlDoc.CreateElement(ResourceStrings.gsqx(643887274));
            XmlAttribute attrFontColorR = xmlDoc.CreateAttribute(ResourceStrings.gsqx(643878107));
            XmlAttribute attrFontColorG = xmlDoc.CreateAttribute(ResourceStrings.gsqx(643871864));
            XmlAttribute attrFontColorB = xmlDoc.CreateAttribute(ResourceStrings.gsqx(643868153));
            if (gxtb != null)
            {
                // Each 0–255 channel is scaled to 0–1; for example R = 255 gives "1" and R = 0
                // gives "0".
                attrFontColorR.Value = (gxtb.ForegroundColor.ToRgb().R / 255d).ToString(CultureInfo.InvariantCulture);
                attrFontColorG.Value = (gxtb.ForegroundColor.ToRgb().G / 255d).ToString(CultureInfo.InvariantCulture);
                attrFontColorB.Value = (gxtb.ForegroundColor.ToRgb().B / 255d).ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                // All three channels get the same resource string when there is no text state.
                attrFontColorR.Value = ResourceStrings.gsqx(643874339);
                attrFontColorG.Value = ResourceStrings.gsqx(643874339);
                attrFontColorB.Value = ResourceStrings.gsqx(643874339);
            }

            xmlFontColor.Attributes.Append(attrFontColorR);
            xmlFontColor.Attributes.Append(attrFontColorG);
            xmlFontColor.Attributes.Append(attrFontColorB);
            xmlArtifact.AppendChild(xmlFontColor);

            if (gxte != null)
            {
                XmlNode xmlImage = xmlDoc.CreateElement(ResourceStrings.gsqx(644630549));
                XmlAttribute attrImageType = xmlDoc.CreateAttribute(ResourceStrings.gsqx(643866570));
                XmlAttribute attrImageData = xmlDoc.CreateAttribute(ResourceStrings.gsqx(643864486));
                // The data attribute is appended before the type attribute and is always empty.
                attrImageData.Value = string.Empty;
                attrImageType.Value = ResourceStrings.gsqx(644630534);
                xmlImage.Attributes.Append(attrImageData);
                xmlImage.Attributes.Append(attrImageType);
                xmlArtifact.AppendChild(xmlImage);
            }

            XmlNode xmlArtifactOpacity = xmlDoc.CreateElement(ResourceStrings.gsqx(644391634));
            XmlAttribute attrOpacity = xmlDoc.CreateAttribute(ResourceStrings.gsqx(643871762));
            // Opacity is written with invariant formatting, like the other numbers.
            attrOpacity.Value = gxtp.ToString(CultureInfo.InvariantCulture);
            xmlArtifactOpacity.Attributes.Append(attrOpacity);
            xmlArtifact.AppendChild(xmlArtifactOpacity);

            xmlDoc.AppendChild(xmlArtifact);

            // convert XmlDocument to MemoryStream
            MemoryStream stream = new MemoryStream();
            // ToArray below returns every written byte, whatever the stream's position is after
            // Save.
            xmlDoc.Save(stream);

            IStreamTransform transform = pcm.dvbc(TransformOptions.Flate);
            IByteProcessor filter = wrh.ftcl(TransformOptions.Flate);

            IPdfDictionary streamDictionary = new ActionDictionary(owner);
            // streamDictionary travels with the compressed bytes into res, so the stream and its
            // dictionary are stored together.
            byte[] compressedData = filter.ProcessBytes(stream.ToArray(), new object[] { streamDictionary });

            res.__nda0dca7adcc98d1a0da59348().__n00294fabac180210acbe48d7(transform, streamDictionary, new MemoryStream(compressedData));

            // Completes the artifact dictionary that was already nested into cm above.
            artifact.Add(ResourceStrings.gsqx(644631116), new eyw(owner, owner.__nebdb0b1cb6775c9d79779c4c().__nd3f77e16a1f3b7105437adf9(), 0, res));
        }
    }
}
