/*
 * Copies the line cap and dash cap from the current style context onto the current handler. Each
 * LineCapKind is mapped to the matching drawing LineCap. The three listed dash cap values all set
 * DashCap.Flat. Any value not listed in a switch leaves that setting on the handler unchanged.
 */
using System.Drawing.Drawing2D;

internal sealed class LineCapStyle : GuardedOperation
{
	protected override void Execute()
	{
		switch (((StyleSource)GetContext()).GetLineCap())
		{
		case LineCapKind.ArrowAnchor:
			GetCurrentHandler().SetLineCap(LineCap.ArrowAnchor);
			break;
		case LineCapKind.Square:
			GetCurrentHandler().SetLineCap(LineCap.Square);
			break;
		case LineCapKind.Round:
			GetCurrentHandler().SetLineCap(LineCap.Round);
			break;
		case LineCapKind.Triangle:
			GetCurrentHandler().SetLineCap(LineCap.Triangle);
			break;
		case LineCapKind.Flat:
			GetCurrentHandler().SetLineCap(LineCap.Flat);
			break;
		}
		switch (((StyleSource)GetContext()).GetDashCap())
		{
		case CharacterFormat.Round:
			GetCurrentHandler().SetDashCap(DashCap.Flat);
			break;
		case CharacterFormat.Square:
			GetCurrentHandler().SetDashCap(DashCap.Flat);
			break;
		case CharacterFormat.Butt:
			GetCurrentHandler().SetDashCap(DashCap.Flat);
			break;
		}
	}
}
