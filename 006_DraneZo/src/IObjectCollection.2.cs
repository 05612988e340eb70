/// <summary>
/// Collection keyed by int with count, contains and remove per key, removal by index, cloning and
/// two generic conversions.
/// </summary>
internal interface IObjectCollection : ICollectionOps, IParameterReader  {
  object Cast<T> () ; 
  object ConvertPairs<TKey, TValue>() ; 
  int Count   ( int key ) ; 
  bool Contains  ( int key ) ; 
  bool Remove  ( int key ) ; 
  void RemoveAt   ( int index ) ; 
  object Clone() ; 
}
