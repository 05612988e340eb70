/// <summary>
/// Three spread modes coded 0 to 2, with First as the default value.
/// </summary>
internal enum SpreadMode
{
    First = 0,
    Second = 1,
    Third = 2,
}
