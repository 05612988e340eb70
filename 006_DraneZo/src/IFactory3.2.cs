/// <summary>
/// One-method factory that creates a FontProgram from an iex source.
/// </summary>
internal interface IFactory3
{
    FontProgram Create(iex source);
}
