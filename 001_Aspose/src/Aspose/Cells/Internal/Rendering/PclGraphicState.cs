/*
 * Snapshot of the drawing values last sent to the PCL output, so writers can skip unchanged
 * settings; Clone gives an independent copy for save and restore.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Internal.Rendering
{
    internal class PclGraphicState
    {
        /// <summary>
        /// Line cap and join start at 0; PclGraphicStateWriter compares incoming values against
        /// these fields.
        /// </summary>
        int mLineCap;
        int mLineJoin;
        /// <summary>
        /// Starts as a uniform scale by 20, so a point (1, 2) maps to (20, 40) before any further
        /// transforms are multiplied in.
        /// </summary>
        Matrix mTransformationMatrix = new Matrix(20, 0, 0, 20, 0, 0);
        Color mBrushColor = Color.Black;
        Color mPenColor = Color.Black;
        float mPenWidth = 1;
        float mMiterLimit = 10;

        internal PclGraphicState()
        {
        }

        #region Graphic State
        internal Matrix TransformationMatrix
        {
            get { return mTransformationMatrix; }
            set { mTransformationMatrix = value; }
        }

        internal Color BrushColor
        {
            get { return mBrushColor; }
            set { mBrushColor = value; }
        }

        internal Color PenColor
        {
            get { return mPenColor; }
            set { mPenColor = value; }
        }

        internal float PenWidth
        {
            get { return mPenWidth; }
            set { mPenWidth = value; }
        }

        internal int LineCap
        {
            get { return mLineCap; }
            set { mLineCap = value; }
        }

        internal int LineJoin
        {
            get { return mLineJoin; }
            set { mLineJoin = value; }
        }

        internal float MiterLimit
        {
            get { return mMiterLimit; }
            set { mMiterLimit = value; }
        }
        #endregion

        internal PclGraphicState Clone()
        {
            PclGraphicState graphicState = new PclGraphicState();
            graphicState.mPenWidth = mPenWidth;
            graphicState.mLineCap = mLineCap;
            graphicState.mLineJoin = mLineJoin;
            graphicState.mMiterLimit = mMiterLimit;
            graphicState.mBrushColor = mBrushColor;
            graphicState.mPenColor = mPenColor;
            // Matrix is a reference type, so it is cloned; sharing it would let Multiply on the
            // live state change a saved copy too.
            graphicState.mTransformationMatrix = mTransformationMatrix.Clone();

            return graphicState;
        }

    }
}
