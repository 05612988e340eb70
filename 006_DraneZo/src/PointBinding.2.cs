/*
 * Exposes ivj points to script with read-write x and y. Reads go through cxub, and writes go
 * through float conversion.
 */
using System;

internal sealed class PointBinding : ElementBinding<ivj>
{
	public PointBinding(BindingContext form) : base(form)
	{
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override string ElementName()
	{
		return StringTable.zlf(-880899614);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override string ElementNamespace()
	{
		return StringTable.zlf(-880900055);
	}

	protected override void RegisterProperties(AttributeRegistry<ivj>.Builder builder)
	{
		builder.cxuh(StringTable.zlf(-881148683), MemberKind.ReadWrite, this.GetX, this.SetX);
		builder.cxuh(StringTable.zlf(-881148712), MemberKind.ReadWrite, this.GetY, this.SetY);
	}

	private ScriptValue2 GetX(ivj item)
	{
		return this.cxub((object)item.X);
	}

	private void SetX(ivj item, ScriptValue2 arg)
	{
		// The value from apuz goes through Convert.ChangeType to float, so numeric strings parse
		// and anything that cannot convert throws before X changes.
		item.X = (float)System.Convert.ChangeType(arg.apuz(), typeof(float));
	}

	private ScriptValue2 GetY(ivj item)
	{
		return this.cxub((object)item.Y);
	}

	private void SetY(ivj item, ScriptValue2 arg)
	{
		// This uses the same conversion as SetX, and Y is left unchanged if it throws.
		item.Y = (float)System.Convert.ChangeType(arg.apuz(), typeof(float));
	}
}
