using DraneZo;

internal interface IContentProcessor
{
    /// <summary>
    /// Page, operators and resources arrive as separate DraneZo arguments on every call.
    /// </summary>
    void Process(Page page, OperatorCollection operators, Resources resources);
}
