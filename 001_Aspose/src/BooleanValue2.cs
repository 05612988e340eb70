/*
 * Cell value that holds a boolean in Enabled: Kind reports Boolean, Value boxes the flag, and
 * Duplicate copies it along with acvv and acvu.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;

internal sealed class BooleanValue2 : CellBase
{
	internal bool Enabled;

	public BooleanValue2()
	{
	}

	internal override ValueKind3 Kind()
	{
		return ValueKind3.Boolean;
	}

	internal override CellBase Duplicate()
	{
		BooleanValue2 obj = new BooleanValue2
		{
			Enabled = Enabled,
			acvv = acvv,
			acvu = acvu
		};
		return obj;
	}

	internal override object Value()
	{
		return Enabled;
	}
}
