/// <summary>
/// Three spread methods: Pad as 0, Repeat as 1 and Reflect as 2.
/// </summary>
internal enum SpreadMethod2
{
    Pad = 0,
    Repeat = 1,
    Reflect = 2,
}
