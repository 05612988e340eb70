/*
 * Holds one shared, read-only property list that wraps the default secondary style values.
 */
#nullable disable
internal sealed class ConfigHolder
{
  public static readonly IPropertyList Default = new WrapperNode2(DefaultValues.SecondaryStyle);
}
