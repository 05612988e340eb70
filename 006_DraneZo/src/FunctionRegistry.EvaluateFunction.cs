/*
 * Exposes methods of a bbf object to a script host. RegisterFunctions announces the function
 * names, and EvaluateFunction maps a called name back to a bbf call and wraps the result. Dispatch
 * switches on HashFunction.fqfu of the name and then compares the full string, so a hash hit on
 * another name still fails. Any name that reaches no matching case ends in an OperationException.
 */
using System;
using System.Xml.XPath;

internal sealed partial class FunctionRegistry : FunctionBase
{
    /// <summary>
    /// The bound implementation type is set once, when the class is first used, and is returned by
    /// GetImplementationType.
    /// </summary>
    static FunctionRegistry()
    {
        axbh = typeof(bbf);
    }

    /// <summary>
    /// Thirteen names are registered through anez, and a last one goes through anfa as read-only.
    /// </summary>
    public override void RegisterFunctions()
    {
        anez(StringTable.xlq(-320842103));
        anez(StringTable.xlq(-320842085));
        anez(StringTable.xlq(-320842072));
        anez(StringTable.xlq(-319906596));
        anez(StringTable.xlq(-319907832));
        anez(StringTable.xlq(-320842170));
        anez(StringTable.xlq(-320842156));
        anez(StringTable.xlq(-320842140));
        anez(StringTable.xlq(-320842123));
        anez(StringTable.xlq(-320842234));
        anez(StringTable.xlq(-319907130));
        anez(StringTable.xlq(-319906653));
        anez(StringTable.xlq(-319906626));
        anfa(StringTable.xlq(-320489493), AccessLevel.ReadOnly);
    }

    public override Type GetImplementationType() => axbh;

    protected override ScriptValue EvaluateFunction(string name, ScriptValue target, ScriptValue[] arguments)
    {
        // The target must wrap a bbf; any other non-null object makes this cast throw
        // InvalidCastException.
        bbf instance = (bbf)target.__n9eef85fa4a3690657110e47c();
        switch (HashFunction.fqfu(name))
        {
            case 524729855u:
                // Both aiaw-backed names return the same wrapped value.
                if (name == StringTable.xlq(-320842085))
                {
                    return dawr(instance.aiaw());
                }
                break;
            case 2170419830u:
                if (name == StringTable.xlq(-319907832))
                {
                    // Guarded names return dawk() while aibc() is false. Only after that check do
                    // they read arguments[0], which must then exist and unwrap to an oet.
                    if (!instance.aibc())
                        return dawk();
                    return dawr(instance.aibh((oet)arguments[0].__n293b4d82bc70e4fe618f481b()));
                }
                break;
            case 1809199511u:
                if (name == StringTable.xlq(-320842170))
                {
                    // Names handled this way return dawk() without touching the instance or the
                    // arguments.
                    return dawk();
                }
                break;
            case 3455727717u:
                if (name == StringTable.xlq(-320842156))
                {
                    return dawr(instance.aiaw());
                }
                break;
            case 3438565264u:
                if (name == StringTable.xlq(-320842072))
                {
                    if (!instance.aibc())
                        return dawk();
                    return dawr(instance.aibi((oet)arguments[0].__n293b4d82bc70e4fe618f481b()));
                }
                break;
            case 2738152591u:
                // Returns aibc() wrapped by daws rather than dawr.
                if (name == StringTable.xlq(-320842209))
                {
                    return daws(instance.aibc());
                }
                break;
            case 3531163382u:
                if (name == StringTable.xlq(-320842123))
                {
                    return dawk();
                }
                break;
            case 3977000791u:
                if (name == StringTable.xlq(-319906596))
                {
                    return dawk();
                }
                break;
            case 4010722204u:
                if (name == StringTable.xlq(-320842234))
                {
                    return dawk();
                }
                break;
            case 4055537072u:
                if (name == StringTable.xlq(-320842103))
                {
                    if (!instance.aibc())
                        return dawk();
                    return dawr(instance.aibh((oet)arguments[0].__n293b4d82bc70e4fe618f481b()));
                }
                break;
            case 4060888886u:
                if (name == StringTable.xlq(-319907130))
                {
                    return dawk();
                }
                break;
            case 4097939182u:
                if (name == StringTable.xlq(-320842140))
                {
                    if (!instance.aibc())
                        return dawk();
                    return dawr(instance.aibi((oet)arguments[0].__n293b4d82bc70e4fe618f481b()));
                }
                break;
            case 4228665076u:
                if (name == StringTable.xlq(-319906626))
                {
                    return dawk();
                }
                break;
            case 4245442695u:
                if (name == StringTable.xlq(-319906653))
                {
                    return dawk();
                }
                break;
        }
        // Reached when no case hash matches, and also when a hash matches but the string
        // comparison fails, since every case ends in break.
        throw new OperationException(StringTable.xlq(-320842734));
    }
}
