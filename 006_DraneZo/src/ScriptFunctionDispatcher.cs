/*
 * Registers DocumentMath for script with four read-write members and routes named calls to its
 * clmn through clms methods. InvokeFunction compares the call name against table strings. Getter
 * names return the result wrapped by dhpa. Setter names pass args[0] as text and then fall through
 * to the base InvokeFunction.
 */
using System;

internal sealed class ScriptFunctionDispatcher : ClassDescriptor
{
    // Fields
    private static readonly Type targetType;

    // Constructors
    public ScriptFunctionDispatcher()
    {
    }

    static ScriptFunctionDispatcher()
    {
        targetType = typeof(DocumentMath);
    }

    // Methods
    public override void RegisterFunctions()
    {
        this.crpy(StringTable.zlf(-881566189), RegistrationKind.ReadWrite);
        this.crpy(StringTable.zlf(-880829839), RegistrationKind.ReadWrite);
        this.crpy(StringTable.zlf(-881743377), RegistrationKind.ReadWrite);
        this.crpy(StringTable.zlf(-881143530), RegistrationKind.ReadWrite);
    }

    public override Type GetTargetType()
    {
        return targetType;
    }

    protected override Type GetBaseType()
    {
        return HostObjectBridge.objectType;
    }

    protected override ScriptValue InvokeFunction(string name, ScriptValue target, ScriptValue[] args)
    {
        DocumentMath math = (DocumentMath)target.zoz();
        // Two name pairs both reach clmn and clmo, so each of those methods answers to two script
        // names. Any name not listed throws ScriptException.
        if (name == StringTable.zlf(-881565981))
            return this.dhpa(math.clmn());
        else if (name == StringTable.zlf(-881565961))
            math.clmo(args[0].ToString());
        else if (name == StringTable.zlf(-881565989))
            return this.dhpa(math.clmp());
        else if (name == StringTable.zlf(-881566039))
            math.clmq(args[0].ToString());
        else if (name == StringTable.zlf(-881566041))
            return this.dhpa(math.clmr());
        else if (name == StringTable.zlf(-881566071))
            math.clms(args[0].ToString());
        else if (name == StringTable.zlf(-880989996))
            return this.dhpa(math.clmn());
        else if (name == StringTable.zlf(-880990044))
            math.clmo(args[0].ToString());
        else
            throw new ScriptException(StringTable.zlf(-881566053));
        // Only the setter branches reach this line. They hand the call on to the base class after
        // the value is stored.
        return base.InvokeFunction(name, target, args);
    }
}
