/// <summary>
/// Holds two replaceable lists, NamedValue6 segments and LineSplitter splitters, each exposed
/// through a getter and a setter.
/// </summary>
internal interface IListHolder {
    System.Collections.Generic.List<NamedValue6> GetSegments();
    void SetSegments(System.Collections.Generic.List<NamedValue6> segments);
    System.Collections.Generic.List<LineSplitter> GetSplitters();
    void SetSplitters(System.Collections.Generic.List<LineSplitter> splitters);
}
