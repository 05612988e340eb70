/// <summary>
/// Three parameterless methods, each returning an int, make up this contract.
/// </summary>
internal interface IDimensions
{
    int ContentRect();

    int EndText();

    int DrawAt();
}
