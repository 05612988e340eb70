/*
 * JSON-like node with a name, text and raw value, child lookup by key, and typed getters and
 * setters.
 */
#nullable disable
internal interface IJsonNode
{
  string GetName();

  string GetText();

  string GetRawValue();

  IJsonNode Get(string p0);

  IJsonNode Get(string p0, bool p1);

  IJsonNode[] GetChildren();

  IJsonNode[] GetChildren(string p0);

  string[] GetKeys();

  /// <summary>
  /// Typed getters by key; the overloads further down take a second argument of the result type as
  /// well.
  /// </summary>
  string GetString(string p0);

  int GetInt(string p0);

  long GetLong(string p0);

  float GetFloat(string p0);

  bool GetBool(string p0);

  string GetStringValue();

  int GetIntValue();

  float GetFloatValue();

  bool GetBoolValue();

  long GetLongValue();

  /// <summary>
  /// Each setter returns the same type it accepts rather than void.
  /// </summary>
  string SetStringValue(string p0);

  int SetIntValue(int p0);

  long SetLongValue(long p0);

  float SetFloatValue(float p0);

  bool SetBoolValue(bool p0);

  string GetString(string p0, string p1);

  int GetInt(string p0, int p1);

  long GetLong(string p0, long p1);

  float GetFloat(string p0, float p1);

  bool GetBool(string p0, bool p1);
}
