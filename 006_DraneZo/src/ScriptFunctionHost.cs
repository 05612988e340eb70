/*
 * Bridges ScriptFunction objects to the script engine. RegisterFunctions registers one read-write
 * member and stores the host in a static field. InvokeMethod unwraps the target as a
 * ScriptFunction and answers one name by reading its text, or two names by replacing it. Any other
 * name goes to the base class.
 */
using System.Collections.Generic;

/// <summary>
/// Exposes script functions to the script engine.
/// </summary>
internal sealed class ScriptFunctionHost : ClassDescriptor
{
    private static readonly System.Type targetType;
    private static ScriptFunctionHost instance;

    public ScriptFunctionHost()
    {
    }

    static ScriptFunctionHost()
    {
        targetType = typeof(ScriptFunction);
    }

    public override void RegisterFunctions()
    {
        Register(StringTable.Get(-881143530), RegistrationKind.ReadWrite);
        // InvokeStatic reads this static field, so it only works after RegisterFunctions has run.
        // A later registration replaces the stored host.
        instance = this;
    }

    public override System.Type TargetType { get { return targetType; } }

    protected override ScriptValue InvokeMethod(string name, ScriptValue target, ScriptValue[] args)
    {
        ScriptFunction function = (ScriptFunction)target.GetObject();
        if (name == StringTable.Get(-880989996))
        {
            // A missing text reaches the script as a script null, not as a null string wrapped by
            // CreateString.
            if (function.GetText() != null)
            {
                return CreateString(function.GetText());
            }
            return CreateNull();
        }
        if (name == StringTable.Get(-881565961) || name == StringTable.Get(-880990044))
        {
            // Only the first argument is used, turned into text by ToString, so an empty argument
            // array throws IndexOutOfRangeException.
            function.SetText(args[0].ToString());
            return CreateUndefined();
        }
        return base.InvokeMethod(name, target, args);
    }

    protected override void VisitNode(ElementSource node, Dictionary<string, bool> visited)
    {
        // A null node ends the descent here, so VisitChildren is never called with null.
        if (node == null)
        {
            return;
        }
        VisitChildren(node, visited);
    }

    protected override void ResetState(ScriptValue value)
    {
        base.ResetState(value);
    }

    public static ScriptValue InvokeStatic(string text)
    {
        return instance.CreateString(text);
    }

    protected override System.Type RuntimeType { get { return HostObjectBridge.objectType; } }
}
