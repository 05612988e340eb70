/*
 * Maps the status codes 0 through 8 to message strings read from StringTable, using one static
 * dictionary shared by every instance.
 */
using System.Collections.Generic;
internal sealed class StatusMessages : EnumValueInterpreter<int>
{
    /// <summary>
    /// The keys run without gaps from 0 to 8, one string per code. Any code outside that range has
    /// no entry.
    /// </summary>
    private static readonly Dictionary<int, string> Messages = new Dictionary<int, string>
    {
        {
            0, 
            StringTable.GetTagName(-510309918)
        }, 
        {
            1, 
            StringTable.GetTagName(-510309905)
        }, 
        {
            2, 
            StringTable.GetTagName(-510309890)
        }, 
        {
            3, 
            StringTable.GetTagName(-510309922)
        }, 
        {
            4, 
            StringTable.GetTagName(-510309957)
        }, 
        {
            5, 
            StringTable.GetTagName(-510310010)
        }, 
        {
            6, 
            StringTable.GetTagName(-510309986)
        }, 
        {
            7, 
            StringTable.GetTagName(-510310038)
        }, 
        {
            8, 
            StringTable.GetTagName(-510310025)
        }
    };
}
