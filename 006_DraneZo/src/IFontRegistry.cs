/// <summary>
/// Font lookup contract keyed by IPageElement, with name and presence checks, an int-to-string map
/// built from a FontCollection, and AppendTextOperator, which takes an OperatorCollection, a
/// TextShowOperator, an int and an element.
/// </summary>
internal interface IFontRegistry
{
    string GetFontName(IPageElement p0);

    bool HasFont(IPageElement p0);

    System.Collections.Generic.Dictionary<int, string> GetFontMap(DraneZo.Text.FontCollection p0);

    void AppendTextOperator(DraneZo.OperatorCollection p0, DraneZo.Operators.TextShowOperator p1, int p2, IPageElement p3);
}
