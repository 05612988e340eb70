/*
 * Supplies a display name and a description, each looked up through jd.zja by a fixed integer key.
 */
#pragma warning disable CS0169
#pragma warning disable CS0414
#pragma warning disable CS8632
internal sealed class LabelledTextProvider : StyleBinderBase<jfa>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetDisplayName()
	{
		return jd.zja(-1951224424);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetDescription()
	{
		return jd.zja(-1951222422);
	}

	/// <summary>
	/// The body is empty, so no entries are added to the registry here.
	/// </summary>
	protected override void ConfigureBuilder(BindingHost<jfa>.BindingRegistry registry)
	{
	}
}
