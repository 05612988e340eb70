/// <summary>
/// Extends reg with a getter that returns an int array.
/// </summary>
internal interface IIntArrayHolder : reg
{
    int[] GetValues();
}
