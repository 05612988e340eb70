/*
 * Exposes a scripting session (the Context6 held in session) through the ScriptContext3 members.
 * It stores variables, publishes functions and node types into the session's root object, and
 * resolves names. Text is compiled into commands by CreateCore, which wraps the compiled stream
 * through handlerFactory, and Evaluate later unwraps a command as a Holder and runs it through the
 * session. Both compiling and evaluating are timed, and each opens a scope object that is disposed
 * in a finally block.
 */
using System;
using System.Collections.Generic;

internal sealed partial class ActionBindings : ScriptContext3
{
    public ActionBindings(Context6 g)
    {
        this.session = g;
        // The factory is given this instance; GetContext returns it, and CreateCore uses it to
        // wrap every compiled stream.
        this.handlerFactory = new ActionBindings.HandlerFactory(this);
    }

    public override void SetVariable(string name, object xref)
    {
        // The explicit cast throws InvalidCastException unless xref is already a ScriptValue2.
        this.session.fiup(name, (ScriptValue2)xref);
    }

    public override void RegisterFunction(ObservableModel function)
    {
        // Looks up the binding stored under the function's descriptor name, copies each of its
        // key/value pairs into root, then passes root to the descriptor through emfd.
        ArrayObject root = this.session.fiuc().dash();
        foreach (KeyValuePair<ScriptValue2, ValueDescriptor> keyValuePair in ((BindingResult2)root.dpxl((ScriptValue2)function.GetDescriptor().emfc().Name())).fkmn().__n2af6b30bdeaef36e65c53ce0())
        {
            root.fkod(keyValuePair.Key, keyValuePair.Value);
        }
        function.GetDescriptor().emfd(root);
    }

    public override void RegisterTypes(Dictionary<string, NodeDefinition> pageCollection)
    {
        // Registration runs in two passes: first every builder is created and added to the root
        // under its definition's name, then all children are built.
        List<ObjectTreeBuilder> list = new List<ObjectTreeBuilder>(pageCollection.Count);
        foreach (NodeDefinition value in pageCollection.Values)
        {
            ObjectTreeBuilder item = new ObjectTreeBuilder(value, this.session);
            list.Add(item);
            this.session.fiuc().dash().fkof((ScriptValue2)value.Name(), item, true, false, true);
        }
        // Children are built only after the loop has added every type name to the root.
        list.ForEach(builder => builder.BuildChildren());
    }

    public override Command2 CreateBinding(string name, DocumentSession2 bindFonts)
    {
        // Uses the shared static settings, which CreateDefaultOptions leaves unlocked.
        return this.CreateCore(name, ActionBindings.options, bindFonts);
    }

    public override Command2 EvaluateWith(string name, SuppressionState fonts, DocumentSession2 bindFonts)
    {
        // A fresh settings object is built here so that setting the lock does not change the
        // shared static options used by CreateBinding.
        RenderSettings settings = ActionBindings.CreateDefaultOptions();
        settings.SetLocked(fonts.IsDirty());
        return this.CreateCore(name, settings, bindFonts);
    }

    public override NodeBase GetRootObject()
    {
        return new NodeWrapper(this.session.fium());
    }

    public override void __nfa9056933ebdeda1d175cdcc(object acc_gSV1, object strokeVector, params object[] sv)
    {
        // Each extra argument is converted with the session. The first argument must implement
        // IColorMixer and receives the converted stroke value along with the converted array.
        ScriptValue2[] array = new ScriptValue2[sv.Length];
        for (int i = 0; i < sv.Length; i++)
        {
            array[i] = ScriptValue2.dpxi(this.session, sv[i]);
        }
        ((IColorMixer)acc_gSV1).Mix(ScriptValue2.dpxi(this.session, strokeVector), array);
    }

    public override string ResolveName(string bm)
    {
        // ResolveName and Normalize differ only in calling fgfh or fgfk. The root dispatcher is
        // both the receiver and the first argument, and the single argument is bm interned and
        // turned into a script value.
        Dispatcher dict = (Dispatcher)this.session.fiuc().dash();
        Dispatcher dict2 = dict;
        ScriptValue2[] array = new ScriptValue2[1];
        array[0] = this.session.fiuc().dasf().glzz().CreateValue(new InternedText(bm));
        return dict.fgfh(dict2, array).ToString();
    }

    public override string Normalize(string bm)
    {
        Dispatcher dict = (Dispatcher)this.session.fiuc().dash();
        Dispatcher dict2 = dict;
        ScriptValue2[] array = new ScriptValue2[1];
        array[0] = this.session.fiuc().dasf().glzz().CreateValue(new InternedText(bm));
        return dict.fgfk(dict2, array).ToString();
    }

    public override IHandler3<T> __n9b6deac17e454700630a1207<T>()
    {
        return ActionBindings.Wrapper<T>.Create<T>(this.session);
    }

    public override NodeBase GetObject(string data)
    {
        Query collect = new Query(this.session);
        return new NodeWrapper(collect.apid(data));
    }

    public override object Evaluate(Command2 key, DocumentSession2 sd)
    {
        // Elapsed time is reported to ewcw, while CreateCore reports to ewcv.
        using (ElapsedTimer2.Measure(new Action<int>(sd.dzpk().ewcw)))
        {
            ChainableBuilder scope = sd.dzpj().gjwl();
            try
            {
                // Only Holder commands can be evaluated; any other Command2 makes this cast throw
                // InvalidCastException.
                ActiveFlag stream = ((ActionBindings.Holder)key).Inner();
                return this.session.fiut(stream).GetData();
            }
            finally
            {
                // The scope is disposed in finally, so it is released even when evaluation throws.
                if (scope != null)
                {
                    ((IDisposable)scope).Dispose();
                }
            }
        }
    }

    public override object Evaluate(string label, DocumentSession2 sd)
    {
        // Compiles the label again on every call, using the shared default options.
        return this.Evaluate(this.CreateBinding(label, sd), sd);
    }

    public override DelegateInvoker3 GetContext()
    {
        return this.handlerFactory;
    }

    private Command2 CreateCore(string name, RenderSettings fonts, DocumentSession2 bindFonts)
    {
        using (ElapsedTimer2.Measure(new Action<int>(bindFonts.dzpk().ewcv)))
        {
            ChainableBuilder scope = bindFonts.dzpj().gjwm();
            try
            {
                Compiler2 xEntity = new Compiler2(fonts);
                // The compiled stream becomes a Command2 only through the factory's Wrap.
                ActiveFlag xstream = xEntity.bocy(name, null, false);
                return this.handlerFactory.Wrap(xstream);
            }
            finally
            {
                if (scope != null)
                {
                    ((IDisposable)scope).Dispose();
                }
            }
        }
    }

    private static RenderSettings CreateDefaultOptions()
    {
        RenderSettings settings = new RenderSettings();
        settings.SetLocked(false);
        return settings;
    }

    private Context6 session;

    /// <summary>
    /// Shared by every CreateBinding call; EvaluateWith never changes it.
    /// </summary>
    private static readonly RenderSettings options = ActionBindings.CreateDefaultOptions();

    private ActionBindings.HandlerFactory handlerFactory;

    /// <summary>
    /// Adapts the session's TargetHandlers to a typed handler. Dispatch sends converted values to
    /// OnEnter, and DispatchUntyped sends them to OnExit.
    /// </summary>
    private sealed class Wrapper<T0> : NodeWrapper, IHandler3<T0>
    {
        private Wrapper(Context6 doc, TargetHandlers xref) : base(xref.GetTarget())
        {
            this.handlers = xref;
            this.session = doc;
        }

        public static ActionBindings.Wrapper<T> Create<T>(Context6 doc)
        {
            Context6 doc2 = doc;
            // The handlers come from the session, and the base wrapper is built around their
            // target.
            TargetHandlers xref = doc.fiuw();
            ActionBindings.Wrapper<T> result = new ActionBindings.Wrapper<T>(doc2, xref);
            return result;
        }

        public void Dispatch(T0 value)
        {
            this.handlers.GetOnEnter().Invoke(ScriptValue2.dpxi(this.session, value));
        }

        public void DispatchUntyped(object acc)
        {
            this.handlers.GetOnExit().Invoke(ScriptValue2.dpxi(this.session, acc));
        }

        public override object GetData()
        {
            // Reads the target from handlers at call time rather than using the value passed to
            // the base constructor.
            return this.handlers.GetTarget();
        }

        private readonly Context6 session;

        private readonly TargetHandlers handlers;
    }

    /// <summary>
    /// Carries a compiled stream so that Evaluate can get it back through Inner.
    /// </summary>
    private sealed class Holder : Command2
    {
        public Holder(ActiveFlag stream)
        {
            this.stream = stream;
        }

        public ActiveFlag Inner()
        {
            return this.stream;
        }

        private ActiveFlag stream;
    }
}
