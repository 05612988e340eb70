/*
 * Holds CSS declarations in insertion order, keyed by each item's PropertyName through
 * KeyedCollection, so a plain Add with a name already present throws. Typed lookups find their key
 * by reading a string constant off the declaration type through reflection. Contains2 and
 * MergeFrom are the update paths: the first replaces a same-named entry in place or appends, the
 * second merges another collection either by overwriting or by refusing conflicts. SerializeTo
 * writes an opening string, each declaration's own output and a closing string, and Serialize
 * buffers that into one string.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Text;

internal sealed class DeclarationCollection : KeyedCollection<string, IOptionalValue>, IOptionList, IStringSerializable, IEquatable<DeclarationCollection>
{
    internal DeclarationCollection()
    {
    }

    internal DeclarationCollection(IOptionalValue declaration)
    {
        if (declaration == null) { throw new ArgumentNullException(StringResolver.GetString(-1069057221)); }
        Add(declaration);
    }

    /// <summary>
    /// Keys come from PropertyName at insertion and are compared with the default case-sensitive
    /// string comparer, unlike the OrdinalIgnoreCase scan in Contains2.
    /// </summary>
    protected override string GetKeyForItem(IOptionalValue item)
    {
        if (item == null) { throw new ArgumentNullException(StringResolver.GetString(-1069057232)); }
        return item.PropertyName();
    }

    public bool IsEmpty()
    {
        return Count == 0;
    }

    public IOptionalValue GetFirst()
    {
        if (IsEmpty()) { throw new InvalidOperationException(StringResolver.GetString(-1069057331)); }
        return this[0];
    }

    public IOptionalValue GetLast()
    {
        if (IsEmpty()) { throw new InvalidOperationException(StringResolver.GetString(-1069057406)); }
        return this[Count - 1];
    }

    /// <summary>
    /// Takes the compile-time constant of a public field whose name is resolved at run time.
    /// CssDeclaration2 is rejected outright, and a missing field or a blank constant throws
    /// InvalidOperationException naming the type.
    /// </summary>
    private static string GetDeclarationName<TDecl>() where TDecl : IOptionalValue
    {
        Type type = typeof(TDecl);
        if (type == typeof(CssDeclaration2)) { throw new ArgumentException(StringResolver.GetString(-1069057472)); }
        FieldInfo field = type.GetField(StringResolver.GetString(-1069083866));
        if (field == null)
        {
            throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069057509), type.FullName));
        }
        string name = (string)field.GetRawConstantValue();
        if (StringHelpers.IsBlank(name))
        {
            throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069056540), type.FullName));
        }
        return name;
    }

    public bool LacksDeclaration<TDecl>() where TDecl : IOptionalValue
    {
        return !Contains(GetDeclarationName<TDecl>());
    }

    /// <summary>
    /// Returns true when an entry whose name matches ignoring case was replaced at the same index,
    /// which keeps the order. Otherwise it appends and returns false. Example: with [a, b, c], a
    /// new b lands at index 1.
    /// </summary>
    public bool Contains2(IOptionalValue declaration)
    {
        if (declaration == null) { throw new ArgumentNullException(StringResolver.GetString(-1069056683)); }
        for (int i = 0; i < Count; i++)
        {
            if (this[i].PropertyName().Equals(declaration.PropertyName(), StringComparison.OrdinalIgnoreCase))
            {
                // Removing first frees the key, so InsertItem does not hit the duplicate-key check
                // when the names match exactly.
                RemoveItem(i);
                InsertItem(i, declaration);
                return true;
            }
        }
        Add(declaration);
        return false;
    }

    /// <summary>
    /// An absent declaration yields default(TDecl), which is null for a class and a
    /// zero-initialized value for a struct.
    /// </summary>
    public TDecl GetDeclaration<TDecl>() where TDecl : IOptionalValue
    {
        string name = GetDeclarationName<TDecl>();
        if (!Contains(name))
        {
            return default(TDecl);
        }
        return (TDecl)this[name];
    }

    /// <summary>
    /// Same lookup as GetDeclaration but with a caller-supplied name that must not be blank. An
    /// absent name still returns default(TDecl) instead of throwing.
    /// </summary>
    public TDecl RequireDeclaration<TDecl>(string name) where TDecl : IOptionalValue, new()
    {
        if (StringHelpers.IsBlank(name))
        {
            throw new ArgumentException(string.Format(StringResolver.GetString(-1069073051), StringResolver.GetString(-1069056670)), StringResolver.GetString(-1069056766));
        }
        if (!Contains(name))
        {
            return default(TDecl);
        }
        return (TDecl)this[name];
    }

    public IOptionalValue FindDeclaration(string name)
    {
        if (!Contains(name))
        {
            return null;
        }
        return this[name];
    }

    public string Serialize(ISerializationOptions options)
    {
        var builder = new StringBuilder();
        using (var writer = new StringWriter(builder))
        {
            SerializeTo(options, writer);
        }
        return builder.ToString();
    }

    /// <summary>
    /// An empty collection writes a single fixed string in place of the opening and closing pair.
    /// Each item is cast to IStringSerializable, so one that does not implement it throws
    /// InvalidCastException partway through the output.
    /// </summary>
    public void SerializeTo(ISerializationOptions options, TextWriter writer)
    {
        if (IsEmpty())
        {
            writer.Write(StringResolver.GetString(-1069057158));
            return;
        }
        writer.Write(StringResolver.GetString(-1069068298));
        // Pretty printing adds only this one line break; the items control their own layout.
        if (options.IsPrettyPrint())
        {
            writer.WriteLine();
        }
        foreach (IOptionalValue declaration in this)
        {
            ((IStringSerializable)declaration).SerializeTo(options, writer);
        }
        writer.Write(StringResolver.GetString(-1069069123));
    }

    /// <summary>
    /// With overwrite, each incoming item goes through Contains2. Without it, names are matched
    /// exactly: an equal existing item is skipped, a different one throws, and an absent one is
    /// appended.
    /// </summary>
    internal void MergeFrom(DeclarationCollection other, bool overwrite)
    {
        if (CollectionHelpers.IsEmpty(other))
        {
            return;
        }
        if (overwrite)
        {
            foreach (IOptionalValue declaration in other)
            {
                Contains2(declaration);
            }
        }
        else
        {
            for (int i = 0; i < other.Count; i++)
            {
                IOptionalValue declaration = other[i];
                if (Contains(declaration.PropertyName()))
                {
                    IOptionalValue existing = FindDeclaration(declaration.PropertyName());
                    if (existing.Equals(declaration))
                    {
                        continue;
                    }
                    // The message carries the name, the incoming text, its index in other and the
                    // existing text. Items appended earlier in this loop stay in the collection.
                    throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069056737), declaration.PropertyName(), declaration.CssText(), i, existing.CssText()));
                }
                Add(declaration);
            }
        }
    }

    public bool Equals(DeclarationCollection other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        if (other == null)
        {
            return false;
        }
        if (Count != other.Count)
        {
            return false;
        }
        // Order is ignored. Collection.Contains matches items by Equals, not by key.
        foreach (IOptionalValue declaration in this)
        {
            if (!other.Contains(declaration))
            {
                return false;
            }
        }
        return true;
    }
}
