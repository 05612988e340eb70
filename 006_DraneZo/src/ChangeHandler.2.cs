/*
 * Event callback that takes a sender and ChangeEventArgs. It has the same shape as
 * IEventListener.HandleEvent, so that method can be passed wherever this delegate is expected.
 */
#pragma warning disable 1591

internal delegate void ChangeHandler(object sender, ChangeEventArgs e);
