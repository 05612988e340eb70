/*
 * Undo history with a string log list, a Recover step, and trims from the top or the bottom.
 */
using System.Collections.Generic;

internal interface IUndoHistory
{
    List<string> Log { get; }

    void Recover();

    void TrimTop();

    void TrimBottom();
}
