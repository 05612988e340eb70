/*
 * Holds three text fields and a property Hashtable. CopyFrom shares the other instance's Hashtable
 * reference, so later changes made through either instance are seen by both.
 */
using System.Collections;

namespace Aspose.Cells;

internal sealed class StyleState
{
	internal string primaryText;

	internal string secondaryText;

	internal string tertiaryText;

	internal Hashtable properties = new Hashtable(29);

	internal void CopyFrom(StyleState other)
	{
		primaryText = other.primaryText;
		secondaryText = other.secondaryText;
		tertiaryText = other.tertiaryText;
		properties = other.properties;
	}
}
