/// <summary>
/// Identity with an owner; the Equals(object) member is satisfied by object's inherited Equals.
/// </summary>
internal interface IValueIdentity
{
    object GetOwner();
    bool Equals(object other);
}
