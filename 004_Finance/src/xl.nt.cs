/*
 * Holds a direct flag, a mode value and, only for the non-direct case, a Hashtable.
 */
using System.Collections;

internal sealed class LookupState
{
    internal bool isDirect;
    internal Hashtable table;
    internal l mode;

    /// <summary>
    /// Always non-direct, so the table is always created and mode is 0.
    /// </summary>
    public LookupState()
    {
        this.isDirect = false;
        if (!this.isDirect)
        {
            this.table = new Hashtable();
            this.mode = (l)0;
            return;
        }
        this.mode = (l)0;
    }

    internal LookupState(bool isDirect)
    {
        this.isDirect = isDirect;
        if (!isDirect)
        {
            this.table = new Hashtable();
            this.mode = (l)0;
            return;
        }
        this.mode = (l)0;
    }

    /// <summary>
    /// The mode is kept whichever flag is passed, but the table stays null when isDirect is true.
    /// </summary>
    internal LookupState(bool isDirect, l mode)
    {
        this.isDirect = isDirect;
        this.mode = mode;
        if (!isDirect)
        {
            this.table = new Hashtable();
        }
    }
}
