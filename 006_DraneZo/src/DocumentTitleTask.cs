/// <summary>
/// Produces display text: Refresh starts from the fixed default set in the constructor and, when
/// jvj.cuta accepts the name, replaces it with a string formatted from that name.
/// </summary>
internal sealed class DocumentTitleTask : AttachmentBase
{
    public DocumentTitleTask(string expName, ExecutionContext parent)
    {
        bsoy = expName;
        bsow = parent;
        bspb = true;
        bsox = StringTable.aeqn(-566577206);
    }

    public override void OnAttached(ExecutionContext parent)
    {
    }

    public override void Refresh()
    {
        bsoz = bsox;
        if (jvj.cuta(bsoy))
        {
            bsoz = rtc.eomv(StringTable.aeqn(-566577198), bsoy).ToString();
        }
    }
}
