/// <summary>
/// Text direction; LeftToRight is zero and is therefore the default value.
/// </summary>
internal enum TextDirection
{
    LeftToRight = 0,

    RightToLeft = 1
}
