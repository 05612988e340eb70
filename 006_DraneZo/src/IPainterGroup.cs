/*
 * Attaches a ChangeToken, replaces or appends painter lists, and gets or sets an int level.
 */
using System.Collections.Generic;

internal interface IPainterGroup
{
    void Attach(ChangeToken token);
    void SetPainters(List<IChannel> painters);
    void AddPainters(List<IChannel> painters);
    int GetLevel();
    void SetLevel(int level);
}
