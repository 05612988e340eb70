/*
 * List of log strings that can be recovered and trimmed at the top or bottom.
 */
using System.Collections.Generic;

internal interface IRecoverableLog
{
    List<string> Log { get; }
    void Recover();
    void TrimTop();
    void TrimBottom();
}
