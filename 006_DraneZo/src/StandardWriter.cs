/*
 * Writes the items of a chained value under four property names, passing the same list to each one
 * and filtering nothing by kind.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class StandardWriter : ValueWriterBase
{
	[SpecialName]
	public override string GetLabel()
	{
		return StringTable.bjbg(391569183);
	}

	[SpecialName]
	public override ElementKind2 GetKind()
	{
		return (ElementKind2)33;
	}

	[SpecialName]
	public override bool IsRepeatable()
	{
		return false;
	}

	public override void WriteProperties(IAtomTable atoms, IEmitter emitter, IChainedValue value, bool flag)
	{
		// An empty list makes WriteProperty skip every property, because no placeholder is added
		// here.
		IList<IChainedValue> values = ElementUtil2.czkn(value);
		WriteProperty(emitter, StringTable.bjbg(391532879), values, flag);
		WriteProperty(emitter, StringTable.bjbg(391532892), values, flag);
		WriteProperty(emitter, StringTable.bjbg(391532899), values, flag);
		// The fourth name uses the same string-table key that GroupedWriter returns as its label.
		WriteProperty(emitter, StringTable.bjbg(391532919), values, flag);
	}
}
