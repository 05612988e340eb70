/*
 * Registers a handler that receives BrowsingContext messages for a named channel.
 */
using System;

internal interface IMessageBus {
    void Subscribe(string channel, System.Action<BrowsingContext.Message> handler);
}
