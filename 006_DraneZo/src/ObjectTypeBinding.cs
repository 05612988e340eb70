/*
 * Describes BoundRecord as the target type over the base type from TypeRegistry.avzv, and
 * registers four resolved names in ReadWrite mode, as BoundTypeBinding does.
 */
using System;
using System.Resources;
internal sealed partial class ObjectTypeBinding : BindingBase
{
	static ObjectTypeBinding()
	{
		targetType = typeof(BoundRecord);
	}

	public override void __ne3f499c4abef6f44577d133c()
	{
		// Only the first two keys differ from BoundTypeBinding's; the last two are shared.
		efde(StringResolver.cndg(105053160), OptionMode.ReadWrite);
		efde(StringResolver.cndg(105529758), OptionMode.ReadWrite);
		efde(StringResolver.cndg(105609936), OptionMode.ReadWrite);
		efde(StringResolver.cndg(105040702), OptionMode.ReadWrite);
	}

	public override System.Type GetTargetType()
	{
		return targetType;
	}

	protected override System.Type GetBaseType()
	{
		return TypeRegistry.avzv;
	}
}
