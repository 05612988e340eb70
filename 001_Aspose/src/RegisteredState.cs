/// <summary>
/// Holds an item's kind and a closed flag, and a static registry shared by all instances, which
/// Lookup reads by normalized name.
/// </summary>
internal class	RegisteredState
{
	internal static System.Collections.Hashtable
		Registry = new System.Collections.Hashtable();

	internal bool
		Closed;

	internal ItemKind
		State = (ItemKind)26;


	internal	RegisteredState(ItemKind
		kind)
	{
		State = kind;
	}

	internal	virtual void
		Close(Context3
		context)
	{
		if (Closed)
		{
			return;
		}
		Closed = true;
	}

	internal static RegisteredState
		Lookup(string
		name)
	{
		// A missing key makes the Hashtable return null, so unknown names throw. A null name
		// becomes an empty-string key.
		RegisteredState state = (RegisteredState)Registry[NormalizeName(name)];
		if (state == null)
		{
			throw new System.InvalidOperationException(ErrorMessages.aukp((ErrorKind)
			2, name));
		}
		return state;
	}

	internal static string
		NormalizeName(string
		name)
	{
		if (string.IsNullOrEmpty(name))
		{
			return string.Empty;
		}
		// Only the first character is removed, however long the matched prefix is.
		if (name.StartsWith(StringTable.xjd(-301351107)))
		{
			return name.Substring(1);
		}
		return name;
	}

	internal	virtual void
		Close(bool
		value)
	{
	}

	internal	virtual void
		Close(RegisteredState
		other,
			bool
		value)
	{
	}

	internal	virtual void
		CopyFrom(RegisteredState
		other)
	{
		// A null source leaves both fields unchanged.
		if (other == null)
		{
			return;
		}
		Closed = other.Closed;
		State = other.State;
	}
}
