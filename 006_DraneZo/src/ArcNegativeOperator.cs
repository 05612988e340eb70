using DraneZo.Operators;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

[Serializable]
internal sealed class ArcNegativeOperator : ActionRegistry
{
  private bool initialized;

  public ArcNegativeOperator()
  {
    if (this.initialized)
      return;
    this.InitializeOperandTypes();
    this.initialized = true;
  }

  public override string GetKeyword() => StringTable5.Lookup(-844668178);

  private void InitializeOperandTypes()
  {
    this.coxn = new Type[5]
    {
      typeof (ActionTypeBase),
      typeof (ActionTypeBase),
      typeof (ActionTypeBase),
      typeof (ActionTypeBase),
      typeof (ActionTypeBase)
    };
  }

  public override bool Execute(EvalStack stack)
  {
    // The last operand is read first, so x is taken last.
    float endAngle = stack.PeekAsStringValue().__n45e1e132ab7d4f0057d922af();
    float startAngle = stack.PeekAsStringValue().__n45e1e132ab7d4f0057d922af();
    float radius = stack.PeekAsStringValue().__n45e1e132ab7d4f0057d922af();
    float y = stack.PeekAsStringValue().__n45e1e132ab7d4f0057d922af();
    float x = stack.PeekAsStringValue().__n45e1e132ab7d4f0057d922af();
    // The end angle is lowered in whole turns until it is not above the start. For example, start
    // 90 and end 30 stay as they are, a 60 degree sweep.
    while ((double) endAngle > (double) startAngle)
      endAngle -= 360f;
    float diameter = 2f * radius;
    // A zero radius adds no path but still reports success.
    if ((double) diameter == 0.0)
      return true;
    RectangleF bounds = new RectangleF(x - radius, y - radius, diameter, diameter);
    GraphicsPath path = new GraphicsPath(FillMode.Winding);
    // The arc is built from end forward to start with a positive sweep, and then reversed so the path
    // runs from start to end.
    path.AddArc(bounds, endAngle, -(endAngle - startAngle));
    path.Reverse();
    stack.__n9ceaa4ac80af10b144b7e2f3().__n35f86d5dd72b665fdfbbca49().bjxh(path, true);
    path.Dispose();
    return true;
  }
}
