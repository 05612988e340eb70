/*
 * Resolves an scb from an ITextFragment and a fallback flag, optionally with kpg options.
 */
using System.Linq.Expressions;

internal interface IFontResolver
{
	scb ResolveFont(ITextFragment fragment, bool useFallback);
	scb ResolveFont(ITextFragment fragment, bool useFallback, kpg options);
}
