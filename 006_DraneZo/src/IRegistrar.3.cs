/// <summary>
/// Registers items through three overloads, one each for zza, yle and izq.
/// </summary>
internal interface IRegistrar
{
    void Register(zza item);
    void Register(yle item);
    void Register(izq item);
}
