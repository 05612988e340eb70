/*
 * Orients the drawing context for an arrow head: it finds the head's angle, moves the origin to
 * the tip, then rotates and scales so the head can be drawn in local coordinates.
 */
using System.Runtime;
using System.Windows.Forms;
using System.Drawing;
using System;
using System.Text;
using System.Xml.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Dynamic;


internal sealed class ArrowHeadRenderer : ArrowShapeBase
{
    /// <summary>
    /// The angle is f when it has a value; otherwise it is the direction from a[1] to a[0], so a
    /// must then hold at least two points. Worked example: a tip at (10,10) and a previous point at
    /// (0,0) give atan2(10,10), which is 45 degrees.
    /// </summary>
    protected override void DrawHead(System.Drawing.PointF[] a, GraphicsContext b, float c, float d, int e, System.Nullable<float> f)
    {
        float angle;
        System.Drawing.PointF tip = a[0];
        if (!f.HasValue)
        {
            System.Drawing.PointF previous = a[1];
            float dx = tip.X - previous.X;
            float dy = tip.Y - previous.Y;
            angle = (float)(System.Math.Atan2(dy, dx) * 180d / 3.141592653589793d);
        }
        else
        {
            angle = f.Value;
        }

        // The order is translate, then rotate, then scale, so the rotation and the c/d scaling
        // happen around the tip.
        b.Translate(tip.X, tip.Y);
        b.Rotate(angle);
        b.Scale(c, d);
    }

    protected override string GetKind()
    {
        return StringTable.GetString(-293546589);
    }
}
