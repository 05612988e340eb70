/*
 * Builds a 2D affine matrix that mimics a 3D rotation of a shape about a center point. It moves
 * the center to the origin, rotates, flattens the result onto the plane, moves it back, and then
 * reads the 2D part.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    internal class CommonMathFunction
    {
        internal static Matrix Convert3DTransformsTo2D(double RotationX, double RotationY, double RotationZ, PointF Center)
        {
            ShapeMatrix3D smat = new ShapeMatrix3D();
            double radX = RotationX / 180 * Math.PI;
            double radY = RotationY / 180 * Math.PI;
            double radZ = RotationZ / 180 * Math.PI;
            smat = new ShapeMatrix3D(1, 0, 0, 0, 1, 0, 0, 0, 1, -Center.X, -Center.Y, 0);
            // The angles go in as given: the X angle through RotationY, the Y angle through
            // RotationX, and the Z angle negated.
            smat.RotationY(radX);
            smat.RotationX(radY);
            smat.RotationZ(-radZ);

            //project the points onto a plane
            ShapeMatrix3D projmat = new ShapeMatrix3D(1, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0);
            smat.MultiplyMatrix3D(projmat);

            ShapeMatrix3D resmat = new ShapeMatrix3D(1, 0, 0, 0, 1, 0, 0, 0, 1, Center.X, Center.Y, 0);
            smat.MultiplyMatrix3D(resmat);
            Matrix mat2D = smat.GetMatrix2D();
            return mat2D;
        }
    }
}
