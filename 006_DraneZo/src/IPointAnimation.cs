/// <summary>
/// Legacy script-exposed pair of read-only point lists: the base points and the animated points.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Legacy]
[Exposed]
[ComponentFlags(SpecLevel.Level3)]
internal interface IPointAnimation {
  [Binding("points")]
  uhb Points {
    get;
  }
  [Binding("animatedPoints")]
  uhb AnimatedPoints {
    get;
  }

}
