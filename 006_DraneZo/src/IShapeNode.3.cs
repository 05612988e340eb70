/// <summary>
/// Shape in a parent hierarchy described by name, side count, closed and filled flags, rotation,
/// arc angles, radius, stroke and fill, and points keyed by int.
/// </summary>
internal interface IShapeNode {
  IShapeNode GetParentShape();
  string GetShapeName();
  int GetSides();
  bool IsClosed();
  IDocumentContext2 GetContext();
  double GetRotation();
  bool IsFilled();
  System.Collections.Generic.Dictionary<int, uxt> GetPoints();
  double GetStartAngle();
  double GetSweepAngle();
  IMatrixTransform GetStartPoint();
  IMatrixTransform GetEndPoint();
  kyp GetFillStyle();
  double GetStrokeWidth();
  double GetRadius();
  kma GetStrokeStyle();
  ITokenReader2 GetSegment(int index);
}
