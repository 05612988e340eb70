/*
 * CSS text resource whose storage, lazy conversions and disposal all come from TextResourceBase;
 * it only fixes the type as TextType.Css.
 */
using System.Text;

namespace GalnoRas.Editor.HtmlCss.Resources.Textual
{
    public sealed class CssText : TextResourceBase
    {
        private static readonly TextType myType = TextType.Css;

        internal CssText(string name, string textualContent, Encoding originalEncoding) : base(name, textualContent, originalEncoding)
        {
        }

        internal CssText(string name, System.IO.Stream binaryContent, Encoding originalEncoding) : base(name, binaryContent, originalEncoding)
        {
        }


        public override TextType Type => myType;
    }
}
