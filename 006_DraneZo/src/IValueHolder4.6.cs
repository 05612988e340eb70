/*
 * Cloneable holder with one value and a replaceable list of IBoxedValue items.
 */
using System.Collections.Generic;
internal interface IValueHolder4
{
	object Clone();
	object GetValue();
	IList<IBoxedValue> GetValues();
	void SetValues(IList<IBoxedValue> values);
}
