/*
 * Serializes a FeaturePropertyBagCollection into an XML document whose root is FeaturePropertyBags
 * in the 2022 feature property bag namespace. The entry-point Write opens the root and passes each
 * bag to the bag overload. That overload passes each of the bag's properties to the property
 * overload, which calls itself for the children of array properties, so nesting of any depth is
 * written. BagExt and ExtList markup held by the collection is appended raw after all bags, just
 * before the root closes.
 */
using Aspose.Cells.FeaturePropertyBags;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Xml;
using System;

namespace Aspose.Cells.OpenXML
{
    internal class ExpFeaturePropertyBag : EntryWriter
    {
        /// <summary>
        /// Set once at construction and only read by Write; the collection supplies the bags plus
        /// the optional raw extension markup.
        /// </summary>
        private FeaturePropertyBagCollection _bags;

        internal ExpFeaturePropertyBag(FeaturePropertyBagCollection bags)
        {
            this._bags = bags;
        }

        /// <summary>
        /// Output order is declaration, root, every bag in collection order, then BagExt, then
        /// ExtList, then the closing root.
        /// </summary>
        internal override void Write(XmlTextWriter writer)
        {
            writer.WriteStartDocument(true);
            writer.WriteStartElement("FeaturePropertyBags", null);
            writer.WriteAttributeString("xmlns", "http://schemas.microsoft.com/office/spreadsheetml/2022/featurepropertybag");
            foreach (FeaturePropertyBag bag in this._bags)
            {
                this.Write(writer, bag);
            }
            // WriteRaw copies the text unescaped, so BagExt and ExtList must already hold
            // well-formed XML fragments or the document breaks.
            if (this._bags.BagExt != null)
            {
                writer.WriteRaw(this._bags.BagExt);
            }
            if (this._bags.ExtList != null)
            {
                writer.WriteRaw(this._bags.ExtList);
            }
            writer.WriteEndElement();
            writer.WriteEndDocument();
        }

        /// <summary>
        /// Writes one bag element with "type" always present, while "bagExtId" and "extRef" appear
        /// only when non-null, so an empty string still yields the attribute.
        /// </summary>
        private void Write(XmlTextWriter writer, FeaturePropertyBag bag)
        {
            writer.WriteStartElement("bag");
            writer.WriteAttributeString("type", bag.StrType);
            if (bag.bagExtId != null)
            {
                writer.WriteAttributeString("bagExtId", bag.bagExtId);
            }
            if (bag.extRef != null)
            {
                writer.WriteAttributeString("extRef", bag.extRef);
            }
            // A null or empty property list leaves the bag element with no children.
            if (bag.properies != null && bag.properies.Count > 0)
            {
                foreach (AbstractBagFeatureProperty p in bag.properies)
                {
                    this.Write(writer, p);
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Each case opens exactly one element named after the property kind, such as "i" for int
        /// or "rel" for relationship. The single WriteEndElement after the switch closes that
        /// element, so any new case must open one element and leave it open.
        /// </summary>
        private void Write(XmlTextWriter writer, AbstractBagFeatureProperty p)
        {
            switch (p.Type)
            {
                case BagFeaturePropertyType.ArrayProperty:
                    {
                        // The Type value selects the subclass, so the "as" cast here matches the
                        // kind handled by the case.
                        BagArrayFeatureProperty p2 = p as BagArrayFeatureProperty;
                        writer.WriteStartElement("a");
                        // The "k" attribute is omitted when the key is null or empty, so a
                        // property without a key becomes an unnamed element.
                        if (!string.IsNullOrEmpty(p.strKey))
                            writer.WriteAttributeString("k", p.StrKey);
                        // Each child is written by this same method inside the open "a" element,
                        // so an array of two ints becomes an "a" element holding two "i" elements,
                        // and an empty array stays childless.
                        if (p2._Value != null && p2._Value.Count > 0)
                        {
                            foreach (AbstractBagFeatureProperty p1 in p2._Value)
                            {
                                this.Write(writer, p1);
                            }
                        }
                    }
                    break;

                case BagFeaturePropertyType.BagIdProperty:
                    {
                        BagIdFeatureProperty p2 = p as BagIdFeatureProperty;
                        writer.WriteStartElement("bagId");
                        if (!string.IsNullOrEmpty(p.strKey))
                            writer.WriteAttributeString("k", p.StrKey);
                        // The integer is written as element text, the same way as for "i".
                        writer.WriteInnerString(PalFormatter.IntToStr(p2._Value));
                    }
                    break;

                case BagFeaturePropertyType.IntProperty:
                    {
                        BagIntFeatureProperty p2 = p as BagIntFeatureProperty;
                        writer.WriteStartElement("i");
                        if (!string.IsNullOrEmpty(p.strKey))
                            writer.WriteAttributeString("k", p.StrKey);
                        writer.WriteInnerString(PalFormatter.IntToStr(p2._Value));
                    }
                    break;

                case BagFeaturePropertyType.StringProperty:
                    {
                        BagStringFeatureProperty p2 = p as BagStringFeatureProperty;
                        writer.WriteStartElement("s");
                        // Like the other kinds, a string value gets the "k" attribute only
                        // when its key is not null or empty.
                        if (!string.IsNullOrEmpty(p.strKey))
                            writer.WriteAttributeString("k", p.StrKey);
                        writer.WriteInnerString(p2._Value);
                    }
                    break;

                case BagFeaturePropertyType.BoolProperty:
                    {
                        BagBoolFeatureProperty p2 = p as BagBoolFeatureProperty;
                        writer.WriteStartElement("b");
                        if (!string.IsNullOrEmpty(p.strKey))
                            writer.WriteAttributeString("k", p.StrKey);
                        // Booleans are stored as digits, so true becomes 1 and false becomes 0.
                        writer.WriteInnerString(p2._Value ? "1" : "0");
                    }
                    break;

                case BagFeaturePropertyType.DecimalProperty:
                    {
                        BagDecimalFeatureProperty p2 = p as BagDecimalFeatureProperty;
                        writer.WriteStartElement("d");
                        if (!string.IsNullOrEmpty(p.strKey))
                            writer.WriteAttributeString("k", p.StrKey);
                        writer.WriteInnerString(PalFormatter.DoubleToStrG(p2._Value));
                    }
                    break;

                case BagFeaturePropertyType.RelProperty:
                    {
                        BagRelFeatureProperty p2 = p as BagRelFeatureProperty;
                        writer.WriteStartElement("rel");
                        if (!string.IsNullOrEmpty(p.strKey))
                            writer.WriteAttributeString("k", p.StrKey);
                        // The relationship value is written as plain element text, just like a
                        // string property.
                        writer.WriteInnerString(p2._Value);
                    }
                    break;
            }
            // Closes the element opened by whichever case ran, after any nested children of an
            // array.
            writer.WriteEndElement();
        }
    }
}
