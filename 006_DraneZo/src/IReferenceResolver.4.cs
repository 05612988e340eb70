/// <summary>
/// Turns an ObjectReference into the ResolvedObject it refers to.
/// </summary>
internal interface IReferenceResolver
{
  ResolvedObject Resolve(ObjectReference node);
}
