/// <summary>
/// Process builds a StateMachine over this handler and discards it.
/// </summary>
internal abstract class HandlerBase : ConfigContext
{
  public override void Process(IPlacement streamOut)
  {
    var myData = new StateMachine(this);
  }
}
