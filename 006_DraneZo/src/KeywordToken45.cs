/*
 * Keyword token that returns its text once per reset cycle. When the attribute map has the
 * looked-up entry, the constructor takes that string as the tag name and registers the token as a
 * child of the action.
 */
using System;

internal sealed class KeywordToken45 : KeywordTokenBase
{
    private int state;
    public KeywordToken45(ActionBase3 action, AttributeMap attributes, string text) : base(action, attributes, text)
    {
        if (Attributes[StringTable5.Lookup(-844729603)] != null)
        {
            TagName = Attributes[StringTable5.Lookup(-844729603)] as string;
            string.Equals(action.GetKey(), StringTable5.Lookup(-844729797));
            ((KeywordToken34)(object)action).AddChild(this);
        }
        state = 0;
    }
    public override void Reset()
    {
        this.state = 0;
    }
    public override string GetKey()
    {
        return StringTable5.Lookup(-844729648);
    }
    public override void Attach()
    {
        OnAttached(this);
    }

    public override void SetOwner(ChangeArgs owner)
    {
        this.Owner = owner;
    }

    public override string TryConsume(bool first, bool second, bool third)
    {
        // State 0 means the text has not been returned yet. The first call returns it, and later
        // calls return null until Reset is called.
        if (state == 0)
        {
            state = 1;
            return GetText();
        }
        return null;
    }
}
