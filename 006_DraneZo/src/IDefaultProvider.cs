/// <summary>
/// Content node that can hand back a default kcb value.
/// </summary>
internal interface IDefaultProvider : IContentNode
{
    kcb GetDefault();
}
