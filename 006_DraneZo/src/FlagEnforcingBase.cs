/*
 * Extends the base Contains check so that any cursor it matches is marked hidden before the match
 * is returned.
 */
#nullable enable

internal abstract class FlagEnforcingBase : NodeScanner
{
    public override bool Contains(ItemCursor cursor)
    {
        var result = base.Contains(cursor);
        if (result)
        {
            if (!cursor.IsHidden())
            {
                cursor.SetHidden(true);
            }
        }
        return result;
    }
}
