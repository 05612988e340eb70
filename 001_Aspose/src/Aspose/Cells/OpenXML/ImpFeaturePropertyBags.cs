/*
 * Reads a feature property bags XML part into the workbook's FeaturePropertyBags collection. The
 * constructor binds that collection and stores the relationship table on it. Read then walks the
 * root's children, and each bag goes through ReadBag, which copies the bag's attributes and adds
 * it before ReadProperties fills its property list. ReadProperties maps each typed child element
 * to a property object and recurses for arrays, so nested arrays become nested lists.
 */
using Aspose.Cells.FeaturePropertyBags;
using Aspose.Cells.Xml;
using System.Collections;
using System.Collections.Generic;

namespace Aspose.Cells.OpenXML
{
    class ImpFeaturePropertyBags
    {
        DataImpWhole _impData;
        FeaturePropertyBagCollection _bags;
        internal ImpFeaturePropertyBags(DataImpWhole impData, Hashtable rels)
        {
            _impData = impData;
            _bags = impData.Workbook.Worksheets.FeaturePropertyBags;
            _bags.relMap = rels;
        }
        internal void Read(XmlTextReader rdr)
        {
            rdr.MoveToContent();
            // An empty root has no children to walk, so Skip moves the reader past it.
            if (rdr.IsEmptyElement) { rdr.Skip(); return; }

            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)
                {
                    case "bag":
                        ReadBag(rdr);
                        break;
                    case "bagExt":
                        // Both bagExt and extLst are kept as raw XML in the same BagExt field, so
                        // when several appear only the last one read remains.
                        _bags.BagExt = rdr.ReadOuterXml();
                        break;
                    case "extLst":
                        _bags.BagExt = rdr.ReadOuterXml();
                        break;
                }
            }
        }
        internal void ReadBag(XmlTextReader rdr)
        {
            FeaturePropertyBag bag = new FeaturePropertyBag();
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "type":
                            bag.StrType = rdr.Value0;
                            break;
                        case "extRef":
                            bag.extRef = rdr.Value0;
                            break;
                        case "bagExtId":
                            bag.bagExtId = rdr.Value0;
                            break;
                    }
                }
                // This returns the reader from the last attribute to the element, which
                // ReadProperties needs in order to test IsEmptyElement and step into the children.
                rdr.MoveToElement();
            }
            // The bag joins the collection before its properties are read, and its list is filled
            // in place.
            _bags.Add(bag);
            ReadProperties(rdr, bag.properies);
        }
        internal void ReadProperties(XmlTextReader rdr, List<AbstractBagFeatureProperty> properties)
        {
            if (rdr.IsEmptyElement) { rdr.Skip(); return; }
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                AbstractBagFeatureProperty prop = null;
                // The k attribute is read while the reader is still on the start tag, because the
                // Read*Element calls below move past it.
                string key = rdr.GetAttribute("k", null);
                switch (rdr.LocalName)
                {
                    case "bagId":
                        prop = new BagIdFeatureProperty() { _Value = rdr.ReadIntElement(0) };
                        break;
                    case "i":
                        prop = new BagIntFeatureProperty() { _Value = rdr.ReadIntElement(0) };
                        break;
                    case "b":
                        prop = new BagBoolFeatureProperty() { _Value = OpenXMLUtil.GetBooleanValue(rdr.ReadStringElement(), false) };
                        break;
                    case "d":
                        prop = new BagDecimalFeatureProperty() { _Value = OpenXMLUtil.ParseDouble(rdr.ReadStringElement()) };
                        break;
                    case "s":
                        prop = new BagStringFeatureProperty() { _Value = rdr.ReadStringElement() };
                        break;
                    case "rel":
                        prop = new BagRelFeatureProperty() { _Value = rdr.ReadStringElement() };
                        break;
                    case "a":
                        BagArrayFeatureProperty array = new BagArrayFeatureProperty() {StrKey = key };
                        prop = array;
                        // Recursion fills the array's own list, so an a element inside another a
                        // becomes a nested array.
                        ReadProperties(rdr, array._Value);
                        break;
                }
                if (prop != null)
                {
                    prop.StrKey = key;
                    properties.Add(prop);
                }
                else
                {
                    // An element with an unrecognized name produces no property and is skipped
                    // whole, including its subtree.
                    rdr.Skip();
                }
            }
        }

    }
}
