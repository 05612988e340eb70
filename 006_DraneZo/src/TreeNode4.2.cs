using System.Text;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// A list element in the layout tree: ordered entries plus a weight and a nesting level that
/// ToString renders as leading '#' marks.
/// </summary>
internal sealed class TreeNode4 : Canvas, IEntryCollection, ICounter
{
    private readonly List<INodeLink> entries;
    private double weight;
    private int level;

    // -------------------------------------------------------------------------

    public TreeNode4(double rate, int level)
    {
        SetWeight(rate);
        SetCount(level);
        entries = new List<INodeLink>();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public List<INodeLink> GetEntries()
    {
        return entries;
    }

    // -------------------------------------------------------------------------

    /// <summary>
    /// Ajoute un élément de liste à la fin de la liste.
    /// </summary>
    /// <param name="text"> Élément à ajouter. </param>
    public void Append3(INodeLink text)
    {
        // On a non-empty list the new entry is linked to the current last one in both directions,
        // so the entries stay chained in list order; the first entry added gets no links.
        if (GetEntries().Count != 0)
        {
            text.SetParent(GetEntries()[GetEntries().Count - 1]);
            GetEntries()[GetEntries().Count - 1].SetNext(text);
        }
        GetEntries().Add(text);
    }

    // -------------------------------------------------------------------------

    /// <summary>
    /// Ajoute un élément de liste au début de la liste.
    /// </summary>
    /// <param name="text"> Élément à ajouter. </param>
    public void Prepend(INodeLink text)
    {
        if (GetEntries().Count != 0)
        {
            // The old first entry now points back to the new one, which in turn points forward to
            // it.
            INodeLink first = GetEntries()[0];

            // Get old first element.
            first.SetParent(text);
            text.SetNext(first);
        }
        GetEntries().Insert(0, text);
    }

    // -------------------------------------------------------------------------

    /// <summary>
    /// Accepts a <see cref="IVisualVisitor"/> visitor.
    /// </summary>
    /// <param name="visitor">
    /// The visitor object that knows how to deal with the receiver object.
    /// </param>
    public void Accept(IVisualVisitor visitor)
    {
        visitor.Visit(this);
    }

    // -------------------------------------------------------------------------

    [System.Runtime.CompilerServices.SpecialName]
    public double GetWeight()
    {
        return weight;
    }

    public void SetWeight(double rate)
    {
        weight = rate;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetCount()
    {
        return level;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetCount(int level)
    {
        this.level = level;
    }

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        // Level 2 gives a header of "##-List-", followed by one line per entry.
        for (int i = 0; i < GetCount(); i++)
            sb.Append('#');
        sb.Append("-List-\n");
        foreach (INodeLink elt in GetEntries())
            sb.Append(elt).Append('\n');

        return sb.ToString();
    }
}
