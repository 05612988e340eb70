/*
 * Brush base that adds a wrap mode and a transformation Matrix. Every method that modifies the
 * transform also sets isTransformChanged. Nothing in this class clears that flag.
 */
using System;

namespace Aspose.Presentation.Graphics.Visual.Brushes
{
    [Serializable]
    internal abstract class TransformBrush : Brush
    {
        private WrapMode wrapMode;
        /// <summary>
        /// Starts as a new Matrix owned by this brush.
        /// </summary>
        private Matrix transform = new Matrix();
        /// <summary>
        /// Set to true by SetTransform, ResetTransform and each Multiply, Translate, Scale and
        /// Rotate overload.
        /// </summary>
        private bool isTransformChanged;

        protected TransformBrush()
        {
        }

        public WrapMode GetWrapMode()
        {
            return wrapMode;
        }

        public void SetWrapMode( WrapMode value )
        {
            wrapMode = value;
        }

        /// <summary>
        /// Returns the stored instance itself. Changes made directly on it do not set
        /// isTransformChanged.
        /// </summary>
        public Matrix GetTransform()
        {
            return transform;
        }

        /// <summary>
        /// Null throws ArgumentNullException. Otherwise the given reference is stored, not copied.
        /// </summary>
        public void SetTransform( Matrix value )
        {
            if( value == null )
                throw new ArgumentNullException( Strings.Get( -257224905 ) );
            transform = value;
            isTransformChanged = true;
        }

        public bool IsTransformChanged()
        {
            return isTransformChanged;
        }

        /// <summary>
        /// The matrix is reset in place, so every reference previously obtained from GetTransform
        /// sees the reset.
        /// </summary>
        public void ResetTransform()
        {
            transform.Reset();
            isTransformChanged = true;
        }

        public void MultiplyTransform( Matrix matrix )
        {
            transform.Multiply( matrix );
            isTransformChanged = true;
        }

        /// <summary>
        /// The order argument is passed to Matrix.Multiply unchanged. The one-argument overload
        /// leaves the choice of order to Matrix.
        /// </summary>
        public void MultiplyTransform( Matrix matrix, MatrixOrder order )
        {
            transform.Multiply( matrix, order );
            isTransformChanged = true;
        }

        public void TranslateTransform( float dx, float dy )
        {
            transform.Translate( dx, dy );
            isTransformChanged = true;
        }

        public void TranslateTransform( float dx, float dy, MatrixOrder order )
        {
            transform.Translate( dx, dy, order );
            isTransformChanged = true;
        }

        public void ScaleTransform( float dx, float dy )
        {
            transform.Scale( dx, dy );
            isTransformChanged = true;
        }

        public void ScaleTransform( float dx, float dy, MatrixOrder order )
        {
            transform.Scale( dx, dy, order );
            isTransformChanged = true;
        }

        public void RotateTransform( float angle )
        {
            transform.Rotate( angle );
            isTransformChanged = true;
        }

        public void RotateTransform( float angle, MatrixOrder order )
        {
            transform.Rotate( angle, order );
            isTransformChanged = true;
        }
    }
}
