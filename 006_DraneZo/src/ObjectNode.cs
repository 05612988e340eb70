/*
 * Descriptor that names itself, stores a value under PropertySpec.cfty, and on Bind installs
 * itself and a set of ExpressionFunction members on its value node; some of those members are
 * added only for contexts matching ElementFilter.imri. The Create overloads build ScriptValue
 * instances whose parent is either this node's value node or one given by the caller, and two of
 * them also add a writable binding back to a PropertySpec. The call-time methods convert one
 * argument by its label, test keys and descriptor flags in a VariableScope, read a nested cfty
 * value, and add named entries. Several of them report through the style sheet's primary,
 * secondary or session values.
 */
using System;

[Serializable]
sealed class ObjectNode : DescriptorBase
{
    /// <summary>
    /// The value is stored with descriptor flags 7, whereas the members installed by Bind use flag
    /// 2 only; CheckFlag later tests bit 2 of such flags.
    /// </summary>
    public ObjectNode(IRenderContext3 context, ScriptValue prototype, ScriptValue value) : base(context)
    {
        SetName(StringDecoder2.GetString(1580727742));
        AddWithFlags(PropertySpec.cfty, value, (Descriptor)7);
    }

    /// <summary>
    /// Every member is added to this node's value node with descriptor flag 2. Each
    /// ExpressionFunction gets the context, a decoded name and the prototype taken from the
    /// context's own value node. The last three members are added only when
    /// context.Matches(ElementFilter.imri) is true, so other contexts expose fewer members.
    /// </summary>
    public override void Bind(IRenderContext3 context)
    {
        ScriptValue valueNode = GetValueNode();
        ScriptValue prototype = context.__n8f66053aaba4c8de5e2f9200().GetValueNode();
        valueNode.AddWithFlags(StringDecoder2.GetString(1580891039), this, (Descriptor)2);
        valueNode.AddWithFlags(StringDecoder2.GetString(1580891039), this, (Descriptor)2);
        valueNode.AddWithFlags(StringDecoder2.GetString(1580888417), new ExpressionFunction(context, StringDecoder2.GetString(1580888417), prototype), (Descriptor)2);
        valueNode.AddWithFlags(StringDecoder2.GetString(1580888438), new ExpressionFunction(context, StringDecoder2.GetString(1580888417), prototype), (Descriptor)2);
        valueNode.AddWithFlags(StringDecoder2.GetString(1580889037), new ExpressionFunction(context, StringDecoder2.GetString(1580889037), prototype), (Descriptor)2);
        valueNode.AddWithFlags(StringDecoder2.GetString(1580837896), new ExpressionFunction(context, StringDecoder2.GetString(1580837896), prototype), (Descriptor)2);
        valueNode.AddWithFlags(StringDecoder2.GetString(1580837911), new ExpressionFunction(context, StringDecoder2.GetString(1580837911), prototype), (Descriptor)2);
        valueNode.AddWithFlags(StringDecoder2.GetString(1580837923), new ExpressionFunction(context, StringDecoder2.GetString(1580837923), prototype), (Descriptor)2);
        valueNode.AddWithFlags(StringDecoder2.GetString(1580838084), new ExpressionFunction(context, StringDecoder2.GetString(1580838084), prototype), (Descriptor)2);
        if (context.Matches(ElementFilter.imri))
        {
            valueNode.AddWithFlags(StringDecoder2.GetString(1580838099), new ExpressionFunction(context, StringDecoder2.GetString(1580838099), prototype), (Descriptor)2);
            valueNode.AddWithFlags(StringDecoder2.GetString(1580838142), new ExpressionFunction(context, StringDecoder2.GetString(1580838142), prototype), (Descriptor)2);
            valueNode.AddWithFlags(StringDecoder2.GetString(1580838023), new ExpressionFunction(context, StringDecoder2.GetString(1580838023), prototype), (Descriptor)2);
        }
    }

    /// <summary>
    /// Builds a new object whose parent is this node's value node and gives it a writable
    /// ValueBinding3 under PropertySpec.SourceKey that refers to spec; GetTargetProperty later
    /// follows that key. The next overload does the same with a parent supplied by the caller.
    /// </summary>
    public ScriptValue Create(PropertySpec spec)
    {
        ValueBinding3 binding;
        ScriptValue result = new ScriptValue(GetValueNode());
        binding = new ValueBinding3(result, PropertySpec.SourceKey, spec);
        binding.SetReadOnly(false);
        result.AddEntry(binding);
        return result;
    }

    public ScriptValue Create(PropertySpec spec, ScriptValue parent)
    {
        ScriptValue result = new ScriptValue(parent);
        ValueBinding3 binding = new ValueBinding3(result, PropertySpec.SourceKey, spec);
        binding.SetReadOnly(false);
        result.AddEntry(binding);
        return result;
    }

    /// <summary>
    /// Wraps any value, null included, with this node's value node as parent.
    /// </summary>
    public ScriptValue Create(object value)
    {
        return new ScriptValue(value, GetValueNode());
    }

    public ScriptValue Create(object value, ScriptValue parent)
    {
        return new ScriptValue(value, parent);
    }

    /// <summary>
    /// The cast selects Create(object), which gives a null value with this node's value node as
    /// parent.
    /// </summary>
    public ScriptValue Create()
    {
        return Create((object) null);
    }

    public ScriptValue Create(ScriptValue parent)
    {
        return new ScriptValue(parent);
    }

    /// <summary>
    /// With no arguments, this returns a new object bound to this node as its PropertySpec.
    /// Otherwise the first argument's label picks a conversion. One label turns the argument into a
    /// wrapped string through ToString, another into a number through AsDouble and cami, and a
    /// third into a session value from IsTruthy. With any other label the argument is returned
    /// unchanged. Only args[0] is read.
    /// </summary>
    public override Operand Bind(CallInfo call, VariableScope scope, Operand[] args)
    {
        if (args.Length == 0)
        {
            return Create((PropertySpec)this);
        }

        string label = args[0].GetLabel();
        if (label == StringDecoder2.GetString(1581139911))
        {
            return GetSource().GetDomImplementation().WrapString(args[0].ToString());
        }

        if (label == StringDecoder2.GetString(1580387614))
        {
            return GetSource().GetTextContent().cami(args[0].AsDouble());
        }

        if (label == StringDecoder2.GetString(1580888184))
        {
            return GetSource().GetStyleSheet().CreateSession(args[0].IsTruthy());
        }

        return args[0];
    }

    /// <summary>
    /// Places the scope's label between two decoded strings and wraps the result as a string value.
    /// </summary>
    public Operand ResolveName(VariableScope scope, Operand[] args)
    {
        return GetSource().GetDomImplementation().WrapString(StringDecoder2.GetString(1580838060) + scope.GetLabel() + StringDecoder2.GetString(1580709332));
    }

    public Operand Passthrough(VariableScope scope, Operand[] args)
    {
        return scope;
    }

    /// <summary>
    /// args must hold at least one item, or indexing throws IndexOutOfRangeException. The result
    /// reports whether the scope has args[0] as a key.
    /// </summary>
    public Operand GetItemByIndex(VariableScope scope, Operand[] args)
    {
        return GetSource().GetStyleSheet().CreateSession(scope.ContainsKey(args[0]));
    }

    public Operand GetProperty(VariableScope scope, Operand[] args)
    {
        // The compared string is the same decoded name the constructor passes to SetName, so a
        // scope with any other label gets the primary value at once.
        if (scope.GetLabel() != StringDecoder2.GetString(1580727742))
        {
            return GetSource().GetStyleSheet().GetPrimary();
        }

        // The loop keeps going until scope equals this or becomes null; reaching null returns the
        // primary value and reaching this returns the secondary value; IsDescendantOf's result is thrown away.
        do
        {
            IsDescendantOf(scope);
            if (scope == null)
            {
                return GetSource().GetStyleSheet().GetPrimary();
            }
        } while (scope != this);

        return GetSource().GetStyleSheet().GetSecondary();
    }

    /// <summary>
    /// A missing key gives the primary value. Otherwise the result is true when descriptor bit 2 is
    /// clear. For example, flags 7 as set in the constructor give 7 &amp; 2 = 2, so false, while
    /// flags 5 give 0, so true.
    /// </summary>
    public Operand CheckFlag(VariableScope scope, Operand[] args)
    {
        if (!scope.ContainsKey(args[0]))
        {
            return GetSource().GetStyleSheet().GetPrimary();
        }

        Operand entry = scope[args[0]];
        return GetSource().GetStyleSheet().CreateSession((entry.GetDescriptor() & (Descriptor) 2) == (Descriptor) 0);
    }

    /// <summary>
    /// Throws ErrorInfoException unless the first argument carries this node's name as its label.
    /// It then reads the SourceKey entry and, from that entry, the cfty entry. Whenever a cast to
    /// ScriptValue fails, EmptyValue.eldy is used in its place before indexing.
    /// </summary>
    public Operand GetTargetProperty(Operand[] args)
    {
        if (args[0].GetLabel() != StringDecoder2.GetString(1580727742))
        {
            throw new ErrorInfoException(GetSource().__ne9bf9b9418e3539ff95ddace().eaby());
        }

        ScriptValue value = args[0] as ScriptValue ?? EmptyValue.eldy;
        return (value[PropertySpec.SourceKey] as ScriptValue ?? EmptyValue.eldy)[PropertySpec.cfty];
    }

    /// <summary>
    /// args must hold at least three items: the target, a name taken through ToString, and the
    /// value. A target that is not a VariableScope throws ErrorInfoException. Otherwise a
    /// NamedEntity is added to the target, and the target itself is returned.
    /// </summary>
    public Operand SetProperty(Operand[] args)
    {
        Operand target = args[0];
        if ((target is VariableScope) == false)
        {
            throw new ErrorInfoException(GetSource().__ne9bf9b9418e3539ff95ddace().eaby());
        }

        string name = args[1].ToString();
        NamedEntity entry = NamedEntity.Create(GetSource(), (VariableScope) target, name, args[2]);
        ((VariableScope) target).AddEntry(entry);
        return target;
    }
}
