/// <summary>
/// Extends IMapper with a conversion from any object to a ConvertedValue.
/// </summary>
internal interface IConverter3 : IMapper
{
    ConvertedValue Convert(object value);
}
