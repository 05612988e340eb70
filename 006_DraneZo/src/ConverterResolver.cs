/*
 * Resolves a value of a requested type by delegating to the first converter in the supplied
 * sequence whose CanConvert accepts that type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class ConverterResolver : ITypeResolver2
{
	private readonly IEnumerable<IConverterContext> converters;

	public ConverterResolver(IEnumerable<IConverterContext> typeconverter)
	{
		if (typeconverter == null)
		{
			throw new ArgumentNullException("typeconverter");
		}
		converters = typeconverter;
	}

	bool ITypeResolver2.TryResolve(IStyleSource content, Type type, Func<IStyleSource, Type, object> parse, out object result)
	{
		// The sequence is enumerated on every call, so its order decides which converter wins.
		// With no match, result is null and false is returned.
		IConverterContext k = converters.FirstOrDefault((IConverterContext t) => t.CanConvert(type));
		if (k == null)
		{
			result = null;
			return false;
		}
		result = k.Convert(content, type);
		return true;
	}
}
