/// <summary>
/// Registers the script members of command elements.
/// </summary>
internal sealed class CommandTypeRegistration : TypeRegistrationBase
{
    private static readonly System.Type targetType;

    public CommandTypeRegistration()
    {
    }

    static CommandTypeRegistration()
    {
        targetType = typeof(CommandElement);
    }

    public override void RegisterCommands()
    {
        Register(StringTable.Get(-881738988), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-881837708), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-880829839), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-881743377), RegistrationKind.ReadWrite);
    }

    public override System.Type TargetType { get { return targetType; } }

    protected override System.Type RuntimeType { get { return HostObjectBridge.objectType; } }
}

/// <summary>
/// Registers the script members of script elements.
/// </summary>
internal sealed class ScriptTypeRegistration : TypeRegistrationBase
{
    private static readonly System.Type targetType;

    public ScriptTypeRegistration()
    {
    }

    static ScriptTypeRegistration()
    {
        targetType = typeof(ScriptElement2);
    }

    public override void RegisterScripts()
    {
        Register(StringTable.Get(-880829839), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-881743377), RegistrationKind.ReadWrite);
    }

    public override System.Type TargetType { get { return targetType; } }

    protected override System.Type RuntimeType { get { return HostObjectBridge.objectType; } }
}

/// <summary>
/// Registers the script members of markup elements.
/// </summary>
internal sealed class MarkupTypeRegistration : TypeRegistrationBase
{
    private static readonly System.Type targetType;

    public MarkupTypeRegistration()
    {
    }

    static MarkupTypeRegistration()
    {
        targetType = typeof(MarkupElement);
    }

    public override void RegisterMarkup()
    {
        Register(StringTable.Get(-881738926), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-881156093), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-880878384), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-881738973), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-880829839), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-881743377), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-881738956), RegistrationKind.ReadWrite);
    }

    public override System.Type TargetType { get { return targetType; } }

    protected override System.Type RuntimeType { get { return HostObjectBridge.objectType; } }
}

/// <summary>
/// Registers the script members of form controls.
/// </summary>
internal sealed class ControlTypeRegistration : TypeRegistrationBase
{
    private static readonly System.Type targetType;

    public ControlTypeRegistration()
    {
    }

    static ControlTypeRegistration()
    {
        targetType = typeof(ControlElement);
    }

    public override void RegisterControls()
    {
        Register(StringTable.Get(-881566189), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-881732443), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-880878115), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-881744604), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-881247779), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-881247447), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-880874492), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-880989913), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-881148870), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-881739290), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-881738451), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-881738269), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-881565865), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-881744179), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-881744186), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-881744173), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-881744212), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-881838777), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-881565856), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-881743363), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-880850785), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-880829839), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-881743377), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-881565892), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-881151343), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-881155504), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-881148683), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-881148712), RegistrationKind.ReadWrite);
        Register(StringTable.Get(-881565856), RegistrationKind.ReadWrite);
    }

    public override System.Type TargetType { get { return targetType; } }

    protected override System.Type RuntimeType { get { return HostObjectBridge.objectType; } }

    protected override ScriptValue InvokeMethod(string name, ScriptValue target, ScriptValue[] args)
    {
        ControlElement control = (ControlElement)target.GetObject();
        if (name == StringTable.Get(-881565981) || name == StringTable.Get(-881565839))
        {
            if (control.GetValue() != null)
            {
                return CreateString(control.GetValue());
            }
            return CreateNull();
        }
        if (name == StringTable.Get(-881565961) || name == StringTable.Get(-881565886))
        {
            control.SetValue(args[0].ToString());
            return CreateUndefined();
        }
        return base.InvokeMethod(name, target, args);
    }
}

/// <summary>
/// Registers a named function entry in the script scope.
/// </summary>
internal sealed class NamedEntry : NamedEntryBase
{
    private readonly string name;

    public NamedEntry(string name)
    {
        this.name = name;
    }

    public override void RegisterEntries()
    {
        GetScope()[ElementName] = new NamedFunctionValue(ElementName, GetScope().GetRealm().GetFunctionPrototype(), CreateValue);
    }

    protected ScriptValue2 CreateValue(string functionName, ScriptValue2 target, ScriptValue2[] args)
    {
        return GetEntryValue();
    }

    public override string ElementName { get { return name; } }
}
