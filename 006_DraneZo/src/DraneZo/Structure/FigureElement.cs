/*
 * Finds the image for a structure element by locating the marked content sequence the element
 * points to and returning the image drawn inside it. The Image getter reads the element's
 * 1580565954 entry to get a marked-content identifier and a page dictionary. GetImageUsingMCID
 * then walks that page's content operators, tracks whether it is between a matching BDC and the
 * next EMC, and resolves the first Do operator in that span through the page's resources.
 */
using System.Drawing;

using DraneZo.Operators;

namespace DraneZo.Structure
{
    /// <summary>
    /// Represents a part of the document containing some graphics,
    /// for example a raster.
    /// </summary>
    public class FigureElement : Element
    {
        /// <summary>
        /// Gets the image.
        /// </summary>
        public System.Drawing.Image Image
        {
            get
            {
                // Without the 1580565954 entry the element has no content to look in, so the
                // getter throws a PdfException instead of returning null.
                if (!_contextTag.ContainsKey(StringDecoder2.GetString(1580565954)))
                {
                    throw new PdfException(StringDecoder2.GetString(1580947985));
                }

                var obj = _contextTag[StringDecoder2.GetString(1580565954)];
                // A numeric entry is itself the identifier, and the page comes from the element's
                // own 1581033136 entry. For example, an entry of 3 makes the search match a BDC
                // whose 1581149149 property reads "3".
                if (obj is INumericValue)
                {
                    return GetImageUsingMCID(_contextTag[StringDecoder2.GetString(1581033136)].GetDictionary(), obj.ToString());
                }
                // Otherwise the entry must be a dictionary that holds both its own identifier
                // under 1581149149 and its own page under 1581033136.
                var dict = obj.GetDictionary();
                if (dict != null && dict.ContainsKey(StringDecoder2.GetString(1581149149)))
                {
                    return GetImageUsingMCID(dict[StringDecoder2.GetString(1581033136)].GetDictionary(),
                                             dict[StringDecoder2.GetString(1581149149)].ToString());
                }
                #region Unsupported yet cases
                throw new System.NotImplementedException();
                #endregion
            }
        }

        /// <summary>
        /// Finds the image drawn inside the marked content sequence with the given identifier.
        /// </summary>
        /// <param name="page">Page dictionary.</param>
        /// <param name="mcid">Marked content identifier.</param>
        /// <returns>Found image or null.</returns>
        private static System.Drawing.Image GetImageUsingMCID(INamedValueMap page, string mcid)
        {
            try
            {
                // The content stream is the page's 1580249440 entry. The using block disposes the
                // operators even when the loop returns early.
                using (var operators = new OperatorCollection((IStreamObject)page[StringDecoder2.GetString(1580249440)].GetDictionary(),
                                                              (IPageContent2)null))
                {
                    // This flag is true only between a BDC whose identifier matches and the next
                    // EMC.
                    bool drawingOperatorsMCIDSearch = false;
                    foreach (Operator op in operators)
                    {
                        if (op is BDC)
                        {
                            var properties = ((BDC)op).GetPropertyList();
                            if (properties != null && properties.ContainsKey(StringDecoder2.GetString(1581149149)))
                            {
                                if (properties[StringDecoder2.GetString(1581149149)].ToString() == mcid)
                                {
                                    drawingOperatorsMCIDSearch = true;
                                }
                            }
                        }
                        else if (op is EMC)
                        {
                            drawingOperatorsMCIDSearch = false;
                        }
                        else if (op is Do && drawingOperatorsMCIDSearch)
                        {
                            // The first Do inside the matching span decides the result. Its name
                            // is looked up in the page's 1580206073 dictionary.
                            return Resources.GetImage(((Do)op).Name,
                                                      page[StringDecoder2.GetString(1580206073)].GetDictionary());
                        }
                    }
                }
            }
            catch (PdfException)
            {
                throw new System.NotImplementedException();
            }
            // The method reaches null when no BDC matches or when the matching span draws nothing
            // through Do.
            return null;
        }
    }
}
