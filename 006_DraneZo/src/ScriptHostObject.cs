/*
 * A scripting host object with a read-only, non-enumerable, non-deletable prototype property. Bind
 * installs hidden entries on its value node: the object itself, call and setter wrappers, global
 * function objects and an action builder, plus one more function when the context matches the
 * extended filter. Materialize turns call arguments into a PropertySpec: every argument except the
 * last supplies comma-separated names, and the last supplies the body, parsed into a
 * StatementList. The length methods read and validate a scope's entry count.
 */
using System;
using System.Collections.Generic;

[Serializable]
internal sealed class ScriptHostObject : DescriptorBase
{
    public ScriptHostObject(IRenderContext3 context, ScriptValue prototype)
        : base(context, prototype)
    {
        this.SetName(StringDecoder2.GetString(1580461394));
        this.AddWithFlags(PropertySpec.cfty, prototype, Descriptor.ReadOnly | Descriptor.DontEnum | Descriptor.DontDelete);
    }

    public override void Bind(IRenderContext3 context)
    {
        ScriptValue scope = this.GetValueNode();
        scope.AddWithFlags(StringDecoder2.GetString(1580891039), this, Descriptor.DontEnum);
        scope.AddWithFlags(PropertySpec.DefaultKey.ToString(), new BoundFunctionCall(this), Descriptor.DontEnum);
        scope.AddWithFlags(PropertySpec.ListKey.ToString(), new ScriptSetter(this), Descriptor.DontEnum);
        scope.AddWithFlags(StringDecoder2.GetString(1580888417), new GlobalFunctions(context, null, StringDecoder2.GetString(1580888417), scope), Descriptor.DontEnum);
        scope.AddWithFlags(StringDecoder2.GetString(1580888438), new GlobalFunctions(context, null, StringDecoder2.GetString(1580888438), scope), Descriptor.DontEnum);
        scope.AddEntry(new ActionBuilder(context, scope, StringDecoder2.GetString(1580726757)));
        // The extra global function exists only in contexts matching the extended filter.
        if (context.Matches(ElementFilter.Extended))
        {
            scope.AddWithFlags(StringDecoder2.GetString(1580232925), new GlobalFunctions(context, null, StringDecoder2.GetString(1580232925), scope), Descriptor.DontEnum);
        }
    }

    public Operand GetItem(VariableScope scope)
    {
        // GetItem and GetEntry both return the scope's entry count as a script number.
        return this.GetSource().GetTextContent().CreateNumber(scope.EntryCount());
    }

    public Operand SetLength(Operand target, Operand[] args)
    {
        // The argument is checked as a double before it is converted to int, so negative, fractional,
        // NaN, infinite and too-large values are rejected.
        double requested = args[0].AsDouble();
        // For example, 3.0 sets a count of 3, while 2.5, -1 or 3e9 raise the script error.
        if (requested < 0 || double.IsNaN(requested) || double.IsInfinity(requested) || requested > int.MaxValue || requested != Math.Floor(requested))
        {
            throw new ErrorInfoException((Operand)this.GetSource().GetParentNode().eaby(StringDecoder2.GetString(1580890625)));
        }
        int length = (int)requested;
        ((VariableScope)(object)target).SetEntryCount(length);
        // The original argument is returned, not the converted int.
        return args[0];
    }

    public Operand GetEntry(VariableScope scope)
    {
        return this.GetSource().GetTextContent().CreateNumber(scope.EntryCount());
    }

    public PropertySpec CreateCollector()
    {
        PropertySpec spec = new PropertySpec(this.GetValueNode());
        // The new spec is built on this object's value node, and its own value node then comes
        // from the namespaces object.
        spec.SetValueNode(this.GetSource().GetNamespaces().frgq(spec));
        return spec;
    }

    public override Operand Bind(CallInfo callInfo, VariableScope scope, Operand[] args)
    {
        return callInfo.__nd2a6476ea86c7374ef07e1ce(this.Materialize(args, null, callInfo));
    }

    public override ScriptValue Materialize(Operand[] args, System.Type[] types, CallInfo callInfo)
    {
        PropertySpec spec = this.CreateCollector();
        spec.SetItems(new List<string>());
        // Each argument except the last is split on commas and trimmed. Arguments ("a, b", "c",
        // body) give the names a, b and c.
        for (int i = 0; i < args.Length - 1; i++)
        {
            string[] array = args[i].ToString().Split(',');
            foreach (string text in array)
            {
                spec.GetItems().Add(text.Trim());
            }
        }
        // With a single argument, that argument is only the body and the name list stays empty.
        // With no arguments, no binder is set.
        if (args.Length >= 1)
        {
            VisitableNode6 body = ScriptContext2.ekfx(args[args.Length - 1].GetValue().ToString(), callInfo.__n02416eda2209b3fd99a54e1d());
            spec.SetBinder(new StatementList(body.GetItems()));
        }
        return spec;
    }

    public Operand ResolveHandle(VariableScope scope, Operand[] args)
    {
        // The scope's text form is wrapped as a string through the DOM implementation.
        return this.GetSource().GetDomImplementation().WrapString(scope.ToText());
    }
}
