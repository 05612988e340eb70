/// <summary>
/// Lays out items with a final flag, brackets its work with BeginPass and EndPass, and exposes the
/// layout result.
/// </summary>
internal interface ILayoutPass { void Layout(IRenderContext context, IStateStack stack, System.Collections.Generic.List<egy> items, bool final, System.Collections.Generic.List<PrimitiveValue> values); bzp GetLayoutResult(); void BeginPass(); void EndPass(); void Invalidate(); }
