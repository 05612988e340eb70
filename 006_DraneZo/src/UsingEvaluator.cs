/*
 * Calls crbc on the holder's context, then fetches an object through the logger; an IDisposable
 * result goes to context.duex only while the visual style is visible, and the object is always
 * returned.
 */
using System;

internal sealed class UsingEvaluator : NodeConverter
{
	public override object __ncaf49d441d68a3cf15833184(ContextHolder holder, IVisitContext context)
	{
		holder.GetContext().crbc();
		object obj = holder.GetLogger().__n1a04b6289ecfd68cce5bb456(context.duev());
		IDisposable disposable = obj as IDisposable;
		if (disposable != null)
		{
			VisualStyle visualStyle = holder.GetContext().crba();
			if (visualStyle.GetVisible())
			{
				context.duex(disposable);
			}
		}
		return obj;
	}

	public static readonly NodeConverter Instance = new UsingEvaluator();
}
