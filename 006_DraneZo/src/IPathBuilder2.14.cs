/// <summary>
/// Fluent builder: every method returns IPathBuilder2 so calls chain, covering curves, rotation, x
/// scaling, dashes, opacity, blur, naming, closing, reset, and methods taking a LineCapStyle or
/// LineJoinStyle.
/// </summary>
internal interface IPathBuilder2 : IDocumentFactory
{
    IPathBuilder2 Close();

    IPathBuilder2 Reset();

    IPathBuilder2 CurveTo(double arg0, double arg1, double arg2, double arg3, double arg4, double arg5);

    IPathBuilder2 Rotate(double arg0);

    IPathBuilder2 Skew(LineCapStyle arg0);

    IPathBuilder2 Fill(LineJoinStyle arg0);

    IPathBuilder2 ScaleX(double arg0);

    IPathBuilder2 SetDash(double[] arg0, double arg1);

    IPathBuilder2 Blur(gzz arg0);

    IPathBuilder2 SetOpacity(double arg0);

    IPathBuilder2 SetName(string arg0);
}
