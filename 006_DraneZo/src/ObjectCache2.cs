/*
 * Maps ScriptValue2 keys to values in a ConditionalWeakTable, which matches keys by identity and
 * drops an entry once its key is collected. GetCached returns ScriptValue2.dpwy on a miss, so
 * TryGetCached is the way to tell a stored dpwy from a miss.
 */
using System.Runtime.CompilerServices;

internal sealed class ObjectCache2 : ArrayObject
{
	public ObjectCache2(Context6 context) : base(context)
	{
		this.table = new ConditionalWeakTable<ScriptValue2, ScriptValue2>();
	}

	internal bool TryGetCached(ScriptValue2 key)
	{
		ScriptValue2 value;
		return this.table.TryGetValue(key, out value);
	}

	internal bool RemoveCached(ScriptValue2 key)
	{
		return this.table.Remove(key);
	}

	internal void SetCached(ScriptValue2 key, ScriptValue2 value)
	{
		if (!BigNumberHelper.exao(key, AppHost.fiuf()))
		{
			ThrowHelper2.ThrowNotAllowed(AppHost.fiuc(), StringDecoder2.GetString(1579489718) + ((key != null) ? key.ToString() : null));
		}
		// ConditionalWeakTable.Add throws on an existing key, so removing first makes SetCached
		// overwrite.
		this.table.Remove(key);
		this.table.Add(key, value);
	}

	internal ScriptValue2 GetCached(ScriptValue2 key)
	{
		ScriptValue2 value;
		if (!this.table.TryGetValue(key, out value))
		{
			return ScriptValue2.dpwy;
		}
		return value;
	}

	private readonly ConditionalWeakTable<ScriptValue2, ScriptValue2> table;
}
