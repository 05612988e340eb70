/// <summary>
/// A default handler whose OnEnd reads every remaining token from the source and ignores each one.
/// </summary>
internal class ProcessingHandler : ProcessorBase {

  public ProcessingHandler(ParentContext e, DisposableBase f) : base(e, f) {
  }

  protected override void OnEnd() {
    TokenReader reader;

    reader = new TokenReader();
    reader.ooh(string.Empty);
    while (source.dst(reader, StringTable.GetString2(-231419251)));
  }
}
