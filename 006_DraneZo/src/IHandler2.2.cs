/// <summary>
/// Single-method contract whose Handle takes nothing and returns nothing.
/// </summary>
internal interface IHandler2
{
void Handle();
}
