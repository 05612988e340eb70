/*
 * Finds the image tied to a figure structure element. Image needs an entry under a decoded key and
 * throws PdfException without it. A numeric entry gives the marked-content id through its string
 * form, and the dictionary used as pageDict comes from this element's own node. Any other entry
 * supplies both the id and pageDict from its GetParent dictionary. GetImageFromXobjectResources
 * then walks the content operators, matching BDC properties against the id, and turns the first Do
 * inside a matching section into an image.
 */
using DraneZo.Operators;

namespace DraneZo.Structure
{
    /// <summary>
    /// Figure element of structure elements collection
    /// </summary>
    public class FigureElement : Element
    {
        /// <summary>
        /// Getting an associated image
        /// </summary>
        public System.Drawing.Image Image
        {
            get
            {
                if (!nodeDictionary.ContainsKey(StringDecoder.Decode(-1297639595)))
                    throw new PdfException(StringDecoder.Decode(-1297536117));
                var childNode = nodeDictionary[StringDecoder.Decode(-1297639595)];
                if (childNode is INumericValue)
                {
                    // The number itself is the id compared against each BDC's property value.
                    return GetImageFromXobjectResources(nodeDictionary[StringDecoder.Decode(-1297133909)].GetParent(), childNode.ToString());
                }
                else
                {
                    var gDict = childNode.GetParent();
                    if (gDict != null)
                    {
                        if (gDict.ContainsKey(StringDecoder.Decode(-1297350649)))
                        {
                            // Both the id and the dictionary passed as pageDict are read from the
                            // child's dictionary.
                            return GetImageFromXobjectResources(gDict[StringDecoder.Decode(-1297133909)].GetParent(), gDict[StringDecoder.Decode(-1297350649)].ToString());
                        }
                    }
                    
                    throw new System.NotImplementedException();
                }
            }
        }

        private static System.Drawing.Image GetImageFromXobjectResources(IDictionaryNode pageDict, string mid)
        {
            try
            {
                // The using block disposes the operator collection even when a matching Do returns
                // early.
                using (var ops = new OperatorCollection(pageDict[StringDecoder.Decode(-1297910160)].GetParent(), null))
                {
                    var isNeedProcessing = false;
                    // Matching is one flag: a BDC whose property equals mid sets it, any EMC
                    // clears it, and only a Do seen while it is set counts.
                    foreach (var op in ops)
                    {
                        if (op is BDC)
                        {
                            var bdc = op as BDC;
                            var props = bdc.GetProperties();
                            if (props != null && props.ContainsKey(StringDecoder.Decode(-1297350649)) && props[StringDecoder.Decode(-1297350649)].ToString() == mid)
                            {
                                isNeedProcessing = true;
                            }
                        }
                        else if (op is EMC)
                        {
                            isNeedProcessing = false;
                        }
                        else if (op is Do && isNeedProcessing)
                        {                        
                            // Only the first matching Do is used; later ones in the same section
                            // are never reached.
                            return Resources.GetImage((op as Do).Name, pageDict[StringDecoder.Decode(-1298003160)].GetParent());
                        }
                    }
                }
            }
            catch (PdfException)
            {
                throw new System.NotImplementedException();
            }
            // Returned when no Do lies inside a section whose id matches.
            return null;
        } 
    } 
}
