/// <summary>
/// Header and footer getters, plus adders for positioned, sized text, shapes and images.
/// </summary>
internal interface IShapeWriter
{
    HeaderBlock GetHeader();
    void AddText(NodeMatch match, double x, double y, string text, double width, double height);
    void AddShape(INumberWriter shape);
    void AddImage(IRangeControl image);
    FooterBlock GetFooter();
}
