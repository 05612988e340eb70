/// <summary>
/// COM-visible abstract operator; every concrete subclass must implement Execute against a cvw
/// context.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVersionAttribute(ComVersion.i2)]
internal abstract class OperatorBase: evx
{
  public abstract override void Execute(cvw context);
}
