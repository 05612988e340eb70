/*
 * Exposes host objects to a script runtime. Several binders register read-write members, report
 * the host type they bind and name a shared parent element type. The decimal binder dispatches
 * member calls on a cell by comparing the name against localized strings. The file also has a
 * named element that reads attributes from its store, a Float32Array view over shared memory, and
 * a four-part key that builds a display string and invalidates connection state.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

internal sealed partial class DecimalMemberBinder : DynamicMemberBase
{
    /// <summary>
    /// Sets cellType once, before any use of the class, so TargetType reports DecimalCell.
    /// </summary>
    static DecimalMemberBinder()
    {
        cellType = typeof(DecimalCell);
    }

    /// <summary>
    /// Registers four read-write members. The last two keys also appear in every other binder's
    /// RegisterDefaults here.
    /// </summary>
    public override void RegisterDefaults()
    {
        RegisterMember(LocalizedStrings.GetString(1906234333), BindingFlags.ReadWrite);
        RegisterMember(LocalizedStrings.GetString(1905584058), BindingFlags.ReadWrite);
        RegisterMember(LocalizedStrings.GetString(1905918329), BindingFlags.ReadWrite);
        RegisterMember(LocalizedStrings.GetString(1905373878), BindingFlags.ReadWrite);
    }

    [SpecialName]
    public override Type TargetType()
    {
        return cellType;
    }

    [SpecialName]
    protected override Type ParentType()
    {
        return ElementBindings.elementType;
    }

    /// <summary>
    /// Compares name against each localized string in order, and the first match wins. Setter
    /// branches fall through to base.InvokeMember after changing the cell, while getter branches
    /// return directly. An unmatched name throws BindingException.
    /// </summary>
    protected override Value InvokeMember(string name, Value target, Value[] args)
    {
        // A target with no host object gives a null cell, which only the two value getters test
        // for before use.
        DecimalCell cell = (DecimalCell)target.GetHostObject();
        if (name == LocalizedStrings.GetString(1906234169))
        {
            // Converts args[0] to a double and then casts it to decimal. The cast throws
            // OverflowException for NaN, infinity or anything beyond decimal range: 1e30 throws,
            // since decimal tops out near 7.9e28.
            cell.SetValue((decimal)args[0].ToNumber());
        }
        else if (name == LocalizedStrings.GetString(1906234317))
        {
            if (cell == null)
            {
                return CreateUndefined();
            }
            // Reading Value on an empty nullable throws InvalidOperationException, so an empty
            // cell returns undefined.
            decimal? number = cell.GetValue();
            if (!number.HasValue)
            {
                return CreateUndefined();
            }
            // Converting to double can drop digits. For example, 1.2345678901234567890123456789m
            // comes back as about 1.2345678901234568.
            return CreateNumber((double)number.Value);
        }
        else if (name == LocalizedStrings.GetString(1906234215))
        {
            cell.SetPattern(args[0].ToString());
        }
        else if (name == LocalizedStrings.GetString(1906234119))
        {
            cell.SetFormat(args[0].ToString());
        }
        else if (name == LocalizedStrings.GetString(1905667156))
        {
            // Parses with NumberStyles.Any under the invariant culture. "1,234.50" becomes 1234.50
            // and "(12)" becomes -12, while text that does not parse throws FormatException.
            cell.SetValue(decimal.Parse(args[0].ToString(), NumberStyles.Any, CultureInfo.InvariantCulture));
        }
        else if (name == LocalizedStrings.GetString(1906234121))
        {
            return CreateString(cell.GetPattern());
        }
        else if (name == LocalizedStrings.GetString(1906234133))
        {
            return CreateString(cell.GetFormat());
        }
        else if (name == LocalizedStrings.GetString(1905667172))
        {
            if (cell == null)
            {
                return CreateUndefined();
            }
            decimal? number = cell.GetValue();
            if (!number.HasValue)
            {
                return CreateUndefined();
            }
            decimal value = number.Value;
            // Unlike the numeric getter, this keeps full precision and trailing scale. A stored
            // 1234.50 gives "1234.50", always with a dot separator.
            return CreateString(value.ToString(CultureInfo.InvariantCulture));
        }
        else
        {
            throw new BindingException(LocalizedStrings.GetString(1906234197));
        }
        // Reached only after one of the setter branches has run.
        return base.InvokeMember(name, target, args);
    }
}

internal sealed partial class PassThroughMemberBinder : TypeMemberBase
{
    static PassThroughMemberBinder()
    {
        rowType = typeof(RowSet);
    }

    public override void RegisterDefaults()
    {
        RegisterMember(LocalizedStrings.GetString(1905921794), BindingFlags.ReadWrite);
        RegisterMember(LocalizedStrings.GetString(1905918228), BindingFlags.ReadWrite);
        RegisterMember(LocalizedStrings.GetString(1905955331), BindingFlags.ReadWrite);
        RegisterMember(LocalizedStrings.GetString(1905918315), BindingFlags.ReadWrite);
        RegisterMember(LocalizedStrings.GetString(1905584058), BindingFlags.ReadWrite);
        RegisterMember(LocalizedStrings.GetString(1905918329), BindingFlags.ReadWrite);
    }

    [SpecialName]
    public override Type TargetType()
    {
        return rowType;
    }

    [SpecialName]
    protected override Type ParentType()
    {
        return ElementBindings.elementType;
    }

    /// <summary>
    /// Forwards every call unchanged, so this binder adds registrations and types but no dispatch
    /// of its own.
    /// </summary>
    protected override Value InvokeMember(string name, Value target, Value[] args)
    {
        return base.InvokeMember(name, target, args);
    }
}

internal sealed partial class NamedAttributeHost : ElementBase, INamedElement, IElementHost
{
    /// <summary>
    /// Builds the store around this instance, and Store returns that same object for the element's
    /// lifetime.
    /// </summary>
    public NamedAttributeHost(ElementContext context, INamedElement parent)
        : base(context, parent, 5)
    {
        elementStore = new ElementStoreFactory(this);
    }

    public override string QualifiedName
    {
        get
        {
            return NameFormatter.Format(this);
        }
    }

    [SpecialName]
    public ElementStore Store()
    {
        return elementStore;
    }

    /// <summary>
    /// Each ReadField method looks up one attribute in the shared store by its own localized key,
    /// and the six methods use distinct keys.
    /// </summary>
    public string ReadFieldOne()
    {
        return elementStore.GetAttribute(LocalizedStrings.GetString(1905379306));
    }

    public string ReadFieldTwo()
    {
        return elementStore.GetAttribute(LocalizedStrings.GetString(1905387299));
    }

    public string ReadFieldThree()
    {
        return elementStore.GetAttribute(LocalizedStrings.GetString(1905379272));
    }

    public string ReadFieldFour()
    {
        return elementStore.GetAttribute(LocalizedStrings.GetString(1905379092));
    }

    public string ReadFieldFive()
    {
        return elementStore.GetAttribute(LocalizedStrings.GetString(1905303960));
    }

    public string ReadFieldSix()
    {
        return elementStore.GetAttribute(LocalizedStrings.GetString(1905379111));
    }

    internal override ElementKind GetKind()
    {
        // Returns the shared NamedAttribute kind from the ElementKinds singleton rather than a
        // per-instance value.
        return ElementKinds.Instance.NamedAttribute;
    }
}

[ScriptType]
[ScriptName("Float32Array")]
internal sealed partial class Float32ArrayView : ArrayBase<float>
{
    /// <summary>
    /// Four bytes per element, the size of a single-precision float, used to scale indices into
    /// byte offsets.
    /// </summary>
    static Float32ArrayView()
    {
        elementSize = 4;
    }

    /// <summary>
    /// The byte position is Offset + index * 4, so with Offset 8, index 3 reads and writes bytes
    /// starting at 20.
    /// </summary>
    public override float this[int index]
    {
        get
        {
            return MemoryAccess.ReadFloat(Memory, Offset + index * elementSize);
        }
        set
        {
            MemoryAccess.WriteFloat(Memory, Offset + index * elementSize, value);
        }
    }
}

internal sealed class ConnectionDescriptor : QuadKey
{
    [SpecialName]
    public override string ToDisplayString()
    {
        // Joins a prefix, the Text of all four parts separated by one repeated separator string,
        // and a closing suffix.
        return LocalizedStrings.GetString(1905581739) + First.Text + LocalizedStrings.GetString(1905368914) + Second.Text + LocalizedStrings.GetString(1905368914) + Third.Text + LocalizedStrings.GetString(1905368914) + Fourth.Text + LocalizedStrings.GetString(1905368897);
    }

    [SpecialName]
    public override void Validate(string value)
    {
        ConnectionState.Invalidate();
    }
}

internal sealed partial class VectorTypeBinder : TypeMemberBase
{
    /// <summary>
    /// Sets vectorType once so TargetType reports VectorType. Parentage goes to the same element
    /// type as the other binders.
    /// </summary>
    static VectorTypeBinder()
    {
        vectorType = typeof(VectorType);
    }

    public override void RegisterDefaults()
    {
        // Registers three read-write members, one specific to vectors plus the two common keys.
        RegisterMember(LocalizedStrings.GetString(1905605998), BindingFlags.ReadWrite);
        RegisterMember(LocalizedStrings.GetString(1905584058), BindingFlags.ReadWrite);
        RegisterMember(LocalizedStrings.GetString(1905918329), BindingFlags.ReadWrite);
    }

    [SpecialName]
    public override Type TargetType()
    {
        return vectorType;
    }

    [SpecialName]
    protected override Type ParentType()
    {
        return ElementBindings.elementType;
    }
}

internal sealed partial class WidgetTypeBinder : TypeMemberBase
{
    static WidgetTypeBinder()
    {
        widgetType = typeof(WidgetType);
    }

    public override void RegisterDefaults()
    {
        // Registers seven read-write members: five specific to widgets, followed by the two common
        // keys.
        RegisterMember(LocalizedStrings.GetString(1905386096), BindingFlags.ReadWrite);
        RegisterMember(LocalizedStrings.GetString(1905921770), BindingFlags.ReadWrite);
        RegisterMember(LocalizedStrings.GetString(1905426132), BindingFlags.ReadWrite);
        RegisterMember(LocalizedStrings.GetString(1905921755), BindingFlags.ReadWrite);
        RegisterMember(LocalizedStrings.GetString(1905736882), BindingFlags.ReadWrite);
        RegisterMember(LocalizedStrings.GetString(1905584058), BindingFlags.ReadWrite);
        RegisterMember(LocalizedStrings.GetString(1905918329), BindingFlags.ReadWrite);
    }

    [SpecialName]
    public override Type TargetType()
    {
        return widgetType;
    }

    [SpecialName]
    protected override Type ParentType()
    {
        return ElementBindings.elementType;
    }
}

internal sealed partial class PointTypeBinder : TypeMemberBase
{
    static PointTypeBinder()
    {
        // Sets pointType once so TargetType reports PointType.
        pointType = typeof(PointType);
    }

    public override void RegisterDefaults()
    {
        // Registers three read-write members, one specific to points plus the two common keys.
        RegisterMember(LocalizedStrings.GetString(1905930482), BindingFlags.ReadWrite);
        RegisterMember(LocalizedStrings.GetString(1905584058), BindingFlags.ReadWrite);
        RegisterMember(LocalizedStrings.GetString(1905918329), BindingFlags.ReadWrite);
    }

    [SpecialName]
    public override Type TargetType()
    {
        return pointType;
    }

    [SpecialName]
    protected override Type ParentType()
    {
        return ElementBindings.elementType;
    }
}
