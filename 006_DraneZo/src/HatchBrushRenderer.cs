/*
 * Turns the hatch mode of the current context, cast to ModeValue, into a System.Drawing HatchStyle
 * and passes it to the current handler's clgi method.
 */
using System.Drawing.Drawing2D;

internal sealed class HatchBrushRenderer : GuardedOperation
{
    protected override void Execute()
    {
        ModeValue modeValue = this.GetContext() as ModeValue;
        // Modes outside these four cases make no handler call.
        switch (modeValue.gorf())
        {
            // Horizontal maps to DarkHorizontal, not HatchStyle.Horizontal; the other three use
            // the style of the same name.
            case HatchMode.Horizontal:
                {
                    this.GetCurrentHandler().clgi(HatchStyle.DarkHorizontal);
                    break;
                }
            case HatchMode.Vertical:
                {
                    this.GetCurrentHandler().clgi(HatchStyle.Vertical);
                    break;
                }
            case HatchMode.Cross:
                {
                    this.GetCurrentHandler().clgi(HatchStyle.Cross);
                    break;
                }
            case HatchMode.DiagonalCross:
                {
                    this.GetCurrentHandler().clgi(HatchStyle.DiagonalCross);
                    break;
                }
        }
    }
}
