/*
 * Declares a renderer that exposes a text writer and three property maps, and draws a text value
 * with options, node lists paired with math ops, numeric values or vectors, and a string array of
 * labels.
 */
using DraneZo;


internal interface IChartRenderer
{
    ITextValue GetWriter();
    IPropertyMap GetPen();
    IPropertyMap GetBrushTarget();
    IPropertyMap GetFillTarget();
    void Draw(ITextValue value, xij options);
    void DrawItem(INodeList2 nodes, IMathOps ops);
    void DrawValues(INodeList2 nodes, double[] values);
    void DrawLabels(string[] labels);
    void DrawVectors(INodeList2 nodes, INumericVector[] vectors);
}
