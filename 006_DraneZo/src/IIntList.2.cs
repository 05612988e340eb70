/// <summary>
/// Extends aarf by exposing its values as an int array.
/// </summary>
internal interface IIntList : aarf
{
    int[] GetValues();
}
