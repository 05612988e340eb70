/// <summary>
/// A three-level setting with no explicit values, so None, Small and All are 0, 1 and 2.
/// </summary>
internal enum ExpandMode
{
    None,
    Small,
    All
}
