/// <summary>
/// Constrained handler, limited to reference types, that carries three independent boolean flags,
/// each with a getter and a setter.
/// </summary>
internal interface IReferenceStore<T0> : IConstrainedHandler<T0> where T0 : class
{
    bool GetFlagA();

    void SetFlagA(bool value);

    bool GetFlagB();

    void SetFlagB(bool value);

    bool GetFlagC();

    void SetFlagC(bool value);
}
