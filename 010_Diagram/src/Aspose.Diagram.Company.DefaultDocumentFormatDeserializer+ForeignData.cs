/*
 * Pairs a foreign data object with a hashtable of related properties.
 */
using System.Collections;
using Aspose.Diagram;

internal sealed class ForeignDataHolder
{
	internal Hashtable properties;

	internal ForeignData foreignData;

	internal ForeignDataHolder()
	{
	}
}
