/*
 * Listener whose HandleEvent has the same signature as the ChangeHandler delegate.
 */
#pragma warning disable 1591

internal interface IEventListener
{
    void HandleEvent(object sender, ChangeEventArgs e);
}
