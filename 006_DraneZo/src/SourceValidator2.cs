/*
 * A type-mapping hook that always returns false and leaves type unchanged. It first throws
 * ConversionException when a non-null handler's source reports itself invalid.
 */
using System;

internal sealed class SourceValidator2 : ITypeResolver3
{
	bool ITypeResolver3.TryMap(ContextualHandler2 handler, ref Type type)
	{
		bool result = false;
		if (handler != null)
		{
			if (!handler.GetSource().IsValid())
			{
				throw new ConversionException(handler.GetFirst(), handler.GetSecond(), string.Format(StringDecoder2.GetString(1579418827), handler.GetSource()));
			}
		}
		return result;
	}
}
