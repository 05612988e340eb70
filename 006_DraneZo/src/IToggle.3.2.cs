/*
 * Extends eym with setting and querying an enabled state and a Reset call.
 */
using DraneZo;

internal interface IToggle : eym
{
    void SetEnabled(bool enabled);
    bool IsEnabled();
    void Reset();
}
