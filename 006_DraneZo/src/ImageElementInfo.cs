/// <summary>
/// Container configuration node with its own element name, whose allowed children are a category
/// element and a layer element. ParentNode creates a new empty instance of it.
/// </summary>
internal sealed class ImageElementInfo : ContainerNode2
{
  internal override ConfigNode ParentNode() => new ImageElementInfo();

  internal static string GetInfoName() => StringDecoder2.GetString(1580649987);

  internal override string GetNodeName() => ImageElementInfo.GetInfoName();

  internal override string[] GetChildNames()
  {
    return new string[2]{SettingsReader2.GetCategoryName(), LayerElement.GetTypeName()};
  }
}
