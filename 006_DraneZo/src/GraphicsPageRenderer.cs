/*
 * Renders a presentation document onto a GraphicsElement, one shape at a time, and hands each
 * shape's first recorded item to a listener. Refresh takes a run slot and calls BeginRun, which
 * clears per-run state and calls PreparePages. PreparePages walks every page and shape once to
 * give names to unnamed items and to record link targets before anything is drawn. The draw pass
 * then walks the same pages and shapes in the same order. The base class's visitor calls back into
 * the OnEnter/OnLeave, DrawShape and text handlers, and these keep three stacks that must stay
 * paired: graphics clones, line widths and link references. When the canvas is a HyperlinkCanvas,
 * links and anchors are resolved from the maps that PreparePages filled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;

/// <summary>
/// Acts as the run driver and as the drawing visitor at once. The store and pool interfaces are met
/// through the listener accessors and Order.
/// </summary>
internal sealed class GraphicsPageRenderer : TimedRunner, IGenericStore<SizedItem>, IBufferPool<SizedItem>
{
  /// <summary>
  /// Receives one written item per shape and any error from Refresh. It is always closed in
  /// Refresh's finally block, so SetListener must be called before each Refresh.
  /// </summary>
  private BoundedCache<SizedItem> listener;
  /// <summary>
  /// Counts successful TryAcquireRun calls. It is compared with Order() under syncRoot.
  /// </summary>
  private volatile int runCount;
  private object syncRoot = new object();
  /// <summary>
  /// The current drawing target. PushGraphics replaces it with a clone and PopGraphics puts the
  /// saved one back, so its identity changes during a visit.
  /// </summary>
  private GraphicsElement graphics;
  private readonly ConversionSettings settings;
  private readonly CodecLocator brushFactory = new CodecLocator();
  /// <summary>
  /// Saved graphics objects, one per PushGraphics. Each PopGraphics releases the current clone and
  /// restores the top entry.
  /// </summary>
  private readonly Stack<GraphicsElement> graphicsStack = new Stack<GraphicsElement>();
  /// <summary>
  /// Saved line widths. Each push is matched by a pop in the paired leave handler, so a nested
  /// scale multiplies the parent's width instead of compounding it.
  /// </summary>
  private readonly Stack<float> lineWidthStack = new Stack<float>();
  /// <summary>
  /// Link references from enclosing paths. ApplyLink falls back to the top entry when an element
  /// has no target of its own.
  /// </summary>
  private Stack<ReferenceBase> referenceStack = new Stack<ReferenceBase>();
  /// <summary>
  /// 1-based page number during the draw pass. BeginRun resets it to 0 and each BeginGroup
  /// increments it.
  /// </summary>
  private int pageIndex;
  /// <summary>
  /// Texts accepted by ShouldVisitText in the whole run. Because it is incremented before
  /// AddAnchoredTexts, it is 1-based when it is matched against anchor tags.
  /// </summary>
  private int textCount;
  /// <summary>
  /// Texts accepted on the current page. It is reset per page and used with pageIndex to pick
  /// picture entries.
  /// </summary>
  private int pageTextCount;
  /// <summary>
  /// Text-box lookups by name. Misses are not stored, and BeginRun does not clear this cache, so
  /// entries survive across runs.
  /// </summary>
  private Dictionary<string, IRenderable> textBoxCache = new Dictionary<string, IRenderable>();
  /// <summary>
  /// Chart lookups keyed by name, then by pageIndex. Only hits are stored, and BeginRun does not
  /// clear this cache.
  /// </summary>
  private Dictionary<string, Dictionary<int, IRenderable>> chartCache = new Dictionary<string, Dictionary<int, IRenderable>>();
  /// <summary>
  /// Per-document copies of the tracer's attribute maps. AssignMissingNames fills in null values
  /// here without touching the tracer's own maps.
  /// </summary>
  private IDictionary<ConfigDocument, IDictionary<string, string>> nameMaps = new Dictionary<ConfigDocument, IDictionary<string, string>>();
  /// <summary>
  /// For each document, maps a field name to the 0-based target index of the first shape that
  /// declared it. ApplyLink turns a named expression into a page link through this map.
  /// </summary>
  private readonly Dictionary<ConfigDocument, Dictionary<string, int>> targetIndexByName = new Dictionary<ConfigDocument, Dictionary<string, int>>();
  /// <summary>
  /// Same keys as targetIndexByName, but it records the 0-based shape index within the page where
  /// the name first appeared.
  /// </summary>
  private readonly Dictionary<ConfigDocument, Dictionary<string, int>> shapeIndexByName = new Dictionary<ConfigDocument, Dictionary<string, int>>();
  /// <summary>
  /// Maps a 1-based target number to a 1-based shape number. Dictionary.Add throws on a repeated
  /// key, so it must be cleared before each PreparePages.
  /// </summary>
  private readonly Dictionary<int, int> pageByTarget = new Dictionary<int, int>();
  /// <summary>
  /// Anchor nodes grouped by their TaggedNode tag. AddAnchoredTexts looks them up by the running
  /// text count.
  /// </summary>
  private Dictionary<int, List<LabeledPriorityNode>> anchorsByTag = new Dictionary<int, List<LabeledPriorityNode>>();
  /// <summary>
  /// Anchor nodes on the current page grouped by resolved name. It is rebuilt per page by
  /// IndexElementsByName.
  /// </summary>
  private Dictionary<string, List<LabeledPriorityNode>> anchorsByName = new Dictionary<string, List<LabeledPriorityNode>>();
  /// <summary>
  /// Every argument seen in PreparePages, grouped by kind and without duplicates. IsKnownExpression
  /// checks field membership here.
  /// </summary>
  private readonly IDictionary<ElementKind5, IList<ItemContainer>> argumentsByKind = new Dictionary<ElementKind5, IList<ItemContainer>>();

  public GraphicsPageRenderer(PresentationDocument document, GraphicsElement graphics, ConversionSettings settings)
    : base(document)
  {
    this.graphics = graphics;
    this.settings = settings;
    // The graphics are configured with the settings before the document prepares to save onto
    // them.
    this.graphics.Context(this.settings);
    if (settings is RenderState8 renderState)
      this.brushFactory.SetCachingEnabled(renderState.GetFlagF());
    document.PrepareSave(this.graphics, settings);
  }

  public BoundedCache<SizedItem> GetListener() => this.listener;

  public void SetListener(BoundedCache<SizedItem> listener) => this.listener = listener;

  /// <summary>
  /// Threshold used by TryAcquireRun. With 1, the runCount check lets two acquisitions through: the
  /// first goes 0 to 1, the second goes 1 to 2, and a third sees 2 &gt; 1 and is refused.
  /// </summary>
  public int Order() => 1;

  public void OnPageSaved(int page)
  {
  }

  /// <summary>
  /// Draws the whole document. Exceptions thrown during drawing go to listener.OnError and are not
  /// rethrown. If no run slot is free, it only logs and returns, and in that case the listener is
  /// not closed.
  /// </summary>
  public void Refresh()
  {
    if (!this.TryAcquireRun())
    {
      TraceLog.WriteEntry(StringDecoder2.GetString(1580695555), (object) this);
      return;
    }
    try
    {
      try
      {
        TraceLog.WriteEntry(StringDecoder2.GetString(1580695570), (object) this);
        // The timestamped trace lines are written only while the tracer reports it is locked.
        if (this.GetTracer().GetIsLocked())
          TraceLog.WriteEntry(DateTime.Now.ToString() + StringDecoder2.GetString(1581224301), (object) this);
        this.BeginRun();
        // Nesting is counted again from zero because PreparePages, called inside BeginRun, used
        // the same counter.
        this.GetTracer().ResetNesting();
        // 1-based shape number running across all pages. It must advance exactly like the counter
        // in PreparePages so that AnnotationId values match the recorded target indices.
        int counter = 1;
        // One list of recorded items per page. The first list is dropped at each new page after
        // the first, so pages[0] is always the list for the page being drawn.
        List<List<SizedItem>> pages = ((RecordingGraphics) this.graphics).GetPages();
        for (int page = 0; page < DocumentPages.GetPageCount(); ++page)
        {
          // The run stops early once the listener's CanWrite returns true, and it is checked again
          // before every shape.
          if (this.listener.CanWrite())
            break;
          DocumentPages.SelectPage(page + 1);
          this.BeginGroup();
          if (page > 0)
            pages.RemoveAt(0);
          for (int shape = 0; shape < DocumentPages.GetShapeCount(); ++shape)
          {
            if (this.listener.CanWrite())
              break;
            DocumentPages.SelectShape(shape + 1);
            // Visits the current shape. The visitor callbacks below draw into graphics, and the
            // recording graphics append what was drawn to pages[0].
            this.GetTracer().GetCurrentOtherStack().Value.Accept(this);
            if (pages[0].Count > 0)
              this.listener.Write(new AnnotationId(counter), pages[0][0], string.Format(StringDecoder2.GetString(1581224193), (object) (page + 1), (object) (shape + 1), (object) counter), (object) this);
            pages[0].Clear();
            if (this.GetTracer().GetIsLocked())
              TraceLog.WriteEntry(DateTime.Now.ToString() + StringDecoder2.GetString(1581227577) + page.ToString() + StringDecoder2.GetString(1581227720) + shape.ToString(), (object) this);
            ++counter;
            this.GetTracer().IncrementNesting();
            // Both loops stop once the tracer's nesting limit is exceeded, which also ends the
            // page loop below.
            if (this.GetTracer().IsNestingExceeded())
              break;
          }
          this.EndGroup();
          if (this.GetTracer().IsNestingExceeded())
            break;
        }
        this.EndRun();
      }
      catch (Exception ex)
      {
        this.listener.OnError(ex);
      }
    }
    finally
    {
      // Cleanup runs whether drawing succeeded, failed or stopped early: the tracer's stack goes
      // back to this thread, the thread entry is removed and the listener is closed.
      this.GetTracer().MoveStackToCurrentThread();
      this.GetTracer().RemoveCurrentThread();
      if (this.GetTracer().GetIsLocked())
      {
        DateTime now = DateTime.Now;
        TraceLog.WriteEntry(now.ToString() + StringDecoder2.GetString(1581224421), (object) this);
      }
      this.listener.Close();
      TraceLog.WriteEntry(StringDecoder2.GetString(1580695555), (object) this);
    }
  }

  /// <summary>
  /// Takes a run slot. The check before the lock is a quick refusal, and the check inside the lock
  /// decides. If the thread is interrupted while waiting for the lock, the loop simply tries again.
  /// </summary>
  private bool TryAcquireRun()
  {
    if (this.runCount > this.Order())
      return false;
    while (true)
    {
      try
      {
        lock (this.syncRoot)
        {
          if (this.runCount > this.Order())
            return false;
          ++this.runCount;
          return true;
        }
      }
      catch (ThreadInterruptedException)
      {
      }
    }
  }

  /// <summary>
  /// Resets everything that a previous run filled, then prepares names and targets, and only then
  /// fills the background, so drawing starts from fresh maps.
  /// </summary>
  internal override void BeginRun()
  {
    if (this.graphics is ICanvas canvas)
      canvas.Reset();
    this.nameMaps.Clear();
    // Each document's attribute map is copied only once, even if the tracer reports it more than
    // once.
    foreach (KeyValuePair<ConfigDocument, IDictionary<string, string>> entry in this.GetTracer().GetAttributeMaps())
    {
      if (!this.nameMaps.ContainsKey(entry.Key))
        this.nameMaps.Add(entry.Key, (IDictionary<string, string>) new Dictionary<string, string>(this.GetTracer().GetAttributeMaps()[entry.Key]));
    }
    this.targetIndexByName.Clear();
    this.shapeIndexByName.Clear();
    this.pageByTarget.Clear();
    this.anchorsByTag.Clear();
    this.referenceStack.Clear();
    this.argumentsByKind.Clear();
    this.textCount = 0;
    this.pageIndex = 0;
    // Must follow the clears above, because PreparePages adds to pageByTarget with Add and would
    // throw on keys left from an earlier run.
    this.PreparePages();
    this.graphics.FillBackground();
  }

  internal override void EndRun()
  {
    this.graphics.SaveAndClose();
    FontCache6.GetInstance().Clear();
  }

  /// <summary>
  /// Starts a page: the canvas opens a page, the page number advances and the per-page text count
  /// and name anchors are rebuilt.
  /// </summary>
  internal override void BeginGroup()
  {
    if (this.graphics is ICanvas)
      ((ICanvas) this.graphics).StartPage();
    ++this.pageIndex;
    this.ResetPageState();
    this.IndexElementsByName();
  }

  private void ResetPageState()
  {
    this.pageTextCount = 0;
    this.anchorsByName.Clear();
  }

  /// <summary>
  /// Only for hyperlink output. It groups the current document's pending anchor nodes by name,
  /// using the expression's own name when it has one and otherwise the mapped name. Nodes whose
  /// name resolves to null or empty are skipped.
  /// </summary>
  private void IndexElementsByName()
  {
    IList<LabeledPriorityNode> nodes;
    if (!(this.graphics is HyperlinkCanvas) || !this.GetTracer().GetPendingLists().TryGetValue(this.GetTracer().GetCurrentStack().Value, out nodes))
      return;
    foreach (LabeledPriorityNode node in nodes)
    {
      NamedExpression expression = node.GetTarget() as NamedExpression;
      if (expression == null)
        continue;
      string name = expression.GetExpression() != null ? expression.GetExpression().name : this.LookupMappedName(expression.GetName());
      if (string.IsNullOrEmpty(name))
        continue;
      List<LabeledPriorityNode> list;
      if (!this.anchorsByName.TryGetValue(name, out list))
      {
        list = new List<LabeledPriorityNode>();
        this.anchorsByName.Add(name, list);
      }
      list.Add(node);
    }
  }

  /// <summary>
  /// Ends a page by flushing the canvas. For canvases without ICanvas there is nothing to do.
  /// </summary>
  internal override void EndGroup()
  {
    if (this.graphics is ICanvas)
      ((ICanvas) this.graphics).Flush();
  }

  /// <summary>
  /// Walks the pages and shapes exactly as Refresh does, so each shape gets the same counter in
  /// both passes. For each shape it assigns missing names and records arguments and link targets.
  /// After that it releases the tracer's source and forces a full garbage collection, running
  /// finalizers between two collections.
  /// </summary>
  private void PreparePages()
  {
    int counter = 1;
    this.GetTracer().ResetNesting();
    for (int page = 0; page < DocumentPages.GetPageCount(); ++page)
    {
      DocumentPages.SelectPage(page + 1);
      this.IndexElementsByKey();
      for (int shape = 0; shape < DocumentPages.GetShapeCount(); ++shape)
      {
        DocumentPages.SelectShape(shape + 1);
        // counter - 1 is the 0-based target index. For example, the fourth shape of the run gets
        // target index 3 and is registered as target 4.
        this.RegisterPage(shape, counter - 1);
        ++counter;
        this.GetTracer().IncrementNesting();
        if (this.GetTracer().IsNestingExceeded())
          break;
      }
      if (this.GetTracer().IsNestingExceeded())
        break;
    }
    this.GetTracer().ReleaseSource();
    GC.Collect();
    GC.WaitForPendingFinalizers();
    GC.Collect();
  }

  /// <summary>
  /// Only for hyperlink output. It groups the current document's pending nodes whose target is a
  /// TaggedNode by tag, and skips a node that is already in its tag's list.
  /// </summary>
  internal void IndexElementsByKey()
  {
    IList<LabeledPriorityNode> nodes;
    if (!(this.graphics is HyperlinkCanvas) || !this.GetTracer().GetPendingLists().TryGetValue(this.GetTracer().GetCurrentStack().Value, out nodes))
      return;
    foreach (LabeledPriorityNode node in nodes)
    {
      if (node.GetTarget() is TaggedNode)
      {
        int tag = ((TaggedNode) node.GetTarget()).GetTag();
        List<LabeledPriorityNode> list = (List<LabeledPriorityNode>) null;
        if (!this.anchorsByTag.TryGetValue(tag, out list))
        {
          list = new List<LabeledPriorityNode>();
          this.anchorsByTag.Add(tag, list);
        }
        if (!list.Contains(node))
          list.Add(node);
      }
    }
  }

  /// <summary>
  /// Names must be assigned before CollectArguments, because that step keys field positions by the
  /// assigned or mapped name.
  /// </summary>
  internal void RegisterPage(int shapeIndex, int targetIndex)
  {
    this.AssignMissingNames(ElementKind5.Expression);
    this.AssignMissingNames(ElementKind5.Field);
    this.CollectArguments(targetIndex, shapeIndex);
    if (this.graphics is HyperlinkCanvas)
    {
      // A 10-by-10 target at the page origin is added for the 1-based target number when the
      // tracer has a reference to it. A second one is added when the shape declares field
      // arguments, so a shape can get two.
      if (this.GetTracer().HasReference(targetIndex + 1))
        ((HyperlinkCanvas) this.graphics).AddTarget(targetIndex + 1, new RectangleF(0.0f, 0.0f, 10f, 10f));
      KeyValuePair<int, ConfigEntry2> entry = this.GetTracer().GetCurrentOtherStack();
      if (entry.Value.GetResources().GetArgumentsByKind().ContainsKey(ElementKind5.Field))
        ((HyperlinkCanvas) this.graphics).AddTarget(targetIndex + 1, new RectangleF(0.0f, 0.0f, 10f, 10f));
    }
    this.pageByTarget.Add(targetIndex + 1, shapeIndex + 1);
  }

  /// <summary>
  /// Gives generated names only to items of the given kind in the current shape's resources. For an
  /// expression without an inner expression, or for a named field, the name-map entry is filled
  /// only when its key exists with a null value. An expression whose inner expression has an empty
  /// name gets the generated name written onto it, and a field with an empty name gets one
  /// directly.
  /// </summary>
  private void AssignMissingNames(ElementKind5 kind)
  {
    KeyValuePair<int, ConfigEntry2> entry = this.GetTracer().GetCurrentOtherStack();
    if (!entry.Value.GetResources().GetArgumentsByKind().ContainsKey(kind))
      return;
    entry = this.GetTracer().GetCurrentOtherStack();
    foreach (ItemContainer argument in entry.Value.GetResources().GetArgumentsByKind()[kind])
    {
      switch (kind)
      {
        case ElementKind5.Expression:
          NamedExpression expression = ((ElementWrapper) argument).GetTarget() as NamedExpression;
          if (expression != null)
          {
            string key = expression.GetName();
            if (expression.GetExpression() == null && this.nameMaps.ContainsKey(this.GetTracer().GetCurrentStack().Value) && this.nameMaps[this.GetTracer().GetCurrentStack().Value].ContainsKey(key))
            {
              if (this.nameMaps[this.GetTracer().GetCurrentStack().Value][key] == null)
                this.nameMaps[this.GetTracer().GetCurrentStack().Value][key] = this.GenerateUniqueName();
              continue;
            }
            if (expression.GetExpression() != null)
            {
              if (string.IsNullOrEmpty(expression.GetExpression().name))
              {
                expression.GetExpression().name = this.GenerateUniqueName();
                continue;
              }
              continue;
            }
            continue;
          }
          continue;
        case ElementKind5.Field:
          if (string.IsNullOrEmpty(argument.name))
          {
            argument.name = this.GenerateUniqueName();
            continue;
          }
          if (this.nameMaps.ContainsKey(this.GetTracer().GetCurrentStack().Value) && this.nameMaps[this.GetTracer().GetCurrentStack().Value].ContainsKey(argument.name))
          {
            string key = argument.name;
            if (this.nameMaps[this.GetTracer().GetCurrentStack().Value][key] == null)
            {
              this.nameMaps[this.GetTracer().GetCurrentStack().Value][key] = this.GenerateUniqueName();
              continue;
            }
            continue;
          }
          continue;
        default:
          continue;
      }
    }
  }

  /// <summary>
  /// Builds a candidate from a fixed prefix plus the tracer's next suffix for that prefix, and
  /// tries again while the candidate is already a key in the current document's name map.
  /// </summary>
  private string GenerateUniqueName()
  {
    string name;
    do
    {
      name = StringDecoder2.GetString(1580565994) + this.GetTracer().NextSuffixFor(StringDecoder2.GetString(1580565994));
    }
    while (this.nameMaps.ContainsKey(this.GetTracer().GetCurrentStack().Value) && this.nameMaps[this.GetTracer().GetCurrentStack().Value].ContainsKey(name));
    return name;
  }

  /// <summary>
  /// Adds each of the current shape's arguments to argumentsByKind once. For fields, it also
  /// records where the name first appeared. The mapped name is used when it exists and the raw name
  /// otherwise, and later shapes with the same name do not overwrite the first record.
  /// </summary>
  private void CollectArguments(int targetIndex, int shapeIndex)
  {
    KeyValuePair<int, ConfigEntry2> entry = this.GetTracer().GetCurrentOtherStack();
    foreach (ElementKind5 kind in entry.Value.GetResources().GetArgumentsByKind().Keys)
    {
      IList<ItemContainer> arguments;
      if (!this.argumentsByKind.TryGetValue(kind, out arguments))
      {
        List<ItemContainer> created = new List<ItemContainer>();
        this.argumentsByKind.Add(kind, (IList<ItemContainer>) created);
        arguments = created;
      }
      foreach (ItemContainer argument in this.GetTracer().GetCurrentOtherStack().Value.GetResources().GetArgumentsByKind()[kind])
      {
        if (!arguments.Contains(argument))
          arguments.Add(argument);
        if (kind == ElementKind5.Field)
        {
          string fieldName = this.LookupMappedName(argument.name) ?? argument.name;
          ConfigDocument document = this.GetTracer().GetCurrentStack().Value;
          Dictionary<string, int> dictionary;
          if (!this.targetIndexByName.TryGetValue(document, out dictionary))
          {
            dictionary = new Dictionary<string, int>();
            this.targetIndexByName.Add(document, dictionary);
          }
          if (!dictionary.ContainsKey(fieldName))
            dictionary.Add(fieldName, targetIndex);
          if (!this.shapeIndexByName.TryGetValue(document, out dictionary))
          {
            dictionary = new Dictionary<string, int>();
            this.shapeIndexByName.Add(document, dictionary);
          }
          if (!dictionary.ContainsKey(fieldName))
            dictionary.Add(fieldName, shapeIndex);
        }
      }
    }
  }

  /// <summary>
  /// Returns null when the current document has no map or the name is not a key. It also returns
  /// null when the key is mapped to null, so callers that use ?? fall back to the raw name in every
  /// one of these cases.
  /// </summary>
  private string LookupMappedName(string name)
  {
    KeyValuePair<int, ConfigDocument> current = this.GetTracer().GetCurrentStack();
    return !this.nameMaps.ContainsKey(current.Value) ? (string) null : (!this.nameMaps[this.GetTracer().GetCurrentStack().Value].ContainsKey(name) ? (string) null : this.nameMaps[this.GetTracer().GetCurrentStack().Value][name]);
  }

  /// <summary>
  /// Saves the current graphics and continues on a clone, so transforms and clips set afterwards
  /// are undone by PopGraphics.
  /// </summary>
  private void PushGraphics()
  {
    this.graphicsStack.Push(this.graphics);
    this.graphics = this.graphics.Clone4();
  }

  private void PopGraphics()
  {
    this.graphics.Release();
    this.graphics = this.graphicsStack.Pop();
  }

  /// <summary>
  /// Accepts a text element. If the graphics are not IState, the element is refused without
  /// changing any counter. Otherwise both text counters rise before validation, so a refused
  /// element still uses up a count. On success it applies the paper scale, adds anchors and pushes
  /// the line width and graphics, which OnText pops in reverse order.
  /// </summary>
  internal override bool ShouldVisitText(SizedElement element)
  {
    if (!(this.graphics is IState state))
      return false;
    ResourceRegistry4 cursor = DocumentPages.GetCursor();
    ConversionSettings currentSettings = this.settings;
    object[] arguments = new object[2] { (object) cursor, (object) currentSettings };
    if (!(bool) ResourceLoader7.GetInstance().Invoke(ResourceLoader7.GetToken(), "H>.,0Ci+'T", arguments))
      DocumentPages.ApplyRestrictions();
    ++this.textCount;
    ++this.pageTextCount;
    float height = (float) element.GetHeight();
    float width = (float) element.GetWidth();
    Size size = this.GetPaperSize(element);
    // The paper size is multiplied by 72 and divided by 25400. For example, a paper width of 25400
    // gives 72.
    double paperWidth = (double) size.Width * 72.0 / 25400.0;
    double paperHeight = (double) size.Height * 72.0 / 25400.0;
    double horizontalScale = paperWidth / (double) height;
    double verticalScale = paperHeight / (double) width;
    // The smaller ratio is taken so the element fits both ways. For example, ratios of 0.5 and 0.8
    // give a scale of 0.5, which applies to both axes.
    double scale = Math.Min(horizontalScale, verticalScale);
    float scaledHeight = (float) ((double) element.GetHeight() * scale);
    float scaledWidth = (float) ((double) element.GetWidth() * scale);
    if (!state.Validate(scaledHeight, scaledWidth))
      return false;
    this.graphics.Scale(scale, scale);
    this.AddAnchoredTexts();
    this.AddNamedAnchors(element.name);
    this.lineWidthStack.Push(this.graphics.GetLineWidth());
    this.PushGraphics();
    return true;
  }

  /// <summary>
  /// Not cached, because the result depends on both the page number and the page's text count.
  /// </summary>
  private IRenderable FindPictureEntry(string name)
  {
    EntryCollection2 entries = DocumentPages.GetPictureRaw(this.pageIndex, this.pageTextCount);
    return entries == null ? (IRenderable) null : entries.Find(name);
  }

  private GroupNode3 FindPictureGroup(string name)
  {
    GroupNode3 group = this.FindPictureEntry(name) as GroupNode3;
    return group != null && group.GetChildCount() != 0 ? group : (GroupNode3) null;
  }

  /// <summary>
  /// Looks in the cache first, then in the current page's chart entries. Only a hit is stored,
  /// under its name and the current page number, so a missed name is searched again on every call.
  /// </summary>
  private IRenderable FindChartEntry(string name)
  {
    IRenderable entry;
    Dictionary<int, IRenderable> dictionary;
    if (this.chartCache.TryGetValue(name, out dictionary) && dictionary.TryGetValue(this.pageIndex, out entry))
      return entry;
    EntryCollection2 entries = DocumentPages.GetChartRaw(this.pageIndex);
    if (entries == null)
      return (IRenderable) null;
    IRenderable found = entries.Find(name);
    if (found == null)
      return (IRenderable) null;
    if (dictionary == null)
    {
      dictionary = new Dictionary<int, IRenderable>();
      this.chartCache.Add(name, dictionary);
    }
    dictionary.Add(this.pageIndex, found);
    return found;
  }

  private GroupNode3 FindChartGroup(string name)
  {
    GroupNode3 group = this.FindChartEntry(name) as GroupNode3;
    return group != null && group.GetChildCount() != 0 ? group : (GroupNode3) null;
  }

  /// <summary>
  /// Caches by name only, for all pages. On a miss it searches the raw text boxes and stores the
  /// hit.
  /// </summary>
  private IRenderable FindTextBoxEntry(string name)
  {
    IRenderable entry;
    if (this.textBoxCache.TryGetValue(name, out entry))
      return entry;
    EntryCollection2 entries = DocumentPages.GetTextBoxRaw();
    if (entries == null)
      return (IRenderable) null;
    IRenderable found = entries.Find(name);
    if (found == null)
      return (IRenderable) null;
    this.textBoxCache.Add(name, found);
    return entries.Find(name);
  }

  /// <summary>
  /// Like FindPictureGroup and FindChartGroup, it returns null for an empty group as well as for a
  /// missing one.
  /// </summary>
  private GroupNode3 FindTextBoxGroup(string name)
  {
    GroupNode3 group = this.FindTextBoxEntry(name) as GroupNode3;
    return group != null && group.GetChildCount() != 0 ? group : (GroupNode3) null;
  }

  /// <summary>
  /// Finds a paper description under a fixed key, trying the picture, then the chart, then the
  /// text-box entries, and takes the group's first EnumBase child. When none is found, or it is
  /// empty, the paper is estimated from the element: height and width are multiplied by 0.75,
  /// converted, and matched to the closest registered size.
  /// </summary>
  private Size GetPaperSize(SizedElement rect)
  {
    GroupNode3 group = this.FindPictureGroup(StringDecoder2.GetString(1580242939));
    if (group == null)
    {
      group = this.FindChartGroup(StringDecoder2.GetString(1580242939));
      if (group == null)
        group = this.FindTextBoxGroup(StringDecoder2.GetString(1580242939));
    }
    int width = 0;
    int height = 0;
    EnumBase paper = group == null ? (EnumBase) null : this.FindFirstEnum(group);
    if (paper == null || paper.GetChildCount() == 0)
    {
      width = (int) UnitConversion.PointsToHundredthsOfMillimeter((float) rect.GetHeight() * 0.75f);
      height = (int) UnitConversion.PointsToHundredthsOfMillimeter((float) rect.GetWidth() * 0.75f);
      paper = PageSizeRegistry.PaperSize.FindClosest(new Size(width, height));
    }
    Size size;
    if (object.ReferenceEquals((object) paper, (object) PageSizeRegistry.PaperSize.Unknown))
    {
      // Orders the two values to match the element's orientation. For example, an element of
      // height 800 and width 600 with width 21000 and height 29700 gives 200 × -8700 < 0, so the
      // result is (29700, 21000). Equal sides also give 0 and take the swapped order.
      size = ((double) rect.GetHeight() - (double) rect.GetWidth()) * (double) (width - height) > 0.0 ? new Size(width, height) : new Size(height, width);
    }
    else
    {
      width = this.GetDimension(paper, StringDecoder2.GetString(1580242819));
      height = this.GetDimension(paper, StringDecoder2.GetString(1580242868));
      // If either dimension cannot be read, the paper is looked up by the group's name instead,
      // falling back to A4.
      if (width == 0 || height == 0)
      {
        paper = PageSizeRegistry.PaperSize.FromName(group.Name());
        if (paper == null)
          paper = PageSizeRegistry.PaperSize.A4;
        width = this.GetDimension(paper, StringDecoder2.GetString(1580242819));
        height = this.GetDimension(paper, StringDecoder2.GetString(1580242868));
      }
      size = ((double) rect.GetHeight() - (double) rect.GetWidth()) * (double) (width - height) > 0.0 ? new Size(width, height) : new Size(height, width);
    }
    return size;
  }

  /// <summary>
  /// Reads a numeric dimension from the first child under the given key. A ConfigItem is parsed
  /// directly, and an XmlWrapper names a FontObject found by the same picture, chart, text-box
  /// search, whose content is parsed. A missing or empty child, a non-default kind or any other
  /// child type gives 0. int.Parse throws FormatException on non-numeric text.
  /// </summary>
  private int GetDimension(EnumBase paper, string key)
  {
    NodeGroup3 values = paper.FindChildByName(key) as NodeGroup3;
    if (values == null || values.GetChildCount() == 0)
      return 0;
    int dimension;
    switch (values[0])
    {
      case ConfigItem _:
        dimension = !(((ConfigItem) values[0]).GetKind() != ConfigKind.Default) ? int.Parse(((ConfigItem) values[0]).GetText()) : 0;
        break;
      case XmlWrapper _:
        XmlWrapper reference = (XmlWrapper) values[0];
        FontObject font = this.FindPictureEntry(reference.Name()) as FontObject;
        if (font == null)
        {
          font = this.FindChartEntry(reference.Name()) as FontObject;
          if (font == null)
            font = this.FindTextBoxEntry(reference.Name()) as FontObject;
        }
        dimension = font == null || font.GetChildContent().GetKind() != ConfigKind.Default ? 0 : int.Parse(font.GetChildContent().GetText());
        break;
      default:
        dimension = 0;
        break;
    }
    return dimension;
  }

  private EnumBase FindFirstEnum(GroupNode3 group)
  {
    int index = 0;
    while (index < group.GetChildCount())
    {
      if (!(group[index] is EnumBase found))
        ++index;
      else
        return found;
    }
    return (EnumBase) null;
  }

  /// <summary>
  /// Closes a text accepted by ShouldVisitText: it commits the state, then undoes the graphics push
  /// and the line-width push in reverse order.
  /// </summary>
  internal override void OnText(SizedElement rect)
  {
    if (!(this.graphics is IState state))
      return;
    state.Commit();
    this.PopGraphics();
    this.graphics.SetLineWidth(this.lineWidthStack.Pop());
  }

  /// <summary>
  /// Applies the path's transform and clip to the current graphics. The line width is always
  /// pushed, but the graphics are pushed only when a matrix or clip exists, and OnLeavePath tests
  /// the same condition so the pops stay paired.
  /// </summary>
  internal override void OnEnterPath(ConstraintCarrier carrier)
  {
    if (carrier.GetMatrix() != (MatrixWrapper) null)
      this.graphics.SetTransform(MatrixConverter.ToMatrix(carrier.GetMatrix().AsNativeMatrix()));
    if (carrier.GetClip() != null)
    {
      GraphicsPathBuilder builder = new GraphicsPathBuilder();
      try
      {
        carrier.GetClip().BuildPath(builder);
        // The clip path is brought into page space only when the builder reports a transform that
        // is not the identity.
        if (builder.GetTransform() != null && !builder.GetTransform().IsIdentity)
          builder.GetPrimaryPath().Transform(builder.GetTransform());
        this.graphics.SetClip(builder.GetPrimaryPath());
      }
      finally
      {
        ((IDisposable) builder).Dispose();
      }
    }
    this.lineWidthStack.Push(this.graphics.GetLineWidth());
    if (carrier.GetMatrix() != (MatrixWrapper) null || carrier.GetClip() != null)
      this.PushGraphics();
    // The child's width is the parent's width times the path scale. For example, 2 × 1.5 = 3.
    this.graphics.SetLineWidth(this.lineWidthStack.Peek() * carrier.GetScale());
    if (carrier.GetTarget() == null)
      return;
    this.referenceStack.Push(carrier.GetTarget());
  }

  /// <summary>
  /// The reference is popped before ApplyLink, so a path without its own target takes the link of
  /// the nearest enclosing path that has one.
  /// </summary>
  internal override void OnLeavePath(ConstraintCarrier carrier)
  {
    if (carrier.GetTarget() != null)
      this.referenceStack.Pop();
    this.ApplyLink(carrier.GetTarget());
    this.AddNamedAnchors(carrier.name);
    if (carrier.GetMatrix() != (MatrixWrapper) null || carrier.GetClip() != null)
      this.PopGraphics();
    this.graphics.SetLineWidth(this.lineWidthStack.Pop());
  }

  /// <summary>
  /// Draws a shape's fill and then its stroke. It returns false, with nothing pushed, when there is
  /// no geometry. The line width pushed here is popped by OnImage.
  /// </summary>
  internal override bool DrawShape(ShapeLayer2 shape)
  {
    if (shape.GetGeometry() == null)
      return false;
    GraphicsPath clipPath = null;
    if (shape.GetClip() != null)
    {
      GraphicsPathBuilder clipBuilder = new GraphicsPathBuilder();
      try
      {
        shape.GetClip().BuildPath(clipBuilder);
        if (clipBuilder.GetTransform() != null && !clipBuilder.GetTransform().IsIdentity)
          clipBuilder.GetPrimaryPath().Transform(clipBuilder.GetTransform());
        // The clip is cloned so it stays usable after the builder is disposed in the finally
        // block.
        clipPath = (GraphicsPath) clipBuilder.GetPrimaryPath().Clone();
      }
      finally
      {
        ((IDisposable) clipBuilder).Dispose();
      }
    }
    // A secondary path is requested only when the shape has a non-empty dash pattern. When
    // present, it is used as the stroke outline.
    GraphicsPathBuilder builder = new GraphicsPathBuilder(false, shape.DashPattern() != null && shape.DashPattern().Length != 0);
    try
    {
      shape.GetGeometry().BuildPath(builder);
      if (builder.GetTransform() != null && !builder.GetTransform().IsIdentity)
      {
        builder.GetPrimaryPath().Transform(builder.GetTransform());
        if (builder.GetSecondaryPath() != null)
          builder.GetSecondaryPath().Transform(builder.GetTransform());
      }
      this.lineWidthStack.Push(this.graphics.GetLineWidth());
      this.graphics.SetLineWidth(this.lineWidthStack.Peek() * shape.GetScale());
      if (shape.GetStroke() != null)
      {
        // The caps and join are converted between enum types by name through Enum.Parse, which
        // throws ArgumentException if a name has no match.
        this.graphics.GetOutlinePen().StartCap = (LineCap) Enum.Parse(typeof(LineCap), shape.InnerPaint().ToString());
        this.graphics.GetOutlinePen().EndCap = (LineCap) Enum.Parse(typeof(LineCap), shape.OuterPaint().ToString());
        // A square dash cap has no DashCap equivalent, so it is drawn flat with the dash offset
        // moved by 0.5.
        this.graphics.GetOutlinePen().DashCap = shape.Transform() == LineCapStyle2.Square ? DashCap.Flat : (DashCap) Enum.Parse(typeof(DashCap), shape.Transform().ToString());
        this.graphics.GetOutlinePen().DashOffset = shape.Opacity() + (shape.Transform() == LineCapStyle2.Square ? 0.5f : 0f);
        this.graphics.GetOutlinePen().LineJoin = (LineJoin) Enum.Parse(typeof(LineJoin), shape.ClipSettings().ToString());
        this.graphics.GetOutlinePen().MiterLimit = shape.MiterLimit();
        float[] dashes = GraphicsPageRenderer.BuildDashPattern(shape.DashPattern(), shape.Transform());
        if (dashes != null)
        {
          this.graphics.GetOutlinePen().DashPattern = dashes;
        }
        else
        {
          this.graphics.GetOutlinePen().DashStyle = DashStyle.Solid;
          this.graphics.GetOutlinePen().DashOffset = 0f;
          this.graphics.GetOutlinePen().DashCap = DashCap.Flat;
        }
      }
      GraphicsPath outline = builder.GetSecondaryPath() == null ? builder.GetPrimaryPath() : builder.GetSecondaryPath();
      // The pen width is set before the bounds are measured, so stroked shapes get bounds that
      // include the stroke. Unstroked shapes are measured with width 0.
      this.graphics.GetOutlinePen().Width = shape.GetStroke() == null ? 0f : shape.LineWidth();
      RectangleF bounds = outline.GetBounds((Matrix) null, this.graphics.GetOutlinePen());
      this.graphics.SetAltFillBrush(shape.GetOpacityMask() == null ? null : this.brushFactory.CreateBrush(shape.GetOpacityMask(), bounds));
      if (shape.GetFill() != null)
      {
        this.graphics.SetFillBrush(this.brushFactory.CreateBrush(shape.GetFill(), bounds));
        this.graphics.FillOutline(builder.GetPrimaryPath());
        // Each paint step is followed by DrawPath with the shape's matrix, or none, and the clip
        // taken above.
        this.graphics.DrawPath(shape.GetMatrix() == (MatrixWrapper) null ? null : MatrixConverter.ToMatrix(shape.GetMatrix().AsNativeMatrix()), clipPath);
      }
      if (shape.GetStroke() != null && shape.LineWidth() > 0f)
      {
        this.graphics.SetFillBrush(this.brushFactory.CreateBrush(shape.GetStroke(), bounds));
        this.graphics.GetOutlinePen().Width = shape.LineWidth();
        this.graphics.DrawOutline(outline);
        this.graphics.DrawPath(shape.GetMatrix() == (MatrixWrapper) null ? null : MatrixConverter.ToMatrix(shape.GetMatrix().AsNativeMatrix()), clipPath);
      }
      this.ApplyLink(shape.GetTarget());
      this.AddNamedAnchors(shape.name);
    }
    finally
    {
      if (builder != null)
        ((IDisposable) builder).Dispose();
    }
    return true;
  }

  /// <summary>
  /// Pops the line width that DrawShape pushed.
  /// </summary>
  internal override void OnImage(ShapeLayer2 shape)
  {
    this.graphics.SetLineWidth(this.lineWidthStack.Pop());
  }

  /// <summary>
  /// Draws a text run group. An odd index sets the flag passed to DrawText, and a visible group
  /// with that flag throws ArgumentException. The simulation tag chooses the font style. After
  /// layout, an empty run list returns before anything is pushed.
  /// </summary>
  internal override void OnEnterGroup(PositionedItem item)
  {
    GraphicsPath clipPath = null;
    if (item.GetClip() != null)
    {
      GraphicsPathBuilder builder = new GraphicsPathBuilder();
      try
      {
        item.GetClip().BuildPath(builder);
        if (builder.GetTransform() != null && !builder.GetTransform().IsIdentity)
          builder.GetPrimaryPath().Transform(builder.GetTransform());
        clipPath = (GraphicsPath) builder.GetPrimaryPath().Clone();
      }
      finally
      {
        ((IDisposable) builder).Dispose();
      }
    }
    bool obfuscated = item.GetIndex() % 2 == 1;
    string name = item.GetName();
    if (name.StartsWith(StringDecoder2.GetString(1581224346)))
      name = name.Length == 2 ? string.Empty : name.Substring(2);
    name = SvgParser.NormalizeText(name);
    FontStyle fontStyle = FontStyle.Regular;
    switch (item.GetTag())
    {
      case FontSimulation.ItalicSimulation:
        fontStyle = FontStyle.Italic;
        break;
      case FontSimulation.BoldSimulation:
        fontStyle = FontStyle.Bold;
        break;
      case FontSimulation.BoldItalicSimulation:
        fontStyle = FontStyle.Bold | FontStyle.Italic;
        break;
    }
    if (item.IsVisible() & obfuscated)
      throw new ArgumentException(StringDecoder2.GetString(1581224365));
    TextFont font = new TextFont(item.GetOffsetX(), fontStyle, item.GetConfig().GetFontName());
    this.graphics.SetTransformState(new FontAdapter(font));
    bool hasAppearance = this.settings is IVisibility && ((IVisibility) this.settings).GetFlagE();
    TextRunLayout layout = new TextRunLayout(name, item.GetEntries(), new PointF(item.GetOffsetY(), item.GetOffsetZ()), font, item.IsVisible(), obfuscated, this.settings.IsSupported(), hasAppearance);
    layout.Layout();
    IList<TextRunLayout2> runs = layout.GetItems();
    if (runs.Count == 0)
      return;
    if (!item.IsVisible())
    {
      this.lineWidthStack.Push(this.graphics.GetLineWidth());
      this.PushGraphics();
      this.graphics.SetLineWidth(this.lineWidthStack.Peek() * item.GetScale());
      for (int index = 0; index < runs.Count; ++index)
      {
        Matrix transform = (Matrix) null;
        if (item.GetMatrix() != (MatrixWrapper) null)
          transform = MatrixConverter.ToMatrix(item.GetMatrix().AsNativeMatrix());
        TextRunLayout2 run = runs[index];
        RectangleF bounds = new RectangleF(item.GetOffsetY(), item.GetOffsetZ() - run.GetSource().GetAscent(), run.GetTotalLength(), run.GetSource().GetAscent() + run.GetSource().GetDescent());
        this.graphics.SetFillBrush(this.brushFactory.CreateBrush(item.GetBrush(), bounds));
        PointF origin = run.GetOrigin();
        this.graphics.DrawText(run.GetText() ?? string.Empty, (double) origin.X, (double) origin.Y, run.GetTotalLength(), (ChannelData) run.Build(!hasAppearance && !this.settings.IsSupported()), obfuscated);
        this.graphics.DrawPath(transform, clipPath);
      }
      this.PopGraphics();
      this.graphics.SetLineWidth(this.lineWidthStack.Pop());
      this.ApplyLink(item.GetTarget());
      this.AddNamedAnchors(item.name);
    }
    else
    {
      // Visible branch: the group's offset is folded into the transform, so the clip is shifted
      // back by the same offset to stay in place.
      Matrix transform = item.GetMatrix() == (MatrixWrapper) null ? new Matrix() : MatrixConverter.ToMatrix(item.GetMatrix().AsNativeMatrix());
      transform.Translate(item.GetOffsetY(), item.GetOffsetZ());
      this.graphics.SetTransform(transform);
      if (clipPath != null)
        clipPath.Transform(new Matrix(1f, 0f, 0f, 1f, -item.GetOffsetY(), -item.GetOffsetZ()));
      this.graphics.SetClip(clipPath);
      this.lineWidthStack.Push(this.graphics.GetLineWidth());
      this.PushGraphics();
      this.graphics.SetLineWidth(this.lineWidthStack.Peek() * item.GetScale());
      for (int index = 0; index < runs.Count; ++index)
      {
        TextRunLayout2 run = runs[index];
        PointF origin = run.GetOrigin();
        // Each run is drawn at 0,0 and placed by a quarter-turn rotation combined with a
        // translation to the run's origin.
        Matrix runTransform = new Matrix(0f, -1f, 1f, 0f, origin.X, origin.Y);
        RectangleF bounds = new RectangleF(item.GetOffsetY(), item.GetOffsetZ() - item.GetOffsetX(), run.GetTotalLength(), run.GetSource().GetAscent() + run.GetSource().GetDescent());
        this.graphics.SetFillBrush(this.brushFactory.CreateBrush(item.GetBrush(), bounds));
        this.graphics.DrawText(run.GetText() ?? string.Empty, 0.0, 0.0, (double) run.GetTotalLength(), (ChannelData) run.Build(false), false);
        this.graphics.DrawPath(runTransform, null);
      }
      this.PopGraphics();
      this.graphics.SetLineWidth(this.lineWidthStack.Pop());
      this.ApplyLink(item.GetTarget());
      this.AddNamedAnchors(item.name);
    }
  }

  internal override void OnLeaveGroup(PositionedItem item)
  {
  }

  /// <summary>
  /// Shadows are never visited by this renderer.
  /// </summary>
  internal override bool ShouldVisitShadow(IDisplayNamed element) => false;

  internal override void OnShadow(IDisplayNamed element)
  {
  }

  /// <summary>
  /// An expression with an inner expression counts as known only if that inner expression was
  /// collected as a field argument. Without one, its name must map to a non-null value.
  /// </summary>
  private bool IsKnownExpression(NamedExpression expression) => expression.GetExpression() != null ? this.argumentsByKind.ContainsKey(ElementKind5.Field) && this.argumentsByKind[ElementKind5.Field].Contains(expression.GetExpression()) : this.LookupMappedName(expression.GetName()) != null;

  /// <summary>
  /// Sets the link for the element just drawn, using the nearest enclosing reference when the
  /// element has none. A string operand links to its text and a tagged node links to its tag minus
  /// one. A known named expression links to the 0-based target index recorded in targetIndexByName.
  /// </summary>
  private void ApplyLink(ReferenceBase reference)
  {
    ReferenceBase target = reference == null && this.referenceStack.Count > 0 ? this.referenceStack.Peek() : reference;
    if (target == null || !(this.graphics is HyperlinkCanvas))
      return;
    if (target is StringOperand)
      ((HyperlinkCanvas) this.graphics).SetLink(((StringOperand) target).GetText());
    else if (target is TaggedNode)
    {
      ((HyperlinkCanvas) this.graphics).SetLink(((TaggedNode) target).GetTag() - 1);
    }
    else
    {
      NamedExpression expression = target as NamedExpression;
      if (this.IsKnownExpression(expression))
      {
        Dictionary<string, int> dictionary;
        if (!this.targetIndexByName.TryGetValue(this.GetTracer().GetCurrentStack().Value, out dictionary))
          return;
        string name = expression.GetExpression() == null ? this.LookupMappedName(expression.GetName()) : expression.GetExpression().name;
        if (string.IsNullOrEmpty(name) || !dictionary.ContainsKey(name))
          return;
        ((HyperlinkCanvas) this.graphics).SetLink(dictionary[name]);
      }
    }
  }

  /// <summary>
  /// Adds, at the page origin, the anchors whose tag equals the running text count. For example,
  /// tag 3 is emitted with the third accepted text of the run.
  /// </summary>
  private void AddAnchoredTexts()
  {
    List<LabeledPriorityNode> nodes;
    if (!(this.graphics is HyperlinkCanvas) || !this.anchorsByTag.TryGetValue(this.textCount, out nodes))
      return;
    foreach (LabeledPriorityNode node in nodes)
      ((HyperlinkCanvas) this.graphics).AddAnchoredTextAt(PointF.Empty, node.GetPriority(), node.GetLabel());
  }

  /// <summary>
  /// Adds the anchors registered on this page under the element's mapped name, or under its raw
  /// name when no mapping exists.
  /// </summary>
  private void AddNamedAnchors(string name)
  {
    if (!(this.graphics is HyperlinkCanvas) || string.IsNullOrEmpty(name))
      return;
    List<LabeledPriorityNode> nodes = (List<LabeledPriorityNode>) null;
    if (!this.anchorsByName.TryGetValue(this.LookupMappedName(name) ?? name, out nodes))
      return;
    foreach (LabeledPriorityNode node in nodes)
      ((HyperlinkCanvas) this.graphics).AddAnchoredText(node.GetPriority(), node.GetLabel());
  }

  /// <summary>
  /// Widens dashes and narrows gaps by the cap extent, keeps each gap at least 0.0001, and drops a
  /// pair if either value is zero. For example, [3, 2] stays [3, 2] with flat caps and becomes
  /// [3.9999, 1.0001] with other caps, while [1, 0.5] gives a gap of 0.0001. It returns null when
  /// no pair survives.
  /// </summary>
  private static float[] BuildDashPattern(float[] dashArray, LineCapStyle2 capStyle)
  {
    if (dashArray == null)
      return (float[]) null;
    float capExtent = capStyle == LineCapStyle2.Flat ? 0.0f : 0.9999f;
    List<float> floatList = new List<float>();
    // Values are read in dash/gap pairs. An odd-length array leaves its last value unread.
    for (int index = 0; index + 1 < dashArray.Length; index += 2)
    {
      if (!dashArray[index].Equals(0.0f) && !dashArray[index + 1].Equals(0.0f))
      {
        floatList.Add(dashArray[index] + capExtent);
        floatList.Add(Math.Max(dashArray[index + 1] - capExtent, 0.0001f));
      }
    }
    if (floatList.Count == 0)
      return (float[]) null;
    return floatList.ToArray();
  }

  /// <summary>
  /// Empties every stack and map, clearing inner collections before the outer ones. The text-box
  /// and chart caches and the run counter are left unchanged.
  /// </summary>
  internal void ClearAllCaches()
  {
    this.graphicsStack.Clear();
    this.lineWidthStack.Clear();
    this.referenceStack.Clear();
    foreach (IDictionary<string, string> dictionary in this.nameMaps.Values)
      dictionary.Clear();
    this.nameMaps.Clear();
    foreach (Dictionary<string, int> dictionary in this.targetIndexByName.Values)
      dictionary.Clear();
    this.targetIndexByName.Clear();
    foreach (IDictionary<string, int> dictionary in this.shapeIndexByName.Values)
      dictionary.Clear();
    this.shapeIndexByName.Clear();
    this.pageByTarget.Clear();
    foreach (List<LabeledPriorityNode> nodes in this.anchorsByTag.Values)
      nodes.Clear();
    this.anchorsByTag.Clear();
    foreach (List<LabeledPriorityNode> nodes in this.anchorsByName.Values)
      nodes.Clear();
    this.anchorsByName.Clear();
    foreach (IList<ItemContainer> arguments in this.argumentsByKind.Values)
      arguments.Clear();
    this.argumentsByKind.Clear();
  }
}
