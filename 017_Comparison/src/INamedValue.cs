/// <summary>
/// An HTML change element with a label and a title, each with its own getter and setter.
/// </summary>
internal interface INamedValue : IChangeTarget, IChangeCollection, System.Collections.IEnumerable, IHtmlElement
{
    string GetLabel();

    void SetLabel(string label);

    void SetTitle(string title);

    string GetTitle();
}
