/// <summary>
/// Converts an ablx source into a wwi result in one call.
/// </summary>
internal interface IConverter {
    wwi Convert(ablx source);
}
