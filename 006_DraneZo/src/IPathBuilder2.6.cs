/*
 * Builds a path step by step: StartPath, MoveTo, straight lines, quadratic and cubic Bézier curves
 * with explicit control points, and ClosePath. AppendPath adds a GDI+ GraphicsPath and returns a
 * bool.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal interface IPathBuilder2
{
    void MoveTo(double x, double y);

    void LineTo(double x, double y);

    void QuadTo(double controlX, double controlY, double x, double y);

    /// <summary>
    /// As in a cubic Bézier, the first control point shapes the curve as it leaves the current
    /// point, and the second shapes it as it reaches (x, y).
    /// </summary>
    void CurveTo(double control1X, double control1Y, double control2X, double control2Y, double x, double y);

    void ClosePath();

    void StartPath();

    bool AppendPath(System.Drawing.Drawing2D.GraphicsPath path);
}
