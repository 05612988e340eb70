/// <summary>
/// Fluent colour and path setup. Each member is redeclared with new so that it returns
/// IPathBuilder, which lets calls chain. Fill and stroke each come in colour-space, path, RGB, gray
/// and CMYK forms, with colour components passed as doubles.
/// </summary>
internal interface IPathBuilder : IStyleContext2
{
    new IPathBuilder Fill(ColorSpace colorSpace);
    new IPathBuilder Stroke(ColorSpace colorSpace);
    new IPathBuilder FillPath(IPathSource path);
    new IPathBuilder StrokePath(IPathSource path);
    new IPathBuilder SetFillRgb(double red, double green, double blue);
    new IPathBuilder SetStrokeRgb(double red, double green, double blue);
    new IPathBuilder SetFillGray(double gray);
    new IPathBuilder SetStrokeGray(double gray);
    new IPathBuilder SetFillCmyk(double cyan, double magenta, double yellow, double black);
    new IPathBuilder SetStrokeCmyk(double cyan, double magenta, double yellow, double black);
}
