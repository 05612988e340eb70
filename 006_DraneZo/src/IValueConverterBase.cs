/// <summary>
/// IPathCombiner that also converts any object to a ResultValue2.
/// </summary>
internal interface IValueConverterBase : IPathCombiner
{
    ResultValue2 Convert(object value);
}
