/// <summary>
/// Static helpers for pen output. InchesToPixels multiplies its argument by 96 and passes the
/// product to UnitConverter2.PointsToInches. The other four map System.Drawing.Drawing2D enum
/// values to string-table names, collapsing related values. Miter and MiterClipped share a join
/// name, and unlisted joins use Bevel's. Flat, NoAnchor, the diamond and arrow anchors, AnchorMask
/// and Custom share one cap name; Round pairs with RoundAnchor and Square with SquareAnchor.
/// Unlisted caps and dash caps get the square name, and unlisted wrap modes get Clamp's. Ids recur
/// across methods, so join, cap and dash-cap round names match.
/// </summary>
internal sealed class PenStyleLookup
{
	private PenStyleLookup()
	{
	}

	internal static double InchesToPixels(double e)
	{
		return UnitConverter2.PointsToInches(e * 96.0);
	}

	internal static string LineJoinName(System.Drawing.Drawing2D.LineJoin e)
	{
		string f;
		System.Drawing.Drawing2D.LineJoin i = e;
		switch (i)
		{
		case System.Drawing.Drawing2D.LineJoin.Bevel:
			f = StringTable.GetString2(-231349833);
			break;
		case System.Drawing.Drawing2D.LineJoin.Miter:
		case System.Drawing.Drawing2D.LineJoin.MiterClipped:
			f = StringTable.GetString2(-231349877);
			break;
		case System.Drawing.Drawing2D.LineJoin.Round:
			f = StringTable.GetString2(-231349857);
			break;
		default:
			f = StringTable.GetString2(-231349833);
			break;
		}
		return f;
	}

	internal static string LineCapName(System.Drawing.Drawing2D.LineCap e)
	{
		string f;
		System.Drawing.Drawing2D.LineCap i = e;
		switch (i)
		{
		case System.Drawing.Drawing2D.LineCap.Flat:
		case System.Drawing.Drawing2D.LineCap.NoAnchor:
		case System.Drawing.Drawing2D.LineCap.DiamondAnchor:
		case System.Drawing.Drawing2D.LineCap.ArrowAnchor:
		case System.Drawing.Drawing2D.LineCap.AnchorMask:
		case System.Drawing.Drawing2D.LineCap.Custom:
			f = StringTable.GetString2(-231349869);
			break;
		case System.Drawing.Drawing2D.LineCap.Round:
		case System.Drawing.Drawing2D.LineCap.RoundAnchor:
			f = StringTable.GetString2(-231349857);
			break;
		case System.Drawing.Drawing2D.LineCap.Square:
		case System.Drawing.Drawing2D.LineCap.SquareAnchor:
			f = StringTable.GetString2(-231350170);
			break;
		case System.Drawing.Drawing2D.LineCap.Triangle:
			f = StringTable.GetString2(-231350149);
			break;
		default:
			f = StringTable.GetString2(-231350170);
			break;
		}
		return f;
	}

	internal static string DashCapName(System.Drawing.Drawing2D.DashCap e)
	{
		string f;
		System.Drawing.Drawing2D.DashCap i = e;
		switch (i)
		{
		case System.Drawing.Drawing2D.DashCap.Flat:
			f = StringTable.GetString2(-231349869);
			break;
		case System.Drawing.Drawing2D.DashCap.Round:
			f = StringTable.GetString2(-231349857);
			break;
		case System.Drawing.Drawing2D.DashCap.Triangle:
			f = StringTable.GetString2(-231350149);
			break;
		default:
			f = StringTable.GetString2(-231350170);
			break;
		}
		return f;
	}

	internal static string WrapModeName(System.Drawing.Drawing2D.WrapMode e)
	{
		string f;
		System.Drawing.Drawing2D.WrapMode i = e;
		switch (i)
		{
		case System.Drawing.Drawing2D.WrapMode.Clamp:
			f = StringTable.GetString2(-231350198);
			break;
		case System.Drawing.Drawing2D.WrapMode.Tile:
			f = StringTable.GetString2(-231350179);
			break;
		case System.Drawing.Drawing2D.WrapMode.TileFlipX:
			f = StringTable.GetString2(-231455448);
			break;
		case System.Drawing.Drawing2D.WrapMode.TileFlipY:
			f = StringTable.GetString2(-231455428);
			break;
		case System.Drawing.Drawing2D.WrapMode.TileFlipXY:
			f = StringTable.GetString2(-231350192);
			break;
		default:
			f = StringTable.GetString2(-231350198);
			break;
		}
		return f;
	}
}
