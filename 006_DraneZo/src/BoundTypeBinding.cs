/*
 * Describes BindableRecord as the target type over the base type from TypeRegistry.avzv, and
 * registers four resolved names, each in ReadWrite mode.
 */
using System;
using System.Resources;
internal sealed partial class BoundTypeBinding : BindingBase
{
	static BoundTypeBinding()
	{
		boundType = typeof(BindableRecord);
	}

	public override void __ne3f499c4abef6f44577d133c()
	{
		// Four entries, all ReadWrite; the third and fourth keys are the same as
		// ObjectTypeBinding's.
		efde(StringResolver.cndg(105785089), OptionMode.ReadWrite);
		efde(StringResolver.cndg(105427178), OptionMode.ReadWrite);
		efde(StringResolver.cndg(105609936), OptionMode.ReadWrite);
		efde(StringResolver.cndg(105040702), OptionMode.ReadWrite);
	}

	public override System.Type GetTargetType()
	{
		return boundType;
	}

	protected override System.Type GetBaseType()
	{
		return TypeRegistry.avzv;
	}
}
