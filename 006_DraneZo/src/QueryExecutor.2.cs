/*
 * CreateBrush formats through the subclass's Format and builds a result with one of two
 * ResultBuilder methods, chosen by a TypeChecks test on the context's exception info.
 */
using System;

internal abstract class QueryExecutor : IResourceFactory
{
	public abstract QueryContext2 CreateFont(string name, ExceptionInfo info);

	protected abstract string Format(Page3 page, QueryContext2 context);

	public ExpressionResult CreateBrush(Page3 page, QueryContext2 context)
	{
		string text;
		try
		{
			text = Format(page, context);
		}
		catch (Exception)
		{
			// A throwing Format is not rethrown; it is reported against the page and the caller
			// gets null.
			ExceptionInfo info = context.ehwj();
			ErrorReporter.axas(page, (ArrayDimension)string.Format(StringTable2.ezih(935769723), info.fmny()), default(Diagnostic));
			return null;
		}
		if (TypeChecks.ecyt(context.ehwj()))
		{
			return ResultBuilder.ajtn(page, context, text);
		}
		return ResultBuilder.ajtm(page, context, text);
	}
}
