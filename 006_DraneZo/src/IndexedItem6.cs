/*
 * Base for numbered items written into a generation context. An id of 0 draws the next id from the
 * context; any other id is kept as given. A name is built only when `GetKeyType` returns a
 * non-default value, and it is cached once built. Subclasses write themselves through `Write`.
 */
using System;

internal abstract class IndexedItem6
{
    protected GenerationContext context;

    protected string cachedName;

    private readonly int index;

    /// <summary>
    /// `HasValue` calls the virtual `GetKeyType` from here, so an override runs before the derived
    /// constructor body, while the derived class's fields are still at their defaults.
    /// </summary>
    protected IndexedItem6(GenerationContext st, int id)
    {
        context = st;
        index = id == 0 ? st.NextId() : id;
        if (HasValue())
        {
            cachedName = BuildName();
        }
    }

    internal GenerationContext GetContext()
    {
        return context;
    }

    internal int GetIndex()
    {
        return index;
    }

    internal string FormatIndex()
    {
        return $"0__{index}";
    }

    internal bool HasValue()
    {
        return GetKeyType() != default(FontType);
    }

    internal string GetName()
    {
        if (string.IsNullOrEmpty(cachedName) && HasValue())
        {
            cachedName = BuildName();
        }
        return cachedName;
    }

    internal virtual FontType GetKeyType()
    {
        return default(FontType);
    }

    protected virtual string BuildName()
    {
        if (!HasValue())
        {
            throw new InvalidOperationException("Variable Processing Error.  generateReference() shouldn't be called.");
        }
        if (cachedName != null)
        {
            return cachedName;
        }
        // Combines the kind alias with the context's current count for that kind plus one; a count
        // of 2 gives a name ending in `.[3]`.
        return $"{FontCache7.GetKindAlias(GetKeyType())}.[{context.GetCodeGen().CountOf(GetKeyType()) + 1}]";
    }

    /// <summary>
    /// Returns null when the settings have no geometry; otherwise it looks up the object key for
    /// this item's index with generation 0.
    /// </summary>
    protected StreamTransformer GetSourceRange()
    {
        if (!context.GetSettings().HasGeometry())
        {
            return null;
        }
        return context.GetLocator().GetObjectKey(GetIndex(), 0);
    }

    [SkipPort(true)]
    public abstract void Write(ContentWriter3 p0);
}
