/// <summary>
/// Three int-backed styles; Any is 0, so it is the default value.
/// </summary>
internal enum CollectionStyle : int
{
    Any,
    Block,
    Flow,
}
