/// <summary>
/// Declares the TraceCli class with an empty body and no members.
/// </summary>
class TraceCli
{
}
