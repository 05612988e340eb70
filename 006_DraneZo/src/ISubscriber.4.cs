/*
 * Subscribes a named handler that receives oua.ouc values.
 */
using System;

internal interface ISubscriber
{
    void Subscribe(string name, Action<oua.ouc> handler);
}
