using System.Collections;
using Aspose.Diagram;

/// <summary>
/// Stencil group collection class.
/// </summary>
internal sealed class ShapeIndex
{
    /// <summary>
    /// Entries are searched from the end, so later duplicates of an id are found first.
    /// </summary>
    private ArrayList entries;
    private Diagram diagram = null;
    private Hashtable visited;

    /// <summary>
    /// Constructor.
    /// </summary>
    public ShapeIndex(Diagram diagram)
    {
        this.entries = new ArrayList();
        this.diagram = diagram;
        this.visited = new Hashtable();
    }

    /// <summary>
    /// Get all the indexed properties set
    /// </summary>
    /// <returns>Return Hashtable</returns>
    internal Hashtable GetVisited()
    {
        return this.visited;
    }

    /// <summary>
    /// Remove all the indexes set that belongs to the stencil group
    /// </summary>
    /// <param name="groupID"></param>
    internal void MarkAndRemove(int groupID)
    {
        StyleState group = this.FindEntry(groupID);

        if (group == null)
            return;

        // Marking comes before removal, while the group's range is still at hand.
        MarkVisited(group);

        //Remove the group
        RemoveEntry(group);
    }

    private void MarkVisited(StyleState group)
    {
        // The range is inclusive at both ends; if Left2 exceeds Top2 nothing is marked.
        for (int i = group.Left2(); i <= group.Top2(); i++)
            this.visited[i] = true;
    }

    /// <summary>
    /// Remove the given group
    /// </summary>
    /// <param name="group"></param>
    internal void RemoveEntry(StyleState group)
    {
        int cnt = this.GetCount();

        // Only the last entry with a matching base index is removed.
        for (int i = cnt - 1; i >= 0; i--)
        {
            StyleState tmpGroup = this.GetEntry(i);
            if (tmpGroup.BaseIndex() == group.BaseIndex())
            {
                this.entries.RemoveAt(i);
                break;
            }
        }
    }

    internal StyleState GetEntry(int index)
    {
        return (StyleState)(this.entries[index]);
    }

    /// <summary>
    /// Access to the number of stencils.
    /// </summary>
    /// <value>The count.</value>
    internal int GetCount()
    {
        return this.entries.Count;
    }

    /// <summary>
    /// Accesses to the stencil by specified shx stencil index.
    /// </summary>
    internal StyleState FindEntry(int id)
    {
        int cnt = this.GetCount();

        for (int i = cnt - 1; i >= 0; i--)
        {
            StyleState tmpGroup = this.GetEntry(i);
            if (tmpGroup.BaseIndex() == id)
                return tmpGroup;
        }
        return null;
    }

    internal void AddEntry(int id)
    {
        // The new group keeps a reference back to this index.
        StyleState group = new StyleState(id, this);
        this.entries.Add(group);
    }

    internal void AppendEntry(StyleState group)
    {
        this.entries.Add(group);
    }
}
