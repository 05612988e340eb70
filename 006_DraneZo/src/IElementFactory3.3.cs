/// <summary>
/// COM-visible hub that returns a painter, a writer state, a reader and an executor, and registers
/// operators of two kinds.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVersionAttribute(ComVersion.i2)]
internal interface IElementFactory3
{
  pvg GetPainter();
  aagy GetWriterState();
  ecf GetReader();
  evx GetExecutor();
  void Register(OperatorBase op);
  void Register(ynq op);
}
