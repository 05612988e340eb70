/*
 * Static wrapper around double.GetHashCode; the private constructor blocks instances.
 */
using Aspose.Diagram;

using System.Xml.XPath;

internal sealed class DoubleHasher
{
	private DoubleHasher()
	{
	}

	public static int HashDouble(double value)
	{
		return value.GetHashCode();
	}
}
