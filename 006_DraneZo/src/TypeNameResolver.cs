/// <summary>
/// Resolves a handler to a CLR type by passing its source name, minus the first character, to
/// Type.GetType. It returns false and leaves type unchanged when nothing resolves.
/// </summary>
internal sealed class TypeNameResolver : ITypeResolver3
{
	bool ITypeResolver3.TryMap(ContextualHandler2 handler, ref System.Type type)
	{
		if (handler != null && !handler.GetSource().IsEmpty())
		{
			System.Type resolved = System.Type.GetType($"{handler.GetSource().GetName()[1..]}", throwOnError: false);
			if (resolved != (System.Type)null)
			{
				type = resolved;
				return true;
			}
		}

		return false;
	}
}
