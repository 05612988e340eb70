/*
 * Maps the result codes -1, 0 and 1 to message strings read from StringTable.
 */
using System.Collections.Generic;
internal sealed class ResultMessages : EnumValueInterpreter<int>
{
    /// <summary>
    /// This is built once and shared. A code outside -1 to 1 has no entry here.
    /// </summary>
    private static readonly Dictionary<int, string> Results = new Dictionary<int, string>
    {
        {
            -1, 
            StringTable.GetTagName(-510325649)
        }, 
        {
            0, 
            StringTable.GetTagName(-510325696)
        }, 
        {
            1, 
            StringTable.GetTagName(-510325669)
        }
    };
}
