/*
 * Renders glyph outlines while reusing paths already written: the first time a given font metrics
 * value, glyph code and character start index is painted, the full outline is drawn and the
 * writer's resulting key is cached together with the current scale. Later paints of the same
 * combination replay that key instead of drawing again. Begin, End and Reset each pick a different
 * first-time finish (close, fill or clip) and a different replay call on the path writer. When the
 * scale has changed since caching, the graphics transform is rescaled before replaying. BuildShape
 * fills the writer's top frame with weight, optional label and title, and the owning glyph.
 */
using System;
using System.Collections.Generic;

internal sealed class ComponentTransferRenderer : GlyphRenderer
{
	private PathWriter2 pathWriter;

	/// <summary>
	/// Keyed by font metrics value, glyph code and character start index; Tuple equality compares
	/// those three items, so each distinct combination holds one entry with the writer's key and
	/// the scale it was drawn at.
	/// </summary>
	private Dictionary<Tuple<IFontMetrics, int, int>, ComponentTransferRenderer.CacheEntry> cache;

	internal ComponentTransferRenderer(PathWriter2 pathWriter)
	{
		this.pathWriter = pathWriter;
		this.cache = new Dictionary<Tuple<IFontMetrics, int, int>, ComponentTransferRenderer.CacheEntry>();
	}

	public override IPathBuilder4 BuildShape(Canvas canvas, IResourceSession session, GlyphInfo2 glyph, bool update)
	{
		base.BuildShape(canvas, session, glyph, update);
		pathWriter.PeekFrame().SetWeight(canvas.GetSurface().GetWeight());
		// Label and title are copied into the frame only when the property's primitive type is 22;
		// for any other type the setter is not called.
		CssPrimitiveValue value = (CssPrimitiveValue)canvas.FindHitTarget().GetPropertyValue(StringDecoder2.GetString(1580726249));
		if (value.PrimitiveType == 22)
		{
			pathWriter.PeekFrame().SetLabel(value.GetStringValue());
		}
		value = (CssPrimitiveValue)canvas.FindHitTarget().GetPropertyValue(StringDecoder2.GetString(1580669385));
		if (value.PrimitiveType == 22)
		{
			pathWriter.PeekFrame().SetTitle(value.GetStringValue());
		}
		pathWriter.PeekFrame().SetOwner(glyph);
		return ((IGraphicsFactory)canvas.GetContext()).GetMatrix();
	}

	private void HandlePaint(Action a, Action<string> b)
	{
		// Nothing is painted or cached when the element's context is set, or when the character is
		// white space or has code 160.
		if (GetElement().Context() != default || CharClass.IsWhiteSpace(GetCharStyle().Character) || GetCharStyle().Character == 160)
		{
			return;
		}
		Tuple<IFontMetrics, int, int> opId = Tuple.Create(((ValueHolder12<IFontMetrics>)GetElement().Source().GetGraphics().Alignment()).GetValue(), GetGlyphCode(), GetCharStyle().StartIndex);
		ComponentTransferRenderer.CacheEntry signature;
		// Cache miss: the full outline is drawn through a, then FormatPageLabel's result and the
		// current scale are stored, and b is not called this time.
		if (!cache.TryGetValue(opId, out signature))
		{
			a();
			cache[opId] = new ComponentTransferRenderer.CacheEntry(pathWriter.FormatPageLabel(), ComputeScale());
			return;
		}
		// A replay at another scale applies a uniform ratio with no translation, e.g. cached at 2
		// and now 3 gives a factor of 1.5 on both axes.
		if (ComputeScale() != signature.GetCacheScale())
		{
			GetElement().Source().GetGraphics().SetTransform(((IGraphicsFactory)GetContext().GetContext()).SetMatrix(ComputeScale() / signature.GetCacheScale(), 0.0F, 0.0F, ComputeScale() / signature.GetCacheScale(), 0.0F, 0.0F));
		}
		ElementState2 tag = (ElementState2)GetElement().Source().GetGraphics();
		b(signature.GetCacheKey());
	}

	public override void End()
	{
		GetElement().Source().GetGraphics().StartPoint(GetContext().GetSurface().GetStartPoint(GetElement()));
		// First paint fills the outline; later paints stroke the cached path with the non-zero
		// rule.
		HandlePaint(new Action(this.PaintFill), delegate (string fileName)
		{
			this.pathWriter.StrokePath(fileName, FillRule3.NonZero);
		});
	}

	public override void Begin()
	{
		CharFormatHelper.ApplyCharFormat(GetElement(), GetContext());
		HandlePaint(new Action(this.PaintClose), new Action<string>(this.FillCachedPath));
	}

	public override void Reset()
	{
		GetElement().Source().GetGraphics().StartPoint(GetContext().GetSurface().GetStartPoint(GetElement()));
		CharFormatHelper.ApplyCharFormat(GetElement(), GetContext());
		// First paint clips to the outline; later paints stroke and fill the cached path.
		HandlePaint(delegate
		{
			this.PaintOp(PaintMode.Clip);
		}, new Action<string>(this.StrokeAndFillCachedPath));
	}

	private void PaintOp(PaintMode mode)
	{
		IShapeDrawer fontFace = GetFontFace();
		// Line width is the scale divided by 0.75, e.g. scale 1.5 gives 2; a mode other than the
		// three below draws without finishing the path.
		pathWriter.DrawPathWithWidth(fontFace, ComputeScale() / 0.75f);
		switch (mode)
		{
		case PaintMode.Fill:
			GetElement().Source().SetFill(FillRule3.NonZero);
			return;
		case PaintMode.Close:
			GetElement().Source().ClosePath();
			return;
		case PaintMode.Clip:
			GetElement().Source().SetClip2(FillRule3.NonZero);
			return;
		}
	}

	private void PaintFill()
	{
		this.PaintOp(PaintMode.Fill);
	}

	private void PaintClose()
	{
		this.PaintOp(PaintMode.Close);
	}

	private void FillCachedPath(string fileName)
	{
		this.pathWriter.FillPath(fileName);
	}

	private void StrokeAndFillCachedPath(string fileName)
	{
		this.pathWriter.StrokeAndFillPath(fileName, FillRule3.NonZero);
	}

	/// <summary>
	/// Pairs the path writer's key with the scale it was recorded at; both setters are private, so
	/// an entry does not change after construction.
	/// </summary>
	private sealed class CacheEntry
	{
		private string cacheKey;

		private float cacheScale;

		public CacheEntry(string fileName, float documentResolution)
		{
			this.SetCacheKey(fileName);
			this.SetCacheScale(documentResolution);
		}

		public string GetCacheKey()
		{
			return this.cacheKey;
		}

		private void SetCacheKey(string value)
		{
			this.cacheKey = value;
		}

		public float GetCacheScale()
		{
			return this.cacheScale;
		}

		private void SetCacheScale(float value)
		{
			this.cacheScale = value;
		}
	}
}
