/*
 * Walks an ordered list of child elements to give one result at a time. NextResult asks the
 * current child for a key, moves on to later children while the answer is null, and hands the key
 * to the owning parent (the constructor's parent cast to sbb) to build the result. When the string
 * read from cwyp is present, the constructor also registers this cursor with that owner under it.
 * The three walking methods share the _index and _current position, and RewindChildren resets both
 * and calls Register on every child.
 */
using System.Collections;

internal sealed class BranchCursor : ChangeEvent
{
    private lnf _current;
    private int _index;
    private sbb _owner;
    private ArrayList _children;

    public BranchCursor(ChangeEvent parent, HandlerOptions options, string name) : base(parent, options, name)
    {
        _owner = (sbb)(object)parent;
        gtso = cwyp[(object)StringTable2.GetString2(2122296357)] as string;
        if (gtso != null)
        {
            _owner.__n9c41d54deedf189f620013d4(gtso, this);
        }

        _children = new ArrayList();
        _index = -1;
        _current = null;
    }

    public void AddChild(ChangeEvent child)
    {
        _children.Add(child);
    }

    public override void Register()
    {
        cwze(this);
    }

    public override void SetContext(pvu context)
    {
        cwza = context;
    }

    public override string GetIdentifier()
    {
        return StringTable2.GetString2(2122297195);
    }

    public ouw NextResult(bool firstFlag, bool secondFlag)
    {
        // restarted is true whenever the child being asked has just become current, and it stays
        // true for every later call inside the loop.
        bool restarted = false;
        if (_current == null)
        {
            _current = NextChild();
            restarted = true;
        }

        string key = _current.__nc442e83fc6f16991a04cd99a(firstFlag, restarted, secondFlag);
        while (key == null)
        {
            lnf next = NextChild();
            restarted = true;
            // After the last child, the current child is kept, its Register is called, and it is
            // asked again.
            if (next == null)
            {
                _current.Register();
            }
            else
            {
                _current = next;
            }

            key = _current.__nc442e83fc6f16991a04cd99a(firstFlag, restarted, secondFlag);
        }

        return _owner.__n671508b661d245ce58b48476(key);
    }

    public lnf NextChild()
    {
        // The index keeps growing past the end, so with 2 children the calls return child 0, child
        // 1, null, null and so on until RewindChildren sets it back to -1.
        _index++;
        if (_index >= 0 && _index < _children.Count)
        {
            return (lnf)_children[_index];
        }

        return null;
    }

    public void RewindChildren()
    {
        _index = -1;
        _current = null;
        for (int i = 0; i < _children.Count; i++)
        {
            ((lnf)_children[i]).Register();
        }
    }
}
