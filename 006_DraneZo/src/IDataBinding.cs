/*
 * Binding that carries a tag, a source and a replaceable list of value holders.
 */
using System.Collections.Generic;

internal interface IDataBinding
{
	object Tag();
	object Source();
	System.Collections.Generic.IList<IValueHolder2> Items();
	void Items(IList<IValueHolder2> items);
}
