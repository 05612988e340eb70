/// <summary>
/// View of a named tree node. It exposes the node's name, value and text, and finds children by
/// name, optionally creating a missing child. It also gives typed access to attributes and content
/// as a string, int, long, float or bool.
/// </summary>
internal interface IElementNode
{
  string GetNodeName();
  string GetNodeValue();
  string GetNodeText();
  IElementNode GetChild(string name);
  IElementNode GetChild(string name, bool create);
  IElementNode[] GetChildren();
  IElementNode[] GetChildren(string name);
  string[] GetNodeNames();
  string GetAttribute(string name);
  int GetIntAttribute(string name);
  long GetLongAttribute(string name);
  float GetFloatAttribute(string name);
  bool GetBoolAttribute(string name);
  string GetContent();
  int GetIntContent();
  float GetFloatContent();
  bool GetBoolContent();
  long GetLongContent();
  /// <summary>
  /// Every overload from here to the end of the interface takes a fallback value as its last
  /// argument.
  /// </summary>
  string GetContent(string defaultValue);
  int GetIntContent(int defaultValue);
  long GetLongContent(long defaultValue);
  float GetFloatContent(float defaultValue);
  bool GetBoolContent(bool defaultValue);
  string GetAttribute(string name, string defaultValue);
  int GetIntAttribute(string name, int defaultValue);
  long GetLongAttribute(string name, long defaultValue);
  float GetFloatAttribute(string name, float defaultValue);
  bool GetBoolAttribute(string name, bool defaultValue);
}
