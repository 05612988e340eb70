/*
 * Gets the text of a text structure element. Text needs an entry under a decoded key and throws
 * PdfException without it. A numeric entry gives the marked-content id through its string form and
 * reads operators through this element's node. Any other entry must be a dictionary holding the id
 * key, and its operators are read through that dictionary. GetText walks the operators with the
 * same BDC and EMC flag used for figures, joining the text of each ShowText and
 * SetGlyphsPositionShowText inside a matching section.
 */
using DraneZo.Operators;
using System.Text;
using System;

namespace DraneZo.Structure
{
    /// <summary>
    /// Element of Text type
    /// </summary>
    public class TextElement : Element
    {
        /// <summary>
        /// Getting a text from element
        /// </summary>
        public string Text
        {
            get
            {
                string retVal;
                if (!nodeDictionary.ContainsKey(StringDecoder.Decode(-1297639595)))
                    throw new PdfException(StringDecoder.Decode(-1297536117));
                var childNode = nodeDictionary[StringDecoder.Decode(-1297639595)];
                if (childNode is INumericValue)
                {
                    // The using disposes the collection only after GetText has walked all of it,
                    // because retVal is already a finished string.
                    using (var ops = GetOperatorCollection(nodeDictionary))
                        retVal = GetText(ops, childNode.ToString());
                    return retVal;
                }
                else
                {
                    var gDict = childNode.GetParent();
                    if (gDict != null && gDict.ContainsKey(StringDecoder.Decode(-1297350649)))
                    {                
                        // Here the id and the source of the operators both come from the child's
                        // dictionary, not from this element's node.
                        using (var ops = GetOperatorCollection(gDict))
                            retVal = GetText(ops, gDict[StringDecoder.Decode(-1297350649)].ToString());
                    }
                    else
                    {
                        throw new System.NotImplementedException();
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// If the node has its own entry under the first decoded key, that dictionary feeds
        /// OperatorCollection directly; otherwise the path goes through another entry and then that
        /// entry's inner dictionary.
        /// </summary>
        private static OperatorCollection GetOperatorCollection(IDictionaryNode node)
        {
            try
            {
                var resources = node.ContainsKey(StringDecoder.Decode(-1297133904))
                        ? node[StringDecoder.Decode(-1297133904)].GetParent()
                        : node[StringDecoder.Decode(-1297133909)].GetParent()[StringDecoder.Decode(-1297910160)].GetParent();
                var ops = new OperatorCollection(resources, null);
                return ops;
            }
            catch (PdfException)
            {
                throw new System.NotImplementedException();
            }
        }

        private static string GetText(OperatorCollection ops, string mid)
        {            
            try
            {
                var isNeedProcessing = false;
                var text = new StringBuilder();
                // Every operator is visited and matching sections are not stopped early, so text
                // from several sections with the same id is joined in stream order.
                foreach (var op in ops)
                {
                    if (op is BDC)
                    {
                        var bdc = op as BDC;
                        var props = bdc.GetProperties();
                        if (props != null && props.ContainsKey(StringDecoder.Decode(-1297350649))
                            && props[StringDecoder.Decode(-1297350649)].ToString() == mid)
                        {
                            isNeedProcessing = true;
                        }
                    }
                    else if (op is EMC)
                    {
                        isNeedProcessing = false;
                    }
                    else if (op is ShowText && isNeedProcessing)
                    {
                        var opt = (ShowText)op;
                        // Each string is appended with no separator, so two show operators giving
                        // "Hel" and "lo" yield "Hello".
                        text.Append(opt.GetShowString());
                    }
                    else if (op is SetGlyphsPositionShowText && isNeedProcessing)
                    {
                        // The glyph-positioning operator is turned into its internal form, and
                        // only its text is kept.
                        var res = op.ToInternalOperator() as GlyphPositionShowOperator;
                        text.Append(res.GetText());
                    }
                }
                // An empty string is returned when no section matches or a matched section holds
                // no text operators.
                return text.ToString();
            }
            catch (PdfException)
            {
                throw new System.NotImplementedException();
            }            
        }
    }
}
