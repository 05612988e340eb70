/// <summary>
/// Config node named by static BuildName; ParentNode returns a new BoolFlagOption.
/// </summary>
internal sealed class BoolFlagOption : ConfigNode
{
  internal override ConfigNode ParentNode() => new BoolFlagOption();

  internal static string BuildName() => StringDecoder2.GetString(1580922627);

  internal override string GetName() => BoolFlagOption.BuildName();
}
