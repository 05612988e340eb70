/// <summary>
/// Factory that builds one object from the key it is given.
/// </summary>
internal interface IFactory3
{
    rey Create(psh key);
}
