/*
 * Converts an XPath value to a double once, at construction, according to its XPathResultType.
 * NumberValue then returns that stored number.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Xml.XPath;

#nullable disable

internal sealed class XPathNumber : XPathIteratorFactory
{
    private readonly double value;

    internal XPathNumber(object val, XPathResultType type)
    {
        // For example, "1,5" parses to NaN, because NumberStyles.Float does not allow thousands
        // separators.
        switch (type)
        {
            case XPathResultType.String:
                double result;
                // Parsing uses the invariant culture. Unparseable text gives NaN.
                if (!double.TryParse((string) val, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                {
                    this.value = double.NaN;
                    break;
                }
                this.value = result;
                break;
            // Unboxing requires a boxed double, so a boxed int here throws InvalidCastException.
            case XPathResultType.Number:
                this.value = (double) val;
                break;
            case XPathResultType.Boolean:
                this.value = (bool) val ? 1.0 : 0.0;
                break;
            // Only the first node counts, and an empty set gives NaN. A value that is not an
            // XPathNodeIterator leaves the field at its default of 0.0.
            case XPathResultType.NodeSet:
                if (val is XPathNodeIterator nodeIterator)
                {
                    if (!nodeIterator.MoveNext())
                    {
                        this.value = double.NaN;
                        break;
                    }
                    double number;
                    // NumberStyles.Float allows leading and trailing whitespace, so node text " 3
                    // " yields 3.
                    if (!double.TryParse(((nlj) nodeIterator.Current).dimi().TextContent, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                    {
                        this.value = double.NaN;
                        break;
                    }
                    this.value = number;
                    break;
                }
                break;
            default:
                // No value is assigned before this call for unsupported types.
                ErrorHelper.ThrowEmptyFormatted();
                break;
        }
    }

    [SpecialName]
    public override double NumberValue() => this.value;
}
