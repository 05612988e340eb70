/*
 * Builds the child rendition array from an entry in this rendition's dictionary, converting each
 * list element with Rendition.FromDictionary. The getter returns null when the dictionary, the
 * entry or its list is missing.
 */
using System.Collections.Generic;
using System.Text;

namespace DraneZo.Annotations
{
    /// <summary>
    /// This class is used to specify rendition to play MEDIA.
    /// </summary>
    public sealed class SelectorRendition : Rendition
    {
        /// <summary>
        /// Gets the list of child rendition objects.
        /// </summary>
        public Rendition[] Renditions
        {
            get
            {
                // Left null in every missing case, so callers must tell null apart from an empty
                // array.
                Rendition[] arr = null;
                if (this.Dictionary != null)
                {
                    if (this.Dictionary.ContainsKey(StringDecoder2.GetString(1580666656)))
                    {
                        var childList = this.Dictionary[StringDecoder2.GetString(1580666656)].GetSdl();
                        if (childList != null)
                        {
                            arr = new Rendition[childList.GetCount()];
                            for (var count = 0; count < childList.GetCount(); count++)
                            {
                                var child = childList[count].GetObject();
                                // An element whose GetObject is null stays a null slot, so array
                                // indexes keep matching the list positions.
                                if (child != null)
                                {
                                    arr[count] = Rendition.FromDictionary(child);
                                }
                            }
                        }
                    }
                }

                return arr;
            }
        }
    }
}
