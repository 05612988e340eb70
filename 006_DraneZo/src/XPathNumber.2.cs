/*
 * Converts an XPath result of number, string, boolean or node-set type into a double once, at
 * construction; ToNumber returns that stored value.
 */
using System.Runtime.CompilerServices;
using System.Xml.XPath;

internal sealed class XPathNumber : IXPathValue
{
	private readonly double number;

	internal XPathNumber(object value, XPathResultType typ)
	{
		switch (typ)
		{
		case XPathResultType.Number:
			number = (double)value;
			break;
		case XPathResultType.String:
			// Parsing uses invariant culture and float style, so "1.5" gives 1.5 in any locale;
			// text that fails to parse becomes NaN.
			if (!double.TryParse((string)value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number))
			{
				number = double.NaN;
			}
			break;
		case XPathResultType.Boolean:
			// False leaves the field at its default 0.0; true gives 1.0.
			if ((bool)value)
			{
				number = 1.0;
			}
			break;
		case XPathResultType.NodeSet:
			if (value is XPathNodeIterator xPathNodeIterator)
			{
				// Only the first node's text is parsed; an empty iterator or text that fails to
				// parse gives NaN.
				if (!xPathNodeIterator.MoveNext() || !double.TryParse(((XmlNodeAdapter)(object)xPathNodeIterator.Current).epqt().TextContent, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number))
				{
					number = double.NaN;
				}
			}
			break;
		default:
			ThrowHelper.ThrowEmpty();
			break;
		}
	}

	[SpecialName]
	public override double ToNumber()
	{
		return number;
	}
}
