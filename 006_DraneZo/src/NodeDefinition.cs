/*
 * Describes a typed node with a value type, type name, name, parent, flag byte, optional converter
 * and a list of item nodes, and converts raw values to that type. A node is filled through the
 * nested fluent Builder2, whose methods write straight into the instance and return the builder
 * for chaining. Configure runs the callback and then caches the type name's hash, and identity
 * rests on the type name alone. ConvertValue reads the flag bits to choose pass-through, type
 * conversion, a bound delegate or the converter.
 */
using System.Linq;

internal sealed class NodeDefinition : NamedElement2
{
    internal sealed class Builder2 : NamedElement2.ValueHolder<NodeDefinition>
    {
        public Builder2(NodeDefinition node)
            : base(node)
        {
        }

        /// <summary>
        /// Sets the value type, full type name, short name and flags from T. A later WithName
        /// overrides the short name, while an earlier one is overwritten here.
        /// </summary>
        public Builder2 SetType<T>(byte flags)
        {
            System.Type typeFromHandle = typeof(T);
            instance.SetValueType(typeFromHandle);
            instance.SetTypeName(typeFromHandle.FullName);
            instance.SetName(typeFromHandle.Name);
            instance.SetFlags(flags);

            return this;
        }

        public Builder2 WithName(string name)
        {
            instance.SetName(name);

            return this;
        }

        public Builder2 WithParent(NodeDefinition parent)
        {
            instance.SetParent(parent);

            return this;
        }

        public Builder2 AddJgzItem(System.Action<FunctionBinding.Builder2> configure)
        {
            instance.items.Add(new FunctionBinding(configure));

            return this;
        }

        public Builder2 AddKiqItem(System.Action<DelegateBinder.Builder2> configure)
        {
            instance.items.Add(new DelegateBinder(configure));

            return this;
        }

        public Builder2 AddXcaItem(System.Action<DynamicInvoker.CallBuilder> configure)
        {
            instance.items.Add(new DynamicInvoker(configure));

            return this;
        }

        public Builder2 AddNrqItem(System.Action<PropertyDefinition.Builder2> configure)
        {
            instance.items.Add(new PropertyDefinition(configure));

            return this;
        }

        public Builder2 AddWsdItem(System.Action<Element7.Builder2> configure)
        {
            instance.items.Add(new Element7(configure));

            return this;
        }

        public Builder2 AddPysItem(System.Action<ScopeNode2.ScopeBuilder> configure)
        {
            instance.items.Add(new ScopeNode2(configure));

            return this;
        }

        /// <summary>
        /// Adds an Element7 item with the given name, parent as its value and target as its target,
        /// completed through Ready.
        /// </summary>
        public Builder2 AddNamedValue(string name, NodeDefinition parent, object target)
        {
            return AddWsdItem(delegate (Element7.Builder2 builder)
            {
                builder.WithName(name).WithValue(parent).WithTarget(target)
                .Ready();

            });
        }

        /// <summary>
        /// Wraps convert in a DelegateInvoker that ignores the argument array. Until this has been
        /// called, converter is null and InvokeConverter throws NullReferenceException.
        /// </summary>
        public Builder2 WithConverter<T>(System.Func<object, T> convert)
        {
            instance.converter = new DelegateInvoker(delegate (object source, object[] _) { T val = convert(source);

                return val;
            });

            return this;
        }
    }

    private int hashCode;

    private DelegateInvoker converter;

    private System.Type valueType;

    private string typeName;

    private NodeDefinition parent;

    private byte flags;

    private System.Collections.Generic.IList<ItemNode> items = new System.Collections.Generic.List<ItemNode>();

    public NodeDefinition()
        : base(Context2.Definition)
    {
    }

    public NodeDefinition(System.Action<Builder2> configure)
    : base(Context2.Definition)
    {
        Configure(this, configure);
    }

    /// <summary>
    /// If configure never sets a type name, the hash step calls GetHashCode on null and throws
    /// NullReferenceException.
    /// </summary>
    public static void Configure(NodeDefinition node, System.Action<Builder2> configure)
    {
        configure(new Builder2(node));

        node.hashCode = node.GetTypeName().GetHashCode();
    }

    internal System.Type GetValueType()
    {
        return valueType;
    }

    private void SetValueType(System.Type type)
    {
        valueType = type;
    }

    internal string GetTypeName()
    {
        return typeName;
    }

    private void SetTypeName(string name)
    {
        typeName = name;
    }

    internal NodeDefinition GetParent()
    {
        return parent;
    }

    private void SetParent(NodeDefinition node)
    {
        parent = node;
    }

    internal byte GetFlags()
    {
        return flags;
    }

    private void SetFlags(byte value)
    {
        flags = value;
    }

    public System.Collections.Generic.IEnumerable<ItemNode> GetItems()
    {
        return items;
    }

    public override int GetHashCode()
    {
        return hashCode;
    }

    public override bool Equals(object obj)
    {
        NodeDefinition other;

        if (this == obj)
        {
            return true;
        }

        if ((other = (obj as NodeDefinition)) == null)
        {
            return false;
        }

        // Equality compares the type-name hashes and then the type names themselves.
        return hashCode.Equals(other.hashCode) && string.Equals(GetTypeName(), other.GetTypeName());
    }

    /// <summary>
    /// Flag 32 returns the value untouched and wins over every other bit, so flags 36 still pass
    /// straight through. Flag 4 converts to the value type, first trying a DelegateBinder item
    /// sourced from Context2.Binder when flag 64 is also set. Flag 16 hands the value to the
    /// converter as an Int32. With none of these bits set, the value comes back unchanged.
    /// </summary>
    public object ConvertValue(object value)
    {
        if ((GetFlags() & 32) == 32)
        {
            return value;
        }

        if ((GetFlags() & 4) == 4)
        {
            if ((GetFlags() & 64) == 64)
            {
                // If no such binder item exists, control falls through to the ordinary conversion
                // below.
                DelegateBinder obj = items.FirstOrDefault((ItemNode item) => item.Source() == Context2.Binder) as DelegateBinder;

                if (obj != null)
                {
                    return obj.Invoke(null, new object[1]
                    {
                        value,
                    });
                }
            }

            if (value == null && GetValueType().Name == "LNBool")
            {
                value = 0;
            }

            // Null or empty values become the type's zero for int, double, float and bool, and
            // null for any other type.
            if (value == null || (value is ScriptValue2 && BigNumberHelper.IsEmpty((ScriptValue2)value)))
            {
                if (GetValueType() == typeof(int))
                {
                    return 0;
                }

                if (GetValueType() == typeof(double))
                {
                    return 0.0;
                }

                if (GetValueType() == typeof(float))
                {
                    return 0.0f;
                }

                if (GetValueType() == typeof(bool))
                {
                    return false;
                }

                return null;
            }

            // With flag 4 and an int value type, the string "42" becomes the int 42, read with
            // Resources2.Culture.
            return System.Convert.ChangeType(value, GetValueType(), Resources2.Culture);
        }

        if ((GetFlags() & 0x10) == 16)
        {
            // Convert.ToInt32 throws on a value that is not numeric, before the converter is
            // reached.
            object result = InvokeConverter(System.Convert.ToInt32(value));

            return result;
        }

        return value;
    }

    public object InvokeConverter(object value)
    {
        return converter.Invoke(value, System.Array.Empty<object>());
    }

    /// <summary>
    /// Matches the exact runtime type only, so an instance of a subclass of the value type returns
    /// false.
    /// </summary>
    public bool IsInstanceOfType(object value)
    {
        if (value == null)
        {
            return false;
        }

        return GetValueType() == value.GetType();
    }
}
