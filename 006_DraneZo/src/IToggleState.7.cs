/*
 * Holds an enabled flag and an ndm state, and clones itself.
 */
using System.Resources;

internal interface IToggleState
{
    bool IsEnabled();
    void SetEnabled(bool enabled);
    ndm GetState();
    void SetState(ndm state);
    object Clone();
}
