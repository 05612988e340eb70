/// <summary>
/// Four parameterless getters: resources, options, an integer priority and a logger.
/// </summary>
internal interface IDocumentContext3 {
  qls GetResources () ; 
  CharMap2 GetOptions () ; 
  int GetPriority () ; 
  mdm GetLogger () ; 
}
