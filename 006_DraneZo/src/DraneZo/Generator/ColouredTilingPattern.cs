/*
 * A tiling pattern whose paint type is fixed to Coloured; both clone methods build a new instance
 * and let the TilingPattern base copy state into it.
 */
using System;

using DraneZo.Drawing;
using DraneZo.Operators;

namespace DraneZo.Generator
{
    /// <summary>
    /// The class that indicates to Generator that the paint type is Coloured.
    /// </summary>
    [System.Obsolete("DraneZo.Generator namespace is obsolete")]
    public class ColouredTilingPattern : TilingPattern
    {
        /// <summary>
        /// Passing PaintType.Coloured here means every instance, clones included, carries the
        /// coloured paint type.
        /// </summary>
        public ColouredTilingPattern(): base (PaintType.Coloured) { }

        public virtual object CompleteClone()
        {
            ColouredTilingPattern clonePattern = new ColouredTilingPattern();
            base.PerformCompleteClone(clonePattern);
            return clonePattern;
        }

        public override object Clone()
        {
            ColouredTilingPattern clonePattern = new ColouredTilingPattern();
            base.PerformClone(clonePattern);
            return clonePattern;
        }
        
        /// <summary>
        /// Only forwards to the base, since this class adds no fields of its own to copy.
        /// </summary>
        internal void PerformClone(ColouredTilingPattern clonePattern)
        {
            base.PerformClone(clonePattern);
        }

        internal void PerformCompleteClone(ColouredTilingPattern clonePattern)
        {
            base.PerformCompleteClone(clonePattern);
        }
    }
}
