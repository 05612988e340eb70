/// <summary>
/// Exposes a page's operator contents and resources, the latter both as a property and a method.
/// </summary>
internal interface IPageContent
{
    DraneZo.OperatorCollection     Contents { get; }
    DraneZo.Resources              Resources { get; }
    DraneZo.Resources              GetResources();

}
