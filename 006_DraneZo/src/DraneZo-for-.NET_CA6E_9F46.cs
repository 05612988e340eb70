/// <summary>
/// Declares contracts and data types with no shared state: a form control with a disabled flag, a
/// struct with one separator char beside a char array, a four-value node-kind enum, a COM-visible
/// font-metrics interface that opens a font Stream, a dispatcher, a COM-visible event delegate, and
/// a drawing context built on System.Drawing types. The dispatcher's Dispatch overloads are chosen
/// at compile time by the static type of the element argument. Because CharSpan is a struct, copies
/// share the same Separators array but each keeps its own Separator char.
/// </summary>
internal interface IFormControl
{
    FormElement GetForm();
    AnnotationBuilder GetValidity();
    bool IsDisabled();
    void SetDisabled(bool param0);
}
internal struct CharSpan
{
    public char Separator;
    public char[] Separators;
}
internal enum NodeKind4 : int
{
    Alias = 0,
    Mapping = 1,
    Scalar = 2,
    Sequence = 3,
}
[System.Runtime.InteropServices.ComVisible(true)]
[Config(ElementFlags.All)]
internal interface IFontMetrics3
{
    string GetFamilyName();
    string GetStyleName();
    string GetFileName();
    System.IO.Stream OpenFontStream();
    float GetSize();
    FontMetricsData GetMetrics();
    float MeasureWidth(float param0);
    float MeasureHeight(float param0);
}
internal interface IVisitorDispatcher
{
    VisitResult Dispatch(BlockElement param0);
    VisitResult Dispatch(InlineElement param0);
    VisitResult Dispatch(SectionElement param0);
    INamedHandlerHolder DispatchJkw(HandlerElement param0);
    ParagraphResult DispatchHjq(ParagraphTextBlock param0);
    ResourceResult DispatchRsq(ResourceBase param0);
    ProcessingResult DispatchPi(ProcessingInstructionNode param0);
    DispatchContext CreateResult();
}
[System.Runtime.InteropServices.ComVisible(true)]
[Config(ElementFlags.All)]
internal delegate void ObjectEventHandler(object sender, ObjectEventArgs e);
internal interface IGraphicsContext2
{
    void DrawTransformed(System.Drawing.Drawing2D.Matrix param0, System.Drawing.SizeF param1, System.Drawing.RectangleF param2);
    void DrawTransformedArray(System.Drawing.Drawing2D.Matrix[] param0, System.Drawing.SizeF param1, System.Drawing.RectangleF param2);
    void BeginScene();
    void MultiplyTransforms(System.Drawing.Drawing2D.Matrix[] param0);
    void MultiplyTransform(System.Drawing.Drawing2D.Matrix param0);
    void EndScene();
    void DrawString(string param0, string param1, int param2, string param3, int param4, System.Drawing.Color param5);
    void DrawImageData(int param0, int param1, int param2, int param3, int[][] param4, string param5);
    void FillRectangle(System.Drawing.Rectangle param0);
    void FillRectangleWithBrush(System.Drawing.Rectangle param0, System.Drawing.Brush param1);
    void DrawBorder(System.Drawing.Rectangle param0, BorderSide param1, BorderSide param2, BorderSide param3, BorderSide param4);
    void DrawLine(System.Drawing.Point param0, System.Drawing.Point param1, int param2, System.Drawing.Color param3, LineStyle param4);
    void DrawImageFile(string param0, System.Drawing.Rectangle param1);
    void DrawImageDocument(System.Xml.XmlDocument param0, System.Drawing.Rectangle param1);
}
