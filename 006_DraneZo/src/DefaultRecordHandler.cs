/// <summary>
/// Does no setup and always emits the default GraphicsState6, whatever the context.
/// </summary>
internal sealed  class DefaultRecordHandler: WrapperBase<ChainedSelector>
{
  protected override void Initialize(EvaluationContext2 context)
  {
  }

  protected override GraphicsState6 Emit(EvaluationContext2 context)
  {
    return GraphicsState6.GetDefault();
  }
}
