/*
 * Adds a wrap mode and a transformation matrix to a brush, with a flag recording that the
 * transform has been touched. Each method that edits or replaces the matrix sets the flag, and
 * nothing here clears it, so once true it stays true. The matrix starts as a new Matrix and the
 * wrap mode at its enum's zero value.
 */
using System;
using System.Drawing;

namespace SelneNo.Brushes
{
    [Serializable]
    internal abstract class TransformBrush : Brush
    {
        #region Fields
        private WrapMode wrapMode;
        private bool isTransformChanged;
        private Matrix transform = new Matrix();
        #endregion

        #region Constructors
        protected TransformBrush()
        {
        }
        #endregion
        #region Methods_Public
        public WrapMode GetWrapMode()
        {
            return this.wrapMode;
        }

        public void SetWrapMode(WrapMode value)
        {
            this.wrapMode = value;
        }

        /// <summary>
        /// Returns the live matrix; changing it through this reference does not set the change
        /// flag.
        /// </summary>
        public Matrix GetTransform()
        {
            return this.transform;
        }

        public void SetTransform(Matrix value)
        {
            if (value == null) {
                throw new ArgumentNullException("value");
            }
            this.transform = value;
            this.isTransformChanged = true;
        }

        public bool IsTransformChanged()
        {
            return isTransformChanged;
        }

        /// <summary>
        /// Resets the stored matrix in place and still marks it changed, so IsTransformChanged
        /// reports true afterwards.
        /// </summary>
        public void ResetTransform()
        {
            this.transform.Reset();
            this.isTransformChanged = true;
        }

        /// <summary>
        /// Multiplies the stored matrix in place, so any other holder of that Matrix reference,
        /// such as a clone, sees the change too.
        /// </summary>
        public void MultiplyTransform(Matrix matrix)
        {
            this.transform.Multiply(matrix);
            this.isTransformChanged = true;
        }

        public void MultiplyTransform(Matrix matrix, MatrixOrder order)
        {
            this.transform.Multiply(matrix, order);
            this.isTransformChanged = true;
        }

        public void ScaleTransform(float scaleX, float scaleY)
        {
            this.transform.Scale(scaleX, scaleY);
            this.isTransformChanged = true;
        }

        public void ScaleTransform(float scaleX, float scaleY, MatrixOrder order)
        {
            this.transform.Scale(scaleX, scaleY, order);
            this.isTransformChanged = true;
        }

        public void TranslateTransform(float offsetX, float offsetY)
        {
            this.transform.Translate(offsetX, offsetY);
            this.isTransformChanged = true;
        }

        public void TranslateTransform(float offsetX, float offsetY, MatrixOrder order)
        {
            this.transform.Translate(offsetX, offsetY, order);
            this.isTransformChanged = true;
        }

        public void RotateTransform(float angle)
        {
            this.transform.Rotate(angle);
            this.isTransformChanged = true;
        }

        public void RotateTransform(float angle, MatrixOrder order)
        {
            this.transform.Rotate(angle, order);
            this.isTransformChanged = true;
        }
        #endregion
    }
}
