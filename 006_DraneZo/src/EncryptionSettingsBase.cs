/// <summary>
/// Abstract source of a setting's name, description, string value and enabled flag, and every
/// concrete subclass must supply all four.
/// </summary>
internal abstract class EncryptionSettingsBase
{
  public abstract string GetName();

  public abstract string GetDescription();

  public abstract string GetValue();

  public abstract bool IsEnabled();
}
