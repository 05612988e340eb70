/// <summary>
/// Extends thz and returns one IPageSource3 through GetElement.
/// </summary>
internal interface IElementProvider : thz {
    IPageSource3 GetElement();
}
