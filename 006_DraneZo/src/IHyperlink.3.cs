/// <summary>
/// Legacy script-exposed object whose read-only href property returns an oqt value.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Legacy]
[Exposed]
[ComponentFlags(SpecLevel.Level3)]
internal interface IHyperlink {
  [Binding("href")]
  oqt Href {
    get;
  }

}
