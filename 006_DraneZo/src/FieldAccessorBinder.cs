using System;

/// <summary>
/// Exposes ConfigValue members to scripts. Each name either reads a value or writes the first
/// argument as a string.
/// </summary>
internal sealed class FieldAccessorBinder : FieldCollector2 {
    private static readonly Type componentType;

    static FieldAccessorBinder() {
        componentType = typeof(ConfigValue);
    }
    public override void RegisterAccessors() {
        Set(StringDecoder2.GetString(1579561168), (AccessFlags)3);
        Set(StringDecoder2.GetString(1580374556), (AccessFlags)3);
        Set(StringDecoder2.GetString(1580917849), (AccessFlags)3);
        Set(StringDecoder2.GetString(1580704460), (AccessFlags)3);
    }
    public override Type ComponentType() {
        return componentType;
    }
    protected override Type ParentType() {
        return FieldKindRegistry.ehwt;
    }
    protected override Operand Create(string name, Operand target, Operand[] args) {
        ConfigValue value = (ConfigValue)target.GetValue();
        // Getters return right away. The setters below fall through to base.Create after they
        // write.
        if (name == StringDecoder2.GetString(1579561184) || name == StringDecoder2.GetString(1581204329)) {
            return ResolveByName(value.GetRawValue());
        }
        if (name == StringDecoder2.GetString(1579561112)) {
            return ResolveByName(value.ReadStoredText());
        }
        if (name == StringDecoder2.GetString(1579561148)) {
            return ResolveByName(value.ReadSecondaryText());
        }
        if (name == StringDecoder2.GetString(1579561100) || name == StringDecoder2.GetString(1581204345)) {
            // Setters read args[0] without a length check, so a call without arguments fails here.
            value.SetRawValue(args[0].ToString());
        } else if (name == StringDecoder2.GetString(1579561134)) {
            value.WriteStoredText(args[0].ToString());
        } else if (name == StringDecoder2.GetString(1579561806)) {
            value.WriteSecondaryText(args[0].ToString());
        } else {
            // An unknown member name throws instead of being passed to the base class.
            throw new ScriptException(StringDecoder2.GetString(1579561816));
        }
        return base.Create(name, target, args);
    }
}
