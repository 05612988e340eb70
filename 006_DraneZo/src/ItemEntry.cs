/// <summary>
/// Declares Clone returning object and an Equals that takes object.
/// </summary>
internal interface ItemEntry
{
    object Clone();
    bool Equals(object other);
}
