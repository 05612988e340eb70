/*
 * Loads one Page from a markup source. OnProcess copies the page's attributes from the current
 * element, with the current values as fallbacks. OnEnd walks the child elements and, for the two
 * names it recognizes, either loads the page sheet or resets the value passed to page.aenx.
 * RegisterCallbacks registers method handlers under those same two names. The diagram and page are
 * kept in fields so the child handlers can update them.
 */
using System;
using Aspose.Diagram;

internal sealed class PageElementLoader : ProcessorBase
{
    private Page page;
    private Diagram diagram;
    public PageElementLoader(Diagram diagram, Page page, DisposableBase owner) : base(page.aenz(), owner)
    {
        this.diagram = diagram;
        this.page = page;
    }

    protected override void OnEnd()
    {
        TokenReader attr = new TokenReader();
        attr.ooh(String.Empty);
        // Children with any other name are passed over without action.
        while (source.dsr(attr, GetOwner().wom()))
        {
            if (attr.ooh() == StringTable.GetString2(-231364675))
            {
                ApplyPageSheet();
            }
            else if (attr.ooh() == StringTable.GetString2(-231434598))
            {
                ResetPageSheet();
            }
        }
    }
    protected void RegisterCallbacks()
    {
        HandlerRegistry registry = GetOptions();
        String name = StringTable.GetString2(-231364675);
        MethodInvoker[] handlers = new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231365120)) };
        registry.Register(name, handlers);

        HandlerRegistry nextRegistry = GetOptions();
        String nextName = StringTable.GetString2(-231434598);
        MethodInvoker[] nextHandlers = new MethodInvoker[]
        {
                new MethodInvoker(this, StringTable.GetString2(-231434920))
        };
        nextRegistry.Register(nextName, nextHandlers);
    }

    protected override void OnProcess()
    {
        // Each read passes the page's current value as the fallback, so an absent attribute leaves
        // that field unchanged. aeon is the exception and gets -1 when its attribute is absent.
        page.ID = GetSource().dsr(StringTable.GetString2(-231419230), page.ID);
        page.Name = GetSource().dsr(StringTable.GetString2(-231419173), page.Name);
        page.NameU = GetSource().dsr(StringTable.GetString2(-231419218), page.NameU);
        page.Background = GetSource().dsr(StringTable.GetString2(-231431116), page.Background);
        page.aeon(GetSource().dsr(StringTable.GetString2(-231388767), -1));
        page.ViewScale = GetSource().dsr(StringTable.GetString2(-231388752), page.ViewScale);
        page.ViewCenterX = GetSource().dsr(StringTable.GetString2(-231388800), page.ViewCenterX);
        page.ViewCenterY = GetSource().dsr(StringTable.GetString2(-231388782), page.ViewCenterY);
        page.ReviewerID = GetSource().dsr(StringTable.GetString2(-231420355), page.ReviewerID);
    }

    public void ApplyPageSheet()
    {
        // The sheet is filled from the same source before aenx is set, because the value given to
        // aenx is looked up from the filled sheet's aesu().
        new PageSheetWriter3(diagram, page.PageSheet, GetSource()).Run();
        page.aenx(diagram.adkd().gmu(page.PageSheet.aesu()));
    }

    public void ResetPageSheet()
    {
        // The value comes from an attribute of the current element, with an empty string when that
        // attribute is absent.
        page.aenx(GetSource().dsr(StringTable.GetString2(-231435010), String.Empty));
    }
}
