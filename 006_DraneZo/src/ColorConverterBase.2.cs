/// <summary>
/// Abstract converter base that reports whether a given value source can be converted.
/// </summary>
internal abstract class ColorConverterBase : ubo {
    public abstract bool CanConvert(IValueSource source);
}
