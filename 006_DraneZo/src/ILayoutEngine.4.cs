/// <summary>
/// Lays out a PDF element within an area from a double input. It returns two doubles, an array of
/// fragments and a flag through out parameters, and the longer overload adds a trailing bool input.
/// </summary>
internal interface ILayoutEngine
{
    void Layout(IPdfElement p0, LayoutArea p1, double p2, out double p3, out double p4, out LayoutFragment[] p5, out bool p6, bool p7);
    void Layout(IPdfElement p0, LayoutArea p1, double p2, out double p3, out double p4, out LayoutFragment[] p5, out bool p6);
}
