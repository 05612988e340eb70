/*
 * Extracts a structure element's text by gathering the strings shown inside the marked content
 * sequence the element refers to. The Text getter takes the identifier and the dictionary to
 * search from the element's 1580565954 entry. GetOperators turns that dictionary into an operator
 * collection. GetText scans the collection with a flag that a matching BDC sets and an EMC clears,
 * and it appends strings from ShowText and SetGlyphsPositionShowText while the flag is on. The
 * getter's using blocks dispose each collection after GetText returns.
 */
using System;
using System.Text;

using DraneZo.Operators;

namespace DraneZo.Structure
{
    /// <summary>
    /// Represents a part of document containing the text with common properties.
    /// </summary>
    public class TextElement : Element
    {
        /// <summary>
        /// Gets the string containing text of element.
        /// </summary>
        public string Text
        {
            get
            {
                // With no 1580565954 entry there is no content reference, so a PdfException is
                // thrown.
                if (!_contextTag.ContainsKey(StringDecoder2.GetString(1580565954)))
                {
                    throw new PdfException(StringDecoder2.GetString(1580947985));
                }

                var obj = _contextTag[StringDecoder2.GetString(1580565954)];
                // A numeric entry is the identifier itself. In this case the operators are found
                // from the element's own dictionary, not from a nested one.
                if (obj is INumericValue)
                {
                    using (var operators = GetOperators(_contextTag))
                    {
                        return GetText(operators, obj.ToString());
                    }
                }

                // A dictionary entry supplies both the place to find the content stream and the
                // identifier, which is stored under 1581149149.
                var contentStreamDictionary = obj.GetDictionary();
                if (contentStreamDictionary != null && contentStreamDictionary.ContainsKey(StringDecoder2.GetString(1581149149)))
                {
                    using (var operators = GetOperators(contentStreamDictionary))
                    {
                        return GetText(operators, contentStreamDictionary[StringDecoder2.GetString(1581149149)].ToString());
                    }
                }

                #region Unsupported yet cases
                throw new NotImplementedException();
                #endregion
            }
        }

        /// <summary>
        /// Gets the operators from a logical tree element associated with current element.
        /// </summary>
        /// <param name="dictionary">Content stream dictionary.</param>
        /// <returns>Operators of content stream.</returns>
        private static OperatorCollection GetOperators(INamedValueMap dictionary)
        {
            INamedValueMap contentStream;
            try
            {
                // A 1581031755 entry names the stream directly and takes priority over the page's
                // own content.
                if (dictionary.ContainsKey(StringDecoder2.GetString(1581031755)))
                {
                    contentStream = dictionary[StringDecoder2.GetString(1581031755)].GetDictionary();
                }
                else
                {
                    // Without 1581031755 the stream is reached in two steps, first the 1581033136
                    // page dictionary and then its 1580249440 entry.
                    contentStream = dictionary[StringDecoder2.GetString(1581033136)].GetDictionary()[StringDecoder2.GetString(1580249440)]
                                                                                  .GetDictionary();
                }
                // The collection is returned undisposed, so the caller owns it and must dispose
                // it, as the Text getter does.
                return new OperatorCollection((IStreamObject)contentStream,
                                              (IPageContent2)null);
            }
            catch (PdfException)
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Extracts text from corresponding marked content sequence.
        /// </summary>
        /// <param name="operators">Operators collection.</param>
        /// <param name="mcid">Content stream identifier.</param>
        /// <returns>Text of corresponding content stream.</returns>
        private static string GetText(OperatorCollection operators, string mcid)
        {
            try
            {
                bool drawingOperatorsMCIDSearch = false;
                var stringBuilder = new StringBuilder();
                foreach (var op in operators)
                {
                    if (op is BDC)
                    {
                        var properties = ((BDC)op).GetPropertyList();
                        // The identifier is compared as a string, so a numeric property of 5
                        // matches the mcid "5".
                        if (properties != null && properties.ContainsKey(StringDecoder2.GetString(1581149149))
                            && properties[StringDecoder2.GetString(1581149149)].ToString() == mcid)
                        {
                            drawingOperatorsMCIDSearch = true;
                        }
                    }
                    else if (op is EMC)
                    {
                        // Any EMC clears the flag, so only operators before the next EMC are
                        // collected.
                        drawingOperatorsMCIDSearch = false;
                    }
                    else if (op is ShowText && drawingOperatorsMCIDSearch)
                    {
                        var showText = (ShowText)op;
                        // Each shown string is appended whole, with no separator, so consecutive
                        // ShowText operators run together.
                        stringBuilder.Append(showText.GetTextValue());
                    }
                    else if (op is SetGlyphsPositionShowText && drawingOperatorsMCIDSearch)
                    {
                        // Only the string items of the glyph-positioning operand are appended.
                        // Numeric position adjustments are skipped and add no spaces.
                        foreach (PdfValue item in ((GlyphPositionOperand)op.GetOperands()).GetItems())
                        {
                            if (item.Kind == ValueKind.String)
                            {
                                stringBuilder.Append(item.GetReference().Data);
                            }
                        }
                    }
                }
                // If no BDC matched, or the matched span showed no text, the result is an empty
                // string.
                return stringBuilder.ToString();
            }
            catch (PdfException)
            {
                throw new NotImplementedException();
            }
        }
    }
}
