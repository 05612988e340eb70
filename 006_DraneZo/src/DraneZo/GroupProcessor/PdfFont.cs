/*
 * Holds a PDF font's base name, encoding, ToUnicode reader, font type and a table of Differences
 * from character codes to Unicode characters. ReadDifferences fills that table by scanning a
 * Differences array. A number sets the current code. Each name maps the current code and bumps it
 * for the next name. For example, "[ 39 /quoteright /parenleft ]" maps code 39 and then code 40.
 * Each name is looked up in GlyphList.NameToUnicode.
 */
using System;
using System.Collections.Generic;
using DraneZo.GroupProcessor.CMap;

namespace DraneZo.GroupProcessor
{
    [Serializable]
    internal sealed class PdfFont
    {
        public string BaseFont = null;
        public string Encoding = null;
        public ToUnicodeReader ToUnicode = null;
        public FontTypes FontType;
        /// <summary>
        /// Readonly. It is filled only by ReadDifferences, which adds entries and never removes
        /// any.
        /// </summary>
        public readonly Dictionary<char,char> Differences = new Dictionary<char, char>();

        public PdfFont()
        {
        }

        public void ReadDifferences( ByteString data )
        {
            int i = 0;
            // Everything before the first '[' is skipped.
            while( data[i] != '[' )
                i++;
            i++;
            int index = 0;
            while( true )
            {
                if( CharHelper.IsWhiteSpace( data[i] ) )
                {
                    i++;
                    continue;
                }
                // At the closing bracket, the apostrophe is mapped to a right single quotation
                // mark unless some entry already uses the apostrophe as its key.
                if( data[i] == ']' )
                {
                    if( !Differences.ContainsKey( '\'' ) )
                        Differences.Add( '\'', '’' );
                    return;
                }
                // A run of digits is read as a decimal code. For example, "39" gives 3*10+9 = 39.
                if( CharHelper.IsDigit( data[i] ) )
                {
                    index = 0;
                    while( CharHelper.IsDigit( data[i] ) )
                    {
                        index *= 10;
                        index += data[i] - '0';
                        i++;
                    }
                }
                else
                    index++;
                while( CharHelper.IsWhiteSpace( data[i] ) )
                    i++;
                int braceStartPos = i;
                // The name runs from braceStartPos, which includes the leading '/', up to the next
                // whitespace, ']' or '/'.
                if( data[i] == '/' )
                    i++;
                while( !CharHelper.IsWhiteSpace( data[i] ) && data[i] != ']' && data[i] != '/' )
                    i++;
                int braceEndPos = i;
                var name = data.GetString( braceStartPos, braceEndPos );
                try
                {
                    Differences.Add( (char) index, GlyphList.NameToUnicode[name] );
                }
                catch( KeyNotFoundException )
                {
                }
            }
        }
    }
}
