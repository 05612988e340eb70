/// <summary>
/// Handler that stores its name and context in the base fields bssi and bssg. Attaching and
/// detaching do nothing.
/// </summary>
internal sealed class EventForwarder : BaseHandler
{
  public EventForwarder(string name, ConfigContext context)
  {
    this.bssi = name;
    this.bssg = context;
  }

  public override void OnAttached(ConfigContext context)
  {
  }

  public override void OnDetached()
  {
  }
}
