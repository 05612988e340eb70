/// <summary>
/// Holds an inner state object, a position and a name.
/// </summary>
internal sealed class StreamState
{
  private InnerStateHolder state;

  private long position;

  private string name;

  public StreamState()
  {
    this.state = new InnerStateHolder();
  }
}
