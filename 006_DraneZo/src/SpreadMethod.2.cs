/// <summary>
/// How a gradient continues past its ends: pad, reflect or repeat.
/// </summary>
internal enum SpreadMethod
{
    Pad,

    Reflect,

    Repeat
}
