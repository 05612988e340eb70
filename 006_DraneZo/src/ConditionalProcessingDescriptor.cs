/// <summary>
/// Binds a graphics element for scripts. DefineProperties registers six read-only properties:
/// nearest and farthest viewport element, transform, required features, required extensions and
/// system language. It also registers three methods, for the bounding box, the current transform
/// matrix and the screen transform matrix. Every getter and method follows one pattern: it reads
/// the member or calls the method, returns null if the result is null, and otherwise converts the
/// result through ValueConverter with this binding's context. The three methods accept an argument
/// array but never read it, so any script arguments are ignored.
/// </summary>
internal sealed class ConditionalProcessingDescriptor : ElementBinding<GraphicsElement> {
    public ConditionalProcessingDescriptor(BindingContext context) : base(context) {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string DescriptorName() {
        return StringTable.GetString(-880874744);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string Category() {
        // This is the same string key that EmptyAttributeDescriptor returns from Category, so both
        // bindings report one category.
        return StringTable.GetString(-880875790);
    }
    protected override void DefineProperties(AttributeRegistry<GraphicsElement>.Builder builder) {
        builder.DefineProperty(StringTable.GetString(-880871728), MemberKind.ReadOnly, new System.Func<GraphicsElement, ScriptValue2>(GetNearestViewportElement), (System.Action<GraphicsElement, ScriptValue2>)null);
        builder.DefineProperty(StringTable.GetString(-880871745), MemberKind.ReadOnly, new System.Func<GraphicsElement, ScriptValue2>(GetFarthestViewportElement), (System.Action<GraphicsElement, ScriptValue2>)null);
        builder.DefineProperty(StringTable.GetString(-881162374), MemberKind.ReadOnly, new System.Func<GraphicsElement, ScriptValue2>(GetTransform), (System.Action<GraphicsElement, ScriptValue2>)null);
        // Required features is inlined as a lambda; it behaves the same way as the named getters
        // below.
        builder.DefineProperty(StringTable.GetString(-880875863), MemberKind.ReadOnly, new System.Func<GraphicsElement, ScriptValue2>((GraphicsElement element) => {
            ElementReference features = element.RequiredFeatures;
            if (features == null) {
                return null;
            }
            return ValueConverter.Create(features, GetBindingContext()).ToScriptValue();
        } ), (System.Action<GraphicsElement, ScriptValue2>)null);
        builder.DefineProperty(StringTable.GetString(-880875842), MemberKind.ReadOnly, new System.Func<GraphicsElement, ScriptValue2>(GetRequiredExtensions), (System.Action<GraphicsElement, ScriptValue2>)null);
        builder.DefineProperty(StringTable.GetString(-880875879), MemberKind.ReadOnly, new System.Func<GraphicsElement, ScriptValue2>(GetSystemLanguage), (System.Action<GraphicsElement, ScriptValue2>)null);
        // GetBBox is called anew on each invocation, so each call converts the box the element
        // returns at that moment.
        builder.DefineMethod(StringTable.GetString(-880871779), new System.Func<GraphicsElement, ScriptValue2[], ScriptValue2>((GraphicsElement element, ScriptValue2[] arguments) => {
            ElementReference box = element.GetBBox();
            if (box == null) {
                return null;
            }
            return ValueConverter.Create(box, GetBindingContext()).ToScriptValue();
        } ));
        // Unlike the bounding-box and screen-matrix methods around it, this one goes through the
        // named method CallGetCTM, which behaves the same way.
        builder.DefineMethod(StringTable.GetString(-880871573), new System.Func<GraphicsElement, ScriptValue2[], ScriptValue2>(CallGetCTM));
        builder.DefineMethod(StringTable.GetString(-880871578), new System.Func<GraphicsElement, ScriptValue2[], ScriptValue2>((GraphicsElement element, ScriptValue2[] arguments) => {
            ElementReference matrix = element.GetScreenCTM();
            if (matrix == null) {
                return null;
            }
            return ValueConverter.Create(matrix, GetBindingContext()).ToScriptValue();
        } ));
    }
    /// <summary>
    /// Either viewport reference may be null; scripts then receive null rather than an error.
    /// </summary>
    private ScriptValue2 GetNearestViewportElement(GraphicsElement element) {
        ElementReference viewport = element.NearestViewportElement;
        if (viewport == null) {
            return null;
        }
        return ValueConverter.Create(viewport, GetBindingContext()).ToScriptValue();
    }
    private ScriptValue2 GetFarthestViewportElement(GraphicsElement element) {
        ElementReference viewport = element.FarthestViewportElement;
        if (viewport == null) {
            return null;
        }
        return ValueConverter.Create(viewport, GetBindingContext()).ToScriptValue();
    }
    /// <summary>
    /// Transform is exposed read-only: scripts get the converted reference but no setter is
    /// registered to replace it.
    /// </summary>
    private ScriptValue2 GetTransform(GraphicsElement element) {
        ElementReference transform = element.Transform;
        if (transform == null) {
            return null;
        }
        return ValueConverter.Create(transform, GetBindingContext()).ToScriptValue();
    }
    private ScriptValue2 GetRequiredExtensions(GraphicsElement element) {
        ElementReference extensions = element.RequiredExtensions;
        if (extensions == null) {
            return null;
        }
        return ValueConverter.Create(extensions, GetBindingContext()).ToScriptValue();
    }
    private ScriptValue2 GetSystemLanguage(GraphicsElement element) {
        ElementReference language = element.SystemLanguage;
        if (language == null) {
            return null;
        }
        return ValueConverter.Create(language, GetBindingContext()).ToScriptValue();
    }
    /// <summary>
    /// arguments is accepted to match the method delegate signature and is not read.
    /// </summary>
    private ScriptValue2 CallGetCTM(GraphicsElement element, ScriptValue2[] arguments) {
        ElementReference matrix = element.GetCTM();
        if (matrix == null) {
            return null;
        }
        return ValueConverter.Create(matrix, GetBindingContext()).ToScriptValue();
    }
}
