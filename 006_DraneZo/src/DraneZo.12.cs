using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security;
using System.Text;
using System.Xml;

/// <summary>
/// Layers its own bindings over an optional source scope. Two specially keyed bindings are cached
/// in fields, and names that are not found locally are added to a shared parent scope.
/// </summary>
[Serializable]
internal sealed class ChainedScope : VariableScope
{
    /// <summary>
    /// Binding for PrimaryKey. It is created on the first set through the indexer, and later reads
    /// and writes go through it.
    /// </summary>
    private NamedEntity primaryBinding;

    private NamedEntity fallbackBinding;

    /// <summary>
    /// Scope that receives names not yet bound anywhere; it is null for a root scope.
    /// </summary>
    private ChainedScope parent;

    /// <summary>
    /// Scope that Lookup falls back to when no entry owned by this scope matches.
    /// </summary>
    private VariableScope source;

    public ChainedScope()
        : base(NullSource.Instance)
    {
        parent = null;
    }

    public ChainedScope(ChainedScope other)
        : base(other)
    {
        if (other == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580838739));
        }

        // Because GetParentOrSelf returns the other scope's parent if it has one, chains never
        // grow deeper than one level: A has no parent, B built from A gets A, and C built from B
        // also gets A.
        parent = other.GetParentOrSelf();
    }

    public ChainedScope(ChainedScope other, VariableScope scope)
        : base(other)
    {
        if (other == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580838756));
        }

        if (scope == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580838777));
        }

        parent = other.GetParentOrSelf();

        source = scope;
    }

    public ChainedScope(VariableScope scope)
        : base(NullSource.Instance)
    {
        source = scope;
    }

    /// <summary>
    /// The indexer compares names against the current value of this field at each access.
    /// </summary>
    public static string PrimaryKey = StringDecoder2.GetString(1580891133);


    public static string FallbackKey = StringDecoder2.GetString(1580890550);


    [SpecialName]
    public override string GetLabel()
    {
        return StringDecoder2.GetString(1581091898);
    }


    [SpecialName]
    public override string GetKind()
    {
        return StringDecoder2.GetString(1580443982);
    }


    public ChainedScope GetParentOrSelf()
    {
        return parent ?? this;
    }


    /// <summary>
    /// The getter uses a cached special binding only once it exists; before the first set, a
    /// special key falls through to the base lookup like any other name.
    /// </summary>
    public override Operand this[string name]
    {
        get
        {
            if (name == PrimaryKey && primaryBinding != null)
            {
                return primaryBinding.GetValue(this);
            }

            if (name == FallbackKey && fallbackBinding != null)
            {
                return fallbackBinding.GetValue(this);
            }

            return base[name];
        }

        set
        {
            // The first write creates and registers a ValueBinding3 and caches it, so later writes
            // update that same binding instead of adding a duplicate.
            if (name == PrimaryKey)
            {
                if (primaryBinding != null)
                {
                    primaryBinding.SetValue(this, value);
                }
                else
                {
                    AddEntry(primaryBinding = new ValueBinding3(this, name, value));
                }

                return;
            }

            if (name == FallbackKey)
            {
                if (fallbackBinding != null)
                {
                    fallbackBinding.SetValue(this, value);
                }
                else
                {
                    AddEntry(fallbackBinding = new ValueBinding3(this, name, value));
                }

                return;
            }

            // This Lookup can add a ForwardingNode entry as a side effect when the name exists
            // only in the source scope.
            NamedEntity entry = Lookup(name);

            if (entry != null)
            {
                entry.SetValue(this, value);
            }
            else if (parent != null)
            {
                parent.Add10(name, value);
            }
            else
            {
                Add10(name, value);
            }
        }
    }


    /// <summary>
    /// Entries owned by this scope win. Otherwise a match in the source is wrapped in a
    /// ForwardingNode and added locally, so the next search finds it without asking the source
    /// again.
    /// </summary>
    public override NamedEntity Lookup(string name)
    {
        NamedEntity local = base.Lookup(name);

        if (local != null && local.GetOwner() == this)
        {
            return local;
        }

        if (source != null)
        {
            NamedEntity inherited = source.Lookup(name);

            if (inherited != null)
            {
                NamedEntity forwarded = new ForwardingNode(this, inherited.GetName(), inherited, source);

                AddEntry(forwarded);

                return forwarded;
            }
        }

        // Reached when the source has no match. It returns an entry owned by another scope, or
        // null.
        return local;
    }


    /// <summary>
    /// Adds a new binding without checking for an existing entry of the same name.
    /// </summary>
    public override void Add2(string name, Operand value)
    {
        base.AddEntry(new ValueBinding3(this, name, value));
    }


    public override void Add(NamedEntity entry)
    {
        base.AddEntry(entry);
    }


    /// <summary>
    /// Checks only local entries; names reachable only through the source report false.
    /// </summary>
    public override bool ContainsKey(string name)
    {
        return base.ContainsKey(name);
    }


    /// <summary>
    /// Source names not shadowed locally come first, then local names. With source {a, b} and local
    /// {b, c}, the result is a, b, c.
    /// </summary>
    public override IEnumerable<string> GetNames()
    {
        List<string> names = new List<string>();

        if (source != null)
        {
            foreach (string name in source.GetNames())
            {
                if (LookupLocal(name) != null)
                {
                    continue;
                }

                names.Add(name);
            }
        }

        names.AddRange(GetLocalNames());

        return names;
    }


    private NamedEntity LookupLocal(string name)
    {
        return base.Lookup(name);
    }


    private IEnumerable<string> GetLocalNames()
    {
        return base.GetNames();
    }


    /// <summary>
    /// Reads each value through the indexer, so the order matches GetNames and the special keys
    /// resolve through their cached bindings.
    /// </summary>
    public override IEnumerable<Operand> GetValues()
    {
        List<Operand> list = new List<Operand>();

        foreach (string name in GetNames())
        {
            list.Add(this[name]);
        }

        return list;
    }


    /// <summary>
    /// Without a source there is no value, so this returns null.
    /// </summary>
    [SpecialName]
    public override object GetValue()
    {
        if (source == null)
        {
            return null;
        }

        return source.GetValue();
    }


    /// <summary>
    /// Without a source the value is dropped.
    /// </summary>
    [SpecialName]
    public override void SetValue(object value)
    {
        if (source != null)
        {
            source.SetValue(value);
        }
    }
}


/// <summary>
/// Holds an adjustable limit that starts at 300 and creates a new ImageRenderer on each
/// CreateHandle call.
/// </summary>
internal sealed class RetrySettings : ItemCollectionBase, IRtfOptions
{
    private int limit = 300;

    [SpecialName]
    public int GetLimit()
    {
        int result = limit;

        return result;
    }

    [SpecialName]
    public void SetLimit(int value)
    {
        limit = value;
    }

    [SpecialName]
    public override string Describe()
    {
        return StringDecoder2.GetString(1579584072);
    }


    internal override DocumentRenderer2 CreateHandle()
    {
        return new ImageRenderer();
    }
}

/// <summary>
/// A style passes when the checked property is absent, or when its string value is one of the four
/// entries in allowedValues.
/// </summary>
internal sealed class AllowedValuesRule : StyleRuleCollector
{
    private readonly string[] allowedValues = new string[4]
    {
        StringDecoder2.GetString(1580718625),
        StringDecoder2.GetString(1580668665),
        StringDecoder2.GetString(1580725851),
        StringDecoder2.GetString(1580719903)
    };

    public AllowedValuesRule()
        : base(StringDecoder2.GetString(1580485552), StringDecoder2.GetString(1580485194))
    {
        SetTitle(StringDecoder2.GetString(1580485230));
    }


    protected override bool Matches(ICssStyleDeclaration style)
    {
        CssValue3 cssValue = style.GetPropertyCssValue(StringDecoder2.GetString(1580724533));

        if (cssValue != null)
        {
            string value = (cssValue as CssPrimitiveValue).GetStringValue();

            // LINQ Contains uses default string equality, so the match is exact and
            // case-sensitive.
            return allowedValues.Contains(value);
        }

        return true;
    }
}

/// <summary>
/// Builds the XML text by hand, one element group per item in list order.
/// </summary>
internal sealed class ItemListSerializer : List<StyleValues>
{
    public string ToXmlString()
    {
        StringBuilder stringBuilder = new StringBuilder(StringDecoder2.GetString(1580589271));

        stringBuilder.Append(StringDecoder2.GetString(1580589194));

        foreach (StyleValues item in this)
        {
            stringBuilder.Append(StringDecoder2.GetString(1580589831));

            // The label, title and code parts are written only when non-null, and their text is
            // escaped with SecurityElement.Escape.
            bool num = item.GetLabel() != null;

            if (num)
            {
                stringBuilder.Append(StringDecoder2.GetString(1580589870) + SecurityElement.Escape(item.GetLabel()) + StringDecoder2.GetString(1580589872));
            }

            // XmlConvert writes booleans as lowercase true or false, whatever the current culture.
            stringBuilder.Append(StringDecoder2.GetString(1580590037) + XmlConvert.ToString(item.IsEnabled()) + StringDecoder2.GetString(1580590075));

            bool num2 = item.GetTitle() != null;

            if (num2)
            {
                stringBuilder.Append(StringDecoder2.GetString(1580589976) + SecurityElement.Escape(item.GetTitle()) + StringDecoder2.GetString(1580589999));
            }

            // The numbers go through XmlConvert, so their formatting does not depend on the
            // current culture.
            stringBuilder.Append(StringDecoder2.GetString(1580590013) + XmlConvert.ToString(item.GetTotal()) + StringDecoder2.GetString(1580589643));

            stringBuilder.Append(StringDecoder2.GetString(1580589648) + XmlConvert.ToString(item.GetAmount()) + StringDecoder2.GetString(1580589667));

            stringBuilder.Append(StringDecoder2.GetString(1580589581) + XmlConvert.ToString(item.GetCount()) + StringDecoder2.GetString(1580589594));

            bool num3 = item.GetCode() != null;

            if (num3)
            {
                stringBuilder.Append(StringDecoder2.GetString(1580589602) + SecurityElement.Escape(item.GetCode()) + StringDecoder2.GetString(1580589773));
            }

            stringBuilder.Append(StringDecoder2.GetString(1580589791));

            stringBuilder.Append(StringDecoder2.GetString(1580589798));
        }

        // Closes the outer wrapper; an empty list yields only the opening and closing parts.
        stringBuilder.Append(StringDecoder2.GetString(1580589704));

        return stringBuilder.ToString();
    }
}
