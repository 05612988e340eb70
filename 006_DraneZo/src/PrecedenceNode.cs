/*
 * A block node that stores its precedence while attributes load. It can also apply start and end
 * indents to a rectangle.
 */
using System.Drawing;

internal abstract class PrecedenceNode : BlockNodeBase
{
  private int precedence;

  public override void LoadAttributes(FilterContext a)
  {
    base.LoadAttributes(a);
    // The precedence is the priority of the PR_PRECEDENCE property value.
    this.precedence = a.GetPropertyValue(FlowKind.PR_PRECEDENCE).GetPriority();
  }

  public int GetPrecedence() => this.precedence;

  protected void AdjustBounds(RectangleF a, WritingMode b, IBase c)
  {
    int num1 = 0;
    if (this.FindProperty(61) is StartIndentProperty startIndent)
    {
      num1 = ((IAnimationTiming) startIndent.GetLength()).Resolve(c);
      float width = a.Width;
      a.X += (float) num1;
      a.Width = width;
    }
    if (this.FindProperty(59) is EndIndentProperty endIndent)
      num1 += ((IAnimationTiming) endIndent.GetLength()).Resolve(c);
    // The start indent shifts X, and the sum of both indents shrinks Width in left-right or
    // right-left modes and Height otherwise. For example, a start of 10 and an end of 5 move X by
    // 10 and cut 15. A sum of zero or less changes no size.
    if (num1 <= 0)
      return;
    if (b == WritingMode.LeftRight || b == WritingMode.RightLeft)
      a.Width -= (float) num1;
    else
      a.Height -= (float) num1;
  }
}
