/*
 * Holds one run of parsed text with its cell Style, its HtmlStyle, and an index and length that
 * callers set; the constructor stores the same string as OrgText and Text.
 */
using Aspose.Cells.Drawing;
using System.Drawing;
using Aspose.Cells.Drawing.Texts;

namespace Aspose.Cells.HTML
{
    class HtmlText
    {
       
        internal Style _Style; 
        private int _index;
        private int _length;
        internal HtmlStyle htmlStyle;
        internal string OrgText;
        internal string Text;

        public HtmlText() { }

        public HtmlText(string text)
        {
            OrgText = text;
            Text = text;
        }


        internal void ConvertText(HtmlText pre)
        {
        }

        /// <summary>
        /// Returns the Style's font, or null when no Style has been set.
        /// </summary>
        public Font GetFont()

        {
         
            if (_Style != null)
            {
                return _Style.Font;
            }
            
            return null;
        }

        public void SetStyle(Style style)
        {
            _Style = style;
        }
        
     
        public int GetIndex()
        {
            return _index;
        }
        public void SetIndex(int index)
        {
            _index = index;
        }

        public int GetLength()
        {
            return _length;
        }

        public void SetLength(int length)
        {
            _length = length;
        }

       
    }
}
