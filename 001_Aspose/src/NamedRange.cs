/*
 * Plain mutable record of a name, formula, comment, index and scope, read and written through
 * paired methods that share one name per field, with no checks on any value.
 */
using System;

internal sealed class NamedRange
{
    private string name;
    private string formula;
    private string comment;
    private int index;
    private EncryptionKey scope;


    /// <summary>
    /// Short form: the comment is stored as null and the index as -1.
    /// </summary>
    internal NamedRange(string txt, string formula)
        : this(txt, formula, null, -1)
    {
    }

    /// <summary>
    /// Scope is not set here, so it stays null until Scope(value) is called.
    /// </summary>
    internal NamedRange(string txt, string formula, string comment, int index)
    {
        this.name = txt;
        this.formula = formula;
        this.comment = comment;
        this.index = index;

    }


    internal string Name()
    {
        return name;
    }

    internal void Name(string value)
    {
        name = value;
    }

    internal string Formula()
    {
        return formula;
    }

    internal void Formula(string value)
    {
        this.formula = value;
    }

    internal string Comment()
    {
        return comment;
    }

    internal void Comment(string value)
    {
        this.comment = value;
    }

    internal int Index()
    {
        return index;
    }

    internal void Index(int value)
    {
        index = value;
    }

    internal EncryptionKey Scope()
    {
        return scope;
    }

    internal void Scope(EncryptionKey value)
    {
        scope = value;
    }
}
