/// <summary>
/// Overloads Dispatch for six argument types, each paired with an IRegistrar, so the compiler picks
/// the overload from the static type of the argument.
/// </summary>
internal interface ICommandDispatcher
{
    void Dispatch(bqe p0, IRegistrar p1);
    void Dispatch(kxe p0, IRegistrar p1);
    void Dispatch(zkg p0, IRegistrar p1);
    void Dispatch(kse p0, IRegistrar p1);
    void Dispatch(sqg p0, IRegistrar p1);
    void Dispatch(izg p0, IRegistrar p1);
}
