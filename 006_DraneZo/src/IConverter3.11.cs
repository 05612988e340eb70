/// <summary>
/// Converts a jha source into a zbr result through one method.
/// </summary>
internal interface IConverter3 {
    zbr Convert(jha source);
}
