/// <summary>
/// Bounded list of class items with settable aaqr references and a wff owner.
/// </summary>
internal interface IReferenceSet<T> : IBoundedList<T> where T : class
{
    aaqr<T> GetReferences();
    void SetReferences(aaqr<T> p0);
    wff<T> GetOwner();
    void SetOwner(wff<T> p0);
}
