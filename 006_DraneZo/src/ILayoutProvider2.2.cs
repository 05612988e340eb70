/// <summary>
/// Creates a layout for a given width and height and returns it as a ResourceKey2.
/// </summary>
[ComVersionAttribute(ComVersion.i3)]
internal interface ILayoutProvider2
{
  ResourceKey2 CreateLayout(int width, int height);
}
