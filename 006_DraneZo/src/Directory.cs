/*
 * Abstract base for object-environment-record script values. Subclasses supply name lookup,
 * binding, flags and enumeration, while this class holds the scope, a settable parent link and one
 * child value. KeyEntry keeps a name in both cached and interned form, and the nested debugger
 * view pairs every name with its current value. GetValue and Equals call
 * ThrowHelper2.ThrowNotSupported instead of producing a real result.
 */
using System.Collections.Generic;
using System.Diagnostics;

[DebuggerTypeProxy(typeof(DataValueBase.DebugView))]
internal abstract class DataValueBase : ScriptValue2
{
	private sealed class DebugView
	{
		private readonly DataValueBase target;

		public DebugView(DataValueBase value)
		{
			target = value;
		}

		/// <summary>
		/// The array is sized to the GetNames result and filled in the same order, each value read
		/// through Lookup with strict set to false.
		/// </summary>
		public KeyValuePair<ScriptValue2, ScriptValue2>[] BuildPairs()
		{
			string[] names = target.GetNames();
			KeyValuePair<ScriptValue2, ScriptValue2>[] array = new KeyValuePair<ScriptValue2, ScriptValue2>[names.Length];
			int index = 0;
			foreach (string name in names)
			{
				array[index++] = new KeyValuePair<ScriptValue2, ScriptValue2>((ScriptValue2)name, target.Lookup((CachedString)name, false));
			}
			return array;
		}
	}

	internal sealed class KeyEntry
	{
		public readonly CachedString Name;

		public readonly InternedText Reference;

		public readonly ScriptValue2 Value;

		public KeyEntry(string text)
		{
			// Only a name equal to WellKnownKeys.ccou gets a preset Value of dpwy; any other entry
			// leaves Value at its default.
			CachedString name = (CachedString)text;
			Name = name;
			Reference = InternedText.FromString(text);
			if (name == WellKnownKeys.ccou)
			{
				Value = ScriptValue2.dpwy;
			}
		}

		public KeyEntry(InternedText text)
		{
			// Matches the string constructor but keeps the given interned text and builds the
			// cached name from its string form.
			CachedString name = (CachedString)text.ToString();
			Name = name;
			Reference = text;
			if (name == WellKnownKeys.ccou)
			{
				Value = ScriptValue2.dpwy;
			}
		}
	}

	protected internal readonly Context6 Scope;

	protected internal DataValueBase Parent;

	private ScriptValue2 child;

	internal abstract bool ContainsName(CachedString name);

	internal abstract bool ContainsKey(KeyEntry key);

	internal abstract bool __nf3a6698dec522a0dd76a0949(KeyEntry key, bool strict, out TextState3 state, out ScriptValue2 value);

	internal abstract void AssignName(CachedString name, bool deletable);

	internal abstract void SetFlag(CachedString name, bool flag);

	internal abstract void Bind(CachedString name, ScriptValue2 value);

	internal abstract void __nf68c2b70ce4095b42de0cacd(CachedString name, ScriptValue2 value, bool strict);

	internal abstract void __nf68c2b70ce4095b42de0cacd(KeyEntry key, ScriptValue2 value, bool strict);

	internal abstract ScriptValue2 Lookup(CachedString name, bool strict);

	internal abstract bool __n881deed62f8f5a87d2b6a452(CachedString name);

	internal abstract bool IsEmpty();

	internal abstract bool IsReadOnly();

	internal abstract ScriptValue2 GetNext();

	internal abstract bool __ne12b4ba48add8bc3d73e975d();

	internal abstract string[] GetNames();

	internal abstract ScriptValue2 GetPrevious();

	protected DataValueBase(Context6 scope)
		: base(ValueKind4.ObjectEnvironmentRecord)
	{
		Scope = scope;
	}

	public override object GetValue()
	{
		ThrowHelper2.ThrowNotSupported(null);
		return null;
	}

	public override bool Equals(ScriptValue2 other)
	{
		ThrowHelper2.ThrowNotSupported(null);
		return false;
	}

	internal ScriptValue2 GetChild()
	{
		return child;
	}

	internal void SetChild(ScriptValue2 value)
	{
		child = value;
	}
}
