/// <summary>
/// Save scope choice: Default is zero, Full is one and Partial is two.
/// </summary>
internal enum SaveMode
{
    Default,

    Full,

    Partial
}
