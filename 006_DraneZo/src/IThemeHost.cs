/// <summary>
/// Theme host that exposes the subject, style sheet, layout, path, region, canvas and filter
/// builders. It builds themes either with a reset flag or from a list of operator sinks.
/// </summary>
internal interface IThemeHost {
    ContentStream2 GetTheme();
    ITextBuilder GetSubject();
    IPathBuilder6 GetStyleSheet();
    IPathBuilder3 GetLayout();
    IPathBuilder2 GetPathBuilder();
    IDrawingContext2 GetRegion();
    IImageCodec GetCanvas();
    IFilterQuery GetFilter();
    ContentStream2 BuildTheme(bool reset);
    ContentStream2 BuildFromOperators(System.Collections.Generic.List<IOperatorSink> operators);
}
