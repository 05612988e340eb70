/*
 * Turns font bytes into a CSS @font-face rule and writes it raw into the SVG's XML. The bytes are
 * Base64-encoded into a data URL marked as WOFF. The family name is normalized, and bold and
 * italic come from the FontStyle flags. Each declaration starts with the context separator, and
 * the closing brace sits between separators.
 */
using System;
using System.Drawing;
using System.Text;
using Aspose.Cells.Xml;

namespace Aspose.Cells.Internal.Rendering
{
    internal class SvgFontFace : SvgObject
    {
        private string mFamilyName;
        private FontStyle mFontStyle;
        private byte[] mData;
        internal SvgFontFace(SvgContext context, string familyName, FontStyle fontStyle, byte[] data)
            : base(context)
        {
            mFamilyName = familyName;
            mFontStyle = fontStyle;
            mData = data;
        }

        internal override void Write(XmlTextWriter writer)
        {
            writer.WriteRaw(BuildText());
        }

        private string BuildText()
        {
            string base64Code = Convert.ToBase64String(mData);

            // The extra 300 characters leave room for the rule's text around the Base64 data, so
            // the builder seldom has to grow.
            StringBuilder sb = new StringBuilder(base64Code.Length + 300);

            sb.Append("@font-face {");


            WriteAttribute("font-family", SvgConvertUtil.GetNormalizedFontName(mFamilyName), sb);
            StringBuilder src = new StringBuilder();
            src.Append("url(data:application/font-woff;base64,").
                Append(base64Code).
                Append(") format('woff')");
            WriteAttribute("src", src.ToString(), sb);

            // The flags are tested one at a time: Bold|Italic gives bold and italic, and Regular
            // gives normal for both.
            WriteAttribute("font-weight", (mFontStyle & FontStyle.Bold) != 0 ? "bold" : "normal", sb);
            WriteAttribute("font-style", (mFontStyle & FontStyle.Italic) != 0 ? "italic" : "normal", sb);

            sb.Append(mContext.Separator);
            sb.Append("}");
            sb.Append(mContext.Separator);
            return sb.ToString();
        }

        /// <summary>
        /// Appends one declaration after a separator, for example "font-style:italic;".
        /// </summary>
        private void WriteAttribute(string name, string value, StringBuilder stringBuilder)
        {
            stringBuilder.Append(mContext.Separator);
            stringBuilder.Append(name);
            stringBuilder.Append(":");
            stringBuilder.Append(value);
            stringBuilder.Append(";");
        }
    }
}
