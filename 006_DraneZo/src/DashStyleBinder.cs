/*
 * Reads the line-dash kind from the current context, translates it to a GDI+ DashStyle and passes
 * it to the current handler.
 */
using System.Drawing.Drawing2D;

internal sealed class DashStyleBinder : GuardedOperation
{
	protected override void Execute()
	{
		LineStyleSource source = GetContext() as LineStyleSource;
		DashStyle dashStyle;
		switch (source.GetLineDash())
		{
		// Values outside the named kinds fall through here: a non-negative value falls back to
		// Solid, while a negative one is cast straight to DashStyle unchanged.
		default:
			if ((int)source.GetLineDash() >= 0)
			{
				dashStyle = DashStyle.Solid;
				break;
			}
			dashStyle = (DashStyle)source.GetLineDash();
			break;
		case LineDashKind.Solid:
			dashStyle = DashStyle.Solid;
			break;
		case LineDashKind.Dash:
			dashStyle = DashStyle.Dash;
			break;
		case LineDashKind.Dot:
			dashStyle = DashStyle.Dot;
			break;
		case LineDashKind.DashDot:
			dashStyle = DashStyle.DashDot;
			break;
		case LineDashKind.DashDotDot:
			dashStyle = DashStyle.DashDotDot;
			break;
		}
		GetCurrentHandler().SetDashStyle(dashStyle);
	}
}
