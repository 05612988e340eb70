/// <summary>
/// Resolves an index within an xcv source to a run lookup object.
/// </summary>
internal interface IIndexedProvider {
  IRunLookup ResolveIndex(xcv source, int index);
}
