/*
 * Binds a Context6 session to a tree of ContextState objects and bridges script promise callbacks.
 * Initialize stores the session and parent, then BuildStatementTree creates the root state,
 * attaching a ServiceFactory4, a Dispatcher executor and its result set, and submits it in a
 * RenderRequest. Every member reaches the session through GetSession, so Initialize must run
 * first. ExecuteGuarded runs a named call, then chains continuations that send the query table, or
 * an error, to the callback.
 */
using System;
using System.Collections.Generic;

internal sealed class QueryExecutor2
{
  private Context6 context;
  private object parent;
  private readonly List<string> keywords = new List<string>()
  {
    StringDecoder2.GetString(1580698809)
  };

  /// <summary>
  /// Before Initialize the context is null, and ThrowHelper2.ThrowInvalidOperation is called
  /// instead of returning.
  /// </summary>
  protected Context6 GetSession()
  {
    if (this.context == null)
      ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579514440), (Exception) null);
    return this.context;
  }

  private void SetContext(Context6 value) => this.context = value;

  public void Initialize(Context6 colorScheme, object parentObj)
  {
    this.SetContext(colorScheme);
    this.parent = parentObj;
    // SubmitRootNode reads the session through GetSession, so the context must already be set on
    // the line above.
    this.SubmitRootNode();
    this.OnInitialized();
  }

  protected void OnInitialized()
  {
  }

  protected void SubmitRootNode()
  {
    ContextState document = this.BuildStatementTree();
    RenderRequest pageLayout = new RenderRequest(null, document.GetSession(), document.GetSession(), null, document, null, null);
    this.GetSession().fiun(pageLayout);
  }

  internal ObservedItemSet BuildResultSet(ArrayObject metric)
  {
    return BinderFactory.dpkr(this.GetSession(), metric, metric);
  }

  protected ArrayObject CreateExecutor(ContextState page)
  {
    Dispatcher dispatcher = new Dispatcher(this.GetSession(), page, this.parent);
    dispatcher.fknm();
    return dispatcher;
  }

  protected internal ContextState BuildStatementTree()
  {
    ContextState state = new ContextState();
    // fitm points at the state under construction while its config, executor and result set are
    // created, and is reset to null before returning.
    this.GetSession().fitm = state;
    this.AttachListener(state);
    // The same Dispatcher is both the input to BuildResultSet and the state's connection.
    ArrayObject metric = this.CreateExecutor(state);
    ObservedItemSet axisX = this.BuildResultSet(metric);
    state.SetSession(axisX);
    state.SetConnection(metric);
    this.GetSession().fitm = null;
    return state;
  }

  protected void AttachListener(ContextState page)
  {
    ServiceFactory4 factory = new ServiceFactory4(this.GetSession(), page);
    page.SetConfig(factory);
  }

  public void ValidateTree(ContextState layout, ContextState copyTargetLayout)
  {
    // layout only supplies the error target; copyTargetLayout is never read.
    if (!this.GetSession().fiuj().doua())
      ThrowHelper2.ThrowRaw(layout.GetConfig().GetChildPipelineThree(), StringDecoder2.GetString(1579514471));
  }

  internal ExpressionBase2 RunQuery(INamed2 app, NamedSet url)
  {
    Context6.trr executor = this.GetSession().fiwc();
    string name = app != null ? app.GetName() : null;
    return executor.fiyu(name, url);
  }

  internal void ExecuteGuarded(INamed2 app, NamedSet url, LayoutParts callback)
  {
    TargetHandlers handlers = this.GetSession().fiuw();
    try
    {
      // A WrappedException2 from fiyy or the enter handler goes to the exit handler with its
      // record; other exceptions propagate.
      this.GetSession().fiwc().fiyy(url.GetName(), app != null ? app.GetName() : null);
      handlers.GetOnEnter().Invoke(ScriptValue2.dpwy);
    }
    catch (WrappedException2 ex)
    {
      handlers.GetOnExit().Invoke(ex.GetRecord());
    }
    // Continuations are attached whether or not the guarded call failed, on the handlers' target
    // cast to PendingPromise.
    this.AttachContinuations(app, url, callback, (PendingPromise) (object) handlers.GetTarget());
  }

  internal void AttachContinuations(
    INamed2 app,
    NamedSet url,
    LayoutParts callback,
    PendingPromise callAction)
  {
    // On resolve, RunQuery runs again; the built table goes to the callback's second function, or
    // a WrappedException2 record to its third.
    CallbackFunction onResolved = new CallbackFunction(this.GetSession(), string.Empty, new Func<ScriptValue2, ScriptValue2[], ScriptValue2>((thisValue, args) =>
    {
      ExpressionBase2 result = this.RunQuery(app, url);
      try
      {
        ArrayObject table = ExpressionBase2.GetOrBuildTable(result);
        callback.GetSecond().Invoke2(ScriptValue2.dpwy, new ScriptValue2[]
        {
          table
        });
      }
      catch (WrappedException2 ex)
      {
        callback.GetThird().Invoke2(ScriptValue2.dpwy, new ScriptValue2[]
        {
          ex.GetRecord()
        });
      }
      return ScriptValue2.dpwy;
    }), 0, BindingFlags2.Public);
    // On reject, the first argument is forwarded as the reason to the callback's third function.
    CallbackFunction onRejected = new CallbackFunction(this.GetSession(), string.Empty, new Func<ScriptValue2, ScriptValue2[], ScriptValue2>((thisValue, args) =>
    {
      ScriptValue2 reason = MfnArrayExtensions.ElementAt(args, 0);
      callback.GetThird().Invoke2(ScriptValue2.dpwy, new ScriptValue2[]
      {
        reason
      });
      return ScriptValue2.dpwy;
    }), 0, BindingFlags2.Public);
    PromiseContinuations.Await(this.GetSession(), callAction, onResolved, onRejected, callback);
  }

  public List<KeyValuePair<ScriptValue2, ScriptValue2>> ReadPairs(ExpressionBase2 context)
  {
    // context is ignored; each call returns a new empty list.
    return new List<KeyValuePair<ScriptValue2, ScriptValue2>>();
  }

  public void ApplyResult(ArrayObject metric, ExpressionBase2 context)
  {
  }

  public void ReleaseTree(ContextState page)
  {
  }

  internal ValueHolder22 CreateRequest(IColorMixer deviceRGBColorSpace) => new ValueHolder22(deviceRGBColorSpace, null);

  internal void ScheduleAction(Action action, ContextState page)
  {
    // page is not used; the action is handed straight to the session's fiuy.
    this.GetSession().fiuy(action);
  }

  internal List<string> GetKeywords()
  {
    // Returns the stored list itself, so changes made by a caller show in later calls.
    return this.keywords;
  }
}
