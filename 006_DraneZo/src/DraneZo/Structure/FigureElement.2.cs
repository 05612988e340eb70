/*
 * Finds the image drawn for a figure element by matching an id against marked-content sections of
 * a page's content stream. The Image getter takes the id and the page dictionary from the
 * element's dictionary, either from a bare number or from a child dictionary that carries the id.
 * It then calls GetImage, which walks the page's operators and turns the first Do inside a
 * matching section into an image using the page's resources.
 */
using System;

namespace DraneZo.Structure
{
    /// <summary>
    /// Represents figures - paths or scanned images in the TaggedContent.
    /// </summary>
    public class FigureElement : Element
    {
        /// <summary>
        /// Gets the image that corresponds to the <see cref="FigureElement"/>.
        /// </summary>
        public System.Drawing.Image Image
        {
            get
            {
                // Without this entry there is nothing to resolve, so the getter throws instead of
                // returning null.
                if (Dict.Contains(StringTable5.Lookup(-844882003)) == false)
                    throw new PdfException(StringTable5.Lookup(-844442834));

                PdfObject kid = Dict[StringTable5.Lookup(-844882003)];
                // A bare number is itself the id, and the page comes from the element's own
                // dictionary.
                if (kid is INumericValue)
                {
                    return GetImage(Dict[StringTable5.Lookup(-844306727)].AsDictionary(), kid.ToString());
                }

                INamedNodeCollection child = kid.AsDictionary();
                if (child != null)
                {
                    if (child.Contains(StringTable5.Lookup(-844124959)))
                    {
                        return GetImage(child[StringTable5.Lookup(-844306727)].AsDictionary(),
                            child[StringTable5.Lookup(-844124959)].ToString());
                    }
                }
                throw new NotImplementedException();
            }
        }

        private static System.Drawing.Image GetImage(INamedNodeCollection pageDict, string propRefId)
        {
            try
            {
                // The using block disposes the operators even when the loop below returns early
                // from inside it.
                using (OperatorCollection operators = new OperatorCollection(pageDict[StringTable5.Lookup(-845083830)].AsDictionary(), (ContentContext2)null))
                {
                    var isImageIsSearched = false;
                    foreach (Operator oper in operators)
                    {
                        if (oper is DraneZo.Operators.BDC)
                        {
                            var properties = ((DraneZo.Operators.BDC)oper).GetProperties();
                            if (properties != null && properties.ContainsKey(StringTable5.Lookup(-844124959)))
                            {
                                // Ids are compared through ToString on both sides, so the property
                                // value must print exactly as the id string passed in.
                                if (properties[StringTable5.Lookup(-844124959)].ToString() == propRefId)
                                {
                                    isImageIsSearched = true;
                                }
                            }
                        }
                        else if (oper is DraneZo.Operators.EMC)
                        {
                            // Any EMC clears the flag, even one closing a nested section, while a
                            // BDC with a different id never clears it.
                            isImageIsSearched = false;
                        }
                        else if (oper is DraneZo.Operators.Do && isImageIsSearched)
                        {
                            return Resources.CreateImage((oper as DraneZo.Operators.Do).Name, pageDict[StringTable5.Lookup(-845047438)].AsDictionary());
                        }
                    }
                }
            }
            catch (PdfException)
            {
                throw new NotImplementedException();
            }
            // Null when no Do falls inside a matching section.
            return null;
        }
    }
}
