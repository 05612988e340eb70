/// <summary>
/// Script host and keyed collection that converts a T0 into an xna of T1.
/// </summary>
interface IScriptConverter<T0, T1> : IScriptHost, IKeyedCollection, hrc
{
    xna<T1> Convert(T0 p0);
}
