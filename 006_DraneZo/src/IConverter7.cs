/// <summary>
/// Converts a bjq source into an iji result through one method.
/// </summary>
internal interface IConverter7 {
    iji Convert(bjq source);
}
