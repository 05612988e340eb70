/// <summary>
/// Drives one document's pages as a node navigator. Before a move it prepares and optionally runs
/// the export stack. It then builds content from the master page, if any, and adds a named, aliased
/// source list to the loader's writer. It advances and writes a layout block for each non-script
/// rule, then releases, which runs four tagged scripts. After a move it records the record id and
/// the page range, writes the loader entry, completes the document, and resets the resolver for the
/// document's named resource.
/// </summary>
internal sealed class DocumentPageHandler : NodeNavigator {
    private PageWindow renderer;
    public DocumentPageHandler(ResourceLoader6 loader, Declaration2 declaration) : base(loader, declaration) {
        renderer = new PageWindow(loader, declaration);
    }
    public PageWindow Renderer() {
        return renderer;
    }
    internal Declaration2 Document() {
        return (Declaration2)Source3;
    }
    public override DocumentPageHandler GetPlan() {
        return this;
    }
    public override void OnBeforeMove() {
        Prepare();
        if (Loader.IsEnabled()) {
            ListExporter.ExecuteStack(Document());
        }
        SourceItemList list;
        Container3 container = null;
        if (Document().GetMaster() != null) {
            try {
                // A failed master merge is swallowed, leaving the container null, so the source
                // list is still written without master content.
                container = (Container3)GetOwnerNode().CreateContent(this, Document().GetMaster()).Merge(null);
            } catch (System.InvalidOperationException) {
            }
        }
        ItemSequence2 writer = Loader.GetWriter();
        list = new SourceItemList(container);
        WriteAll(list);
        list.SetName(Document().GetName());
        list.SetAlias(Document().GetAlias());
        writer.Add(list);
        // Advancing happens only after the list is queued, so the first page node exists before
        // rule blocks are laid out.
        CurrentNode = Advance(false);
        int startPage;
        foreach (TreeNodeBase rule in Document().GetRules().Values) {
            if (!(rule is ScriptElement)) {
                PageLayoutWriter layoutWriter = new PageLayoutWriter(this, (NamespaceRule)rule);
                startPage = GetRenderer().GetPageSetup().GetStartPage();
                layoutWriter.WriteBlock(startPage, null);
            }
        }
        Release();
    }
    public override void OnAfterMove() {
        if (Source3.HasRecordId()) {
            Index.Add(Source3.GetRecordId());
        }
        // The range runs from the last page back to the first: with EndIndex 10 and Length 3 it
        // becomes SetRange(10, 8), and 8 is also the loader's entry page.
        Source3.GetPages().SetRange(EndIndex, EndIndex - Length + 1);
        Loader.WriteEntry(Source3, EndIndex - Length + 1);
        Document().Complete();
        string resourceName = Document().GetResourceName();
        ResourceResolver5 resolver = Source3.GetPages().GetResources().Find(resourceName);
        if (resolver != null) {
            resolver.Reset();
        }
    }
    protected override LabelBinding2 CreateNode(int index, bool flag) {
        return renderer.GetPage(flag, index, PageWindow.ModeDirect);
    }
    public override LabelBinding2 Advance(bool flag) {
        return base.Advance(flag);
    }
    /// <summary>
    /// Returns silently when the current page has no node with this tag, or when the document has
    /// no script under that node's name.
    /// </summary>
    private void RunScript(int tag) {
        ExtentAwareNode node = (ExtentAwareNode)CurrentNode.GetSource().FindByTag(tag);
        if (node == null) {
            return;
        }
        ScriptElement script = Document().FindScript(node.GetName());
        if (script == null) {
            return;
        }
        GetOwnerNode().CreateScriptRunner(this, script, node).Run(null);
    }
    protected override void Release() {
        // Scripts run in the order 57, 56, 61, 59, all before the base release.
        RunScript(57);
        RunScript(56);
        RunScript(61);
        RunScript(59);
        base.Release();
    }
    /// <summary>
    /// Bumps a page number to match the page mode's parity. An odd page moves up in modes 43 and
    /// 40, and an even page in modes 99 and 41. For example, page 3 in mode 43 becomes 4, and page
    /// 4 in mode 41 becomes 5.
    /// </summary>
    internal int AdjustParity(int page) {
        int result = page;
        if (page % 2 != 0) {
            if (Document().GetPageMode() == 43 || Document().GetPageMode() == 40) {
                result++;
            }
        } else if (Document().GetPageMode() == 99 || Document().GetPageMode() == 41) {
            result++;
        }
        return result;
    }
}
