/// <summary>
/// Four any or all, on or off visibility rules; AnyOn is the zero value.
/// </summary>
internal enum VisibilityPolicy
{
    AnyOn,
    AllOn,
    AnyOff,
    AllOff
}
