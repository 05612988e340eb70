/*
 * Initialises EncodedInstanceBase for the Diagram type and returns a fixed four-element array from
 * GetKeyValues.
 */
using System.Collections.Generic;
using Aspose.Diagram;

internal sealed class DiagramEncodedInstance : EncodedInstanceBase<DiagramEncodedInstance>
{
	public DiagramEncodedInstance()
	{
		InitializeInstance<Diagram>();
	}

	protected override long[] GetKeyValues()
	{
		return new List<long>
		{
			0L,
			0L,
			0L,
			0L
		}.ToArray();
	}
}
