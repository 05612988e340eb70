/// <summary>
/// A style rule node that exposes its selector text and an important flag that can be set.
/// </summary>
internal interface IStyleRule : rfu, IContainerNode2, IInputSource, System.IDisposable
{
    string GetSelectorText();

    bool IsImportant();

    void SetImportant(bool value);
}
