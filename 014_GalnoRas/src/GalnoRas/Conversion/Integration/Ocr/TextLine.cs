/*
 * Groups the fragments of one recognized line, copying the given sequence into an array when
 * constructed.
 */
using System.Collections.Generic;
using System.Linq;

namespace GalnoRas.Conversion.Integration.Ocr
{
    public class TextLine
    {
        private readonly TextFragment[] fragments;
        
        public TextLine(IEnumerable<TextFragment> fragments)
        {
            var f = new List<TextFragment>(fragments);

            this.fragments = f.ToArray();
        }

        public TextFragment[] Fragments
        {
            get
            {
                // Returns the stored array itself, not a copy.
                return this.fragments;
            }
        }
    }
}
