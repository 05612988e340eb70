/// <summary>
/// Transforms a value into the same type, and can clone itself.
/// </summary>
internal interface ITransformable {
    fkg Transform(fkg value);
    ITransformable Clone();
}
