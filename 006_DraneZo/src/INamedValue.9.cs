/// <summary>
/// Name and string value pair with an associated emitter.
/// </summary>
internal interface INamedValue
{
    string GetName();

    string GetValue();

    Emitter GetEmitter();
}
