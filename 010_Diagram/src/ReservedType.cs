/*
 * An empty sealed class with only a public parameterless constructor.
 */
using System.Drawing.Drawing2D;

internal sealed class ReservedType
{
	public ReservedType()
	{
	}
}
