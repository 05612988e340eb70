/// <summary>
/// Renders a DraneZo page from an operator collection and resources.
/// </summary>
internal interface IPageRenderer
{
    void Render(DraneZo.Page page, DraneZo.OperatorCollection operators, DraneZo.Resources resources);
}
