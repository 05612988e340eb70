/// <summary>
/// Pairs an integer code with a string label.
/// </summary>
internal interface IIdentified
{
int GetCode();
string GetLabel();
}
