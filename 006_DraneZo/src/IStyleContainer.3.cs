/*
 * String-keyed attribute map and property dictionary that also carries eleven numbered numeric
 * slots, each with its own getter and setter; the slots are separate from the keyed IDomNode
 * entries it enumerates.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IStyleContainer : IAttributeMap2, IPropertyDictionary, IDomNode, IPropertyNode, IEnumerable<KeyValuePair<string, IDomNode>>, IEnumerable
{
	/// <summary>
	/// Slot numbering runs from 1 to 11, and each get/set pair reads or writes one INumericValue2.
	/// </summary>
	INumericValue2 GetSlot1();

	void SetSlot1(INumericValue2 value);

	INumericValue2 GetSlot2();

	void SetSlot2(INumericValue2 value);

	INumericValue2 GetSlot3();

	void SetSlot3(INumericValue2 value);

	INumericValue2 GetSlot4();

	void SetSlot4(INumericValue2 value);

	INumericValue2 GetSlot5();

	void SetSlot5(INumericValue2 value);

	INumericValue2 GetSlot6();

	void SetSlot6(INumericValue2 value);

	INumericValue2 GetSlot7();

	void SetSlot7(INumericValue2 value);

	INumericValue2 GetSlot8();

	void SetSlot8(INumericValue2 value);

	INumericValue2 GetSlot9();

	void SetSlot9(INumericValue2 value);

	INumericValue2 GetSlot10();

	void SetSlot10(INumericValue2 value);

	INumericValue2 GetSlot11();

	void SetSlot11(INumericValue2 value);
}
