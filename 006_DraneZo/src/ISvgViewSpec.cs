/// <summary>
/// Legacy script-exposed object with a readable and writable ushort zoomAndPan setting.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Legacy]
[Exposed]
[ComponentFlags(SpecLevel.Level3)]
internal interface ISvgViewSpec {
  [Binding("zoomAndPan")]
  ushort ZoomAndPan {
    get;
    set;
  }

}
