/*
 * Abstract base for every brush kind, holding an opacity that stays 0 until SetOpacity is called,
 * plus a shallow Clone.
 */
using System;

namespace SelneNo
{
    [Serializable]
    internal abstract class Brush : DisposableObject
    {
        #region Fields
        private float opacity;
        #endregion
        #region Constructors
        protected Brush()
        {
        }
        #endregion

        #region Methods_Public
        public float GetOpacity()
        {
            return this.opacity;
        }

        public void SetOpacity(float value)
        {
            this.opacity = value;
        }

        /// <summary>
        /// MemberwiseClone copies fields one by one, so reference-typed fields in subclasses, such
        /// as matrices, blends and color lists, are shared between the clone and the original.
        /// </summary>
        public virtual Brush Clone()
        {
            return (Brush)this.MemberwiseClone();
        }
        #endregion
    }
}
