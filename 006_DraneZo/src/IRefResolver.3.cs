/// <summary>
/// Resolves converter input into one border info result.
/// </summary>
interface IRefResolver {
    BorderInfo2 Resolve(ConverterInput input);
}
