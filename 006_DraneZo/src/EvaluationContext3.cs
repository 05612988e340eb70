/*
 * Holds the settings for one script evaluation setup and applies them to an EvaluationContext2
 * through RegisterFunctions. The fields are a list of initializer callbacks, serialization
 * options, a session, a name resolver, a call dispatcher, a culture, a time zone, a converter and
 * a host. RegisterFunctions first runs the initializers in list order. It then adds hidden global
 * members and prototype methods, depending on the options and the dispatcher. Last, it copies the
 * dispatcher's call limit and makes sure the context has an undefined value. Everything else is
 * plain get and set access, so settings must be in place before RegisterFunctions runs.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

internal sealed class EvaluationContext3
{
    private IErrorHandler _host;
    private bool _enabled;
    /// <summary>
    /// Callbacks that RegisterFunctions runs, in insertion order, against the context it is given.
    /// </summary>
    private readonly List<Action<EvaluationContext2>> _initializers = new List<Action<EvaluationContext2>>();
    private readonly TaskQueue _catalog = new TaskQueue();
    private readonly SerializationSettings _options = new SerializationSettings();
    private readonly EvaluationSession _session = new EvaluationSession();
    private readonly NameResolver _resolver = new NameResolver();
    private readonly CallDispatcher _dispatcher = new CallDispatcher();
    private CultureInfo _culture = CultureInfo.CurrentCulture;
    private TimeZoneInfo _timeZone = TimeZoneInfo.Local;
    private ITryConverter _formatProvider = Defaults.Converter;

    /// <summary>
    /// Returns the live list rather than a copy, so anything a caller adds here runs at the next
    /// RegisterFunctions call.
    /// </summary>
    internal List<Action<EvaluationContext2>> GetInitializers()
    {
        return _initializers;
    }

    public TaskQueue GetCatalog()
    {
        return _catalog;
    }

    public SerializationSettings GetOptions()
    {
        return _options;
    }

    public EvaluationSession GetSession()
    {
        return _session;
    }

    internal NameResolver GetResolver()
    {
        return _resolver;
    }

    public CallDispatcher GetDispatcher()
    {
        return _dispatcher;
    }

    public bool IsEnabled()
    {
        return _enabled;
    }

    public void SetEnabled(bool enabled)
    {
        _enabled = enabled;
    }

    public CultureInfo GetCulture()
    {
        return _culture;
    }

    public void SetCulture(CultureInfo value)
    {
        _culture = value;
    }

    public TimeZoneInfo GetTimeZone()
    {
        return _timeZone;
    }

    public void SetTimeZone(TimeZoneInfo value)
    {
        _timeZone = value;
    }

    public ITryConverter GetFormatProvider()
    {
        return _formatProvider;
    }

    public void SetFormatProvider(ITryConverter value)
    {
        _formatProvider = value;
    }

    public IErrorHandler GetHost()
    {
        return _host;
    }

    /// <summary>
    /// Returns this instance so that configuration calls can be chained.
    /// </summary>
    public EvaluationContext3 SetHost(IErrorHandler value)
    {
        _host = value;
        return this;
    }

    internal void RegisterFunctions(EvaluationContext2 context)
    {
        foreach (Action<EvaluationContext2> action in GetInitializers())
        {
            // A null entry in the list is skipped instead of causing an exception.
            action?.Invoke(context);
        }
        // When null values are ignored, two hidden global properties are defined. One is a
        // DeferredTypeReference bound to a fixed name. The other is a native function that builds
        // a DeferredTypeReference from its first argument converted to text.
        if (GetOptions().GetIgnoreNullValues())
        {
            context.GetRealm().GetGlobalObject().DefineProperty(StringTable2.GetString2(2122307717),
                new ValueWrapper2(new DeferredTypeReference(context, StringTable2.GetString2(2122307717)), ValueKind2.Hidden));
            context.GetRealm().GetGlobalObject().DefineProperty(StringTable2.GetString2(2121115054),
                new ValueWrapper2(new NativeFunction(context, StringTable2.GetString2(2121115054),
                    (thisObject, arguments) => new DeferredTypeReference(context, ValueConverter.ToText(ValueArrayExtensions.GetOrDefault(arguments, 0))),
                    0, ValueKind2.Hidden), ValueKind2.Hidden));
        }
        // Prototype extension methods are wired up only when at least one known type is
        // configured.
        if (GetOptions().GetKnownTypes().Count > 0)
        {
            RegisterKnownTypes(context);
        }
        // Exposes a hidden global function that passes its first argument, as text, to the
        // context's LookupName.
        if (GetDispatcher().IsNameLookupEnabled())
        {
            context.GetRealm().GetGlobalObject().DefineProperty(StringTable2.GetString2(2121115012),
                new ValueWrapper2(new NativeFunction(context, StringTable2.GetString2(2121115012),
                    (thisObject, arguments) => context.LookupName(ValueConverter.ToText(ValueArrayExtensions.GetOrDefault(arguments, 0))),
                    0, ValueKind2.Hidden), ValueKind2.Hidden));
        }
        context.SetCallLimit(GetDispatcher().GetCallLimit());
        // Keeps any undefined value the context already has, and creates a new one only when none
        // is set.
        context.SetUndefined(context.GetUndefined() ?? new UndefinedValue(context));
        context.SetUndefined(context.GetUndefined() ?? new UndefinedValue(context));
    }

    /// <summary>
    /// Pairs each of seven intrinsic prototypes with a CLR type. The extension methods registered
    /// for that type are then exposed as methods on that prototype.
    /// </summary>
    private static void RegisterKnownTypes(EvaluationContext2 context)
    {
        RegisterExtensionMethods(context, context.GetRealm().GetIntrinsics().GetArray().GetPrototypeObject(), typeof(Array));
        RegisterExtensionMethods(context, context.GetRealm().GetIntrinsics().GetBoolean().GetPrototypeObject(), typeof(bool));
        RegisterExtensionMethods(context, context.GetRealm().GetIntrinsics().GetDate().GetPrototypeObject(), typeof(DateTime));
        RegisterExtensionMethods(context, context.GetRealm().GetIntrinsics().GetNumber().GetPrototypeObject(), typeof(double));
        RegisterExtensionMethods(context, context.GetRealm().GetIntrinsics().GetObject().GetPrototypeObject(), typeof(ExpandoObject));
        RegisterExtensionMethods(context, context.GetRealm().GetIntrinsics().GetRegExp().GetPrototypeObject(), typeof(Regex));
        RegisterExtensionMethods(context, context.GetRealm().GetIntrinsics().GetString().GetPrototypeObject(), typeof(string));
    }

    /// <summary>
    /// Overloads are grouped by name, so one ReflectiveMethodCall handles every overload with that
    /// name. If the prototype already holds a NativeFunction under the name, the new wrapper keeps
    /// it as a fallback. A name that starts with an upper-case letter also gets a lower-camel
    /// alias; for example, "Trim" is also set as "trim". A type with no registered extension
    /// methods leaves the prototype untouched.
    /// </summary>
    private static void RegisterExtensionMethods(EvaluationContext2 context, ResultValue2 target, Type type)
    {
        MethodInfo[] methods;
        if (!context.ExtensionMethods.TryGetMethods(type, out methods))
        {
            return;
        }
        foreach (IGrouping<string, MethodInfo> group in methods.GroupBy(method => method.Name))
        {
            ScriptValue name = (ScriptValue)group.Key;
            ValueWrapper2 withFallback = null;
            ValueWrapper2 plain = null;
            NativeFunction existing;
            if (target.HasMember(name) && (existing = target.GetAccess(name).GetValue() as NativeFunction) != null)
            {
                withFallback = CreateWrapper(existing);
                target.SetAccess(name, withFallback);
            }
            else
            {
                plain = CreateWrapper(null);
                target.SetAccess(name, plain);
            }
            if (char.IsUpper(group.Key[0]))
            {
                name = (ScriptValue)string.Concat(char.ToLower(group.Key[0]).ToString(), group.Key.Substring(1));
                NativeFunction lowerExisting;
                if (target.HasMember(name) && (lowerExisting = target.GetAccess(name).GetValue() as NativeFunction) != null)
                {
                    // If the original name already got a fallback wrapper, the alias shares it,
                    // and that wrapper falls back to the original-name native rather than
                    // lowerExisting. Only otherwise is a new wrapper built around the lower-case
                    // native.
                    withFallback = withFallback ?? CreateWrapper(lowerExisting);
                    target.SetAccess(name, withFallback);
                    continue;
                }
                // Reuses the plain wrapper made for the original name when there is one. If the
                // original name got a fallback wrapper, plain is still null here, so the alias
                // gets its own wrapper with no fallback.
                plain = plain ?? CreateWrapper(null);
                target.SetAccess(name, plain);
            }

            // Local function that captures the current group. Each call builds a new
            // InvocableMethod over that group's methods and wraps it as a hidden value.
            ValueWrapper2 CreateWrapper(NativeFunction fallback)
            {
                ReflectiveMethodCall call = fallback != null
                    ? new ReflectiveMethodCall(context, InvocableMethod.Create(group.ToList()), fallback)
                    : new ReflectiveMethodCall(context, InvocableMethod.Create(group.ToList()));
                return new ValueWrapper2(call, ValueKind2.Hidden);
            }
        }
    }
}
