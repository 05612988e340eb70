using System;
using System.Xml.XPath;

internal sealed class XPathNumberValue : ResultFactory2
{
	private readonly double number;

	internal XPathNumberValue(object value, XPathResultType resultType)
	{
		switch (resultType)
		{
			case XPathResultType.Navigator:
				// A navigator value is parsed as text with the invariant culture, and unparsable
				// text becomes NaN.
				if (double.TryParse((string) value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out this.number))
					break;
				this.number = double.NaN;
				break;
			case XPathResultType.Number:
				this.number = (double) value;
				break;
			// false leaves the field at its default 0.0.
			case XPathResultType.Boolean:
				if ((bool) value)
				{
					this.number = 1.0;
					break;
				}
				break;
			case XPathResultType.NodeSet:
				// Only the first node is read. If the iterator is empty, the value is NaN.
				if (!(value is XPathNodeIterator xpathNodeIterator))
					break;
				if (!xpathNodeIterator.MoveNext())
				{
					this.number = double.NaN;
					break;
				}
				if (double.TryParse(((DocumentNodeNavigator) xpathNodeIterator.Current).GetCurrentNode().TextContent, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out this.number))
					break;
				this.number = double.NaN;
				break;
			default:
				ThrowHelper.ThrowEmptyError();
				break;
		}
	}

	public override double ValueAsDouble() => this.number;
}
