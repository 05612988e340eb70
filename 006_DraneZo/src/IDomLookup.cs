/// <summary>
/// Finds nodes and elements by string within a Config, gets an element's owner, and loads a style
/// sheet by name.
/// </summary>
internal interface IDomLookup
{
    drw FindNode(string p0, Config p1);

    Element2 FindElement(string p0, Config p1);

    IReadyNotifier GetOwner(Element2 p0);

    void LoadStyleSheet(ICssStyleSheet p0, string p1);
}
