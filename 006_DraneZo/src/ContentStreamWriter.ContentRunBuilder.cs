/*
 * Builds one run of child elements for the enclosing ContentStreamWriter. OnChanged picks the bzai
 * helper from bzaj and may add leading elements, counting them in bzag. Seal appends closing
 * elements only when something beyond those leading elements was added. Commit then hands the
 * sealed list, tagged with bzap, to the writer's byyx list.
 */
using System;

internal sealed partial class ContentStreamWriter : scp, whk, xk, xet
{
  private sealed partial class ContentRunBuilder : ElementList
  {
    internal ContentRunBuilder(ContentStreamWriter a, int b, int c, int d, int e, ContentStreamWriter f)
    {
      // bzap starts at -1. Each OnChanged(true) that reaches the xyj branch adds bzal, and Commit
      // copies the total into dmdf.
      this.bzap = -1;
      this.bzan = a;
      this.bzaj = b;
      this.bzak = c;
      this.bzal = d;
      this.bzam = e;
      this.bzao = f;
    }

    public override void OnChanged(bool a)
    {
      // When bzaj is 23, fuag gets only bzam; otherwise it also gets the outer writer's byza. Seal
      // later reads the spacer width and other sizes from the result.
      if (this.bzaj == 23)
        this.bzai = wzn.fuag(this.bzam);
      else
        this.bzai = wzn.fuag(this.bzam, this.bzam, this.bzan.byza);
      if (this.bzaj == 23 && this.bzak != 70)
      {
        this.Add((ChildElement) new mhm(0, 3 * ContentStreamWriter.byya, 0, (tnh) null, false));
        // bzag counts the elements OnChanged adds itself, so Seal can tell those apart from real
        // content.
        this.bzag = this.bzag + 1;
      }
      // The xyj element is added only while the writer's byyc is set, nothing has been committed
      // to byyx yet, and bzal is nonzero.
      if (!this.bzao.byyc || this.bzao.byyx.Count != 0 || this.bzal == 0)
        return;
      this.Add((ChildElement) new xyj(this.bzal, (dsa) null, (uc[]) null, false));
      if (a)
        this.bzap += this.bzal;
      this.bzag = this.bzag + 1;
    }

    public void Commit()
    {
      NodeList nodeList = this.Seal();
      if (nodeList == null)
        return;
      // A null from Seal means the run held nothing, and nothing is added to byyx.
      nodeList.dmdf = this.bzap;
      this.bzao.byyx.Add(nodeList);
    }

    public override NodeList Seal()
    {
      // If Count does not exceed bzag, only OnChanged's leading elements are present; the run is
      // discarded and null returned.
      if (this.Count <= this.bzag)
      {
        this.Clear();
        return (NodeList) null;
      }
      if (this.bzaj == 23 && this.bzak != 70)
      {
        this.Add((ChildElement) new mhm(0, 3 * ContentStreamWriter.byya, 0, (tnh) null, false));
        this.Add((ChildElement) new SpacerEntry(this.bzai.fuai(), -ElementKind.bhuo, false, (tnh) null, false));
        // bzah records how many closing elements were appended: 2 here, 3 in the next branch, 1 in
        // the last.
        this.bzah = 2;
      }
      else if (this.bzak != 70)
      {
        this.Add((ChildElement) new SpacerEntry(0, ElementKind.bhuo, false, (tnh) null, false));
        this.Add((ChildElement) new mhm(0, this.bzai.fual(), this.bzai.fuak(), (tnh) null, false));
        this.Add((ChildElement) new SpacerEntry(this.bzai.fuai(), -ElementKind.bhuo, false, (tnh) null, false));
        this.bzah = 3;
      }
      else
      {
        this.Add((ChildElement) new SpacerEntry(this.bzai.fuai(), -ElementKind.bhuo, false, (tnh) null, false));
        this.bzah = 1;
      }
      return (NodeList) this;
    }

    public bool HasPendingOperator()
    {
      // Scans in order and stops at the first element whose check holds; an empty builder returns
      // false.
      for (int index = 0; index < this.Count; ++index)
      {
        if (((ElementKind) (object) this[index]).__ncc1da821cf5bec6fd0e564cf())
          return true;
      }
      return false;
    }
  }
}
