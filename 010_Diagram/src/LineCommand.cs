using System;
using Aspose.Diagram;

/// <summary>
/// This class is reponsible for parsing LineTo element.
/// </summary>
internal sealed class LineCommand : ProcessingHandler
{
    /// <summary>
    /// The LineTo being filled in; X, Y, IX and Del are written back to it as elements and
    /// attributes are read.
    /// </summary>
    private LineTo lineTo;

    public LineCommand(LineTo el, DisposableBase parser) : base(el.GetElement(), parser)
    {
        this.lineTo = el;
    }

    /// <summary>
    ///This method parses the child elements of the LineTo element.
    /// </summary>
    protected override void OnEnd()
    {
        // Child elements are matched by name and dispatched in document order; unrecognised
        // children are skipped.
        TokenReader child = new TokenReader();
        child.SetName(String.Empty);
        while (source.ReadNextChild(child, StringTable.GetString2(-231419251)))
        {
            if (child.GetName() == StringTable.GetString2(-231420291))
            {
                HandleXSelection();
            }
            else if (child.GetName() == StringTable.GetString2(-231420323))
            {
                HandleYSelection();
            }
        }
    }

    protected void RegisterHandlers()
    {
        HandlerRegistry t = GetOptions();
        t.Register(StringTable.GetString2(-231420291), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420299)) });
        GetOptions().Register(StringTable.GetString2(-231420323), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420331)) });
    }

    /// <summary>
    /// Each attribute read falls back to the current value, so a missing attribute leaves IX or Del
    /// unchanged.
    /// </summary>
    protected override void OnProcess()
    {
        this.lineTo.IX = GetSource().ReadInt(StringTable.GetString2(-231419198), lineTo.IX);
        this.lineTo.Del = GetSource().ReadInt(StringTable.GetString2(-231419205), lineTo.Del);
    }

    public void HandleXSelection()
    {
        ApplyValue(lineTo.X);
    }

    public void HandleYSelection()
    {
        ApplyValue(lineTo.Y);
    }
}
