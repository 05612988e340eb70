/*
 * Builds one CursorAdjuster child for each item in the context's list. Every item must be a
 * RenderState5, otherwise InvalidOperationException is thrown.
 */
using System;

internal sealed class SeriesBinder : ContextualLookup
{
	protected override void EnsureChildren()
	{
		RenderState5 renderState = null;
		Children = new IBoundsCheck[Context.gdqd().Count];
		for (int i = 0; i < Context.gdqd().Count; i++)
		{
			renderState = Context.gdqd()[i] as RenderState5;
			if (renderState == null)
			{
				throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1580479960), Context.gdpx()));
			}
			Children[i] = new CursorAdjuster(renderState, Context);
		}
	}
}
