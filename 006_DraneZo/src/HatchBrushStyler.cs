/*
 * Sets the hatch style on the operation's state from the resource held by its context. Four
 * resource values map to HatchStyle members, and any other value leaves the style unchanged.
 */
using System.Drawing.Drawing2D;
internal sealed class HatchBrushStyler : GuardedOperation {
        protected override void Execute () {
                // The as-cast yields null when the context is not a ResourceHolder, and calling
                // GetResource on that null throws NullReferenceException.
                switch ((GetContext () as ResourceHolder).GetResource ()) {
                case Resource.Horizontal:
                        // Horizontal maps to DarkHorizontal, not HatchStyle.Horizontal, while the
                        // other three map to styles of the same name.
                        GetState ().SetHatchStyle (HatchStyle.DarkHorizontal);
                        return;
                case Resource.Vertical:
                        GetState ().SetHatchStyle (HatchStyle.Vertical);
                        return;
                case Resource.Cross:
                        GetState ().SetHatchStyle (HatchStyle.Cross);
                        return;
                case Resource.DiagonalCross:
                        GetState ().SetHatchStyle (HatchStyle.DiagonalCross);
                        return;
                default:
                        return;
                }
        }
}
