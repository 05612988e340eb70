/*
 * Invokes the delegate TypeRegistry7 stores under type key short, passing document and session
 * through.
 */
using System;

internal static class ScopeFactory6
{
	public static IDisposable CreateScope(DomDocument document, IPrintSession session)
	{
		return TypeRegistry7<Func<DomDocument, IPrintSession, IDisposable>>.Get<short>().Invoke(document, session);
	}
}
