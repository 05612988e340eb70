/*
 * Tries to resolve a value for a type in a context, with a fallback resolver function passed in.
 */
using System;

#pragma warning disable CS1591
internal interface IValueResolver
{
	bool TryResolve(ResolutionContext context, System.Type type, System.Func<ResolutionContext, System.Type, object> fallback, out object value);
}
#pragma warning restore CS1591
