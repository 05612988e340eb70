using DraneZo;
using DraneZo.Drawing;

namespace DraneZo.Generator
{
    /// <summary>
    /// Closed Shape class
    /// </summary>
    public abstract class ClosedShape : Shape
    {
        /// <summary>
        /// Protected so only derived shapes can be built; a closed outline is what ClippingPath
        /// accepts as a single shape.
        /// </summary>
        protected ClosedShape()
        {
        }
    }
}
