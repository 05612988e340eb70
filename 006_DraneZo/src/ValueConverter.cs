/// <summary>
/// An abstract base whose one Convert method turns an input and options into an object.
/// </summary>
internal abstract class ValueConverter
{
    public abstract object Convert(ConvertInput input, ConvertOptions options);
}
