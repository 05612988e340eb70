using System;

/// <summary>
/// Exposes a colour profile to scripts with three writable properties: source, name and rendering
/// intent. Getters hand values to CreateValue unchanged. Setters take the script value's primitive
/// and convert it with Convert.ChangeType before assigning, so a script may pass, for example, a
/// number where a string is expected.
/// </summary>
internal sealed class ColorProfileBinding : StylePropertyGroupBase<ColorProfile>
{
	public override string TypeName
	{
		get
		{
			return ResourceStrings.GetString(990675252);
		}
	}
	public override string ElementName
	{
		get
		{
			return ResourceStrings.GetString(990675645);
		}
	}
	protected override void DefineMembers(PropertyCollectionBase<ColorProfile>.PropertyRegistrar builder)
	{
		builder.AddProperty(ResourceStrings.GetString(990431140), ValueKind.ReadWrite, new PropertyGetter<ColorProfile, CssValue>(GetSrc), new PropertySetter<ColorProfile, CssValue>(SetSrc));
		builder.AddProperty(ResourceStrings.GetString(990426436), ValueKind.ReadWrite, new PropertyGetter<ColorProfile, CssValue>(GetName), new PropertySetter<ColorProfile, CssValue>(SetName));
		// The rendering-intent getter is an inline delegate that boxes the ushort, and its setter
		// is the named method below.
		builder.AddProperty(ResourceStrings.GetString(990675246), ValueKind.ReadWrite, new PropertyGetter<ColorProfile, CssValue>(delegate(ColorProfile profile)
		{
			return CreateValue((object)profile.RenderingIntent);
		}), new PropertySetter<ColorProfile, CssValue>(SetRenderingIntent));
	}
	private CssValue GetSrc(ColorProfile profile)
	{
		return CreateValue(profile.Src);
	}
	private void SetSrc(ColorProfile profile, CssValue value)
	{
		profile.Src = (string)Convert.ChangeType(value.GetPrimitive(), typeof(string));
	}
	private CssValue GetName(ColorProfile profile)
	{
		return CreateValue(profile.Name);
	}
	private void SetName(ColorProfile profile, CssValue value)
	{
		profile.Name = (string)Convert.ChangeType(value.GetPrimitive(), typeof(string));
	}
	private CssValue GetRenderingIntent(ColorProfile profile)
	{
		return CreateValue((object)profile.RenderingIntent);
	}
	private void SetRenderingIntent(ColorProfile profile, CssValue value)
	{
		// The conversion to ushort accepts 0 to 65535; a value such as 70000 throws
		// OverflowException, and the intent is then left unchanged.
		profile.RenderingIntent = (ushort)Convert.ChangeType(value.GetPrimitive(), typeof(ushort));
	}
}
