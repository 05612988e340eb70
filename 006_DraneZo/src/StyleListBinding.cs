/*
 * Exposes dpf lists to script with a read-only length and an item method. It also adds prototype
 * methods that MethodBinder binds for dpf and DomNode.
 */
using System;

internal sealed class StyleListBinding : ElementBinding<dpf>
{
	public StyleListBinding(BindingContext form) : base(form)
	{
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override string ElementName()
	{
		return StringTable.zlf(-880875478);
	}

	protected override void RegisterProperties(AttributeRegistry<dpf>.Builder builder)
	{
		builder.cxuh(StringTable.zlf(-881156714), MemberKind.ReadOnly, this.GetLength, null);
		builder.cxug(StringTable.zlf(-881073031), this.GetItem);
	}

	private ScriptValue2 GetLength(dpf item)
	{
		return this.cxub((object)item.Length);
	}

	private ScriptValue2 GetItem(dpf item, ScriptValue2[] args)
	{
		// The index goes through Convert.ChangeType, so 1.6 becomes 2 and text that cannot parse
		// throws. A null reference from the list reaches script as null.
		int index = (int)System.Convert.ChangeType(args[0].zoz(), typeof(int));
		ElementReference reference = item[index];
		ScriptValue2 result;
		if (reference == null)
		{
			result = null;
		}
		else
		{
			result = ValueConverter.dygb(reference, this.ckio()).dyfz();
		}
		return result;
	}

	protected override void AttachPrototype(ScriptValue2 jsNewObject)
	{
		// Base prototype setup runs first, and ddqf then extends the new object.
		base.AttachPrototype(jsNewObject);
		jsNewObject.ddqf(this.ckio().bbne<MethodBinder>().bwfy<dpf, DomNode>());
	}
}
