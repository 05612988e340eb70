/*
 * Builds a script function object named by the decoded typeName, wired in the same way as
 * ExpressionCalculator. The constructor stores the parent prototype and two ValueDescriptors, the
 * second holding a new ObjectBuiltins bound to this instance. RegisterFunctions installs two
 * callbacks. The first reads two arguments and turns NodeMapBuilder's grouping into an
 * ObjectIdMap. The second, under NameRegistry3.Builtin09, returns its receiver.
 */
using System;
using System.Collections.Generic;

#pragma warning disable CS1591

internal sealed class ParameterizedCalculator : FunctionBase2
{
    private static readonly InternedText typeName;

    private ObjectBuiltins builtins;

    internal ParameterizedCalculator(Context6 doc, ContextState baseObj, FunctionPrototype parent, ObjectPrototype prototype)
        : base(doc, baseObj, ParameterizedCalculator.typeName)
    {
        this.fkmh = parent;
        // The builtins must be set before esxm, which reads them back through GetBuiltins.
        this.SetBuiltins(new ObjectBuiltins(doc, baseObj, this, prototype));
        this.esxn = new ValueDescriptor((ScriptValue2)0, (BindingFlags2)16);
        this.esxm = new ValueDescriptor((ScriptValue2)this.GetBuiltins(), (BindingFlags2)42);
    }

    static ParameterizedCalculator()
    {
        typeName = new InternedText(StringDecoder2.GetString(1579485687));
    }

    private ObjectBuiltins GetBuiltins()
    {
        return builtins;
    }
    private void SetBuiltins(ObjectBuiltins value)
    {
        builtins = value;
    }

    protected override void RegisterFunctions()
    {
        ArgumentList table = new ArgumentList(1, false);
        // The same decoded string serves as both the table key and the callback's own name.
        table[(CachedString)StringDecoder2.GetString(1579489889)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(this.fkmm(), StringDecoder2.GetString(1579489889), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(this.BuildObjectIdMap), 2, (BindingFlags2)16), (BindingFlags2)20);
        this.fkmv(table);
        ExportTable table2 = new ExportTable(1);
        table2[NameRegistry3.Builtin09] = new LinkedShape((ScriptValue2)new CallbackFunction(this.fkmi, StringDecoder2.GetString(1579498648), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(ParameterizedCalculator.ReturnThis), 0, (BindingFlags2)16), ScriptValue2.dpwy, (BindingFlags2)16);
        this.fkmw(table2);
    }
    /// <summary>
    /// Returns the receiver unchanged and ignores all arguments.
    /// </summary>
    private static ScriptValue2 ReturnThis(ScriptValue2 thisValue, ScriptValue2[] parameters)
    {
        return thisValue;
    }
    private ScriptValue2 BuildObjectIdMap(ScriptValue2 thisValue, ScriptValue2[] parameters)
    {
        ScriptValue2 obj = MfnArrayExtensions.ElementAt(parameters, 0);
        ScriptValue2 obj2 = MfnArrayExtensions.ElementAt(parameters, 1);
        Dictionary<ScriptValue2, ObjectSet> attributes = NodeMapBuilder.BuildNodeMap(this.fkmi, this.esxu, obj, obj2, true);
        ObjectIdMap map = (ObjectIdMap)(object)ArrayObject.fkmt(this.esxu.GetConfig().GetThemeService(), null, null);
        // Each key and object set from the dictionary is copied into the new map, giving one map
        // entry per dictionary key.
        foreach (KeyValuePair<ScriptValue2, ObjectSet> keyValuePair in attributes)
        {
            map.SetValue(keyValuePair.Key, keyValuePair.Value);
        }
        return map;
    }
}
