/*
 * Abstract Shape base whose subclasses supply internal line dash pattern and dash phase arrays.
 */
using DraneZo.Text;
using DraneZo.Drawing;
namespace DraneZo.Generator
{
    public abstract class NonClosedShape : Shape
    {
        protected NonClosedShape() : base() { }
        internal abstract float[] lineDashPattern { get; }
        internal abstract float[] lineDashPhase { get; }
    }
}
