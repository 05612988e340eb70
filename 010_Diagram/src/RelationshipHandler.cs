/// <summary>
/// A handler for a ListContainer: OnEnd reads tokens until dsr returns false. Each of the two
/// recognized tokens builds a ReportTask over the container's primary or secondary list, with the
/// same source, and runs it at once.
/// </summary>
internal sealed class RelationshipHandler : ProcessorBase {

  private ListContainer ins;

  public RelationshipHandler(ListContainer e, DisposableBase f) : base(e.GetRoot(), f) {
    ins = e;
  }

  protected override void OnEnd() {
    TokenReader reader;

    reader = new TokenReader();
    reader.ooh(string.Empty);

    // The owner's wom() supplies the second argument on every read; any other token is skipped.
    while (source.dsr(reader, GetOwner().wom())) {
      if (reader.ooh() == StringTable.GetString2(-231361085))
        RunFirstCommand();
      else if (reader.ooh() == StringTable.GetString2(-231361115)) RunSecondCommand();
    }
  }

  protected void RegisterCommands() {
    GetOptions().Register(
    StringTable.GetString2(-231361085),
    new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231361152)) }
    );

    GetOptions().Register(
    StringTable.GetString2(-231361115),
    new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231361434)) }
    );
  }

  public void RunFirstCommand() {
    ReportTask
        Relative = new ReportTask(ins.GetPrimaryList(), GetSource());
    Relative.
        Run();
  }

  public void RunSecondCommand() {
    ReportTask Segment
        = new ReportTask(ins.GetSecondaryList(), GetSource());
    Segment.
        Run();
  }
}
