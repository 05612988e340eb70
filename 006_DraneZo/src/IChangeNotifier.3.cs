/*
 * Declares adding and removing Action<object> callbacks through Subscribe and Unsubscribe.
 */
using System;

internal interface IChangeNotifier
{
    void Subscribe(Action<object> p0);

    void Unsubscribe(Action<object> p0);
}
