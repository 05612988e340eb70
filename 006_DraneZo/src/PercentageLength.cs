/*
 * Resolves a percentage against the font size of the context's parent container, converted to
 * points.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.CompilerServices;
using Microsoft.Extensions.Logging;
internal sealed class PercentageLength : LengthCalculator
{
	protected override LengthValue Calculate(LengthContext context, double value)
	{
		ParentContainer parent = null;
		ParentContainer container = context as ParentContainer;
		if (container != null)
		{
			parent = container.GetParent();
		}
		// Without a ParentContainer context or a parent, a default of 16 is used; e.g. value 150
		// with a 12-point parent font gives 18.
		LengthValue fontSize = (parent == null) ? LengthFactory.CreateDefault(16.0) : parent.GetStyle().GetFontSize();
		return LengthFactory.Create(value / 100.0 * fontSize.ConvertTo(LengthUnit.Point));
	}
}
