/*
 * Layout node that holds level, expansion, offset, length, layout-reference and flag values, and
 * merges other items by adding their elex() to elej before passing them to
 * __naac7f37fc4658edeb3ca86c3. Merge(item) is Merge(item, true), and AppendMeasure adds a wmc the
 * same way. GetPreferredSize hands bhke and includeMargins to elfx.
 */
using System.Drawing;
using System.Runtime.CompilerServices;

internal class LayoutItem : cwa
{
    private int level;

    private bool expanded;

    private int offset;

    private int length;

    private Reference2 layout;

    private int flags;

    protected bool isEnabled = true;

    public LayoutItem()
    {
    }

    public override void Merge(LayoutItem item)
    {
        this.Merge(item, true);
    }

    public void Merge(LayoutItem item, bool checkLevel)
    {
        // A disabled item never adds to elej, but the call below still runs. With checkLevel,
        // items at levels 0, 1 and 4 add; without it, only level 4 adds, so a level-1 item merged
        // with checkLevel false is passed on without adding its elex().
        if (checkLevel && this.isEnabled && item.IsRootOrFirst())
        {
            this.elej += item.elex();
        }
        else if (this.isEnabled && item.GetLevel() == 4)
        {
            this.elej += item.elex();
        }
        this.__naac7f37fc4658edeb3ca86c3(item);
    }

    public void AppendMeasure(wmc measure)
    {
        // Unlike Merge, this addition does not check isEnabled or any level.
        this.elej += measure.elex();
        this.__naac7f37fc4658edeb3ca86c3(measure);
    }

    public void SetLevel(int value)
    {
        this.level = value;
    }

    public int GetLevel()
    {
        return this.level;
    }

    public bool IsRootOrFirst()
    {
        return this.GetLevel() == 0 || this.GetLevel() == 1;
    }

    public int GetLeadingCount()
    {
        // elft is called twice; a null result counts as 0, otherwise the returned object is cast
        // to int.
        return (elft(xjc.gbsm) == null) ? 0 : ((int)((elft(xjc.gbsm))));
    }

    public int GetTrailingCount()
    {
        return (elft(xjc.gbsn) == null) ? 0 : ((int)((elft(xjc.gbsn))));
    }

    internal bool GetExpanded()
    {
        return this.expanded;
    }

    internal void SetExpanded(bool value)
    {
        this.expanded = value;
    }

    internal int GetOffset()
    {
        return this.offset;
    }

    internal void SetOffset(int value)
    {
        this.offset = value;
    }

    internal int GetLength()
    {
        return this.length;
    }

    internal void SetLength(int value)
    {
        this.length = value;
    }

    internal Reference2 GetLayout()
    {
        return this.layout;
    }

    internal void SetLayout(Reference2 value)
    {
        this.layout = value;
    }

    internal int GetFlags()
    {
        return this.flags;
    }

    internal void SetFlags(int value)
    {
        this.flags = value;
    }

    internal override Size GetPreferredSize(bool includeMargins)
    {
        return this.elfx(this.bhke, includeMargins);
    }
}
