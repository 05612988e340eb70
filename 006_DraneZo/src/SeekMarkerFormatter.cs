/*
 * Pops items from the list returned by the stack's __nabea2c66d3e909f4f17241a1 until it reaches an
 * mgu item or PopItem gives null, discarding what it passes over. If none is found, a looked-up
 * string and a session-state value are put on that list; otherwise true is pushed and ExitScope
 * runs.
 */
using System;

[Serializable]
internal sealed class SeekMarkerFormatter : MarkerFormatterBase
{
    #region Methods

    public override string GetFormatName()
    {
        return StringTable5.Lookup(-844939707);
    }

    public override bool ReadEntries(EvalStack stack)
    {
        DocumentItem item = stack.__nabea2c66d3e909f4f17241a1().PopItem();
        while (item != null && !(item is mgu))
        {
            item = stack.__nabea2c66d3e909f4f17241a1().PopItem();
        }
        if (item == null)
        {
            stack.__nabea2c66d3e909f4f17241a1().Add(StringTable5.Lookup(-845028085));
            ((ObjectList)stack.__nabea2c66d3e909f4f17241a1()).Push(stack.GetSessionState().__nbdf17a0e1de9239a926f9bb1().__n576b6f9dc0c6a18836183d9c(StringTable5.Lookup(-845028080)));
        }
        else
        {
            stack.Push(true);
            stack.ExitScope();
        }
        // Returns false in both cases.
        return false;
        
    }

    #endregion
}
