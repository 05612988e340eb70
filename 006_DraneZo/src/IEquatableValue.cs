/// <summary>
/// Pairs an untyped value accessor with an equality check against any object.
/// </summary>
internal interface IEquatableValue
{
    object Value();

    bool Equals(object other);
}
