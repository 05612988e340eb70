/*
 * Mutable ranked item whose interface accessors map onto fields: weight to Start, rank to End,
 * depth to Line, order to Index, priority to Level and label to Text. The copy constructor takes
 * every field except priority from another item. ToString renders the fields as an XML-like ROW
 * fragment with the label escaped.
 */
using System;

internal sealed class TokenInfo : IRankedItem
{
    protected internal string Text;
    protected internal int Start;
    protected internal int End;
    protected internal int Line;
    protected internal int Index;
    protected internal int Level;

    public TokenInfo(int r)
    {
        this.Start = r;
    }
    /// <summary>
    /// Level is not copied, so the new item's priority starts at 0 whatever the source's priority
    /// was.
    /// </summary>
    public TokenInfo(IRankedItem row)
    {
        this.Text = row.GetLabel();
        this.Start = row.GetWeight();
        this.End = row.GetRank();
        this.Line = row.GetDepth();
        this.Index = row.GetOrder();
    }
    public TokenInfo(int rownum, string ColumnData)
    {
        this.Start = rownum;
        this.Text = ColumnData;
    }
    public TokenInfo(int rownum, string ColumnData, int id)
    {
        this.Start = rownum;
        this.Text = ColumnData;
        this.Index = id;
    }
    public int GetWeight()
    {
        return this.Start;
    }
    public void SetWeight(int value)
    {
        this.Start = value;
    }
    public int GetRank()
    {
        return this.End;
    }
    public void SetRank(int value)
    {
        this.End = value;
    }
    public int GetDepth()
    {
        return this.Line;
    }
    public void SetDepth(int value)
    {
        this.Line = value;
    }
    public int GetOrder()
    {
        return this.Index;
    }
    public void SetOrder(int id)
    {
        this.Index = id;
    }
    public int GetPriority()
    {
        return this.Level;
    }
    public void SetPriority(int value)
    {
        this.Level = value;
    }
    public string GetLabel()
    {
        return this.Text;
    }
    public void SetLabel(string data)
    {
        this.Text = data;
    }
    public IIntegerCollection GetScope()
    {
        return null;
    }
    public void SetScope(IIntegerCollection value)
    {
    }
    public override string ToString()
    {
        string id = string.Empty;
        // An Index of 0 or below leaves out the id attribute.
        if (this.Index > 0)
        {
            id = " id=" + this.Index.ToString();
        }

        string fixedData = this.GetLabel();
        if (fixedData != null)
        {
            // The ampersand is escaped first so the & added by the later replacements is not
            // escaped again; for example, a<b becomes a&lt;b, not a&amp;lt;b.
            fixedData = fixedData.Replace("&", "&amp;");
            fixedData = fixedData.Replace(">", "&gt;");
            fixedData = fixedData.Replace("<", "&lt;");
        }
        else
        {
            // A null label prints as Empty.
            fixedData = "Empty";
        }

        return "<ROW size=" + this.GetPriority().ToString()
             + " cspan=" + fixedData
             + " rowNum=" + this.Start.ToString()
             + "" + id + ">" + this.End.ToString() + "</ROW>"
             + this.GetDepth().ToString() + "</COLUMN>";
    }
}
