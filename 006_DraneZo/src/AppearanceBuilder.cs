/// <summary>
/// Turns a function node into a script evaluator through CreateWidget, which CreateAppearance also
/// calls. A not-ready node gets the data context's default source, or the auth service's source if
/// it is locked; a ready node gets the recommendation service's source plus a read-only Items
/// property holding that source's items. For a non-blank name, each builder creates a registry,
/// flags the name, passes the registry to CreateEvaluator in place of the request's first node, and
/// binds the name to the evaluator last. Explicit specs get High priority; on the ready path, so do
/// strict owners. Only the default-source path calls SetDefault(true).
/// </summary>
internal sealed class AppearanceBuilder : ExpressionBase {
    private readonly AccessorSpec spec;
    public AppearanceBuilder(FunctionNode node) : base(node) {
        spec = new AccessorSpec(node);
    }
    protected override object CreateAppearance(EvaluationContext2 context) {
        return CreateWidget(context);
    }
    public override ScriptValue2 CreateWidget(EvaluationContext2 context) {
        string text = spec.Name ?? string.Empty;
        if (!spec.Node.IsReady())
        {
            return spec.Node.IsLocked() ? BuildLocked(context, text) : BuildDefault(context, text);
        } else
        {
            return BuildReady(context, text);
        }
    }
    private ScriptEvaluator BuildDefault(EvaluationContext2 context, string name) {
        Context6 owner = context.Context;
        RenderRequest request = owner.GetRequest();
        DataValueBase firstNode = request.FirstNode;
        KeyedRegistry2 registry = null;
        if (!string.IsNullOrWhiteSpace(name))
        {
            registry = BinderFactory.CreateRegistry(owner, owner.GetRequest().FirstNode, false);
            registry.SetFlag((CachedString)name, false);
        }
        Scope3 level = request.Level;
        ServiceFactory4 services = owner.GetHost().GetServices();
        Priority2 priority = ((!spec.IsExplicit()) ? Priority2.Normal : Priority2.High);
        ScriptEvaluator evaluator = services.DataContextGetter().CreateEvaluator(services.DataContextGetter().GetDefaultSource(), spec, priority, registry ?? firstNode, level);
        if (name != null)
        {
            evaluator.SetName((ScriptValue2)name, null, false);
        }
        evaluator.SetDefault(true, null);
        if (registry != null)
        {
            registry.Bind((CachedString)name, evaluator);
        }
        return evaluator;
    }
    private ScriptEvaluator BuildLocked(EvaluationContext2 context, string name) {
        Context6 owner = context.Context;
        RenderRequest request = owner.GetRequest();
        DataValueBase firstNode = request.FirstNode;
        KeyedRegistry2 registry = null;
        if (!string.IsNullOrWhiteSpace(name))
        {
            registry = BinderFactory.CreateRegistry(owner, owner.GetRequest().FirstNode, false);
            registry.SetFlag((CachedString)name, false);
        }
        Scope3 level = request.Level;
        ServiceFactory4 services = owner.GetHost().GetServices();
        Priority2 priority = ((!spec.IsExplicit()) ? Priority2.Normal : Priority2.High);
        ScriptEvaluator evaluator = services.DataContextGetter().CreateEvaluator(services.GetAuthService().GetSource(), spec, priority, registry ?? firstNode, level);
        evaluator.SetName((ScriptValue2)(name ?? string.Empty), null, false);
        if (registry != null)
        {
            registry.Bind((CachedString)name, evaluator);
        }
        return evaluator;
    }
    private ScriptEvaluator BuildReady(EvaluationContext2 context, string name) {
        Context6 owner = context.Context;
        RenderRequest request = owner.GetRequest();
        DataValueBase firstNode = request.FirstNode;
        KeyedRegistry2 registry = null;
        if (!string.IsNullOrWhiteSpace(name))
        {
            registry = BinderFactory.CreateRegistry(owner, owner.GetRequest().FirstNode, false);
            registry.SetFlag((CachedString)name, false);
        }
        Scope3 level = request.Level;
        ServiceFactory4 services = owner.GetHost().GetServices();
        Priority2 priority = ((!spec.IsExplicit() && !owner.IsStrict) ? Priority2.Normal : Priority2.High);
        ScriptEvaluator evaluator = services.DataContextGetter().CreateEvaluator(services.GetRecommendationService().GetSource(), spec, priority, registry ?? firstNode, level);
        if (name != null)
        {
            evaluator.SetName((ScriptValue2)name, null, false);
        }
        ScriptObjectMap items = ArrayObject.Create(owner, services.GetRecommendationService().GetSource().GetItems());
        evaluator.DefineProperty(BindFlags.Items, new ValueDescriptor((ScriptValue2)items, BindingFlags2.ReadOnly));
        if (registry != null)
        {
            registry.Bind((CachedString)name, evaluator);
        }
        return evaluator;
    }
}
