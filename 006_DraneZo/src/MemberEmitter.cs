/// <summary>
/// Creates a path builder for a glyph's symbol, or for a clone of that symbol, and replays the
/// symbol's segments to the target when the target can visit elements.
/// </summary>
internal sealed class MemberEmitter : NodeVisitor2
{
	internal override void Emit(EmitContext2 context, GlyphMetrics metrics, ITransformTarget target)
	{
		IPathBuilder4 builder = AppServices.GetInstance().GetIdyProvider().CreatePathBuilder(metrics.GetSymbol());
		Replay(builder, context, target);
	}

	internal override void EmitClone(EmitContext2 context, GlyphMetrics metrics, ITransformTarget target)
	{
		// If Clone returns something other than a SymbolHandle, the as cast yields null and that
		// null is passed to CreatePathBuilder.
		IPathBuilder4 builder = AppServices.GetInstance().GetIdyProvider().CreatePathBuilder(metrics.GetSymbol().Clone() as SymbolHandle);
		Replay(builder, context, target);
	}

	private void Replay(IPathBuilder4 builder, EmitContext2 context, ITransformTarget target)
	{
		// Attach and SetOrigin run even when the target is not a visitor; the method returns right
		// after them in that case.
		builder.Attach(context);
		builder.SetOrigin(context.GetOriginX(), context.GetOriginY());
		IElementVisitor2 visitor = target as IElementVisitor2;
		if (visitor == null)
		{
			return;
		}
		// Each segment maps to one visitor call: FieldMember to VisitNode, Point2D to VisitPoint,
		// EventMember to VisitReference and Point2D3 to Finish. Finish does not end the loop, and
		// other segment types are skipped.
		foreach (IAffineTransform segment in builder.GetSymbol().GetSegments())
		{
			if (!(segment is FieldMember field))
			{
				if (segment is Point2D point)
				{
					visitor.VisitPoint(point);
					continue;
				}
				if (segment is EventMember reference)
				{
					visitor.VisitReference(reference);
					continue;
				}
				if (segment is Point2D3)
				{
					visitor.Finish();
				}
				continue;
			}
			visitor.VisitNode(field);
		}
	}
}
