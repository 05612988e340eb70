/*
 * Style sheet entry that accepts an owner container and returns its text.
 */
#nullable disable
internal interface IStyleSheetItem
{
  void SetOwner(ContainerNode2 p0);

  string GetText();
}
