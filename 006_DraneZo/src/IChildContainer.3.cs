/// <summary>
/// Contract exposing a mutable list of child objects together with a root value typed as
/// ColorSpaceKind.
/// </summary>
internal interface IChildContainer {
  System.Collections.Generic.IList<PdfObject> GetChildList();
  ColorSpaceKind GetRoot();
}
