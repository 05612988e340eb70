/*
 * Font metrics catalog keyed by name: Put stores metrics, while Contains, Get, Fetch, Lookup,
 * Resolve and Find retrieve them, some with lookup options.
 */
using System.Collections.Generic;

internal interface IResourceCatalog2 {
  /// <summary>
  /// The map holds a list of string key-value pairs under each string key.
  /// </summary>
  DefaultDictionary<string, List< KeyValuePair< string, string>>> GetMap  ( ) ; 
  void Put ( string name, FontMetrics2 metrics) ; 
  bool Contains ( string name, ILookupOptions options) ; 
  bool Contains ( string name ) ; 
  FontMetrics2 Get ( string name, ILookupOptions options) ; 
  FontMetrics2 Get ( string name ) ; 
  FontMetrics2 Fetch ( string name ) ; 
  FontMetrics2 Lookup ( string name ) ; 
  /// <summary>
  /// Resolve is the only getter keyed by a descriptor instead of a name.
  /// </summary>
  FontMetrics2 Resolve ( FontDescriptorRef descriptor                 ) ; 
  IDocumentAccessor Find ( string name ) ; 
}
