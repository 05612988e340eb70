/// <summary>
/// Returns its items as an array of dash segments.
/// </summary>
internal interface IItemProvider {
  DashSegment[]  GetSegments (               ) ; 
}
