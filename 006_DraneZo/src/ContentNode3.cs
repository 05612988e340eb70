/*
 * Abstract base whose subclasses supply two ways to obtain an AsyncOperation.
 */
#nullable disable
internal abstract class ContentNode3
{
  public abstract AsyncOperation StartAsync();

  public abstract AsyncOperation CreateOperation();
}
