/*
 * Untyped object operations for a runtime: creating, boxing and unboxing, cloning, null tests,
 * hashing and text conversion. Indexed access goes through GetAt, SetAt, GetSlot, GetCount,
 * GetCapacity, GetSize, SetSize and Fill, all taking the target as a plain object.
 */
#nullable disable
internal interface IObjectAccessor
{
  object GetField(IConfigurationValues p0);

  object Unbox(object p0);

  object Box(object p0);

  object Create();

  object Invoke(IRangeSource p0, IConfigurationValues p1, IConfigurationValues p2, InvokeOptions p3);

  bool IsNull(object p0);

  void SetValue(object p0, object p1);

  object GetItem(object p0, object p1);

  object Clone(object p0);

  int GetLength(object p0);

  /// <summary>
  /// GetItem here takes IConfigurationValues as the target instead of an object.
  /// </summary>
  object GetItem(IConfigurationValues p0, object p1);

  /// <summary>
  /// GetField has four overloads: by IConfigurationValues alone, by int plus values, by int plus
  /// values and string, and by int plus string.
  /// </summary>
  object GetField(int p0, IConfigurationValues p1);

  object GetField(int p0, IConfigurationValues p1, string p2);

  object GetField(int p0, string p1);

  int GetHash(object p0);

  void SetInt(object p0, int p1);

  string ToText(object p0);

  void SetText(object p0, string p1);

  IConfigurationValues GetValues(object p0);

  void SetValues(object p0, IConfigurationValues p1, IConfigurationValues p2);

  int GetFlags(object p0);

  int GetCount(object p0);

  object GetAt(object p0, int p1);

  void SetAt(object p0, int p1, object p2);

  object GetSlot(object p0, int p1);

  int GetCapacity(object p0);

  object Detach(object p0);

  void Attach(object p0, object p1);

  int GetSize(object p0);

  void SetSize(object p0, int p1);

  /// <summary>
  /// Fill takes the target, two ints and the value to write.
  /// </summary>
  void Fill(object p0, int p1, int p2, object p3);
}
