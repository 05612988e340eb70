/*
 * Exposes canvas and DOM objects to a script engine through bindings and type registrations. Each
 * BindingBase subclass reports a name, and usually a lookup key, from StringTable, then in
 * RegisterMembers hands the builder its getters, setters, methods and constants. Node-valued
 * getters return null when the node is missing and otherwise wrap it through ValueConverter with
 * the binding's GetContext(). The TypeRegistrationBase subclasses fix their target type in a
 * static constructor, register read-write attribute names and report FunctionRegistry.ObjectType
 * as their base type; ElementTypeRegistration also routes some calls by name. AttributeInitializer
 * builds a script value, stores it under its name, then optionally runs a script on it.
 */
using System;

namespace Aspose.Html.Dom.Canvas
{
    /// <summary>
    /// The explicit underlying values 0 and 1 fix how each rule is stored or compared as a number,
    /// so reordering the members would not change them.
    /// </summary>
    internal enum CanvasFillRule : int
    {
        NonZero = 0,
        EvenOdd = 1,
    }
}

/// <summary>
/// Binds RuleElement with a name and lookup key but registers no members, so this binding adds
/// nothing the script can read or call on the element.
/// </summary>
internal sealed class StubAttributeMapping : BindingBase<RuleElement>
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string Name()
    {
        // Name and LookupKey read different StringTable entries; the lookup key is a separate
        // string from the display name.
        return (StringTable.GetString(-74642664));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string LookupKey()
    {
        return (StringTable.GetString(-74642686));
    }

    /// <summary>
    /// Left empty on purpose by the code's shape: no properties, methods or constants are added for
    /// RuleElement here.
    /// </summary>
    protected override void RegisterMembers(BindingContext<RuleElement>.PropertyBuilder builder)
    {
    }
}

/// <summary>
/// Same pattern as StubAttributeMapping, applied to ParameterElement: a name and lookup key with no
/// registered members.
/// </summary>
internal sealed class StubStyleMapping : BindingBase<ParameterElement>
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string Name()
    {
        return (StringTable.GetString(-74615789));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string LookupKey()
    {
        return (StringTable.GetString(-74799231));
    }

    /// <summary>
    /// Empty, so ParameterElement gets no members from this binding.
    /// </summary>
    protected override void RegisterMembers(BindingContext<ParameterElement>.PropertyBuilder builder)
    {
    }
}

internal sealed partial class PrimitiveTypeRegistration : TypeRegistrationBase
{
    /// <summary>
    /// Runs once before the class is first used, so targetType already holds typeof(PrimitiveType)
    /// by the time TargetType() is called.
    /// </summary>
    static PrimitiveTypeRegistration()
    {
        targetType = typeof(PrimitiveType);
    }

    /// <summary>
    /// Registers five attribute names, all read-write; two of the entries (-74710698 and -75355184)
    /// are also registered by the filter, reflected and element registrations below.
    /// </summary>
    public override void RegisterAttributes()
    {
        RegisterAttribute((StringTable.GetString(-75355134)), RegistrationKind.ReadWrite);
        RegisterAttribute((StringTable.GetString(-74584044)), RegistrationKind.ReadWrite);
        RegisterAttribute((StringTable.GetString(-75355075)), RegistrationKind.ReadWrite);
        RegisterAttribute((StringTable.GetString(-74710698)), RegistrationKind.ReadWrite);
        RegisterAttribute((StringTable.GetString(-75355184)), RegistrationKind.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type TargetType()
    {
        return targetType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type BaseType()
    {
        // Each registration in this file reports the same FunctionRegistry.ObjectType as its base
        // type.
        return (FunctionRegistry.ObjectType);
    }
}

internal partial class AttributeInitializer : AttributeBase
{
    /// <summary>
    /// Each other constructor chains to this one, so attributeName is always set; initialValue and
    /// initScript keep their defaults unless a longer overload supplies them.
    /// </summary>
    public AttributeInitializer(string name)
    {
        attributeName = (name);
    }

    public AttributeInitializer(string name, string script)
        : this(name)
    {
        initScript = (script);
    }

    public AttributeInitializer(string name, object value)
        : this(name)
    {
        initialValue = (value);
    }

    /// <summary>
    /// Chains through the (name, value) overload first, so all three fields end up set from the
    /// arguments.
    /// </summary>
    public AttributeInitializer(string name, object value, string script)
        : this(name, value)
    {
        initScript = (script);
    }

    /// <summary>
    /// Writes through the store's indexer keyed by Name(), which is the constructor's name
    /// argument.
    /// </summary>
    protected void StoreValue(ScriptValue value)
    {
        (GetStore()[this.Name()]) = value;
    }

    /// <summary>
    /// Builds the attribute's value, stores it, then runs the optional init script against that
    /// stored value as its context object.
    /// </summary>
    public override void RegisterAttributes()
    {
        ObjectBase prototype = null;
        ScriptValue value = null;
        // With an initial value, the store's type object for the value's runtime type wraps it;
        // for example, a boxed double is wrapped by whatever type object the store holds for
        // System.Double.
        if ((initialValue != null))
        {
            prototype = (GetStore().GetTypeObject(initialValue.GetType()));
            value = (prototype.Wrap(initialValue));
        }
        else
        {
            // Without an initial value a new instance comes from the store's object constructor,
            // so the attribute still holds a script object rather than null.
            value = (GetStore().GetObjectConstructor().CreateInstance());
        }

        // Storing before the script runs means the value is in the store even when the script is
        // absent, fails to compile or throws.
        this.StoreValue(value);
        // A null or empty script skips the whole compile-and-run step.
        if (!((string.IsNullOrEmpty(initScript))))
        {
            // Any exception from compiling, from the cast to ObjectReference or from invoking the
            // handler is caught and discarded, so RegisterAttributes returns normally with the
            // value already stored.
            try
            {
                ScriptHandler handler = null;
                handler = (ScriptEngine.Compile(initScript, false));
                // Compile can return null, in which case nothing is invoked.
                if ((handler != null))
                {
                    // The stored value is passed to the handler cast to ObjectReference, together
                    // with the store, as the invocation context.
                    handler.Invoke(new InvocationContext((ObjectReference)value, GetStore()));
                }
            }
            catch (System.Exception)
            {
            }
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string Name()
    {
        return (attributeName);
    }
}

/// <summary>
/// Exposes an ImageElement's X, Y, Width and Height to scripts as read-only properties.
/// </summary>
internal sealed class RectangleMapping : BindingBase<ImageElement>
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string Name()
    {
        return (StringTable.GetString(-74619493));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string LookupKey()
    {
        return (StringTable.GetString(-74616705));
    }

    protected override void RegisterMembers(BindingContext<ImageElement>.PropertyBuilder builder)
    {
        // Passing null as the setter is what makes each property read-only; the first three use
        // method groups and Height uses an inline delegate with the same null check.
        builder.AddProperty((StringTable.GetString(-74897088)), ValueKind.ReadOnly, (Func<ImageElement, BindingValue>) this.GetX, null);
        builder.AddProperty((StringTable.GetString(-74897035)), ValueKind.ReadOnly, (Func<ImageElement, BindingValue>)GetY, null);
        builder.AddProperty((StringTable.GetString(-74902733)), ValueKind.ReadOnly, (Func<ImageElement, BindingValue>)GetWidth, null);
        builder.AddProperty((StringTable.GetString(-74903229)), ValueKind.ReadOnly, delegate (ImageElement element)
        {
            // A missing Height yields a null binding value rather than a wrapped null.
            DomNode2 height = element.Height;
            if ((height == null))
            {
                return null;
            }

            return (ValueConverter.Create(height, this.GetContext()).ToBindingValue());
        }, null);
    }

    /// <summary>
    /// Returns null when the element has no X node, otherwise wraps the node with the mapping's
    /// context; GetY and GetWidth follow the same steps for their own nodes.
    /// </summary>
    private BindingValue GetX(ImageElement element)
    {
        DomNode2 node = element.X;
        if ((node == null))
        {
            return null;
        }

        return (ValueConverter.Create(node, this.GetContext()).ToBindingValue());
    }

    private BindingValue GetY(ImageElement element)
    {
        DomNode2 node = element.Y;
        if ((node == null))
        {
            return null;
        }

        return (ValueConverter.Create(node, this.GetContext()).ToBindingValue());
    }

    private BindingValue GetWidth(ImageElement element)
    {
        DomNode2 node = element.Width;
        if ((node == null))
        {
            return null;
        }

        return (ValueConverter.Create(node, this.GetContext()).ToBindingValue());
    }
}

/// <summary>
/// Binds NodeIteratorElement with five read-only properties and three methods; unlike most bindings
/// here it overrides only Name, not LookupKey.
/// </summary>
internal sealed class NodeIteratorMapping : BindingBase<NodeIteratorElement>
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string Name()
    {
        return (StringTable.GetString(-74612827));
    }

    protected override void RegisterMembers(BindingContext<NodeIteratorElement>.PropertyBuilder builder)
    {
        // Properties come first, then the methods, each keyed by its own StringTable entry.
        builder.AddProperty((StringTable.GetString(-74612792)), ValueKind.ReadOnly, (Func<NodeIteratorElement, BindingValue>) this.GetReferenceNode, null);
        builder.AddProperty((StringTable.GetString(-74612740)), ValueKind.ReadOnly, (Func<NodeIteratorElement, BindingValue>)GetPointerBeforeReferenceNode, null);
        builder.AddProperty((StringTable.GetString(-74856638)), ValueKind.ReadOnly, (Func<NodeIteratorElement, BindingValue>)GetRoot, null);
        builder.AddProperty((StringTable.GetString(-74612963)), ValueKind.ReadOnly, (Func<NodeIteratorElement, BindingValue>)GetWhatToShow, null);
        builder.AddProperty((StringTable.GetString(-74903058)), ValueKind.ReadOnly, (Func<NodeIteratorElement, BindingValue>)GetFilter, null);
        // Method delegates receive the script's argument array; NextNode, PreviousNode and Detach
        // all ignore it.
        builder.AddMethod((StringTable.GetString(-74612990)), (Func<NodeIteratorElement, BindingValue[], BindingValue>)NextNode);
        builder.AddMethod((StringTable.GetString(-74612931)), (Func<NodeIteratorElement, BindingValue[], BindingValue>)PreviousNode);
        builder.AddMethod((StringTable.GetString(-74612960)), (Action<NodeIteratorElement, BindingValue[]>)Detach);
    }

    private BindingValue GetReferenceNode(NodeIteratorElement iterator)
    {
        DomNode2 node = iterator.ReferenceNode;
        if ((node == null))
        {
            return null;
        }

        return (ValueConverter.Create(node, this.GetContext()).ToBindingValue());
    }

    /// <summary>
    /// Passed straight to ToValue with no null check, unlike the node-valued getters that wrap
    /// through ValueConverter.
    /// </summary>
    private BindingValue GetPointerBeforeReferenceNode(NodeIteratorElement iterator)
    {
        return (ToValue(iterator.PointerBeforeReferenceNode));
    }

    private BindingValue GetRoot(NodeIteratorElement iterator)
    {
        DomNode2 node = iterator.Root;
        if ((node == null))
        {
            return null;
        }

        return (ValueConverter.Create(node, this.GetContext()).ToBindingValue());
    }

    /// <summary>
    /// WhatToShow is also converted with ToValue rather than ValueConverter.
    /// </summary>
    private BindingValue GetWhatToShow(NodeIteratorElement iterator)
    {
        return (ToValue(iterator.WhatToShow));
    }

    /// <summary>
    /// The filter is read through an as-cast, so a filter object that is not a DomNode2 reads as
    /// null, the same as having no filter.
    /// </summary>
    private BindingValue GetFilter(NodeIteratorElement iterator)
    {
        DomNode2 node = null;
        DomNode2 filter = (iterator.Filter as DomNode2);
        if ((filter != null))
        {
            node = (filter);
        }

        if ((node == null))
        {
            return null;
        }

        return (ValueConverter.Create(node, this.GetContext()).ToBindingValue());
    }

    /// <summary>
    /// Advances the iterator; when NextNode returns null the script gets null, otherwise the node
    /// is wrapped with the mapping's context.
    /// </summary>
    private BindingValue NextNode(NodeIteratorElement iterator, BindingValue[] arguments)
    {
        DomNode2 node = iterator.NextNode();
        if ((node == null))
        {
            return null;
        }

        return (ValueConverter.Create(node, this.GetContext()).ToBindingValue());
    }

    /// <summary>
    /// Same as NextNode but moves backward through the iterator.
    /// </summary>
    private BindingValue PreviousNode(NodeIteratorElement iterator, BindingValue[] arguments)
    {
        DomNode2 node = iterator.PreviousNode();
        if ((node == null))
        {
            return null;
        }

        return (ValueConverter.Create(node, this.GetContext()).ToBindingValue());
    }

    /// <summary>
    /// Detaches the iterator and returns nothing to the script.
    /// </summary>
    private void Detach(NodeIteratorElement iterator, BindingValue[] arguments)
    {
        iterator.Detach();
    }
}

/// <summary>
/// Binds DialogElement with a read-only Form and a read-write Prompt.
/// </summary>
internal sealed class PromptDialogMapping : BindingBase<DialogElement>
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string Name()
    {
        return (StringTable.GetString(-74627572));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string LookupKey()
    {
        return (StringTable.GetString(-74625644));
    }

    protected override void RegisterMembers(BindingContext<DialogElement>.PropertyBuilder builder)
    {
        builder.AddProperty((StringTable.GetString(-74625957)), ValueKind.ReadOnly, (Func<DialogElement, BindingValue>) this.GetForm, null);
        // Prompt is the only property in this file registered with both a getter and a setter.
        builder.AddProperty((StringTable.GetString(-74953414)), ValueKind.ReadWrite, (Func<DialogElement, BindingValue>)GetPrompt, (Action<DialogElement, BindingValue>)SetPrompt);
    }

    /// <summary>
    /// Returns null when the dialog has no form, otherwise the wrapped form node.
    /// </summary>
    private BindingValue GetForm(DialogElement dialog)
    {
        DomNode2 node = dialog.Form;
        if ((node == null))
        {
            return null;
        }

        return (ValueConverter.Create(node, this.GetContext()).ToBindingValue());
    }

    private BindingValue GetPrompt(DialogElement dialog)
    {
        return (ToValue(dialog.Prompt));
    }

    /// <summary>
    /// Uses GetObject rather than GetValue; Convert.ChangeType turns a null into a null string,
    /// calls ToString on an IConvertible value such as 3 giving "3", and throws
    /// InvalidCastException for any other type.
    /// </summary>
    private void SetPrompt(DialogElement dialog, BindingValue value)
    {
        (dialog.Prompt) = (string)(System.Convert.ChangeType(value.GetObject(), typeof(string)));
    }
}

/// <summary>
/// Binds MorphologyElement with three numeric constants and four read-only node properties.
/// </summary>
internal sealed class MorphologyFilterMapping : BindingBase<MorphologyElement>
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string Name()
    {
        return (StringTable.GetString(-74620611));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string LookupKey()
    {
        return (StringTable.GetString(-74615675));
    }

    protected override void RegisterMembers(BindingContext<MorphologyElement>.PropertyBuilder builder)
    {
        // The constants 0, 1 and 2 are added under separate StringTable entries, each wrapped by
        // NumberValue as a double.
        builder.AddConstant((StringTable.GetString(-74620578)), (NumberValue(0D)));
        builder.AddConstant((StringTable.GetString(-74620560)), (NumberValue(1D)));
        builder.AddConstant((StringTable.GetString(-74620780)), (NumberValue(2D)));
        // In1 and Operator use method groups; RadiusX and RadiusY use inline delegates with the
        // same null-then-wrap logic.
        builder.AddProperty((StringTable.GetString(-74618040)), ValueKind.ReadOnly, (Func<MorphologyElement, BindingValue>) this.GetIn1, null);
        builder.AddProperty((StringTable.GetString(-74953746)), ValueKind.ReadOnly, (Func<MorphologyElement, BindingValue>)GetOperator, null);
        builder.AddProperty((StringTable.GetString(-74620759)), ValueKind.ReadOnly, delegate (MorphologyElement element)
        {
            // A missing RadiusX yields null; the RadiusY delegate below does the same for its
            // node.
            DomNode2 radiusX = element.RadiusX;
            if ((radiusX == null))
            {
                return null;
            }

            return (ValueConverter.Create(radiusX, this.GetContext()).ToBindingValue());
        }, null);
        builder.AddProperty((StringTable.GetString(-74620709)), ValueKind.ReadOnly, delegate (MorphologyElement element)
        {
            DomNode2 radiusY = element.RadiusY;
            if ((radiusY == null))
            {
                return null;
            }

            return (ValueConverter.Create(radiusY, this.GetContext()).ToBindingValue());
        }, null);
    }

    /// <summary>
    /// Returns null when In1 is missing, otherwise the wrapped node; GetOperator works the same way
    /// for Operator.
    /// </summary>
    private BindingValue GetIn1(MorphologyElement element)
    {
        DomNode2 node = element.In1;
        if ((node == null))
        {
            return null;
        }

        return (ValueConverter.Create(node, this.GetContext()).ToBindingValue());
    }

    private BindingValue GetOperator(MorphologyElement element)
    {
        DomNode2 node = element.Operator;
        if ((node == null))
        {
            return null;
        }

        return (ValueConverter.Create(node, this.GetContext()).ToBindingValue());
    }
}

/// <summary>
/// Binds DisplacementElement with five numeric constants and five read-only node properties; its
/// LookupKey reads the same StringTable entry as MorphologyFilterMapping's.
/// </summary>
internal sealed class DisplacementMapMapping : BindingBase<DisplacementElement>
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string Name()
    {
        return (StringTable.GetString(-74617004));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string LookupKey()
    {
        return (StringTable.GetString(-74615675));
    }

    protected override void RegisterMembers(BindingContext<DisplacementElement>.PropertyBuilder builder)
    {
        // Adds the numeric constants 0 through 4, each wrapped by NumberValue, before any property
        // is registered.
        builder.AddConstant((StringTable.GetString(-74617004)), (NumberValue(0D)));
        builder.AddConstant((StringTable.GetString(-74617004)), (NumberValue(1D)));
        builder.AddConstant((StringTable.GetString(-74617004)), (NumberValue(2D)));
        builder.AddConstant((StringTable.GetString(-74617004)), (NumberValue(3D)));
        builder.AddConstant((StringTable.GetString(-74617004)), (NumberValue(4D)));
        // In1, In2 and Scale use method groups; the two channel selectors use inline delegates.
        builder.AddProperty((StringTable.GetString(-74618040)), ValueKind.ReadOnly, (Func<DisplacementElement, BindingValue>) this.GetIn1, null);
        builder.AddProperty((StringTable.GetString(-74618042)), ValueKind.ReadOnly, (Func<DisplacementElement, BindingValue>)GetIn2, null);
        builder.AddProperty((StringTable.GetString(-74952966)), ValueKind.ReadOnly, (Func<DisplacementElement, BindingValue>)GetScale, null);
        builder.AddProperty((StringTable.GetString(-74616982)), ValueKind.ReadOnly, delegate (DisplacementElement element)
        {
            // A missing X channel selector yields null; the Y delegate below mirrors this.
            DomNode2 xChannel = element.XChannelSelector;
            if ((xChannel == null))
            {
                return null;
            }

            return (ValueConverter.Create(xChannel, this.GetContext()).ToBindingValue());
        }, null);
        builder.AddProperty((StringTable.GetString(-74617187)), ValueKind.ReadOnly, delegate (DisplacementElement element)
        {
            DomNode2 yChannel = element.YChannelSelector;
            if ((yChannel == null))
            {
                return null;
            }

            return (ValueConverter.Create(yChannel, this.GetContext()).ToBindingValue());
        }, null);
    }

    /// <summary>
    /// Returns null for a missing In1, otherwise the wrapped node; GetIn2 and GetScale repeat this
    /// for their own nodes.
    /// </summary>
    private BindingValue GetIn1(DisplacementElement element)
    {
        DomNode2 node = element.In1;
        if ((node == null))
        {
            return null;
        }

        return (ValueConverter.Create(node, this.GetContext()).ToBindingValue());
    }

    private BindingValue GetIn2(DisplacementElement element)
    {
        DomNode2 node = element.In2;
        if ((node == null))
        {
            return null;
        }

        return (ValueConverter.Create(node, this.GetContext()).ToBindingValue());
    }

    private BindingValue GetScale(DisplacementElement element)
    {
        DomNode2 node = element.Scale;
        if ((node == null))
        {
            return null;
        }

        return (ValueConverter.Create(node, this.GetContext()).ToBindingValue());
    }
}

internal sealed partial class FilterTypeRegistration : TypeRegistrationBase
{
    /// <summary>
    /// Fixes targetType to typeof(FilterElement) before the class is first used.
    /// </summary>
    static FilterTypeRegistration()
    {
        targetType = typeof(FilterElement);
    }

    /// <summary>
    /// Registers three read-write attribute names, two of which are shared with the primitive,
    /// reflected and element registrations.
    /// </summary>
    public override void RegisterAttributes()
    {
        RegisterAttribute((StringTable.GetString(-75343870)), RegistrationKind.ReadWrite);
        RegisterAttribute((StringTable.GetString(-74710698)), RegistrationKind.ReadWrite);
        RegisterAttribute((StringTable.GetString(-75355184)), RegistrationKind.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type TargetType()
    {
        return targetType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type BaseType()
    {
        return (FunctionRegistry.ObjectType);
    }
}

/// <summary>
/// Binds CanvasPath and converts each script argument with Convert.ChangeType before calling the
/// path, so an int 3 becomes 3.0 and a string "2.5" is parsed with the current culture.
/// </summary>
internal sealed class PathMapping : BindingBase<CanvasPath>
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string Name()
    {
        return (StringTable.GetString(-74616808));
    }

    protected override void RegisterMembers(BindingContext<CanvasPath>.PropertyBuilder builder)
    {
        // Every entry here is a method; the arcTo-style and arc-style calls are inline delegates,
        // the rest are method groups.
        builder.AddMethod((StringTable.GetString(-74616811)), (Action<CanvasPath, BindingValue[]>) this.AddPath);
        builder.AddMethod((StringTable.GetString(-74621510)), (Action<CanvasPath, BindingValue[]>)ClosePath);
        builder.AddMethod((StringTable.GetString(-74621526)), (Action<CanvasPath, BindingValue[]>)MoveTo);
        builder.AddMethod((StringTable.GetString(-74621529)), (Action<CanvasPath, BindingValue[]>)LineTo);
        builder.AddMethod((StringTable.GetString(-74621488)), (Action<CanvasPath, BindingValue[]>)QuadraticCurveTo);
        builder.AddMethod((StringTable.GetString(-74621445)), (Action<CanvasPath, BindingValue[]>)BezierCurveTo);
        // Reads exactly five arguments as doubles; fewer throws IndexOutOfRangeException and any
        // extra arguments are ignored.
        builder.AddMethod((StringTable.GetString(-74621457)), (Action<CanvasPath, BindingValue[]>)delegate (CanvasPath path, BindingValue[] arguments)
        {
            double x1 = (double)(System.Convert.ChangeType(arguments[0].GetValue(), typeof(double)));
            double y1 = (double)(System.Convert.ChangeType(arguments[1].GetValue(), typeof(double)));
            double x2 = (double)(System.Convert.ChangeType(arguments[2].GetValue(), typeof(double)));
            double y2 = (double)(System.Convert.ChangeType(arguments[3].GetValue(), typeof(double)));
            double radius = (double)(System.Convert.ChangeType(arguments[4].GetValue(), typeof(double)));
            path.ArcTo(x1, y1, x2, y2, radius);
        });
        builder.AddMethod((StringTable.GetString(-74621669)), (Action<CanvasPath, BindingValue[]>)Rect);
        // Dispatches on argument count: 5 calls Arc without a direction, 6 also reads a direction
        // flag, and any other count, such as 4 or 7, throws NotImplementedException with the count
        // formatted into the message.
        builder.AddMethod((StringTable.GetString(-74862871)), (Action<CanvasPath, BindingValue[]>)delegate (CanvasPath path, BindingValue[] arguments)
        {
            int count = arguments.Length;
            switch (count)
            {
                case 5:
                {
                    double x = (double)(System.Convert.ChangeType(arguments[0].GetValue(), typeof(double)));
                    double y = (double)(System.Convert.ChangeType(arguments[1].GetValue(), typeof(double)));
                    double radius = (double)(System.Convert.ChangeType(arguments[2].GetValue(), typeof(double)));
                    double startAngle = (double)(System.Convert.ChangeType(arguments[3].GetValue(), typeof(double)));
                    double endAngle = (double)(System.Convert.ChangeType(arguments[4].GetValue(), typeof(double)));
                    path.Arc(x, y, radius, startAngle, endAngle);
                    break;
                }

                case 6:
                {
                    double x = (double)(System.Convert.ChangeType(arguments[0].GetValue(), typeof(double)));
                    double y = (double)(System.Convert.ChangeType(arguments[1].GetValue(), typeof(double)));
                    double radius = (double)(System.Convert.ChangeType(arguments[2].GetValue(), typeof(double)));
                    double startAngle = (double)(System.Convert.ChangeType(arguments[3].GetValue(), typeof(double)));
                    double endAngle = (double)(System.Convert.ChangeType(arguments[4].GetValue(), typeof(double)));
                    // Convert.ChangeType to bool treats a numeric 0 as false and any other number
                    // as true, and parses strings such as "true".
                    bool anticlockwise = (bool)(System.Convert.ChangeType(arguments[5].GetValue(), typeof(bool)));
                    path.Arc(x, y, radius, startAngle, endAngle, anticlockwise);
                    break;
                }

                default:
                {
                    throw new System.NotImplementedException(string.Format((StringTable.GetString(-74621061)), arguments.Length));
                }
            }
        });
        builder.AddMethod((StringTable.GetString(-74621674)), (Action<CanvasPath, BindingValue[]>)Ellipse);
    }

    /// <summary>
    /// Builds a new path for the script's constructor call: no arguments gives an empty path, a
    /// CanvasPath first argument is copied and a string first argument is passed to the string
    /// constructor; arguments after the first are ignored.
    /// </summary>
    protected override BindingValue CreatePath(BindingValue[] arguments)
    {
        CanvasPath path = null;
        int count = arguments.Length;
        if ((count == 0))
        {
            path = (new CanvasPath());
        }
        else
        {
            // Both type checks run, but a value cannot be both a CanvasPath and a string, so at
            // most one assigns the path.
            if (((arguments[0].GetValue() as CanvasPath) != null))
            {
                path = (new CanvasPath((CanvasPath)(arguments[0].GetValue())));
            }

            if (((arguments[0].GetValue() as string) != null))
            {
                path = (new CanvasPath((string)(arguments[0].GetValue())));
            }
        }

        DomNode2 node = path;
        // A first argument of any other type, such as a number, leaves path null and the script
        // receives null.
        if ((node == null))
        {
            return null;
        }

        return (ValueConverter.Create(node, this.GetContext()).ToBindingValue());
    }

    /// <summary>
    /// Uses direct casts rather than ChangeType, so arguments must already be a CanvasPath and a
    /// PathTransform, and two arguments are required.
    /// </summary>
    private void AddPath(CanvasPath path, BindingValue[] arguments)
    {
        CanvasPath other = (CanvasPath)(arguments[0].GetValue());
        PathTransform transform = (PathTransform)(arguments[1].GetValue());
        path.AddPath(other, transform);
    }

    /// <summary>
    /// ClosePath ignores its arguments.
    /// </summary>
    private void ClosePath(CanvasPath path, BindingValue[] arguments)
    {
        path.ClosePath();
    }

    /// <summary>
    /// Needs at least two arguments, read in x, y order; a value that cannot be converted to double
    /// makes ChangeType throw.
    /// </summary>
    private void MoveTo(CanvasPath path, BindingValue[] arguments)
    {
        double x = (double)(System.Convert.ChangeType(arguments[0].GetValue(), typeof(double)));
        double y = (double)(System.Convert.ChangeType(arguments[1].GetValue(), typeof(double)));
        path.MoveTo(x, y);
    }

    private void LineTo(CanvasPath path, BindingValue[] arguments)
    {
        double x = (double)(System.Convert.ChangeType(arguments[0].GetValue(), typeof(double)));
        double y = (double)(System.Convert.ChangeType(arguments[1].GetValue(), typeof(double)));
        path.LineTo(x, y);
    }

    /// <summary>
    /// Arguments are read as control point x, y, then end point x, y.
    /// </summary>
    private void QuadraticCurveTo(CanvasPath path, BindingValue[] arguments)
    {
        double cpx = (double)(System.Convert.ChangeType(arguments[0].GetValue(), typeof(double)));
        double cpy = (double)(System.Convert.ChangeType(arguments[1].GetValue(), typeof(double)));
        double x = (double)(System.Convert.ChangeType(arguments[2].GetValue(), typeof(double)));
        double y = (double)(System.Convert.ChangeType(arguments[3].GetValue(), typeof(double)));
        path.QuadraticCurveTo(cpx, cpy, x, y);
    }

    /// <summary>
    /// Six arguments in order: first control point, second control point, end point.
    /// </summary>
    private void BezierCurveTo(CanvasPath path, BindingValue[] arguments)
    {
        double cp1x = (double)(System.Convert.ChangeType(arguments[0].GetValue(), typeof(double)));
        double cp1y = (double)(System.Convert.ChangeType(arguments[1].GetValue(), typeof(double)));
        double cp2x = (double)(System.Convert.ChangeType(arguments[2].GetValue(), typeof(double)));
        double cp2y = (double)(System.Convert.ChangeType(arguments[3].GetValue(), typeof(double)));
        double x = (double)(System.Convert.ChangeType(arguments[4].GetValue(), typeof(double)));
        double y = (double)(System.Convert.ChangeType(arguments[5].GetValue(), typeof(double)));
        path.BezierCurveTo(cp1x, cp1y, cp2x, cp2y, x, y);
    }

    /// <summary>
    /// Four arguments in x, y, width, height order.
    /// </summary>
    private void Rect(CanvasPath path, BindingValue[] arguments)
    {
        double x = (double)(System.Convert.ChangeType(arguments[0].GetValue(), typeof(double)));
        double y = (double)(System.Convert.ChangeType(arguments[1].GetValue(), typeof(double)));
        double width = (double)(System.Convert.ChangeType(arguments[2].GetValue(), typeof(double)));
        double height = (double)(System.Convert.ChangeType(arguments[3].GetValue(), typeof(double)));
        path.Rect(x, y, width, height);
    }

    /// <summary>
    /// Dispatches on argument count the same way as the arc delegate: 7 calls Ellipse without a
    /// direction, 8 adds the flag, and any other count throws.
    /// </summary>
    private void Ellipse(CanvasPath path, BindingValue[] arguments)
    {
        int count = arguments.Length;
        switch (count)
        {
            case 7:
            {
                double x = (double)(System.Convert.ChangeType(arguments[0].GetValue(), typeof(double)));
                double y = (double)(System.Convert.ChangeType(arguments[1].GetValue(), typeof(double)));
                double radiusX = (double)(System.Convert.ChangeType(arguments[2].GetValue(), typeof(double)));
                double radiusY = (double)(System.Convert.ChangeType(arguments[3].GetValue(), typeof(double)));
                double rotation = (double)(System.Convert.ChangeType(arguments[4].GetValue(), typeof(double)));
                double startAngle = (double)(System.Convert.ChangeType(arguments[5].GetValue(), typeof(double)));
                double endAngle = (double)(System.Convert.ChangeType(arguments[6].GetValue(), typeof(double)));
                path.Ellipse(x, y, radiusX, radiusY, rotation, startAngle, endAngle);
                break;
            }

            case 8:
            {
                double x = (double)(System.Convert.ChangeType(arguments[0].GetValue(), typeof(double)));
                double y = (double)(System.Convert.ChangeType(arguments[1].GetValue(), typeof(double)));
                double radiusX = (double)(System.Convert.ChangeType(arguments[2].GetValue(), typeof(double)));
                double radiusY = (double)(System.Convert.ChangeType(arguments[3].GetValue(), typeof(double)));
                double rotation = (double)(System.Convert.ChangeType(arguments[4].GetValue(), typeof(double)));
                double startAngle = (double)(System.Convert.ChangeType(arguments[5].GetValue(), typeof(double)));
                double endAngle = (double)(System.Convert.ChangeType(arguments[6].GetValue(), typeof(double)));
                // Only the eighth argument is converted to bool; the first seven are doubles.
                bool anticlockwise = (bool)(System.Convert.ChangeType(arguments[7].GetValue(), typeof(bool)));
                path.Ellipse(x, y, radiusX, radiusY, rotation, startAngle, endAngle, anticlockwise);
                break;
            }

            default:
            {
                // The message is a StringTable format string filled with the argument count, for
                // example 6.
                throw new System.NotImplementedException(string.Format((StringTable.GetString(-74621309)), arguments.Length));
            }
        }
    }
}

internal sealed partial class ReflectedTypeRegistration : TypeRegistrationBase
{
    /// <summary>
    /// Fixes targetType to typeof(ValueElement) before the class is first used.
    /// </summary>
    static ReflectedTypeRegistration()
    {
        targetType = typeof(ValueElement);
    }

    /// <summary>
    /// Registers five read-write attribute names.
    /// </summary>
    public override void RegisterAttributes()
    {
        RegisterAttribute((StringTable.GetString(-75354997)), RegistrationKind.ReadWrite);
        RegisterAttribute((StringTable.GetString(-75343870)), RegistrationKind.ReadWrite);
        RegisterAttribute((StringTable.GetString(-75335653)), RegistrationKind.ReadWrite);
        RegisterAttribute((StringTable.GetString(-74710698)), RegistrationKind.ReadWrite);
        RegisterAttribute((StringTable.GetString(-75355184)), RegistrationKind.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type TargetType()
    {
        return targetType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type BaseType()
    {
        return (FunctionRegistry.ObjectType);
    }
}

internal sealed partial class ElementTypeRegistration : TypeRegistrationBase
{
    /// <summary>
    /// Fixes targetType to typeof(ElementHandle) before the class is first used.
    /// </summary>
    static ElementTypeRegistration()
    {
        targetType = typeof(ElementHandle);
    }

    /// <summary>
    /// Makes 21 RegisterAttribute calls, all read-write; several entries match those in the other
    /// registrations.
    /// </summary>
    public override void RegisterAttributes()
    {
        RegisterAttribute((StringTable.GetString(-74987783)), RegistrationKind.ReadWrite);
        RegisterAttribute((StringTable.GetString(-75354229)), RegistrationKind.ReadWrite);
        RegisterAttribute((StringTable.GetString(-74613909)), RegistrationKind.ReadWrite);
        RegisterAttribute((StringTable.GetString(-74897141)), RegistrationKind.ReadWrite);
        RegisterAttribute((StringTable.GetString(-75310135)), RegistrationKind.ReadWrite);
        RegisterAttribute((StringTable.GetString(-75354431)), RegistrationKind.ReadWrite);
        RegisterAttribute((StringTable.GetString(-75354382)), RegistrationKind.ReadWrite);
        RegisterAttribute((StringTable.GetString(-75354391)), RegistrationKind.ReadWrite);
        RegisterAttribute((StringTable.GetString(-75354396)), RegistrationKind.ReadWrite);
        RegisterAttribute((StringTable.GetString(-75354605)), RegistrationKind.ReadWrite);
        RegisterAttribute((StringTable.GetString(-75343870)), RegistrationKind.ReadWrite);
        RegisterAttribute((StringTable.GetString(-74987928)), RegistrationKind.ReadWrite);
        RegisterAttribute((StringTable.GetString(-75355198)), RegistrationKind.ReadWrite);
        RegisterAttribute((StringTable.GetString(-74953045)), RegistrationKind.ReadWrite);
        RegisterAttribute((StringTable.GetString(-74710698)), RegistrationKind.ReadWrite);
        RegisterAttribute((StringTable.GetString(-75355184)), RegistrationKind.ReadWrite);
        RegisterAttribute((StringTable.GetString(-74897748)), RegistrationKind.ReadWrite);
        RegisterAttribute((StringTable.GetString(-74893331)), RegistrationKind.ReadWrite);
        RegisterAttribute((StringTable.GetString(-74897088)), RegistrationKind.ReadWrite);
        RegisterAttribute((StringTable.GetString(-74897035)), RegistrationKind.ReadWrite);
        RegisterAttribute((StringTable.GetString(-74987928)), RegistrationKind.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type TargetType()
    {
        return targetType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type BaseType()
    {
        return (FunctionRegistry.ObjectType);
    }

    /// <summary>
    /// Handles a few call names on an ElementHandle itself and passes every other name to the base
    /// implementation.
    /// </summary>
    protected override ScriptValue ResolveCall(string name, ScriptValue target, ScriptValue[] arguments)
    {
        // The target's value is cast before any name is checked, so a target that is not an
        // ElementHandle throws InvalidCastException even for names the base would handle.
        ElementHandle handle = (ElementHandle)(target.GetValue());
        // Read through the negations: a name equal to either of the first two entries skips both
        // ifs and reaches the text getter below.
        if (!(string.Equals(name, (StringTable.GetString(-74987799)), StringComparison.Ordinal)))
        {
            if (!(string.Equals(name, (StringTable.GetString(-74974821)), StringComparison.Ordinal)))
            {
                // Either of these two names replaces the text with the first argument's ToString()
                // and returns undefined; the call needs at least one argument.
                if ((string.Equals(name, (StringTable.GetString(-74988003)), StringComparison.Ordinal) || string.Equals(name, (StringTable.GetString(-74974834)), StringComparison.Ordinal)))
                {
                    handle.SetText(arguments[0].ToString());
                    return (UndefinedValue());
                }

                // Names matching none of the four entries fall through to the base class.
                return (base.ResolveCall(name, target, arguments));
            }
        }

        // GetText is called once to test and again to convert; a null text gives the script's null
        // value, otherwise the text is converted with ToScriptValue.
        if ((handle.GetText() != null))
        {
            return (ToScriptValue(handle.GetText()));
        }
        else
        {
            return (NullValue());
        }
    }
}
