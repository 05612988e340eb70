/// <summary>
/// Reports a full name and an owner of type aafj.
/// </summary>
internal interface IOwnedNamed {
    aafj GetOwner();
    string GetFullName();
}
