/// <summary>
/// Tree operations called on the tree object rather than on nodes: creating, linking, unlinking,
/// detaching, splitting, merging and splicing INode3 nodes, reading and setting their names, config
/// values, children, indices and integer marks, and measuring depth, height, size and count. Node
/// contents are config values, and Split and SetValues each take two value sets.
/// </summary>
internal interface INodeTree2 {
  INode3 Create        ( IConfigValues values ) ; 
  INode3 GetParent ( INode3 node ) ; 
  INode3 Detach ( INode3 node ) ; 
  INode3 Create      (                         ) ; 
  /// <summary>
  /// Split is the only call taking a table view and a span besides its two value sets.
  /// </summary>
  INode3 Split ( ITableView table, IConfigValues first, IConfigValues second, SpanBase span) ; 
  bool IsLeaf      ( INode3 node                  ) ; 
  void Link        ( INode3 parent, INode3 child           ) ; 
  INode3 Merge   ( INode3 first, INode3 second           ) ; 
  INode3 Copy      ( INode3 node                  ) ; 
  int Depth       ( INode3 node                  ) ; 
  INode3 Prepend      ( IConfigValues values, INode3 node           ) ; 
  /// <summary>
  /// Create has five overloads mixing an int kind, config values and a name.
  /// </summary>
  INode3 Create ( int kind, IConfigValues values    ) ; 
  INode3 Create ( int kind, IConfigValues values, string name) ; 
  INode3 Create ( int kind, string name       ) ; 
  int Count ( INode3 node           ) ; 
  void SetIndex ( INode3 node, int index    ) ; 
  string GetName (INode3 node                 ) ; 
  void SetName ( INode3 node, string name       ) ; 
  IConfigValues GetValues ( INode3 node                 ) ; 
  void SetValues ( INode3 node, IConfigValues first, IConfigValues second) ; 
  int Height (INode3 node                 ) ; 
  int Size (INode3 node                 ) ; 
  INode3 GetChild ( INode3 node, int index    ) ; 
  /// <summary>
  /// SetChild places a child at an index; Link and Unlink take parent and child with no index.
  /// </summary>
  void SetChild ( INode3 node, int index, INode3 child   ) ; 
  INode3 Nth ( INode3 node, int index    ) ; 
  int GetIndex ( INode3 node           ) ; 
  INode3 Last ( INode3 node           ) ; 
  void Unlink ( INode3 parent, INode3 child    ) ; 
  int Mark ( INode3 node           ) ; 
  void SetMark ( INode3 node, int mark    ) ; 
  /// <summary>
  /// Splice takes a start and a count within the node plus one replacement node.
  /// </summary>
  void Splice ( INode3 node, int start, int count, INode3 replacement) ; 
}
