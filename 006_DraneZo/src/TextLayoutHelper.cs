/*
 * Static helpers for text layout: choosing between two pdo builders by display kind, estimating
 * widths from a character count, and a nested parser that turns a comma-separated list into tuples
 * of text, a ComparableValue and an integer. MeasureText derives the per-character width from a
 * sample string, and MeasureWidth takes it as an argument. Both add four box values when the
 * mode's box sizing is BorderBox.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

internal sealed class TextLayoutHelper
{
    private static IDocumentObject CreateDocumentObject(Element6 element, ChartSeries series, ElementContainer2 container)
    {
        kcu display = series.cxcn();
        // Block, ListItem and Table use dyvu; every other display kind uses dyvt.
        if (display == kcu.Block || (display == kcu.ListItem || display == kcu.Table))
        {
            return pdo.dyvu(series, container);
        }
        return pdo.dyvt(series, container);
    }

    internal static ComparableValue MeasureText(IDocumentObject fragment, int count)
    {
        string sample = StringTable5.Lookup(-845093163);
        // This is the sample's average character width times count: a sample measuring 50 across
        // 10 characters with count 4 gives 20, before any box additions.
        float width = count * fragment.GetMode().cxon().__n868738eb02486e32b2456d6c(sample) / sample.Length;
        if (fragment.GetMode().cxck() == pw.BorderBox)
        {
            width += (float)fragment.GetMode().cxez() + (float)fragment.GetMode().cxfb();
            width += (float)fragment.GetMode().cxgj() + (float)fragment.GetMode().cxgl();
        }
        return ComparableValue.bcls(width);
    }

    private static ComparableValue MeasureWidth(IDocumentObject fragment, int count, float charWidth)
    {
        float width = charWidth * count;
        if (fragment.GetMode().cxck() == pw.BorderBox)
        {
            // These four values differ from the four that MeasureText adds.
            width += (float)fragment.GetMode().cxfd() + (float)fragment.GetMode().cxff();
            width += (float)fragment.GetMode().cxgf() + (float)fragment.GetMode().cxgh();
        }
        return ComparableValue.bcls(width);
    }

    private sealed class PageElementHolder
    {
        public IDocumentObject element;

        internal IDocumentObject GetElement(int pos)
        {
            // pos is ignored; the result is always the owner of element.
            return element.GetOwner();
        }
    }

    [Serializable]
    private sealed class UnitValueParser
    {
        public static Func<Element6, bool> filterElement;
        public static Func<string, string> trimFunc;
        public static Action<string, List<Tuple<string, ComparableValue, int>>> addValues;

        public static readonly UnitValueParser instance = new UnitValueParser();

        internal bool IsTargetTag(Element6 node)
        {
            // The lower-cased tag name is compared with two names from AttributeNameTable; either
            // match returns true.
            if (node.TagName.ToLower() == AttributeNames.AttributeNameTable.djbn.ToString())
            {
                return true;
            }
            else
            {
                return (node.TagName.ToLower() == AttributeNames.AttributeNameTable.djau.ToString());
            }
        }

        internal void ParseValues(string value, List<Tuple<string, ComparableValue, int>> results)
        {
            // trimFunc is cached in a static field on first use and shared by every later call.
            if (trimFunc == null)
            {
                trimFunc = instance.TrimValue;
            }
            foreach (var item in value.Split(',').Select(trimFunc))
            {
                // Items ending with the marker get bcln as their value. The bare marker gets 1;
                // otherwise the text with every marker removed must parse as an int, so 3 followed
                // by the marker gives 3, and text that does not parse is dropped.
                if (item.EndsWith(StringTable5.Lookup(-844755688)))
                {
                    if (item == StringTable5.Lookup(-844755688))
                    {
                        results.Add(new Tuple<string, ComparableValue, int>(item, ComparableValue.bcln, 1));
                        continue;
                    }

                    int intKerning;
                    if (!int.TryParse(item.Replace(StringTable5.Lookup(-844755688), string.Empty), out intKerning))
                    {
                        continue;
                    }

                    results.Add(new Tuple<string, ComparableValue, int>(item, ComparableValue.bcln, intKerning));
                    continue;
                }

                float realKerning;
                // This parse uses the invariant culture. Items it cannot read are dropped without an
                // error, and their third field would have been 0.
                if (float.TryParse(item.Replace(StringTable5.Lookup(-844751658), string.Empty).Replace(StringTable5.Lookup(-844740173), string.Empty), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out realKerning))
                {
                    // After both strings are stripped, the float is wrapped with bclu if the item
                    // ended with the first one, and with bclt otherwise.
                    if (item.EndsWith(StringTable5.Lookup(-844751658)))
                    {
                        results.Add(new Tuple<string, ComparableValue, int>(item, ComparableValue.bclu(realKerning), 0));
                    }
                    else
                    {
                        results.Add(new Tuple<string, ComparableValue, int>(item, ComparableValue.bclt(realKerning), 0));
                    }
                }
            }
        }

        internal string TrimValue(string str)
        {
            return str.Trim();
        }
    }
}
