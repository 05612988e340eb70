/// <summary>
/// Lays out header and footer text in a font taken from the source's brush. Initialize must run
/// first, because it sets metrics from the brush's first symbol and timing slot. ResolveDescriptor,
/// WriteAttributes and MeasureWidth all read metrics. Arrange adds the page title to the plan
/// unless isEmitted is set. WriteAttributes writes the id, name, font, accent color, result and
/// metrics, with height as ascent minus leading and spacing as ascent. MeasureWidth sums
/// per-character widths, so an empty string measures 0.
/// </summary>
internal abstract class GlyphRun : LayoutBase3
{
	protected HeaderFooterSource source;

	protected GlyphMetrics metrics;

	protected bool isEmitted;

	public GlyphRun(HeaderFooterSource a) : base((TreeNodeBase)a)
	{
		source = a;
	}

	public override void Initialize()
	{
		FontRegistry3 a = source.GetDocument().GetFontRegistry();
		SymbolInfo[] b = source.GetBrush().GetSymbols(a);
		metrics = a.GetInstance(b[0], ((ITimingValues)source.GetBrush().Timing).GetSlot((Argument2)this), b[0].Length());
		SetObserver(source.GetTheme());
	}

	protected override Breakpoint ResolveDescriptor(RenderOptions6 a)
	{
		DualSurfaceState g = source.GetDataSource();
		return new Breakpoint(metrics, ((ITimingValues)g.GetMidBound(this).GetValues()).GetSlot((Argument2)this), source.GetHeaderStyle(), source.GetHeaderHeight(), source.GetFooterStyle(), source.GetFooterHeight(), a.GetBreakpoint());
	}

	public override void Arrange(ICursor2<NodeBase6> a, RenderOptions6 b)
	{
		base.Arrange(a, b);
		if (!isEmitted)
		{
			GetPlan().AddEntry(source.GetPageTitle(), (ISymbolProvider)(object)Payload);
		}
	}

	protected void WriteAttributes(CommandBuilder a)
	{
		CacheWriter.WriteId(a, source.GetId());
		CacheWriter.WriteName(a, source.GetRecordName());
		a.SetHeight(metrics.GetAscent() - metrics.GetLeading());
		a.SetSpacing(metrics.GetAscent());
		CacheWriter.WriteFont(a, metrics);
		a.SetProperty(TypeRegistry5.AccentColor, source.GetAccentColor());
		CacheWriter.WriteResult(a, source.GetResult());
		CacheWriter.WriteMetrics(a, source.GetMetrics());
	}

	protected int MeasureWidth(string a)
	{
		int b = 0;
		int c = 0;
		while (c < a.Length)
		{
			b += metrics.MeasureChar(a[c]);
			c++;
		}

		return b;
	}

	protected int GetHeight3()
	{
		return source.GetMinOrder();
	}
}
