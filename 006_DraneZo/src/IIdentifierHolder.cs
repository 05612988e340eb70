/// <summary>
/// Holds an editable string identifier and a short priority.
/// </summary>
internal interface IIdentifierHolder {
  string GetIdentifier();
  void SetIdentifier(string identifier);
  short GetPriority();
  void SetPriority(short priority);
}
