/// <summary>
/// Single getter returning the IStyleSheet this object provides.
/// </summary>
internal interface IStyleSheetSource
{
  IStyleSheet GetStyleSheet();
}
