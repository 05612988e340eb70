/*
 * Renders a presentation's pages and shapes onto a render target in two passes. ResetState,
 * through PreparePages, first walks every page and shape, gives unnamed links and elements
 * generated names, and records the global page number where each named element first appears.
 * RenderPages then walks them again and has the current layout render each shape back into this
 * object as an IPageSink. During that second pass the Begin/End and Apply/Restore callbacks keep
 * three stacks in step: parent targets, saved opacities and enclosing link targets. Links and
 * anchors are emitted only for an IBlockTarget, and pages are opened only for an IPathTarget.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Threading;

internal sealed partial class PageRenderer2 : RenderContextBase, IPageSource<Element>, IPageSink<Element>
{
    /// <summary>
    /// The target gets the options before the presentation's PrepareSave sees it, so the target is
    /// configured by then. The geometry converter gets extra conversion settings only when the
    /// options are ExtendedOptions.
    /// </summary>
    public PageRenderer2(Presentation presentation, RenderTarget target, RenderOptions options)
      : base(presentation)
    {
      // The busy count starts at zero so the first RenderPages call can enter; TryEnterBusy and
      // the finally block in RenderPages change it under syncRoot.
      this.busyCount = 0;
      this.syncRoot = new object();
      // Each PushTarget pushes the current target here and replaces it with a child, and each
      // PopTarget closes the child and restores the parent, so pushes and pops must pair.
      this.targetStack = new Stack<RenderTarget>();
      // Despite its name, this stack holds opacity values saved before a nested element changes
      // them; each Begin/Apply method pushes one and its End/Restore partner pops it.
      this.scaleStack = new Stack<float>();
      // Holds the link targets of enclosing content elements, so a child drawn without its own
      // target can link to its parent's.
      this.elementStack = new Stack<ElementNode2>();
      // Counts AdvanceSection calls, so it is 1 for the first page. FindPageResource and
      // FindShapeResource use it to pick raw nodes.
      this.pageIndex = 0;
      // Counts BeginBlock calls across the whole document, and AddBlockAnchors matches it against
      // page numbers in blockMap; ResetState sets it back to 0.
      this.blockIndex = 0;
      // Counts blocks within the current page; ResetPageState zeroes it, and BeginBlock increments
      // it before it is used to find shape resources.
      this.sectionIndex = 0;
      this.globalResources = new Dictionary<string, ResourceEntry>();
      this.pageResources = new Dictionary<string, Dictionary<int, ResourceEntry>>();
      // Holds, per page, a copy of the document's name map. A key lists a name or URI, and its
      // value is the name it resolves to, or null until AssignLinkNames generates one.
      this.pageNames = (IDictionary<Page2, IDictionary<string, string>>) new Dictionary<Page2, IDictionary<string, string>>();
      // For each page, maps a resolved element name to the first global page number on which
      // RecordElements saw it; LinkElement uses this to point external links at a page.
      this.pageNameIndex = new Dictionary<Page2, Dictionary<string, int>>();
      this.pageNameOffset = new Dictionary<Page2, Dictionary<string, int>>();
      // Maps 1-based global page number to 1-based shape index within its page; RenderPage adds to
      // it once per shape.
      this.pageMap = new Dictionary<int, int>();
      // Keyed by the page number a label points at, and read by AddBlockAnchors with the running
      // block index.
      this.blockMap = new Dictionary<int, List<LabelStatement>>();
      // Rebuilt on every page by IndexNamedLinks, keyed by the name an external-link label
      // resolves to.
      this.namedBlocks = new Dictionary<string, List<LabelStatement>>();
      // Accumulates, per element kind, every element seen during the indexing pass;
      // IsLinkTargetKnown checks named destinations against it.
      this.linkMap = (IDictionary<ChangeKind, IList<ReportElementBase>>) new Dictionary<ChangeKind, IList<ReportElementBase>>();
      this.currentTarget = target;
      this.context = options;
      this.currentTarget.SetOptions(this.context);
      this.geometryConverter = new GeometryConverter();
      if (options is ExtendedOptions)
        this.geometryConverter.Configure(((ExtendedOptions) options).GetConversionSettings());
      presentation.PrepareSave(this.currentTarget, options);
    }

    public ItemList<Element> Output
    {
      get { return this.output; }
      set { this.output = value; }
    }

    /// <summary>
    /// Together with the busy check, this allows one call to be busy at once, since a count of one
    /// or more is refused. Each call decreases the count when it ends.
    /// </summary>
    [SpecialName]
    public int MaxBusyCount() => 1;

    public void OnPageIndexChanged(int index)
    {
    }

    /// <summary>
    /// The runs are guarded so that only one happens at a time. The bookkeeping in the finally
    /// block only runs after TryEnterBusy succeeds, so a refused call leaves the count unchanged.
    /// </summary>
    public void RenderPages()
    {
      if (!this.TryEnterBusy())
      {
        Logger.Debug(StringTable.Get(619631495), (object) this);
      }
      else
      {
        try
        {
          Logger.Debug(StringTable.Get(619631464), (object) this);
          if (this.GetDocument().IsTraceEnabled())
          {
            DateTime now = DateTime.Now;
            string str = now.ToString() + StringTable.Get(619107620);
            Logger.Debug(str, (object) this);
          }
          // ResetState runs the whole indexing pass (PreparePages) before any drawing, so every
          // generated name and page number is known before links are drawn.
          this.ResetState();
          this.GetDocument().ResetProgress();
          // Counts shapes across all pages, starting at 1. For example, with two pages of three
          // shapes each, the shapes are numbered 1 to 6.
          int finalImpNumber = 1;
          // The target is cast to PageCollection; each inner list collects the elements produced
          // for one page, and the current page's list is always at index 0.
          List<List<Element>> pages = ((PageCollection) this.currentTarget).GetPages();
          for (int page = 0; page < this.presentation.GetPageCount(); ++page)
          {
            if (this.output.IsAborted())
              break;
            // The presentation selects pages and shapes by 1-based number while the loops count
            // from 0.
            this.presentation.SelectPage(page + 1);
            this.AdvanceSection();
            // From the second page on, the previous page's list is removed so that pages[0]
            // becomes the list for the page now being drawn.
            if (page > 0)
              pages.RemoveAt(0);
            for (int shape = 0; shape < this.presentation.GetShapeCount(); ++shape)
            {
              if (this.output.IsAborted())
                break;
              this.presentation.SelectShape(shape + 1);
              // The layout calls back into this object's Begin/End, Apply/Restore and DrawText
              // methods, and those callbacks write elements into pages[0].
              this.GetDocument().GetCurrentLayout().Value.Render((IPageSink<Element>) this);
              // Progress is reported with the first element the shape produced, and only when it
              // produced at least one; the list is then cleared for the next shape.
              if (pages[0].Count > 0)
                this.output.ReportProgress(new ProgressInfo(finalImpNumber), pages[0][0], string.Format(StringTable.Get(619107600), (object) (page + 1), (object) (shape + 1), (object) finalImpNumber), (IPageSink<Element>) this);
              pages[0].Clear();
              if (this.GetDocument().IsTraceEnabled())
                Logger.Debug(DateTime.Now.ToString() + StringTable.Get(619109832) + page.ToString() + StringTable.Get(619109849) + shape.ToString(), (object) this);
              ++finalImpNumber;
              this.GetDocument().AdvanceProgress();
              // Cancellation stops the shape loop here, and the same check after CompleteSection
              // stops the page loop, so the current section is still closed before the loop exits.
              if (this.GetDocument().IsCancelled())
                break;
            }
            this.CompleteSection();
            if (this.GetDocument().IsCancelled())
              break;
          }
          this.FinishRender();
        }
        catch (Exception ex)
        {
          // Any exception from either pass is handed to the output rather than rethrown, and the
          // cleanup in finally still runs.
          this.output.ReportError(ex);
        }
        finally
        {
          this.GetDocument().ReleaseResources();
          this.GetDocument().ClearCache();
          if (this.GetDocument().IsTraceEnabled())
          {
            DateTime now = DateTime.Now;
            Logger.Debug(now.ToString() + StringTable.Get(619107004), (object) this);
          }
          // Complete is always called, even after an abort, cancellation or error, so consumers of
          // the output are always told the run ended.
          this.output.Complete();
          Logger.Debug(StringTable.Get(619631495), (object) this);
          // The decrement takes the same lock as TryEnterBusy, so another caller sees a consistent
          // count.
          lock (this.syncRoot)
            --this.busyCount;
        }
      }
    }

    /// <summary>
    /// A first check without the lock refuses quickly when a run is already busy; the check is
    /// repeated inside the lock, so two callers racing past the first check cannot both increment
    /// the count.
    /// </summary>
    private bool TryEnterBusy()
    {
      if (this.busyCount >= this.MaxBusyCount())
        return false;
      object obj;
      while (true)
      {
        try
        {
          obj = this.syncRoot;
          bool lockTaken = false;
          try
          {
            // Passing lockTaken by ref lets the finally block exit the monitor only when it was
            // actually entered.
            Monitor.Enter(obj, ref lockTaken);
            if (this.busyCount >= this.MaxBusyCount())
              return false;
            ++this.busyCount;
            return true;
          }
          finally
          {
            if (lockTaken)
              Monitor.Exit(obj);
          }
        }
        catch (ThreadInterruptedException)
        {
        }
      }
    }

    /// <summary>
    /// Each page's name map is copied into a new dictionary, so names generated later go into these
    /// copies rather than into the document's own maps. A page already present is skipped.
    /// </summary>
    internal override void ResetState()
    {
      if (this.currentTarget is IStateAwareTarget)
        ((IStateAwareTarget) this.currentTarget).OnReset();
      this.pageNames.Clear();
      foreach (KeyValuePair<Page2, IDictionary<string, string>> keyValuePair in this.GetDocument().GetPageNames())
      {
        if (!this.pageNames.ContainsKey(keyValuePair.Key))
          this.pageNames.Add(keyValuePair.Key, (IDictionary<string, string>) new Dictionary<string, string>(this.GetDocument().GetPageNames()[keyValuePair.Key]));
      }
      this.pageNameIndex.Clear();
      this.pageNameOffset.Clear();
      this.pageMap.Clear();
      this.blockMap.Clear();
      this.elementStack.Clear();
      this.pageIndex = 0;
      this.blockIndex = 0;
      this.linkMap.Clear();
      // Indexing runs after every map is emptied; otherwise pageMap.Add in RenderPage would reject
      // the page numbers recorded by a previous run.
      this.PreparePages();
      this.currentTarget.BeginDocument();
    }

    internal override void FinishRender()
    {
      this.currentTarget.EndDocument();
      Profiler.GetInstance().Stop();
    }

    /// <summary>
    /// Must run after the page is selected, because IndexNamedLinks reads the document's current
    /// page.
    /// </summary>
    internal override void AdvanceSection()
    {
      if (this.currentTarget is IStateAwareTarget)
        ((IStateAwareTarget) this.currentTarget).OnSectionStart();
      // pageIndex is raised before the per-page state is reset, so resource lookups for this page
      // use the new index.
      ++this.pageIndex;
      this.ResetPageState();
      this.IndexNamedLinks();
    }

    private void ResetPageState()
    {
      this.sectionIndex = 0;
      this.namedBlocks.Clear();
    }

    /// <summary>
    /// Only labels whose target is an ExternalLink are kept. The key is the destination's name when
    /// the link has a destination, otherwise the name its URI resolves to on this page. A null or
    /// empty key is skipped, and labels with the same key share one list.
    /// </summary>
    private void IndexNamedLinks()
    {
      IList<LabelStatement> labels;
      if (!(this.currentTarget is IBlockTarget) || !this.GetDocument().GetPageLabels().TryGetValue(this.GetDocument().GetCurrentPage().Value, out labels))
        return;
      foreach (LabelStatement label in (IEnumerable<LabelStatement>) labels)
      {
        ExternalLink link = label.GetTarget() as ExternalLink;
        if (link != null)
        {
          string key = link.GetDestination() != null ? link.GetDestination().Name : this.ResolveName(link.GetUri());
          if (!string.IsNullOrEmpty(key))
          {
            List<LabelStatement> labelList = (List<LabelStatement>) null;
            if (!this.namedBlocks.TryGetValue(key, out labelList))
              this.namedBlocks.Add(key, labelList = new List<LabelStatement>());
            labelList.Add(label);
          }
        }
      }
    }

    internal override void CompleteSection()
    {
      if (!(this.currentTarget is IStateAwareTarget))
        return;
      ((IStateAwareTarget) this.currentTarget).OnSectionEnd();
    }

    /// <summary>
    /// Walks every page and shape in the same order as RenderPages, but only indexes them. num is
    /// the 1-based global shape count, so RenderPage receives a 0-based global page number.
    /// </summary>
    private void PreparePages()
    {
      int num = 1;
      this.GetDocument().ResetProgress();
      for (int page = 0; page < this.presentation.GetPageCount(); ++page)
      {
        this.presentation.SelectPage(page + 1);
        this.IndexPageBlocks();
        for (int shape = 0; shape < this.presentation.GetShapeCount(); ++shape)
        {
          this.presentation.SelectShape(shape + 1);
          this.RenderPage(shape, num - 1);
          ++num;
          this.GetDocument().AdvanceProgress();
          if (this.GetDocument().IsCancelled())
            break;
        }
        if (this.GetDocument().IsCancelled())
          break;
      }
      this.GetDocument().CompleteProgress();
      // Collecting, waiting for finalizers and collecting again also frees objects that only
      // became unreachable when their finalizers ran.
      GC.Collect();
      GC.WaitForPendingFinalizers();
      GC.Collect();
    }

    /// <summary>
    /// Files each label that targets a PageElement under that element's page number. A label
    /// already in the list is not added again, so indexing the same page twice does not duplicate
    /// anchors.
    /// </summary>
    internal void IndexPageBlocks()
    {
      IList<LabelStatement> labels;
      if (!(this.currentTarget is IBlockTarget) || !this.GetDocument().GetPageLabels().TryGetValue(this.GetDocument().GetCurrentPage().Value, out labels))
        return;
      foreach (LabelStatement label in (IEnumerable<LabelStatement>) labels)
      {
        if (label.GetTarget() is PageElement)
        {
          int pageNumber = ((PageElement) label.GetTarget()).GetPageNumber();
          List<LabelStatement> labelList = (List<LabelStatement>) null;
          if (!this.blockMap.TryGetValue(pageNumber, out labelList))
            this.blockMap.Add(pageNumber, labelList = new List<LabelStatement>());
          if (!labelList.Contains(label))
            labelList.Add(label);
        }
      }
    }

    /// <summary>
    /// Hyperlink names are assigned before named-element names, and both before RecordElements, so
    /// the recorded keys already include generated names.
    /// </summary>
    internal void RenderPage(int shapeIndex, int pageNumber)
    {
      this.AssignLinkNames(ChangeKind.Hyperlink);
      this.AssignLinkNames(ChangeKind.NamedElement);
      this.RecordElements(pageNumber, shapeIndex);
      if (this.currentTarget is IBlockTarget)
      {
        // Both bookmarks use the 1-based page number and the same fixed 10 by 10 rectangle at the
        // origin. A page that has a bookmark and also named elements gets two AddBookmark calls.
        if (this.GetDocument().HasBookmark(pageNumber + 1))
          ((IBlockTarget) this.currentTarget).AddBookmark(pageNumber + 1, new RectangleF(0.0f, 0.0f, 10f, 10f));
        if (this.GetDocument().GetCurrentLayout().Value.GetContent().GetElementsByKind().ContainsKey(ChangeKind.NamedElement))
          ((IBlockTarget) this.currentTarget).AddBookmark(pageNumber + 1, new RectangleF(0.0f, 0.0f, 10f, 10f));
      }
      // Add throws on a repeated key, so each global page number may be recorded only once per
      // pass.
      this.pageMap.Add(pageNumber + 1, shapeIndex + 1);
    }

    /// <summary>
    /// Does nothing when the current layout has no elements of the given kind; other kinds fall to
    /// the default case and are skipped.
    /// </summary>
    private void AssignLinkNames(ChangeKind kind)
    {
      if (!this.GetDocument().GetCurrentLayout().Value.GetContent().GetElementsByKind().ContainsKey(kind))
        return;
      foreach (ReportElementBase element in (IEnumerable<ReportElementBase>) this.GetDocument().GetCurrentLayout().Value.GetContent().GetElementsByKind()[kind])
      {
        Page2 page = this.GetDocument().GetCurrentPage().Value;
        switch (kind)
        {
          case ChangeKind.Hyperlink:
            ExternalLink link = ((TagRuleHolder) element).GetTarget() as ExternalLink;
            if (link == null)
              continue;
            // A link with no destination gets a name only through the page's name map: if its URI
            // is listed there with no name yet, a generated name is stored against it.
            if (link.GetDestination() == null && this.pageNames.ContainsKey(page) && this.pageNames[page].ContainsKey(link.GetUri()))
            {
              if (this.pageNames[page][link.GetUri()] == null)
                this.pageNames[page][link.GetUri()] = this.GenerateUniqueName();
              continue;
            }
            // A link that has a destination object gets a generated name written onto the
            // destination itself when that name is empty.
            if (link.GetDestination() != null && string.IsNullOrEmpty(link.GetDestination().Name))
              link.GetDestination().Name = this.GenerateUniqueName();
            continue;
          case ChangeKind.NamedElement:
            // A named element listed in the page map gets a generated name only when its mapped
            // value is null. An unnamed element gets a generated name directly. A named element
            // that is not listed keeps its name unchanged.
            if (!string.IsNullOrEmpty(element.Name) && this.pageNames.ContainsKey(page) && this.pageNames[page].ContainsKey(element.Name))
            {
              if (this.pageNames[page][element.Name] == null)
                this.pageNames[page][element.Name] = this.GenerateUniqueName();
            }
            else if (string.IsNullOrEmpty(element.Name))
              element.Name = this.GenerateUniqueName();
            break;
          default:
            continue;
        }
      }
    }

    /// <summary>
    /// Builds a name from a fixed prefix and the document's next index for that prefix. It asks
    /// again while the current page's map already has that name as a key, so the result never
    /// clashes with a listed name.
    /// </summary>
    private string GenerateUniqueName()
    {
      string str;
      do
      {
        str = StringTable.Get(619506370) + this.GetDocument().NextNameIndex(StringTable.Get(619506370));
      }
      while (this.pageNames.ContainsKey(this.GetDocument().GetCurrentPage().Value) && this.pageNames[this.GetDocument().GetCurrentPage().Value].ContainsKey(str));
      return str;
    }

    /// <summary>
    /// Adds each element to linkMap under its kind, skipping duplicates. For named elements it also
    /// records the first global page number and shape index for the element's resolved name. Later
    /// sightings of the same name on the same page do not overwrite the first.
    /// </summary>
    private void RecordElements(int pageNumber, int shapeIndex)
    {
      IList<ReportElementBase> elementList = (IList<ReportElementBase>) null;
      foreach (ChangeKind kind in this.GetDocument().GetCurrentLayout().Value.GetContent().GetElementsByKind().Keys)
      {
        if (!this.linkMap.TryGetValue(kind, out elementList))
        {
          elementList = (IList<ReportElementBase>) new List<ReportElementBase>();
          this.linkMap.Add(kind, elementList);
        }
        foreach (ReportElementBase element in this.GetDocument().GetCurrentLayout().Value.GetContent().GetElementsByKind()[kind])
        {
          if (!elementList.Contains(element))
            elementList.Add(element);
          if (kind == ChangeKind.NamedElement)
          {
            // The key is the name the element maps to on this page, falling back to its own name
            // when the map has no value.
            string key = this.ResolveName(element.Name) ?? element.Name;
            Page2 page = this.GetDocument().GetCurrentPage().Value;
            Dictionary<string, int> dictionary;
            if (!this.pageNameIndex.TryGetValue(page, out dictionary))
              this.pageNameIndex.Add(page, dictionary = new Dictionary<string, int>());
            if (!dictionary.ContainsKey(key))
              dictionary.Add(key, pageNumber);
            if (!this.pageNameOffset.TryGetValue(page, out dictionary))
              this.pageNameOffset.Add(page, dictionary = new Dictionary<string, int>());
            if (!dictionary.ContainsKey(key))
              dictionary.Add(key, shapeIndex);
          }
        }
      }
    }

    /// <summary>
    /// Returns null when the current page has no map or does not list the name, and also when the
    /// name is listed but still has no value.
    /// </summary>
    private string ResolveName(string name)
    {
      return !this.pageNames.ContainsKey(this.GetDocument().GetCurrentPage().Value) ? (string) null : (!this.pageNames[this.GetDocument().GetCurrentPage().Value].ContainsKey(name) ? (string) null : this.pageNames[this.GetDocument().GetCurrentPage().Value][name]);
    }

    private void PushTarget()
    {
      this.targetStack.Push(this.currentTarget);
      this.currentTarget = this.currentTarget.CreateChild();
    }

    private void PopTarget()
    {
      this.currentTarget.Close();
      this.currentTarget = this.targetStack.Pop();
    }

    /// <summary>
    /// Only an IPathTarget can open a page, so other targets refuse the block. A method looked up
    /// by name through Invoker receives the current selection and options, and when it returns
    /// false the presentation's selection is restored.
    /// </summary>
    internal override bool BeginBlock(LocalizedElement block)
    {
      if (!(this.currentTarget is IPathTarget pathTarget))
        return false;
      PageContext selection = this.presentation.GetSelection();
      RenderOptions options = this.context;
      object[] args = new object[2]
      {
        (object) selection,
        (object) options
      };
      if (!(bool) Invoker.GetInstance().Invoke(Invoker.GetCaller(), "@u-&#NJrpD", args))
        this.presentation.RestoreSelection();
      // Both counters advance before the page size is worked out, so FindShapeResource sees this
      // block's section index.
      ++this.blockIndex;
      ++this.sectionIndex;
      float height1 = block.GetHeight();
      float width1 = block.GetWidth();
      Size size = this.GetPageSize(block);
      // Each dimension is multiplied by 72 and divided by 25400. For example, 215900 gives 612 and
      // 279400 gives 792.
      double num1 = (double) size.Width * 72.0 / 25400.0;
      double num2 = (double) size.Height * 72.0 / 25400.0;
      double num3 = num1 / (double) height1;
      double num4 = num2 / (double) width1;
      // The smaller ratio is used for both axes, so the content keeps its proportions. With the
      // sizes above and a block 792 high by 612 wide, the ratios are 612/792 ≈ 0.773 and 792/612 ≈
      // 1.294. The scale is then 0.773, giving a page 612 by about 473.
      double num5 = Math.Min(num3, num4);
      float height2 = (float) ((double) block.GetHeight() * num5);
      float width2 = (float) ((double) block.GetWidth() * num5);
      // When the target declines the page, false is returned before anything is pushed, so
      // EndBlock's pops must not be expected for this block.
      if (!pathTarget.BeginPage(height2, width2))
        return false;
      this.currentTarget.SetScale(num5, num5);
      this.AddBlockAnchors();
      this.AddNamedAnchors(block.Name);
      // The parent's opacity is saved and then the child target is pushed; EndBlock undoes these
      // in reverse order.
      this.scaleStack.Push(this.currentTarget.GetOpacity());
      this.PushTarget();
      return true;
    }

    /// <summary>
    /// Reads resources from the raw shape node chosen by the current page index and the block's
    /// section index, and returns null when there is no such node.
    /// </summary>
    private ResourceEntry FindShapeResource(string key)
    {
      Node node = this.presentation.GetRawShapeNode(this.pageIndex, this.sectionIndex);
      return node == null ? (ResourceEntry) null : node.FindResource(key);
    }

    private ResourceCollection FindShapeCollection(string key)
    {
      return !(this.FindShapeResource(key) is ResourceCollection collection) || collection.GetCount() == 0 ? (ResourceCollection) null : collection;
    }

    /// <summary>
    /// The first lookup uses pageResources, keyed by resource name and then page index. Without a
    /// hit, the lookup falls back to the raw node for the current page, and a missing node or
    /// resource gives null.
    /// </summary>
    private ResourceEntry FindPageResource(string key)
    {
      ResourceEntry entry;
      Dictionary<int, ResourceEntry> dictionary;
      if (this.pageResources.TryGetValue(key, out dictionary) && dictionary.TryGetValue(this.pageIndex, out entry))
        return entry;
      Node node = this.presentation.GetRawPageNode(this.pageIndex);
      if (node == null)
        return (ResourceEntry) null;
      entry = node.FindResource(key);
      if (entry == null)
        return (ResourceEntry) null;
      if (dictionary == null)
        dictionary = new Dictionary<int, ResourceEntry>();
      dictionary.Add(this.pageIndex, entry);
      return entry;
    }

    private ResourceCollection FindPageCollection(string key)
    {
      return !(this.FindPageResource(key) is ResourceCollection collection) || collection.GetCount() == 0 ? (ResourceCollection) null : collection;
    }

    /// <summary>
    /// Resources found on the raw layout are kept in globalResources by key, so later lookups of
    /// the same key are answered from the dictionary.
    /// </summary>
    private ResourceEntry FindGlobalResource(string key)
    {
      ResourceEntry entry;
      if (this.globalResources.TryGetValue(key, out entry))
        return entry;
      Node node = this.presentation.GetRawLayout();
      if (node == null)
        return (ResourceEntry) null;
      entry = node.FindResource(key);
      if (entry == null)
        return (ResourceEntry) null;
      this.globalResources.Add(key, entry);
      return node.FindResource(key);
    }

    private ResourceCollection FindGlobalCollection(string key)
    {
      return !(this.FindGlobalResource(key) is ResourceCollection collection) || collection.GetCount() == 0 ? (ResourceCollection) null : collection;
    }

    /// <summary>
    /// The page size is searched in the shape's resources first, then the page's, then the global
    /// ones, and the first non-empty collection wins.
    /// </summary>
    private Size GetPageSize(LocalizedElement block)
    {
      ResourceCollection resources = this.FindShapeCollection(StringTable.Get(619304229));
      if (resources == null && (resources = this.FindPageCollection(StringTable.Get(619304229))) == null)
        resources = this.FindGlobalCollection(StringTable.Get(619304229));
      int num1 = 0;
      int num2 = 0;
      PageSizeResource pageSize = resources != null ? this.FindPageSize(resources) : (PageSizeResource) null;
      if (pageSize == null || pageSize.GetCount() == 0)
      {
        // Without a page-size resource, the block's height and width are scaled by 0.75 and
        // rounded, and the nearest named size is chosen. For example, 1056 by 816 becomes 792 by
        // 612.
        num1 = (int) MathHelper.Round(block.GetHeight() * 0.75f);
        num2 = (int) MathHelper.Round(block.GetWidth() * 0.75f);
        pageSize = PageSizes.Instance.FromSize(new Size(num1, num2));
      }
      if ((object) pageSize == (object) PageSizes.Instance.Custom)
      {
        // The product is positive when the block and the size have the same orientation. The pair
        // is kept when both are taller than wide, otherwise swapped. For a block 800 high by 600
        // wide and sizes 600 and 800, (200)·(−200) < 0, so the result is 800 by 600.
        return ((double) block.GetHeight() - (double) block.GetWidth()) * ((double) num1 - (double) num2) > 0.0 ? new Size(num1, num2) : new Size(num2, num1);
      }
      int num3 = this.GetSizeValue(pageSize, StringTable.Get(619304205));
      int num4 = this.GetSizeValue(pageSize, StringTable.Get(619303672));
      // Both dimensions must be non-zero to be used; otherwise the size is looked up again by the
      // collection's name, falling back to the default size.
      if (num3 != 0 && num4 != 0)
        return ((double) block.GetHeight() - (double) block.GetWidth()) * ((double) num3 - (double) num4) > 0.0 ? new Size(num3, num4) : new Size(num4, num3);
      pageSize = PageSizes.Instance.FromName(resources.GetName()) ?? PageSizes.Instance.Default;
      num3 = this.GetSizeValue(pageSize, StringTable.Get(619304205));
      num4 = this.GetSizeValue(pageSize, StringTable.Get(619303672));
      return ((double) block.GetHeight() - (double) block.GetWidth()) * ((double) num3 - (double) num4) > 0.0 ? new Size(num3, num4) : new Size(num4, num3);
    }

    /// <summary>
    /// Reads the first entry of the array at the given path. A literal integer string is parsed. A
    /// reference is resolved as a FontResource through the shape, page and global lookups in turn.
    /// Any other entry, a non-integer value or a missing array gives 0, which GetPageSize treats as
    /// unset.
    /// </summary>
    private int GetSizeValue(PageSizeResource pageSize, string path)
    {
      if (!(pageSize.FindByPath(path) is ResourceArray array) || array.GetCount() == 0)
        return 0;
      if (array[0] is StringResource text)
        return (object) text.GetValueType() != (object) ValueType.Integer ? 0 : int.Parse(text.GetText());
      if (!(array[0] is ResourceReference reference))
        return 0;
      if (!(this.FindShapeResource(reference.GetName()) is FontResource resource) && (resource = this.FindPageResource(reference.GetName()) as FontResource) == null)
        resource = this.FindGlobalResource(reference.GetName()) as FontResource;
      return resource == null || (object) resource.GetValue().GetValueType() != (object) ValueType.Integer ? 0 : int.Parse(resource.GetValue().GetText());
    }

    private PageSizeResource FindPageSize(ResourceCollection resources)
    {
      for (int index = 0; index < resources.GetCount(); ++index)
      {
        if (resources[index] is PageSizeResource)
          return (PageSizeResource) resources[index];
      }
      return (PageSizeResource) null;
    }

    /// <summary>
    /// Closes the page, returns to the parent target and restores the opacity saved by BeginBlock.
    /// It does nothing for a non-path target, matching BeginBlock's refusal.
    /// </summary>
    internal override void EndBlock(LocalizedElement block)
    {
      if (!(this.currentTarget is IPathTarget pathTarget))
        return;
      pathTarget.EndPage();
      this.PopTarget();
      this.currentTarget.SetOpacity(this.scaleStack.Pop());
    }

    /// <summary>
    /// The transform and clip are applied to the current target before a child is pushed. The child
    /// is pushed only when one of them exists, and RestoreTransform pops only under that same
    /// condition.
    /// </summary>
    internal override void ApplyTransform(ContentElement element)
    {
      if (element.GetRenderTransform() != (TransformMatrix) null)
        this.currentTarget.SetTransform(MatrixConverter.ToMatrix(element.GetRenderTransform().ToNativeMatrix()));
      if (element.GetClipGeometry() != null)
      {
        PathState pathState = new PathState();
        try
        {
          element.GetClipGeometry().Accept(pathState);
          // The clip path is transformed only when the geometry carried a non-identity transform.
          if (pathState.GetTransform() != null && !pathState.GetTransform().IsIdentity)
            pathState.GetPath().Transform(pathState.GetTransform());
          this.currentTarget.SetClip(pathState.GetPath());
        }
        finally
        {
          pathState.Dispose();
        }
      }
      this.scaleStack.Push(this.currentTarget.GetOpacity());
      if (element.GetRenderTransform() != (TransformMatrix) null || element.GetClipGeometry() != null)
        this.PushTarget();
      // Opacity multiplies down the nesting. For example, a parent at 0.8 and an element at 0.5
      // give 0.4.
      this.currentTarget.SetOpacity(this.scaleStack.Peek() * element.GetOpacity());
      if (element.GetTarget() != null)
        this.elementStack.Push(element.GetTarget());
    }

    /// <summary>
    /// Must be called with the same element as ApplyTransform so the pops match the pushes. The
    /// element's own target is popped before linking, so when the element has no target,
    /// LinkElement falls back to the enclosing element's one.
    /// </summary>
    internal override void RestoreTransform(ContentElement element)
    {
      if (element.GetTarget() != null)
        this.elementStack.Pop();
      this.LinkElement(element.GetTarget());
      this.AddNamedAnchors(element.Name);
      if (element.GetRenderTransform() != (TransformMatrix) null || element.GetClipGeometry() != null)
        this.PopTarget();
      this.currentTarget.SetOpacity(this.scaleStack.Pop());
    }

    /// <summary>
    /// Returns false for a shape without geometry before anything is pushed. Otherwise the opacity
    /// pushed here stays on the stack until EndDrawPath pops it.
    /// </summary>
    internal override bool BeginDrawPath(StyledShape shape)
    {
      if (shape.GetData() == null)
        return false;
      GraphicsPath clipPath = (GraphicsPath) null;
      if (shape.GetClipGeometry() != null)
      {
        using (PathState pathState = new PathState())
        {
          shape.GetClipGeometry().Accept(pathState);
          if (pathState.GetTransform() != null && !pathState.GetTransform().IsIdentity)
            pathState.GetPath().Transform(pathState.GetTransform());
          // The clip is cloned because the PathState that owns the original is disposed when the
          // using block ends.
          clipPath = (GraphicsPath) pathState.GetPath().Clone();
        }
      }
      // A stroke path is requested only when the shape has a non-empty dash array.
      using (PathState pathState = new PathState(false, shape.GetDashArray() != null && shape.GetDashArray().Length != 0))
      {
        shape.GetData().Accept(pathState);
        if (pathState.GetTransform() != null && !pathState.GetTransform().IsIdentity)
        {
          pathState.GetPath().Transform(pathState.GetTransform());
          if (pathState.GetStrokePath() != null)
            pathState.GetStrokePath().Transform(pathState.GetTransform());
        }
        this.scaleStack.Push(this.currentTarget.GetOpacity());
        this.currentTarget.SetOpacity(this.scaleStack.Peek() * shape.GetOpacity());
        if (shape.GetStroke() != null)
        {
          // Cap and join styles are converted by enum name, so the shape's values must share
          // member names with the GDI+ enums or Enum.Parse throws.
          this.currentTarget.GetPen().StartCap = (LineCap) Enum.Parse(typeof (LineCap), shape.GetOffset().ToString());
          this.currentTarget.GetPen().EndCap = (LineCap) Enum.Parse(typeof (LineCap), shape.GetOrigin().ToString());
          // A square cap has no DashCap counterpart, so it draws flat dashes shifted by half a
          // unit instead.
          this.currentTarget.GetPen().DashCap = shape.GetTransform() == LineCapStyle.Square ? DashCap.Flat : (DashCap) Enum.Parse(typeof (DashCap), shape.GetTransform().ToString());
          this.currentTarget.GetPen().DashOffset = shape.GetRotation() + (shape.GetTransform() == LineCapStyle.Square ? 0.5f : 0.0f);
          this.currentTarget.GetPen().LineJoin = (LineJoin) Enum.Parse(typeof (LineJoin), shape.GetClip().ToString());
          this.currentTarget.GetPen().MiterLimit = shape.GetWidth();
          float[] dashPattern = PageRenderer2.BuildDashPattern(shape.GetDashArray(), shape.GetTransform());
          if (dashPattern != null)
          {
            // Setting DashPattern switches the GDI+ pen to a custom dash style. When
            // BuildDashPattern returns null, the line falls back to solid with the dash settings
            // reset.
            this.currentTarget.GetPen().DashPattern = dashPattern;
          }
          else
          {
            this.currentTarget.GetPen().DashStyle = DashStyle.Solid;
            this.currentTarget.GetPen().DashOffset = 0.0f;
            this.currentTarget.GetPen().DashCap = DashCap.Flat;
          }
        }
        GraphicsPath path = pathState.GetStrokePath() == null ? pathState.GetPath() : pathState.GetStrokePath();
        // The pen width is set before measuring, so the bounds given to the brush converter
        // include the stroke. A shape with no stroke is measured at width 0.
        this.currentTarget.GetPen().Width = shape.GetStroke() == null ? 0.0f : shape.GetScale();
        RectangleF bounds = path.GetBounds((Matrix) null, this.currentTarget.GetPen());
        this.currentTarget.SetOpacityMask(shape.GetOpacityMask() == null ? null : this.geometryConverter.ConvertBrush(shape.GetOpacityMask(), bounds));
        // Fill and stroke are committed separately with the same transform and clip, fill first,
        // so the stroke is drawn over it.
        if (shape.GetFill() != null)
        {
          this.currentTarget.SetBrush(this.geometryConverter.ConvertBrush(shape.GetFill(), bounds));
          this.currentTarget.FillPath(pathState.GetPath());
          this.currentTarget.Commit(shape.GetRenderTransform() == (TransformMatrix) null ? (Matrix) null : MatrixConverter.ToMatrix(shape.GetRenderTransform().ToNativeMatrix()), clipPath);
        }
        // The stroke is skipped for a zero or negative width even when a stroke brush exists.
        if (shape.GetStroke() != null && (double) shape.GetScale() > 0.0)
        {
          this.currentTarget.SetBrush(this.geometryConverter.ConvertBrush(shape.GetStroke(), bounds));
          this.currentTarget.GetPen().Width = shape.GetScale();
          this.currentTarget.DrawPath(path);
          this.currentTarget.Commit(shape.GetRenderTransform() == (TransformMatrix) null ? (Matrix) null : MatrixConverter.ToMatrix(shape.GetRenderTransform().ToNativeMatrix()), clipPath);
        }
        this.LinkElement(shape.GetTarget());
        this.AddNamedAnchors(shape.Name);
      }
      return true;
    }

    /// <summary>
    /// Restores the opacity pushed by a BeginDrawPath that returned true.
    /// </summary>
    internal override void EndDrawPath(StyledShape shape)
    {
      this.currentTarget.SetOpacity(this.scaleStack.Pop());
    }

    /// <summary>
    /// The label is cleaned into a font name and the simulation style picks bold and italic flags;
    /// any other style stays Regular. The node is laid out into lines and each line is drawn in a
    /// child target. The two branches differ by IsVisible: one places lines at their laid-out
    /// positions, and the other translates to the node's origin and rotates each line.
    /// </summary>
    internal override void DrawText(ShapeNode node)
    {
      GraphicsPath graphicsPath = (GraphicsPath) null;
      if (node.GetClipGeometry() != null)
      {
        using (PathState pathState = new PathState())
        {
          node.GetClipGeometry().Accept(pathState);
          if (pathState.GetTransform() != null && !pathState.GetTransform().IsIdentity)
            pathState.GetPath().Transform(pathState.GetTransform());
          graphicsPath = (GraphicsPath) pathState.GetPath().Clone();
        }
      }
      bool odd = node.GetOrder() % 2 == 1;
      string text = node.GetLabel();
      // A label beginning with the fixed two-character prefix loses those two characters; a label
      // that is only the prefix becomes empty.
      if (text.StartsWith(StringTable.Get(619106923)))
        text = text.Length == 2 ? string.Empty : text.Substring(2);
      string name = ElementFactory.NormalizeFontName(text);
      SimulationStyle simulation = node.GetStyle();
      FontStyle style = FontStyle.Regular;
      switch (simulation)
      {
        case SimulationStyle.ItalicSimulation:
          style = FontStyle.Italic;
          break;
        case SimulationStyle.BoldSimulation:
          style = FontStyle.Bold;
          break;
        case SimulationStyle.BoldItalicSimulation:
          style = FontStyle.Bold | FontStyle.Italic;
          break;
      }
      // A node that is both visible and of odd order is refused with an ArgumentException before
      // any drawing or stack push.
      if (node.IsVisible() & odd)
        throw new ArgumentException(StringTable.Get(619106916));
      FontInfo fontInfo = new FontInfo(node.GetX(), style, node.GetLayout().GetFontFamily());
      this.currentTarget.SetFont(new FontWrapper(fontInfo));
      bool flag = this.context is IWordSpacing && ((IWordSpacing) this.context).IsWordSpacingEnabled();
      TextLayout textLayout = new TextLayout(name, node.GetAttributes(), new PointF(node.GetY(), node.GetZ()), fontInfo, node.IsVisible(), odd, this.context.UseGlyphs(), flag);
      textLayout.Layout();
      IList<TextLine> lines = textLayout.GetLines();
      // Nothing is pushed when the layout produced no lines, so this return leaves the stacks
      // balanced.
      if (lines.Count == 0)
        return;
      if (!node.IsVisible())
      {
        this.scaleStack.Push(this.currentTarget.GetOpacity());
        this.PushTarget();
        this.currentTarget.SetOpacity(this.scaleStack.Peek() * node.GetOpacity());
        for (int index = 0; index < lines.Count; ++index)
        {
          Matrix matrix = (Matrix) null;
          if (node.GetRenderTransform() != (TransformMatrix) null)
            matrix = MatrixConverter.ToMatrix(node.GetRenderTransform().ToNativeMatrix());
          TextLine line = lines[index];
          // The brush area spans the line's width and its ascent plus descent, starting one ascent
          // above the node's baseline.
          RectangleF rectangleF = new RectangleF(node.GetY(), node.GetZ() - line.GetMetrics().GetAscent(), line.GetWidth(), line.GetMetrics().GetAscent() + line.GetMetrics().GetDescent());
          this.currentTarget.SetBrush(this.geometryConverter.ConvertBrush(node.GetFill(), rectangleF));
          // Text is placed at each line's laid-out position. Alignment is requested only when
          // neither word spacing nor glyph output is in use.
          this.currentTarget.DrawString(line.GetText() ?? string.Empty, (double) line.GetPosition().X, (double) line.GetPosition().Y, line.GetWidth(), line.GetAlignment(!flag && !this.context.UseGlyphs()), odd);
          this.currentTarget.Commit(matrix, graphicsPath);
        }
        this.PopTarget();
        this.currentTarget.SetOpacity(this.scaleStack.Pop());
        this.LinkElement(node.GetTarget());
        this.AddNamedAnchors(node.Name);
      }
      else
      {
        Matrix matrix = node.GetRenderTransform() == (TransformMatrix) null ? new Matrix() : MatrixConverter.ToMatrix(node.GetRenderTransform().ToNativeMatrix());
        // The node's own transform is extended with a translation to its origin, so each line
        // below can be drawn relative to 0,0.
        matrix.Translate(node.GetY(), node.GetZ());
        this.currentTarget.SetTransform(matrix);
        if (graphicsPath != null)
          graphicsPath.Transform(new Matrix(1f, 0.0f, 0.0f, 1f, -node.GetY(), -node.GetZ()));
        this.currentTarget.SetClip(graphicsPath);
        this.scaleStack.Push(this.currentTarget.GetOpacity());
        this.PushTarget();
        this.currentTarget.SetOpacity(this.scaleStack.Peek() * node.GetOpacity());
        for (int index = 0; index < lines.Count; ++index)
        {
          TextLine line = lines[index];
          // Each line is committed with a quarter-turn rotation plus a move to the line's own
          // position.
          Matrix matrix1 = new Matrix(0.0f, -1f, 1f, 0.0f, line.GetPosition().X, line.GetPosition().Y);
          RectangleF rectangleF = new RectangleF(node.GetY(), node.GetZ() - node.GetX(), line.GetWidth(), line.GetMetrics().GetAscent() + line.GetMetrics().GetDescent());
          this.currentTarget.SetBrush(this.geometryConverter.ConvertBrush(node.GetFill(), rectangleF));
          this.currentTarget.DrawString(line.GetText() ?? string.Empty, 0.0, 0.0, (double) line.GetWidth(), line.GetAlignment(false), false);
          this.currentTarget.Commit(matrix1, (GraphicsPath) null);
        }
        this.PopTarget();
        this.currentTarget.SetOpacity(this.scaleStack.Pop());
        this.LinkElement(node.GetTarget());
        this.AddNamedAnchors(node.Name);
      }
    }

    internal override void EndDrawText(ShapeNode node)
    {
    }

    /// <summary>
    /// Every image is refused, so no image element is produced by this renderer.
    /// </summary>
    internal override bool BeginImage(IImageElement image) => false;

    internal override void OnImage(IImageElement image)
    {
    }

    /// <summary>
    /// A link with a destination is known when that destination was recorded as a named element
    /// during indexing. A link without one is known when its URI resolves to a non-null name on the
    /// current page.
    /// </summary>
    private bool IsLinkTargetKnown(ExternalLink link)
    {
      return link.GetDestination() != null ? this.linkMap.ContainsKey(ChangeKind.NamedElement) && this.linkMap[ChangeKind.NamedElement].Contains(link.GetDestination()) : this.ResolveName(link.GetUri()) != null;
    }

    /// <summary>
    /// Links are emitted only for an IBlockTarget. A dashed element links by its page index. A
    /// PageElement's 1-based number is turned into a 0-based index. An external link uses the first
    /// page number recorded for its name, so a name first seen on global page 4 links to 4.
    /// </summary>
    private void LinkElement(ElementNode2 target)
    {
      ElementNode2 node = !(target == null && this.elementStack.Count > 0) ? target : this.elementStack.Peek();
      if (node == null || !(this.currentTarget is IBlockTarget))
        return;
      if (node is IDashedElement)
      {
        ((IBlockTarget) this.currentTarget).AddLink(((IDashedElement) node).GetPageIndex());
      }
      else
      {
        if (node is PageElement)
        {
          ((IBlockTarget) this.currentTarget).AddLink(((PageElement) node).GetPageNumber() - 1);
        }
        else
        {
          if (!(node is ExternalLink link) || !this.IsLinkTargetKnown(link))
            return;
          Dictionary<string, int> dictionary = (Dictionary<string, int>) null;
          if (!this.pageNameIndex.TryGetValue(this.GetDocument().GetCurrentPage().Value, out dictionary))
            return;
          string key = link.GetDestination() != null ? link.GetDestination().Name : this.ResolveName(link.GetUri());
          if (!string.IsNullOrEmpty(key) && dictionary.ContainsKey(key))
            ((IBlockTarget) this.currentTarget).AddLink(dictionary[key]);
        }
      }
    }

    /// <summary>
    /// Anchors are placed at the origin for every label whose target page number equals the running
    /// block count. For example, labels pointing at page 3 are anchored on the third block begun.
    /// </summary>
    private void AddBlockAnchors()
    {
      if (!(this.currentTarget is IBlockTarget))
        return;
      List<LabelStatement> labelList;
      if (!this.blockMap.TryGetValue(this.blockIndex, out labelList))
        return;
      foreach (LabelStatement label in labelList)
        ((IBlockTarget) this.currentTarget).AddAnchor(PointF.Empty, label.GetId(), label.GetName());
    }

    /// <summary>
    /// Anchors are looked up by the name the element resolves to on this page, falling back to its
    /// own name. Nothing is added for an empty name.
    /// </summary>
    private void AddNamedAnchors(string name)
    {
      if (!(this.currentTarget is IBlockTarget) || string.IsNullOrEmpty(name))
        return;
      List<LabelStatement> labelList;
      if (!this.namedBlocks.TryGetValue(this.ResolveName(name) ?? name, out labelList))
        return;
      foreach (LabelStatement label in labelList)
        ((IBlockTarget) this.currentTarget).AddAnchor(label.GetId(), label.GetName());
    }

    /// <summary>
    /// Returns null for a missing array, or when no pair survives, which makes the caller draw a
    /// solid line. A pair with a zero dash or a zero gap is dropped.
    /// </summary>
    private static float[] BuildDashPattern(float[] dashes, LineCapStyle cap)
    {
      if (dashes == null)
        return (float[]) null;
      // With any cap but Flat, each dash grows by 0.9999 and each gap shrinks by the same, kept at
      // least 0.0001. For example, [3, 2] becomes [3.9999, 1.0001], and [0, 2, 4, 1] with a flat
      // cap becomes [4, 1].
      float num = cap == LineCapStyle.Flat ? 0.0f : 0.9999f;
      List<float> numList = new List<float>();
      // Dashes are read in dash and gap pairs; an odd length leaves its last value unread.
      for (int index = 0; index + 1 < dashes.Length; index += 2)
      {
        if (!dashes[index].Equals(0.0f) && !dashes[index + 1].Equals(0.0f))
        {
          numList.Add(dashes[index] + num);
          numList.Add(Math.Max(dashes[index + 1] - num, 0.0001f));
        }
      }
      return numList.Count == 0 ? (float[]) null : numList.ToArray();
    }

    /// <summary>
    /// Empties the stacks and every map, clearing the inner collections before the outer ones. The
    /// page-name dictionaries cleared here are the copies made by ResetState.
    /// </summary>
    internal void ClearAll()
    {
      this.targetStack.Clear();
      this.scaleStack.Clear();
      this.elementStack.Clear();
      foreach (IDictionary<string, string> dictionary in (IEnumerable<IDictionary<string, string>>) this.pageNames.Values)
        dictionary.Clear();
      this.pageNames.Clear();
      foreach (IDictionary<string, int> dictionary in (IEnumerable<Dictionary<string, int>>) this.pageNameIndex.Values)
        dictionary.Clear();
      this.pageNameIndex.Clear();
      foreach (IDictionary<string, int> dictionary in (IEnumerable<Dictionary<string, int>>) this.pageNameOffset.Values)
        dictionary.Clear();
      this.pageNameOffset.Clear();
      this.pageMap.Clear();
      foreach (List<LabelStatement> labelList in (IEnumerable<List<LabelStatement>>) this.blockMap.Values)
        labelList.Clear();
      this.blockMap.Clear();
      foreach (List<LabelStatement> labelList in (IEnumerable<List<LabelStatement>>) this.namedBlocks.Values)
        labelList.Clear();
      this.namedBlocks.Clear();
      foreach (IList<ReportElementBase> elementList in (IEnumerable<IList<ReportElementBase>>) this.linkMap.Values)
        elementList.Clear();
      this.linkMap.Clear();
    }
}
