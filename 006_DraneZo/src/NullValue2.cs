/*
 * A script null value with one shared instance, Empty, whose equality accepts only objects of
 * exactly the same runtime type.
 */
using System;

internal sealed partial class NullValue2 : ScriptValue2, IEquatable<NullValue2>
{
	public static NullValue2 Empty = new NullValue2(JsValueType.Null);

	public override bool Equals(object obj)
	{
		if (obj != null)
		{
			// The same reference is equal at once; a different object of the same type defers to
			// the IEquatable overload.
			if ((object)this != obj)
			{
				if (obj.GetType() != GetType())
				{
					return false;
				}
				return Equals((NullValue2)obj);
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Two nulls are equal; otherwise Equals decides.
	/// </summary>
	public static bool operator ==(NullValue2 d1, ScriptValue2 d2)
	{
		if ((object)d1 == null)
		{
			return (object)d2 == null;
		}
		return d1.Equals((object)d2);
	}

	public static bool operator !=(NullValue2 d1, ScriptValue2 d2)
	{
		return !(d1 == d2);
	}
}
