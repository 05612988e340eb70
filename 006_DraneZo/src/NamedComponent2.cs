using System;

/// <summary>
/// Adds a fixed name and alias to a pair of layer grids; both values are set only in the
/// constructor and never change afterwards.
/// </summary>
internal sealed class NamedComponent2 : ReferencePair
{
    private string _name;
    private string _alias;

    /// <summary>
    /// Initializes a new instance of the <see cref="NamedComponent2" /> class.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="alias">The alias.</param>
    /// <param name="first">The first layer grid.</param>
    /// <param name="second">The second layer grid.</param>
    public NamedComponent2(string name, string alias, LayerGrid first, LayerGrid second) : base(first, second)
    {
        // Both name and alias are required; null is rejected before the object is used, while an
        // empty string is accepted.
        if (name != null)
        {
            this.SetName(name);
        }
        else
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1579431661));
        }

        if (alias != null)
        {
            this.SetAlias(alias);
        }
        else
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1579431654));
        }
    }

    internal string GetName()
    {
        return _name;
    }

    private void SetName(string name)
    {
        _name = name;
    }

    internal string GetAlias()
    {
        return _alias;
    }

    private void SetAlias(string alias)
    {
        _alias = alias;
    }
}
