/// <summary>
/// Content accessor paired with a check for whether any content exists.
/// </summary>
internal interface IContentCheck {
    aadi GetContent();
    bool HasContent();
}
