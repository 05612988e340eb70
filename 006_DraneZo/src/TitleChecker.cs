/*
 * Checks a document's title length: GetIssues reports at most one issue, for a missing or empty
 * title, one longer than 70 characters, or one shorter than 20.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class TitleChecker : ame, nqw
{
    public TitleChecker()
        : base(StringTable.aeqn(-566340485), StringTable.aeqn(-566340467))
    {
        this.difa(StringTable.aeqn(-566340454));
        this.aldq(new string[] { StringTable.aeqn(-566615521) });
    }

    internal override IList<dof> GetIssues(gsr arg0)
    {
        List<dof> ar = new List<dof>();

        // The issue location prefers the first element found under the name given in the
        // constructor, then the first under a second name, then the document element.
        qvi eZ = null;
        var mTag = ((IEnumerable<Context>)arg0.exwl(StringTable.aeqn(-566615521))).FirstOrDefault();
        var epTag = (wqg)(object)((IEnumerable<Context>)arg0.exwl(StringTable.aeqn(-566748025))).FirstOrDefault();
        if (mTag != null)
            eZ = new qvi(mTag);
        else if (epTag != null)
            eZ = new qvi(epTag);
        else
            eZ = new qvi(arg0.DocumentElement);
        // Lengths 20 through 70 pass; e.g. a 15-character title gets the short issue and a
        // 71-character title the long one.
        if (string.IsNullOrEmpty(arg0.Title))
        {
            ar.Add(new dof(this, StringTable.aeqn(-566340467), eZ));
        }
        else if (arg0.Title.Length > 70)
        {
            ar.Add(new dof(this, StringTable.aeqn(-566340406), eZ));
        }
        else if (arg0.Title.Length < 20)
        {
            ar.Add(new dof(this, StringTable.aeqn(-566340370), eZ));
        }
        return ar;
    }
}
