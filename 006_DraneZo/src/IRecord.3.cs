/// <summary>
/// Record with equality and indexed values, plus typed, emptiness and raw value access.
/// </summary>
internal interface IRecord : IEquatable2, IIndexedValues {
  object GetAs<T>();
  bool IsEmpty();
  object GetValue();
}
