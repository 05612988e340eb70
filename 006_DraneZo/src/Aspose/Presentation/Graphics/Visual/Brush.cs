/*
 * Base type for every brush: it holds an opacity value read and written through a getter/setter
 * pair, and Clone returns a deep copy made by ObjectCloner.
 */
using System;

namespace Aspose.Presentation.Graphics.Visual
{
    [Serializable]
    internal abstract class Brush : DisposableObject
    {
        private float opacity;

        protected Brush()
        {
        }

        public float GetOpacity()
        {
            return opacity;
        }

        public void SetOpacity( float value )
        {
            opacity = value;
        }

        /// <summary>
        /// Virtual so subclasses can override it. The default returns whatever
        /// ObjectCloner.DeepClone produces for this instance, cast to Brush.
        /// </summary>
        public virtual Brush Clone()
        {
            return (Brush) ObjectCloner.DeepClone( this );
        }
    }
}
