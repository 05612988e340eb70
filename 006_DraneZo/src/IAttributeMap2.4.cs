/*
 * A keyed, enumerable node collection of string-to-INode3 pairs that also carries eleven numeric
 * slots of type INumericValue3. The slots are named by Latin ordinals from Primary to Undenary,
 * and each slot is reached through its own getter and setter.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IAttributeMap2 : IKeyedCollection, INodeCollection, INode3, IElementContext, IEnumerable<KeyValuePair<string, INode3>>, IEnumerable
{
	/// <summary>
	/// Each getter is followed directly by a setter that takes the same INumericValue3 type, so the
	/// two form a read-write pair.
	/// </summary>
	INumericValue3 GetPrimary();

	void SetPrimary(INumericValue3 value);

	INumericValue3 GetSecondary();

	void SetSecondary(INumericValue3 value);

	INumericValue3 GetTertiary();

	void SetTertiary(INumericValue3 value);

	INumericValue3 GetQuaternary();

	void SetQuaternary(INumericValue3 value);

	INumericValue3 GetQuinary();

	void SetQuinary(INumericValue3 value);

	INumericValue3 GetSenary();

	void SetSenary(INumericValue3 value);

	INumericValue3 GetSeptenary();

	void SetSeptenary(INumericValue3 value);

	INumericValue3 GetOctonary();

	void SetOctonary(INumericValue3 value);

	INumericValue3 GetNonary();

	void SetNonary(INumericValue3 value);

	INumericValue3 GetDenary();

	void SetDenary(INumericValue3 value);

	INumericValue3 GetUndenary();

	void SetUndenary(INumericValue3 value);
}
