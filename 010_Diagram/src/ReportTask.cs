/*
 * Processor tied to a StyleSheet2. When its input ends, it scans the owner's tokens and runs
 * WriteOutput for each token equal to one string-table name. RegisterHandler maps the same name to
 * a named method invoker.
 */
using System;

internal sealed class ReportTask : ProcessorBase
{
    private StyleSheet2 styleSheet;
    public ReportTask(StyleSheet2 sheet, DisposableBase parent)
        : base(sheet.fic(), parent)
    {
        this.styleSheet = sheet;
    }

    protected override void OnEnd()
    {
        TokenReader reader = new TokenReader();
        reader.ooh(String.Empty);
        // The loop runs until the helper reports no more tokens, so several matches each produce
        // one output.
        while (ReaderHelper.dsr(reader, this.GetOwner().wom()))
        {
            if (reader.ooh() == StringTable.GetString2(-231361278))
            {
                this.WriteOutput();
            }
        }
    }

    protected void RegisterHandler()
    {
        HandlerRegistry registry = this.GetOptions();
        registry.Register(StringTable.GetString2(-231361278), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231361262)) });
    }

    public void WriteOutput()
    {
        ArrowSettings x = new ArrowSettings(this.GetOwner());
        new CommandRunner(x, this.GetSource()).Run();
        // fic receives x only after Run returns, so it sees the settings as the command runner
        // left them.
        x.SetRevision(styleSheet.fic(x));
    }
}
