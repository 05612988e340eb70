/// <summary>
/// Declares the UtilCli class with an empty body and no members.
/// </summary>
class UtilCli
{
}
