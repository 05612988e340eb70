internal sealed partial class ContextHolder
{
/// <summary>
/// The state and name setters store whatever they are given, without validation.
/// </summary>
private ContextHolder.aaxs currentState;
private string displayName = StringTable2.GetString2(2122295612);
public aaxs GetCurrentState()
{
return currentState;
}
public void SetCurrentState(ContextHolder.aaxs a)
{
currentState = a;
}
public string GetDisplayName()
{
return displayName;
}
public void SetDisplayName(string a)
{
displayName = a;
}
}
