/// <summary>
/// Cloneable drawing step applied to a target with a transform and options.
/// </summary>
internal interface IDrawOperation
{
  void Draw(DrawTarget p0, TransformInfo p1, DrawOptions p2);

  IDrawOperation Clone();
}
