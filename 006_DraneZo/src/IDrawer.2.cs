/// <summary>
/// Draws itself onto an aqx canvas at a given location and size, on top of the dimension contracts
/// it inherits.
/// </summary>
internal interface IDrawer: IDimensions, IDimensioned
{
  void Draw(aqx canvas, System.Drawing.PointF location, System.Drawing.SizeF size);
}
