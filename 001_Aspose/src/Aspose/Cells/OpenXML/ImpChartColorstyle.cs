/*
 * Reads a chart color-style XML document into the chart's ChartColorStyle object. The constructor
 * takes the chart's style object, and Read stores the document, parses it and, when kept is true,
 * also saves the full document text on that style. Parsing turns the root's meth attribute into a
 * ColorStyleMethod. It appends each schemeClr val to SchemeClr in document order and appends one
 * two-slot luminance pair per variation element to VariationList.
 */
using System;
using Aspose.Cells.Charts;
using Aspose.Cells.Xml;

namespace Aspose.Cells.OpenXML
{
    internal class ImpChartColorstyle
    {
        /// <summary>
        /// Style object taken from the chart at construction; every parsed value is written into
        /// it.
        /// </summary>
        ChartColorStyle _mChartColorStyle;
        XmlDocument _mDoc = null;
        internal ImpChartColorstyle(Chart chart)
        {
            _mChartColorStyle = chart.ChartColorStyle;
        }
        internal void Read(XmlDocument doc, bool kept)
        {
            _mDoc = doc;
            ParseDoc();
            // KeptXml is set only after parsing, so an exception during parsing leaves it
            // unchanged.
            if (kept)
                _mChartColorStyle.KeptXml = doc.OuterXml;
        }

        private void ParseDoc()
        {
            // A document without a root element leaves the style untouched.
            if (_mDoc.RootElement == null)
                return;
            XmlNode rootNode = _mDoc.RootElement;
            XmlAttribute meth = rootNode.Attributes["meth"];
            // With no meth attribute the style's current method is kept, while an unrecognized
            // value falls back to Cycle.
            if (meth != null)
            {
                switch (meth.Value)
                {
                    case "cycle":
                        _mChartColorStyle.ColorStyleMethod = ColorStyleMethod.Cycle;
                        break;
                    case "withinLinear":
                        _mChartColorStyle.ColorStyleMethod = ColorStyleMethod.WithinLinear;
                        break;
                    case "acrossLinear":
                        _mChartColorStyle.ColorStyleMethod = ColorStyleMethod.AcrossLinear;
                        break;
                    case "withinLinearReversed":
                        _mChartColorStyle.ColorStyleMethod = ColorStyleMethod.WithinLinearReversed;
                        break;
                    default:
                        _mChartColorStyle.ColorStyleMethod = ColorStyleMethod.Cycle;
                        break;
                }
            }

            XmlNode current = rootNode.FirstChild;
            while (current != null)
            {
                // Only direct element children of the root are read; text, comments and nested
                // elements below them are skipped.
                if (!(current is XmlElement))
                {
                    current = current.NextSibling;
                    continue;
                }
                XmlElement ele = (XmlElement)current;
                String localName = ele.LocalName;
                switch (localName)
                {
                    case "schemeClr":
                        // Values are appended without checks, so repeated colors appear repeatedly
                        // in SchemeClr.
                        String val = ele.GetAttribute("val");
                        _mChartColorStyle.SchemeClr.Add(val);
                        break;
                    case "variation":
                        this.ReadVariation(ele);
                        break;
                }
                current = current.NextSibling;
            }
        }

        void ReadVariation(XmlElement variationElm)
        {
            // Slot 0 holds lumMod and slot 1 holds lumOff, both in 100000ths; a child that is
            // absent leaves its slot at 0.
            int[] variation = new int[2];
            // An empty variation still adds a zero pair, so VariationList gets exactly one entry
            // per variation element.
            if (variationElm.HasChildNodes == false)
            {
                _mChartColorStyle.VariationList.Add(variation);
                return;
            }
            XmlNode current = variationElm.FirstChild;
            while (current != null)
            {
                if (!(current is XmlElement))
                {
                    current = current.NextSibling;
                    continue;
                }
                XmlElement ele = (XmlElement)current;
                String localName = ele.LocalName;
                switch (localName)
                {
                    case "lumMod":
                        String val = ele.GetAttribute("val");
                        // If lumMod appears more than once, the last one overwrites the earlier
                        // values.
                        variation[0] = OpenXMLUtil.ParsePercentageTo100000ths(val);
                        break;
                    case "lumOff":
                        String val1 = ele.GetAttribute("val");
                        variation[1] = OpenXMLUtil.ParsePercentageTo100000ths(val1);
                        break;
                }
                current = current.NextSibling;
            }
            _mChartColorStyle.VariationList.Add(variation);
        }
    }
}
