internal abstract class AbstractNameProvider
{
  public abstract string GetLocalName();

  public abstract string GetKeyValue();

  public abstract string GetDisplayName();

  /// <summary>
  /// IsValid is abstract, so each subclass defines what valid means.
  /// </summary>
  public abstract bool IsValid();
}
