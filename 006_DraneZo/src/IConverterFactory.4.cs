/// <summary>
/// Turns an ObjectSpec into an oqe result through its Convert method.
/// </summary>
internal interface IConverterFactory
{
    oqe Convert(ObjectSpec spec);
}
