/*
 * Abstract base for scope records that hold named bindings, and possibly a this-binding, a binding
 * object and an outer scope. Subclasses supply every lookup, define, set and delete operation,
 * while the base keeps the execution context, the parent link and one cached value. ReferenceKey
 * pre-computes the name forms used in lookups, and DebugView lists the current bindings for the
 * debugger.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Security;

[DebuggerTypeProxy(typeof(ValueBase2.DebugView))]
internal abstract class ValueBase2 : Value2
{
	/// <summary>
	/// Converts a name once into its attribute-name and pooled-string forms, so repeated lookups
	/// don't redo the conversion.
	/// </summary>
	internal sealed class ReferenceKey
	{
		public readonly AttributeName2 Name;

		public readonly PooledString DisplayName;

		public readonly Value2 UndefinedValue;

		public ReferenceKey(string text)
		{
			AttributeName2 name = (AttributeName2)text;
			Name = name;
			DisplayName = PooledString.Of(text);
			// UndefinedValue is set only for one built-in name; for every other name it stays
			// null.
			if (name == BuiltinKind.fbwf)
			{
				UndefinedValue = Value2.dhbw;
			}
		}

		public ReferenceKey(PooledString text)
		{
			AttributeName2 name = (AttributeName2)text.ToString();
			Name = name;
			DisplayName = text;
			if (name == BuiltinKind.fbwf)
			{
				UndefinedValue = Value2.dhbw;
			}
		}
	}

	/// <summary>
	/// Supplies the debugger display through DebuggerTypeProxy, pairing each binding name with its
	/// value.
	/// </summary>
	private sealed class DebugView
	{
		private readonly ValueBase2 owner;

		public DebugView(ValueBase2 record)
		{
			owner = record;
		}

		public KeyValuePair<Value2, Value2>[] ToPairs()
		{
			string[] names = owner.GetBindingNames();
			KeyValuePair<Value2, Value2>[] array = new KeyValuePair<Value2, Value2>[names.Length];
			int index = 0;
			foreach (string text in names)
			{
				// Values are read with strict set to false and follow the order of
				// GetBindingNames.
				array[index++] = new KeyValuePair<Value2, Value2>((Value2)text, owner.GetBindingValue((AttributeName2)text, false));
			}
			return array;
		}
	}

	protected internal readonly ExecutionContext environment;

	/// <summary>
	/// Link to the enclosing record; it is not readonly, so it can be reassigned after
	/// construction.
	/// </summary>
	protected internal ValueBase2 parent;

	/// <summary>
	/// Stores one value for callers through the get and set methods below; the base class does not
	/// read it anywhere else.
	/// </summary>
	private Value2 cachedValue;

	internal abstract bool HasBinding(AttributeName2 name);

	internal abstract bool HasReference(ReferenceKey key);

	internal abstract bool TryResolve(ReferenceKey key, bool strict, out LayoutFlags2 flags, out Value2 value);

	internal abstract void DefineBinding(AttributeName2 name, bool deletable);

	internal abstract void InitializeBinding(AttributeName2 name, bool strict);

	internal abstract void SetBindingValue(AttributeName2 name, Value2 value);

	internal abstract void SetMutableBinding(AttributeName2 name, Value2 value, bool strict);

	internal abstract void SetReferenceBinding(ReferenceKey key, Value2 value, bool strict);

	internal abstract Value2 GetBindingValue(AttributeName2 name, bool strict);

	internal abstract bool DeleteBinding(AttributeName2 name);

	internal abstract bool HasThisBinding();

	internal abstract bool HasSuperBase();

	internal abstract Value2 GetThisBindingValue();

	internal abstract bool HasBindingObject();

	internal abstract string[] GetBindingNames();

	internal abstract Value2 GetOuterScope();

	protected ValueBase2(ExecutionContext context)
		: base(JsValueFlags.ObjectEnvironmentRecord)
	{
		environment = context;
	}

	public override object __nbad25f458777881a9093bb20()
	{
		Value2 obj = null;
		Diagnostics2.dxgk(obj);
		return null;
	}

	public override bool Equals(Value2 other)
	{
		Value2 obj = null;
		Diagnostics2.dxgk(obj);
		return false;
	}

	internal Value2 GetCachedValue()
	{
		return cachedValue;
	}

	internal void SetCachedValue(Value2 value)
	{
		cachedValue = value;
	}
}
