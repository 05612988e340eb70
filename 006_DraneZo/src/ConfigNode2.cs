/*
 * Holds a named configuration entry that carries either a raw string value or a nested
 * IGlyphTables container, along with a prefix and a locale. CountNonEmptyValues counts the
 * non-empty values a container holds by walking its property entries and its child nodes. It
 * descends into a child's container only when that child has no non-empty raw value of its own.
 */
using System.Text;

internal sealed class ConfigNode2
{
    internal ConfigNode2(string a, IGlyphTables b)
    {
        this.name = a;
        this.container = b;
    }

    /// <summary>
    /// The first argument is the prefix and the second the name, which is passed to the
    /// two-argument constructor together with the container.
    /// </summary>
    internal ConfigNode2(string a, string b, IGlyphTables c) : this(b, c)
    {
        this.prefix = a;
    }

    internal ConfigNode2(string a, string b, IGlyphTables c, string d) : this(b, c)
    {
        this.prefix = a;
        this.locale = d;
    }

    internal ConfigNode2(string a, string b)
    {
        this.name = a;
        this.rawValue = b;
    }

    /// <summary>
    /// Passing true gives an empty raw value and false leaves it null; either way the node has no
    /// container and adds nothing in CountNonEmptyValues.
    /// </summary>
    internal ConfigNode2(string a, bool b)
    {
        this.name = a;
        if (b)
        {
            this.rawValue = string.Empty;
        }
    }

    internal string GetLocale()
    {
        return this.locale;
    }

    internal void SetLocale(string a)
    {
        this.locale = a;
    }

    internal string GetRawValue()
    {
        return this.rawValue;
    }

    internal void SetRawValue(string a)
    {
        this.rawValue = a;
    }

    /// <summary>
    /// Reads and writes the same locale field as GetLocale and SetLocale.
    /// </summary>
    internal string GetLocaleName()
    {
        return this.locale;
    }

    internal void SetLocaleName(string a)
    {
        this.locale = a;
    }

    internal string GetName()
    {
        return this.name;
    }

    internal void SetName(string a)
    {
        this.name = a;
    }

    internal string GetPrefix()
    {
        return this.prefix;
    }

    internal void SetPrefix(string a)
    {
        this.prefix = a;
    }

    internal IGlyphTables GetContainer()
    {
        return this.container;
    }

    internal void SetContainer(IGlyphTables a)
    {
        this.container = a;
    }

    /// <summary>
    /// Each property entry with a non-empty value adds 1, and each child node adds 1 for a
    /// non-empty raw value or otherwise the count of its own container. Example: entries "x" and ""
    /// plus a child with no raw value whose container holds one non-empty entry give 1 + 1 = 2.
    /// </summary>
    internal static int CountNonEmptyValues(IGlyphTables a)
    {
        int num = 0;
        foreach (PropertyEntry2 entry in a.GetTablesA())
        {
            if (entry.GetValue() != null && entry.GetValue().Length > 0)
            {
                num++;
            }
        }
        foreach (ConfigNode2 child in a.GetTablesB())
        {
            // A non-empty raw value takes precedence, so that child's container is not visited
            // even when it has one.
            if (child.rawValue != null && child.rawValue.Length > 0)
            {
                num++;
            }
            else if (child.container != null)
            {
                num += ConfigNode2.CountNonEmptyValues(child.container);
            }
        }
        return num;
    }

    private string name;

    /// <summary>
    /// These initializers run before every constructor body, so only the constructors that take a
    /// prefix or a locale replace them. The locale default is read from the ModeSelector instance
    /// each time a node is created.
    /// </summary>
    private string locale = ModeSelector.GetInstance().GetModeLabel();

    private string prefix = StringDecoder2.GetString(1580719115);

    private IGlyphTables container;

    private string rawValue;
}
