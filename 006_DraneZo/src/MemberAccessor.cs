internal sealed partial class MemberAccessor : FieldCollector2
{
    /// <summary>
    /// targetType is set once to BooleanSetting, and it is what ComponentType reports.
    /// </summary>
    static MemberAccessor()
    {
        targetType = typeof(BooleanSetting);
    }

    /// <summary>
    /// Registers four names, each readable and writable.
    /// </summary>
    public override void RegisterMethods()
    {
        Set(StringDecoder2.GetString(1579561168), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580704460), AccessFlags.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ComponentType()
    {
        return targetType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type ParentType()
    {
        return FieldKindRegistry.RootType;
    }

    /// <summary>
    /// The instance value is cast to BooleanSetting, so any other type throws InvalidCastException.
    /// Getters return at once. Setters read parameters[0], so they need at least one argument, and
    /// they then fall through to base.Create. Two separate name pairs both read and write the
    /// enabled flag. Any name that matches none of the eight branches throws ScriptException.
    /// </summary>
    protected override Operand Create(string name, Operand instance, Operand[] parameters)
    {
        var setting = (BooleanSetting)instance.GetValue();

        if (name == StringDecoder2.GetString(1579561184))
        {
            return ResolveBool(setting.GetEnabled());
        }
        else if (name == StringDecoder2.GetString(1579561100))
        {
            // The argument is converted with IsTruthy, so any value is accepted, not only a
            // boolean.
            setting.SetEnabled(parameters[0].IsTruthy());
        }
        else if (name == StringDecoder2.GetString(1579561112))
        {
            return ResolveByName(setting.GetText());
        }
        else if (name == StringDecoder2.GetString(1579561134))
        {
            setting.SetText(parameters[0].ToString());
        }
        else if (name == StringDecoder2.GetString(1579561148))
        {
            return ResolveByName(setting.GetCaption());
        }
        else if (name == StringDecoder2.GetString(1579561806))
        {
            setting.SetCaption(parameters[0].ToString());
        }
        else if (name == StringDecoder2.GetString(1581204329))
        {
            return ResolveBool(setting.GetEnabled());
        }
        else if (name == StringDecoder2.GetString(1581204345))
        {
            setting.SetEnabled(parameters[0].IsTruthy());
        }
        else
        {
            throw new ScriptException(StringDecoder2.GetString(1579561816));
        }

        // Reached only after one of the four setters has run.
        return base.Create(name, instance, parameters);
    }
}
