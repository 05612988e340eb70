/// <summary>
/// Style node that redeclares its inherited members to return style-node types and adds a parent
/// setter.
/// </summary>
interface IStyleNode : IBinaryContent
{
    new IStyleNode Clone();

    new IStyleNode GetParent();

    void SetParent(IStyleNode p0);

    new bool IsVisible();

    new void SetVisible(bool p0);
}
