/*
 * Creates an IDisposable for an owner, document and layout by invoking the delegate that
 * TypeRegistry7 returns for the type argument short.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
internal static class DisposableFactory3
{
	public static IDisposable CreateDisposable(DisposableBase2 owner, DomDocument document, PageFlowLayout layout)
	{
		return TypeRegistry7<Func<DisposableBase2, DomDocument, PageFlowLayout, IDisposable>>.Get<short>().Invoke(owner, document, layout);
	}
}
