/// <summary>
/// Supplies a name string and an IStateRegister state.
/// </summary>
internal interface IInfoProvider
{
    IStateRegister GetState();
    string GetName();
}
