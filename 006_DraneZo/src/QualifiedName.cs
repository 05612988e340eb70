/*
 * Represents a name as a wrapped ComponentKey whose components hold the namespace, local name,
 * prefix and combined value, plus two further components that NormalizeFor uses. Instances are
 * normally obtained from a NameTable5, and Parse first runs ParseParts to split and check a
 * prefixed name before asking the table. Equality and hashing delegate entirely to the key.
 * NormalizeFor can exchange the value component for one of the two further components, depending
 * on the owning document's mode and the node type.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// An XML qualified name: namespace, local name and prefix.
/// </summary>
[ComVisible(true)]
[Scope(ElementKind.Class)]
internal sealed class QualifiedName : IEquatable<QualifiedName>
{
    private readonly ComponentKey data;

    private QualifiedName(ComponentKey key)
    {
        // The key passes through DisposableHelper.Retain before it is stored, and every accessor
        // reads from the stored key.
        this.data = DisposableHelper<ComponentKey>.Retain(key);
    }

    internal static QualifiedName Create(ComponentKey key)
    {
        return new QualifiedName(key);
    }

    internal static QualifiedName Create(string localName, string prefix, string namespaceUri, NameTable5 nameTable)
    {
        // The name table builds or looks up the instance, and this overload does not validate the
        // parts.
        return nameTable.GetQualifiedName(localName, prefix, namespaceUri);
    }

    internal static QualifiedName Create(string localName, NameTable5 nameTable)
    {
        // Prefix and namespace are both null, so the name has only a local part.
        return Create(localName, null, null, nameTable);
    }

    internal static QualifiedName Create(NullableText localName, NameTable5 nameTable)
    {
        NullableText prefix = NullableText.Null;
        NullableText namespaceUri = NullableText.Null;
        // With a null prefix, Combine returns the interned local name, so the value component
        // equals the local name.
        NullableText value = Combine(localName, prefix, namespaceUri, nameTable);
        return nameTable.GetQualifiedName(localName, prefix, namespaceUri, value);
    }

    /// <summary>
    /// Splits a prefixed name, checks it and creates the qualified name.
    /// </summary>
    internal static QualifiedName Parse(string namespaceUri, string name, NameTable5 nameTable)
    {
        // The holders act as in/out slots. ParseParts may replace the namespace (empty becomes
        // null) and fills in the prefix and local name.
        ValueHolder26<string> namespaceHolder = new ValueHolder26<string>(namespaceUri);
        ValueHolder26<string> prefixHolder = new ValueHolder26<string>();
        ValueHolder26<string> localNameHolder = new ValueHolder26<string>();
        ParseParts(name, namespaceHolder, prefixHolder, localNameHolder);
        return Create(localNameHolder.Value, prefixHolder.Value, namespaceHolder.Value, nameTable);
    }

    public string NamespaceUri()
    {
        return this.data.Component1.GetText();
    }

    public string LocalName()
    {
        return this.data.Component2.GetText();
    }

    public string Prefix()
    {
        return this.data.Component3.GetText();
    }

    public string Value()
    {
        return this.data.Component4.GetText();
    }

    internal static void ValidateName(string name)
    {
        if (!QNameValidator.IsValidNcName(name))
        {
            ThrowHelper.ThrowError5();
        }
    }

    internal ComponentKey Data()
    {
        return this.data;
    }

    /// <summary>
    /// Adjusts the value of a name with a reserved prefix to the kind of the node it is used for.
    /// </summary>
    internal static QualifiedName NormalizeFor(Node4 node, QualifiedName name)
    {
        DomDocument document = node.OwnerDocument;
        NameTable5 nameTable = document.Implementation.GetNameTable();
        ComponentKey key = name.data;
        NullableText value = key.Component4;
        bool changed = false;
        // A change is possible only when the prefix equals MarkerKey1 and the document is in
        // Strict mode. Node type 1 takes Component6 as its value, and node type 2 takes
        // Component5.
        if (Config2.MarkerKeys.MarkerKey1.Equals(key.Component3))
        {
            if (document.Mode == Flags2.Strict)
            {
                if (node.NodeType == 1)
                {
                    if (!value.Equals(key.Component6))
                    {
                        value = key.Component6;
                        changed = true;
                    }
                }
                else if (node.NodeType == 2 && !value.Equals(key.Component5))
                {
                    value = key.Component5;
                    changed = true;
                }
            }
        }

        // If the value already matches, the same instance is returned. Otherwise the table
        // supplies a name with all six components, identical except for the value.
        if (changed)
        {
            return nameTable.GetQualifiedName(key.Component1, key.Component2, key.Component3, value, key.Component5, key.Component6);
        }

        return name;
    }

    internal static string Combine(string localName, string prefix, string namespaceUri)
    {
        // With no prefix, the local name is returned unchanged. Otherwise the result is prefix +
        // decoded separator + local name, so prefix "a" and local name "b" give "a", then the
        // separator, then "b".
        if (prefix == null)
        {
            return localName;
        }

        return prefix + StringDecoder2.GetString(1580706436) + localName;
    }

    [Scope(ElementKind.Method)]
    internal static NullableText Combine(NullableText localName, NullableText prefix, NullableText namespaceUri, NameTable5 nameTable)
    {
        if (NullableText.IsNull(prefix))
        {
            // The result is interned through the name table, so equal text yields the table's
            // copy.
            return nameTable.Intern(localName.GetText());
        }

        return nameTable.Intern(prefix.GetText() + StringDecoder2.GetString(1580706436) + localName.GetText());
    }

    public bool Equals(QualifiedName other)
    {
        if (other == null)
        {
            return false;
        }

        // A reference match skips the key comparison.
        if ((object)this == (object)other)
        {
            return true;
        }

        // Two names are equal only when their whole keys are equal.
        return this.data.Equals(other.data);
    }

    internal bool MatchesValue(NullableText value)
    {
        // A null value never matches.
        if (value == null)
        {
            return false;
        }

        return this.data.Component4.Equals(value);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if ((object)this == obj)
        {
            return true;
        }

        QualifiedName other = obj as QualifiedName;
        if (other == null)
        {
            // Comparing with an object of another type returns false.
            return false;
        }

        return Equals(other);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static bool Matches(QualifiedName name, NullableText first, NullableText second, NullableText third, NullableText fourth)
    {
        // Compares the four raw components with the key without building a QualifiedName.
        return ComponentKey.AreComponentsEqual(name.data, first, second, third, fourth);
    }

    public override int GetHashCode()
    {
        return this.data.GetHashCode();
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static int ComputeHash(NullableText first, NullableText second, NullableText third, NullableText fourth)
    {
        // Hashes four raw components through ComponentKey.ComputeHash, with no instance needed.
        return ComponentKey.ComputeHash(first, second, third, fourth);
    }

    /// <summary>
    /// Splits a name into prefix and local name and checks the reserved prefixes and namespaces.
    /// </summary>
    private static void ParseParts(string name, ValueHolder26<string> namespaceUri, ValueHolder26<string> prefix, ValueHolder26<string> localName)
    {
        // An empty namespace becomes null, so the later checks treat "" and null alike.
        if (string.IsNullOrEmpty(namespaceUri.Value))
        {
            namespaceUri.Value = null;
        }

        // The name is checked twice, and each failed check is reported through a different error
        // helper.
        if (!QNameValidator.IsValidNcName(name))
        {
            ThrowHelper.ThrowError5();
        }

        if (!QNameValidator.IsValidQName(name))
        {
            ThrowHelper.ThrowError14();
        }

        int colon = name.IndexOf(':');
        // Only a colon after the first character splits the name. For example, "p:item" gives
        // prefix "p" and local name "item". A name without a colon, or one that starts with a
        // colon, keeps a null prefix and the whole name as its local name.
        if (colon > 0)
        {
            prefix.Value = name.Substring(0, colon);
            localName.Value = name.Substring(colon + 1);
        }
        else
        {
            prefix.Value = null;
            localName.Value = name;
        }

        // A prefixed name must have a namespace.
        if (prefix.Value != null && namespaceUri.Value == null)
        {
            ThrowHelper.ThrowError14();
        }

        // The prefix MarkerKey8 is accepted only with the namespace MarkerKey5.
        if (Config2.MarkerKeys.MarkerKey8.EqualsText(prefix.Value) && !Config2.MarkerKeys.MarkerKey5.EqualsText(namespaceUri.Value))
        {
            ThrowHelper.ThrowError14();
        }

        // If the prefix or the whole name equals MarkerKey7, the namespace must be MarkerKey6.
        if (Config2.MarkerKeys.MarkerKey7.EqualsText(prefix.Value) || Config2.MarkerKeys.MarkerKey7.EqualsText(name))
        {
            if (!Config2.MarkerKeys.MarkerKey6.EqualsText(namespaceUri.Value))
            {
                ThrowHelper.ThrowError14();
            }
        }

        // The reverse rule also holds: namespace MarkerKey6 is allowed only when the prefix or the
        // whole name is MarkerKey7.
        if (Config2.MarkerKeys.MarkerKey6.EqualsText(namespaceUri.Value) && !Config2.MarkerKeys.MarkerKey7.EqualsText(prefix.Value) && !Config2.MarkerKeys.MarkerKey7.EqualsText(name))
        {
            ThrowHelper.ThrowError14();
        }
    }

    public override string ToString()
    {
        // The text form is the combined value, such as the prefixed name.
        return Value();
    }
}
