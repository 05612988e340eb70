/*
 * Extracts the text of a tagged element by collecting the strings shown inside its marked-content
 * sections. Text resolves an id, either a bare number in the element's dictionary or the id held
 * by a child dictionary, and picks which dictionary locates the content. GetTextOperators opens
 * the operator stream found there. GetText then joins the Unicode text of every text-showing
 * operator between a BDC carrying that id and the next EMC.
 */
using System;
using System.Text;

namespace DraneZo.Structure
{
    /// <summary>
    /// Represents a text element that is stored in the TaggedContent.
    /// </summary>
    public class TextElement : Element
    {
        /// <summary>
        /// Gets text of tagged time.
        /// </summary>
        public string Text
        {
            get
            {
                // An element without this entry has no content to read and throws.
                if (Dict.Contains(StringTable5.Lookup(-844882003)) == false)
                    throw new PdfException(StringTable5.Lookup(-844442834));

                PdfObject kid = Dict[StringTable5.Lookup(-844882003)];
                // A bare number is the id, and the element's own dictionary locates the content.
                if (kid is INumericValue)
                {
                    using (OperatorCollection operators =
                                GetTextOperators(Dict))
                    {
                        // GetText finishes enumerating and builds the string before the using
                        // block disposes the operators.
                        return GetText(operators, kid.ToString());
                    }
                }

                INamedNodeCollection child = kid.AsDictionary();
                if (child != null && child.Contains(StringTable5.Lookup(-844124959)))
                {
                    using (OperatorCollection operators =
                        GetTextOperators(child))
                    {
                        return GetText(operators, child[StringTable5.Lookup(-844124959)].ToString());
                    }
                }
                throw new NotImplementedException();
            }
        }

        private static OperatorCollection GetTextOperators(INamedNodeCollection parentDictionary)
        {
            try
            {
                // A stream stored directly in the dictionary takes precedence; otherwise the
                // content stream of the referenced page is used.
                INamedNodeCollection content =
                    parentDictionary.Contains(StringTable5.Lookup(-844306720)) ?
                        parentDictionary[StringTable5.Lookup(-844306720)].AsDictionary() :
                        parentDictionary[StringTable5.Lookup(-844306727)].AsDictionary()[StringTable5.Lookup(-845083830)].AsDictionary();
                return new OperatorCollection(content, (ContentContext2)null);
            }
            catch (PdfException)
            {
                throw new NotImplementedException();
            }
        }

        private static string GetText(OperatorCollection textOperators, string propRefId)
        {
            try
            {
                var isTextSearched = false;
                StringBuilder text = new StringBuilder();
                // Every matching section in the stream is scanned, so text split across several
                // sections with the same id is joined in stream order. Any EMC ends collection,
                // even one closing a nested section.
                foreach (Operator oper in textOperators)
                {
                    if (oper is DraneZo.Operators.BDC)
                    {
                        var properties = ((DraneZo.Operators.BDC)oper).GetProperties();
                        if (properties != null && properties.ContainsKey(StringTable5.Lookup(-844124959))
                            && properties[StringTable5.Lookup(-844124959)].ToString() == propRefId)
                        {
                            isTextSearched = true;
                        }
                    }
                    else if (oper is DraneZo.Operators.EMC)
                    {
                        isTextSearched = false;
                    }
                    else if (oper is DraneZo.Operators.ShowText && isTextSearched)
                    {
                        var operShowText = (DraneZo.Operators.ShowText)(oper);
                        text.Append(operShowText.GetUnicodeStr());
                    }
                    else if (oper is DraneZo.Operators.SetGlyphsPositionShowText && isTextSearched)
                    {
                        // Only GlyphShowText operands add text; other operand kinds in the list
                        // are skipped.
                        foreach (OperandValue operand in ((GlyphOperandList)oper.GetOperands()).GetItems())
                        {
                            if (operand.Kind == DashElementKind.GlyphShowText)
                                text.Append(operand.GetGlyph().UnicodeText);
                        }
                    }
                }
                // Returns an empty string, not null, when no section matches.
                return text.ToString();
            }
            catch (PdfException)
            {
                throw new NotImplementedException();
            }
        }
    }
}
