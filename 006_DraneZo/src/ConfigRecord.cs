/// <summary>
/// Plain mutable record holding a type info, a key name, a value text and mode flags, each exposed
/// through an unchecked getter and setter pair.
/// </summary>
internal sealed class ConfigRecord
{
  private TypeInfo typeInfo;
  private string keyName;
  private string valueText;
  private ModeFlags mode;

  /// <summary>
  /// Every record starts with mode 0, because the three-argument constructor chains here first; the
  /// other fields stay null until set.
  /// </summary>
  public ConfigRecord() => this.SetMode((ModeFlags) 0);

  public ConfigRecord(TypeInfo typeInfo, string keyName, string valueText)
    : this()
  {
    this.SetTypeInfo(typeInfo);
    this.SetKeyName(keyName);
    this.SetValueText(valueText);
  }

  public TypeInfo GetTypeInfo() => this.typeInfo;

  public void SetTypeInfo(TypeInfo value) => this.typeInfo = value;

  public string GetKeyName() => this.keyName;

  public void SetKeyName(string value) => this.keyName = value;

  public string GetValueText() => this.valueText;

  public void SetValueText(string value) => this.valueText = value;

  public ModeFlags GetMode() => this.mode;

  public void SetMode(ModeFlags value) => this.mode = value;
}
