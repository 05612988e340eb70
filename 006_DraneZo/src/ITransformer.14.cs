/// <summary>
/// Maps one swx value to another swx value.
/// </summary>
internal interface ITransformer {
    swx Transform(swx source);
}
