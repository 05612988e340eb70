/// <summary>
/// IBounds extension that also exposes its values as an int array.
/// </summary>
internal interface INumberArray : IBounds
{
    int[] GetValues();
}
