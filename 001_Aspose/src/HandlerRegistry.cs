/*
 * Keeps eleven Hashtables of handler objects and closes them against a shared context, once per
 * registry. ApplyAll walks the tables in a fixed order. It casts every value of a visited table to
 * the type expected for that table and calls Close(context); a value of another type ends the pass
 * with InvalidCastException. After a full pass, the applied flag turns later calls into no-ops.
 */
using System.Collections;

internal sealed class HandlerRegistry
{
    bool applied = false;
    internal Hashtable Handlers1 = new Hashtable();
    internal Hashtable Handlers2 = new Hashtable();
    internal Hashtable Handlers3 = new Hashtable();
    internal Hashtable Handlers4 = new Hashtable();
    internal Hashtable Handlers5 = new Hashtable();
    internal Hashtable Handlers6 = new Hashtable();
    internal Hashtable Handlers7 = new Hashtable();
    internal Hashtable Handlers8 = new Hashtable();
    internal Hashtable Handlers9 = new Hashtable();
    internal Hashtable Handlers10 = new Hashtable();
    internal Hashtable Handlers11 = new Hashtable();

    internal HandlerRegistry()
    {
    }

    internal void ApplyAll(Context3 context)
    {
        // The flag is set only after the last loop. If any Close throws, it stays false, and a
        // later call starts again from Handlers1, closing earlier handlers a second time.
        if(this.applied) return;
    	// Hashtable does not define the order of its values, so the order of Close calls within
    	// one table is unspecified; only the order between tables is fixed.
    	IEnumerator enumerator = Handlers1.Values.GetEnumerator();
		while (enumerator.MoveNext())
		{
            ((Operator)enumerator.Current).Close(context);
		}
        enumerator = Handlers2.Values.GetEnumerator();
        while (enumerator.MoveNext())
        {
            ((DefaultFontCollection)enumerator.Current).Close(context);
        }
        enumerator = Handlers3.Values.GetEnumerator();
        while (enumerator.MoveNext())
        {
            ((PairedReferenceNode)enumerator.Current).Close(context);
        }
        enumerator = Handlers4.Values.GetEnumerator();
        while (enumerator.MoveNext())
        {
            ((ChartFormat3)enumerator.Current).Close(context);
        }
        enumerator = Handlers5.Values.GetEnumerator();
		while (enumerator.MoveNext())
		{
            ((MergeableGroup)enumerator.Current).Close(context);
		}
        enumerator = Handlers6.Values.GetEnumerator();
		while (enumerator.MoveNext())
		{
            ((Frame2)enumerator.Current).Close(context);
		}
        enumerator = Handlers7.Values.GetEnumerator();
		while (enumerator.MoveNext())
		{
            ((ControlState)enumerator.Current).Close(context);
		}
        enumerator = Handlers8.Values.GetEnumerator();
		while (enumerator.MoveNext())
		{
            ((FormulaCompiler2)enumerator.Current).Close(context);
		}
        enumerator = Handlers10.Values.GetEnumerator();
		while (enumerator.MoveNext())
		{
            ((RecordGroup2)enumerator.Current).Close(context);
		}
        enumerator = Handlers11.Values.GetEnumerator();
		while (enumerator.MoveNext())
		{
			((Link)enumerator.Current).Close(context);
		}
		this.applied = true;
    }
}
