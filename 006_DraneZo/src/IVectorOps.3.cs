/// <summary>
/// Combines a first ObjectReference with an array of others into one ObjectReference.
/// </summary>
internal interface IVectorOps
{
    ObjectReference Combine(ObjectReference first, ObjectReference[] others);
}
