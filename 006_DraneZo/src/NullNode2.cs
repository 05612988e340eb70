/*
 * Stands for an absent script value through the shared Instance. It has no count, keys, value or
 * children, and its number is 0.0. Setters, SetDepth and Attach do nothing, and indexer reads
 * always yield UndefinedValue.Instance.
 */
using System;
using System.Collections.Generic;

[Serializable]
internal sealed class NullNode2 : ScriptValue
{
	public static NullNode2 Instance = new NullNode2();

	public override string GetKind()
	{
		return StringTable5.Lookup(-844753787);
	}

	public override string GetLabel()
	{
		return StringTable5.Lookup(-844773461);
	}

	public override int GetCount()
	{
		return 0;
	}

	public override void SetDepth(int a)
	{
	}

	/// <summary>
	/// A count of zero does not make this value report empty.
	/// </summary>
	public override bool IsEmpty()
	{
		return false;
	}

	public override double AsNumber()
	{
		return 0.0;
	}

	/// <summary>
	/// Returns the same looked-up text as GetKind.
	/// </summary>
	public override string ToString()
	{
		return StringTable5.Lookup(-844753787);
	}

	public override ConfigurableBase Find(string a)
	{
		return null;
	}

	public override IEnumerable<string> Keys()
	{
		return new string[0];
	}

	public override object GetValue()
	{
		return null;
	}

	public override void SetValue(object a)
	{
	}

	public override void Attach(ConfigurableBase a)
	{
	}

	public override bool Contains(string a)
	{
		return false;
	}

	public override bool HasName(string a)
	{
		return false;
	}

	public override BoundValue this[string a]
	{
		get
		{
			return UndefinedValue.Instance;
		}
		set
		{
		}
	}
}
