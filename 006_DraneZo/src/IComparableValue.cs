/// <summary>
/// Every class already has a public Equals(object) from object, so declaring it here forces no
/// override.
/// </summary>
internal interface IComparableValue
{
    object Clone();

    bool Equals(object other);
}
