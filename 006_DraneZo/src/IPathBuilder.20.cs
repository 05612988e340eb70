/*
 * Path and text builder in which every method returns IPathBuilder, allowing chained calls. Path
 * calls move, draw lines, draw curves from six doubles, close and stroke. DrawText overloads place
 * a string at two doubles, with optional aan, string or IContentNode2 arguments and a trailing
 * double. Further setters cover character and word spacing, horizontal scaling, leading, font name
 * and size, rendering mode and rise.
 */
using DraneZo;
using DraneZo.Text;

internal interface IPathBuilder : IStyleFactory2
{
    IPathBuilder MoveToOrigin();

    IPathBuilder ClosePath();

    IPathBuilder LineTo(double p0, double p1);

    IPathBuilder MoveTo(double p0, double p1);

    IPathBuilder Stroke();

    IPathBuilder CurveTo(double p0, double p1, double p2, double p3, double p4, double p5);

    IPathBuilder DrawText(string p0, double p1, double p2, aan p3);

    IPathBuilder DrawText(string p0, double p1, double p2);

    IPathBuilder DrawText(string p0, double p1, double p2, aan p3, double p4);

    IPathBuilder DrawTextRun(string p0, double p1, double p2, string p3, double p4);

    IPathBuilder DrawText(string p0, double p1, double p2, string p3, double p4);

    IPathBuilder DrawText(string p0, double p1, double p2, IContentNode2 p3, double p4);

    IPathBuilder SetCharSpacing(double p0);

    IPathBuilder SetWordSpacing(double p0);

    IPathBuilder SetHorizontalScaling(double p0);

    IPathBuilder SetLeading(double p0);

    IPathBuilder SetFont(string p0, double p1);

    IPathBuilder SetRenderingMode(TextRenderingMode p0);

    IPathBuilder SetRise(double p0);
}
