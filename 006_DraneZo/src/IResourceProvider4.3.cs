/// <summary>
/// Returns a resource through one parameterless method.
/// </summary>
internal interface IResourceProvider4 { bes GetResource(); }
