internal sealed partial class MenuBinding : FunctionBase2
{
    /// <summary>
    /// The function's own prototype comes from overlay.GetPanel(); objectPrototype is used only for
    /// the menu object, which must exist before PrototypeDescriptor reads it.
    /// </summary>
    public MenuBinding(Context6 engine, ContextState state, OverlayBinding overlay, ObjectPrototype objectPrototype) : base(engine, state, MenuBinding.FunctionName)
    {
        this.SetMenu(new ExpressionFunctions(engine, state, this, objectPrototype));
        this.Prototype = overlay.GetPanel();
        this.PrototypeDescriptor = new ValueDescriptor((ScriptValue2)this.GetMenu(), BindingFlags2.AllForbidden);
        // The reported length is fixed at one and is only configurable.
        this.LengthDescriptor = new ValueDescriptor((ScriptValue2)CachedNumber.One, BindingFlags2.Configurable);
    }

    static MenuBinding()
    {
        MenuBinding.FunctionName = new InternedText(StringDecoder2.GetString(1579483653));
    }

    internal ExpressionFunctions GetMenu()
    {
        return this.menu;
    }

    private void SetMenu(ExpressionFunctions value)
    {
        this.menu = value;
    }

    /// <summary>
    /// Unlike ControllerBinding, the caller's thisObject is passed on to Evaluate unchanged.
    /// </summary>
    public override ScriptValue2 ReportError(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        return this.Evaluate(arguments, thisObject);
    }

    /// <summary>
    /// The menu is fetched through the session service at call time.
    /// </summary>
    private static ArrayObject ResolveMenu(ServiceFactory4 services)
    {
        return services.GetSessionService().GetMenu();
    }

    [System.Serializable]
    private sealed partial class MenuFactory
    {
        /// <summary>
        /// Creates the single shared Instance the first time MenuFactory is touched.
        /// </summary>
        static MenuFactory()
        {
            MenuBinding.MenuFactory.Instance = new MenuBinding.MenuFactory();
        }

        /// <summary>
        /// Each call builds a new binder from the engine, state and mixer it is given.
        /// </summary>
        internal SubscriptionBinder Create(Context6 engine, ContextState state, IColorMixer mixer)
        {
            return new SubscriptionBinder(engine, state, mixer);
        }
    }
}
