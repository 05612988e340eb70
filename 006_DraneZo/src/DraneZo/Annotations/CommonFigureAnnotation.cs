/*
 * Gives markup annotations with a border, interior color and rectangle a shared way to read and
 * write those entries as XFDF attributes and to expose them as properties backed by the
 * annotation's dictionary. Writing emits each attribute only when its dictionary key exists.
 * Reading always rebuilds the border, but sets color and rect only when their attributes are
 * present. Setting either property stores a new array in the dictionary and then refreshes the
 * appearance.
 */
using System.Collections.Generic;
using System.Xml;

namespace DraneZo.Annotations
{
    public abstract class CommonFigureAnnotation : MarkupAnnotation
    {

        protected internal override void WriteXfdfAttributes(XmlWriter writer)
        {
            base.WriteXfdfAttributes(writer);

            // The key checks ensure that only entries present in the dictionary are written as
            // attributes.
            if (m_dict.ContainsKey("BS"))
                Border.WriteXml(writer);

            if (m_dict.ContainsKey("IC"))
                    writer.WriteAttributeString("interior-color", InteriorColor.ToString());

            if (m_dict.ContainsKey("Rect"))
                writer.WriteAttributeString("rect", Frame.ToString());
        }

        protected internal override void ReadXfdfAttributes(XmlReader reader)
        {
            base.ReadXfdfAttributes(reader);

            // A new Border is created on every read, replacing any earlier one, and then pulls its
            // own attributes from the reader.
            Border = new Border(this);
            Border.ReadXml(reader);

            if (reader.MoveToAttribute("interior-color"))
                InteriorColor = Color.Parse(reader.GetAttribute("interior-color"));

            if (reader.MoveToAttribute("rect"))
                Frame = Rectangle.Parse(reader.GetAttribute("rect"));
        }

        internal override void ReadXfdfContent(System.Xml.XmlReader reader)
        {
            ReadXfdfAttributes(reader);

            // Reading attributes leaves the reader on an attribute, so it must return to the
            // element before IsEmptyElement is checked; an empty element has no child elements to
            // read.
            reader.MoveToElement();
            if (reader.IsEmptyElement)
                return;
            ReadXfdfElements(XfdfReader.GetElements(reader));
        }
        public Color InteriorColor
        {
            get
            {
                if (m_dict.ContainsKey("IC"))
                {
                    IMutableNodeList iclist = m_dict.GetChild("IC").GetSdl();

                    // Each IC array item becomes one color component, so a three-number array
                    // yields a three-component color.
                    var iccolor = new double[iclist.GetCount()];

                    for (int i = 0; i < iclist.GetCount(); i++)
                        iccolor[i] = iclist[i].GetSm().DoubleValue();

                    return new Color(iccolor);

                }
                else
                {
                    return null;
                }
            }
            set
            {
                // The new array holds one numeric value per color component and is stored under
                // IC.
                IMutableNodeList icArray = new JsonArrayNode((DocumentContext)m_dict);
                foreach (double v in value.Data)
                {
                    icArray.Add(new NumericValue4(v));
                }
                m_dict.AddChild("IC", icArray);

                UpdateAppearance();
            }
        }
        /// <summary>
        /// Rectangle - specifies the size and position of the annotation
        /// </summary>
        public Rectangle Frame
        {
            get
            {
                // Without a page the getter returns null; with a page, a missing or malformed Rect
                // gives Rectangle.Trivial.
                if (m_page != null)
                {
                    List<IStreamObject> list = CommonHelpers.GetArrayEntries(m_dict, "Rect");
                    if (list != null)
                    {
                        // Exactly four numeric entries are required; for example, [0 0 100 50]
                        // passes 0, 0, 100 and 50 in that order.
                        if (list.Count == 4 && list[0] is NumericValue4 && list[1] is NumericValue4 && list[2] is NumericValue4 && list[3] is NumericValue4)
                        {
                            return new Rectangle((double)(list[0] as NumericValue4), (double)(list[1] as NumericValue4), (double)(list[2] as NumericValue4), (double)(list[3] as NumericValue4), true);
                        }
                    }
                    return Rectangle.Trivial;

                }
                return null;
            }
            set
            {

                m_dict.AddChild("Rect", value.ToPdfArray(m_dict));
                UpdateAppearance();

            }
        }
    }
}
