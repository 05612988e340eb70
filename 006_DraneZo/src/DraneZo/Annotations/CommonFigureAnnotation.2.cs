/*
 * Shared base for figure annotations that keeps an interior colour and a frame rectangle in the
 * annotation dictionary and moves them, together with the border, to and from XFDF attributes.
 * ReadXfdf reads the attributes, returns the reader to the element, and reads child elements only
 * when the element has content. The writer emits each optional attribute only when its dictionary
 * key is present. Both property setters replace the dictionary entry and then refresh the
 * appearance.
 */
using System.Collections.Generic;
using System.Xml;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents the abstract parent class for the annotations of Square and Circle figure
    /// </summary>
    public abstract class CommonFigureAnnotation : MarkupAnnotation
    {
        /// <summary>
        /// Common method to save Square and Circle annotation XFDF attributes
        /// </summary>
        /// <param name="writer">XmlWriter</param>
        protected internal override void WriteXfdfAttributes(XmlWriter writer)
        {
            base.WriteXfdfAttributes(writer);

            // Border, interior colour and frame are each written only if their dictionary key
            // exists, so absent entries produce no attribute.
            if (GetDictionary().Contains(StringTable5.Lookup(-844187946)))
            {
                Border.WriteBorderAttributes(writer);
            }

            if (GetDictionary().Contains(StringTable5.Lookup(-844186339)))
            {
                writer.WriteAttributeString(StringTable5.Lookup(-844186332), InteriorColor.ToString());
            }

            if (GetDictionary().Contains(StringTable5.Lookup(-844783310)))
            {
                writer.WriteAttributeString(StringTable5.Lookup(-844186491), Frame.ToString());
            }
        }

        /// <summary>
        /// Common method to read Square and Circle annotation XFDF attributes
        /// </summary>
        /// <param name="reader">XmlReader</param>
        protected internal override void ReadXfdfAttributes(XmlReader reader)
        {
            base.ReadXfdfAttributes(reader);

            // Border is set on every read, while interior colour and frame are read only when
            // their attributes exist.
            Border = new Border(this);
            Border.ReadBorderAttributes(reader);

            // read optional interior color
            if (reader.MoveToAttribute(StringTable5.Lookup(-844186332)))
            {
                InteriorColor = Color.Parse(reader.GetAttribute(StringTable5.Lookup(-844186332)));
            }

            if (reader.MoveToAttribute(StringTable5.Lookup(-844186491)))
            {
                Frame = Rectangle.Parse(reader.GetAttribute(StringTable5.Lookup(-844186491)));                
            }
        }

        /// <summary>
        /// The method read common XFDF elements
        /// </summary>
        /// <param name="reader">XmlReader</param>
        internal override void ReadXfdf(XmlReader reader)
        {
            ReadXfdfAttributes(reader);
            // MoveToAttribute left the reader on an attribute; MoveToElement returns it to the
            // element node so IsEmptyElement reports on the element itself.
            reader.MoveToElement();

            if (!reader.IsEmptyElement)
            {
                ReadXfdfElements(XfdfReader.GetElements(reader));
            }
        }

        /// <summary>
        /// Gets or sets interior color
        /// </summary>
        public Color InteriorColor
        {
            get
            {
                if (GetDictionary().Contains(StringTable5.Lookup(-844186339)))
                {
                    // Each array entry becomes one colour component; e.g. [1 0 0] yields a
                    // three-component Color, while a missing key yields null.
                    IItemList3 array = GetDictionary().Get(StringTable5.Lookup(-844186339)).AsArray();
                    double[] colors = new double[array.Count()];
                    for (int i = 0; i < array.Count(); i++)
                    {
                        colors[i] = array[i].GetNumber().Floatingpoint();
                    }
                    return new Color(colors);
                }
                return null;
            }
            set
            {
                IItemList3 array = new PdfArray2((INodeContainer)GetDictionary());
                // value must be non-null because its Data is enumerated; the new array replaces
                // the stored entry rather than extending it.
                foreach (double val in value.Data)
                {
                    array.Append(new PdfNumber(val));
                }

                GetDictionary().Set(StringTable5.Lookup(-844186339), (PdfObject)array);
                RefreshAppearance();
            }
        }

        /// <summary>
        /// Gets or sets differences rectangle
        /// </summary>
        public Rectangle Frame
        {
            get
            {
                if (GetEngineDict() != null)
                {
                    List<PdfObject> array = PdfUtilities.GetItemList(GetDictionary(), StringTable5.Lookup(-844783310));
                    if (array != null)
                    {
                        // Four numeric entries become the rectangle. A missing list, a count other
                        // than four or a non-numeric entry yields Rectangle.Trivial, and null is
                        // returned only when GetEngineDict() is null.
                        if (array.Count == 4 && array[0] is PdfNumber && array[1] is PdfNumber && array[2] is PdfNumber && array[3] is PdfNumber)
                        {
                            return new Rectangle((double)(array[0] as PdfNumber), (double)(array[1] as PdfNumber),
                                (double)(array[2] as PdfNumber), (double)(array[3] as PdfNumber), true);
                        }
                    }
                    return Rectangle.Trivial;
                }
                return null;
            }

            set
            {
                // value is converted against this dictionary and replaces the stored entry before
                // the appearance is refreshed.
                GetDictionary().Set(StringTable5.Lookup(-844783310), (PdfObject)value.ToPdfArray(GetDictionary()));
                RefreshAppearance();
            }
        }
    }
}
