using System.Collections.Generic;
using ZenbeMex;

/// <summary>
/// Hidden text visitor.
/// </summary>
internal sealed class RunVisitor : DocumentVisitorBase
{
    private readonly List<Run> hiddenRuns;

    /// <summary>
    /// Initializes a new instance of the <see cref="RunVisitor" /> class.
    /// </summary>
    public RunVisitor()
    {
        this.hiddenRuns = new List<Run>();
    }

    /// <summary>
    /// Gets a result.
    /// </summary>
    /// <returns>Text Runs.</returns>
    public List<string> GetRunTexts()
    {
        return this.ToTexts();
    }

    /// <summary>
    /// Visits a run node.
    /// </summary>
    /// <param name="run">Run node.</param>
    /// <returns>VisitorAction code.</returns>
    public override VisitorAction VisitRun(Run run)
    {
        // Only runs with a hidden font are collected. Others pass through untouched.
        if (run.Font.Hidden)
        {
            this.hiddenRuns.Add(run);
        }

        // Delegates to the base so that traversal continues past this run.
        return base.VisitRun(run);
    }

    /// <summary>
    /// Removes collected nodes from the document and clears the collection.
    /// </summary>
    public override void RemoveDetachedRuns()
    {
        foreach (Run r in this.hiddenRuns)
        {
            // Runs already detached, for example together with a removed parent, are skipped.
            if (r.ParentNode != null)
            {
                r.Remove();
            }
        }

        // Cleared so that a later visit or call starts from an empty collection.
        this.hiddenRuns.Clear();
    }

    /// <summary>
    /// Converts list of nodes into list of strings.
    /// </summary>
    /// <returns>List of strings.</returns>
    private List<string> ToTexts()
    {
        List<string> strings = new List<string>();
        for (int i = 0; i < this.hiddenRuns.Count; i++)
        {
            // Texts keep visit order.
            strings.Add(this.hiddenRuns[i].GetText());
        }

        return strings;
    }
}
