/// <summary>
/// Document part exposing a page set as its bounds and a double array of coordinates.
/// </summary>
internal interface IGeometryProvider : IDocPart {
  IDocumentPageSet GetBounds () ; 
  double[] GetCoordinates() ; 
}
