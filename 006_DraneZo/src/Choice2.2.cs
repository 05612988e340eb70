/// <summary>
/// Three ordered options numbered 0 to 2, so the default value is First.
/// </summary>
internal enum Choice2
{
    First = 0,
    Second = 1,
    Third = 2,
}
