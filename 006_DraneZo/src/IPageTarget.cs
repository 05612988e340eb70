/// <summary>
/// Matches a SelectorNode to a wzh result and supplies its transform state.
/// </summary>
internal interface IPageTarget
{
    wzh Match(SelectorNode selector);

    TransformState2 GetTransform(SelectorNode selector);
}
