/// <summary>
/// Node in a linked tree that can be walked to the next, previous, parent and first child, and that
/// carries a code, depth, weight and text.
/// </summary>
internal interface IExpressionNode
{
    short GetCode();
    IExpressionNode Next();
    IExpressionNode Previous();
    IExpressionNode Parent();
    int GetDepth();
    float GetWeight();
    string GetText();
    string GetRawText();
    IExpressionNode FirstChild();
    string GetName();
}
