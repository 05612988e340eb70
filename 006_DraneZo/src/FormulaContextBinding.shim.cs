/*
 * Binds FormulaContext with one function that takes an element, a column and a third argument, and
 * returns the found node as a binding value, or null when it is not a DomNode2.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class FormulaContextBinding : BindingBase<FormulaContext>
{
	[SpecialName]
	public override string FunctionName()
	{
		return StringTable.Get(-74644936);
	}

	protected override void RegisterFunctions(BindingContext<FormulaContext>.PropertyBuilder map)
	{
		map.DefineFunction(StringTable.Get(-74623311), delegate(FormulaContext s, BindingValue[] Args)
		{
			ElementIndex element = (ElementIndex)Args[0].Unwrap();
			// The column argument is converted to int and then narrowed to ushort, so in an
			// unchecked context 65536 wraps to 0.
			ColumnIndex column = (ColumnIndex)(ushort)(int)Convert.ChangeType(Args[1].Unwrap(), typeof(int));
			object obj = Args[2].Unwrap();
			DomNode2 node = s.GetNode(element, column, obj) as DomNode2;
			return (node != null) ? ValueConverter.Create(node, GetContext()).ToValue() : null;
		});
	}
}
