/*
 * Creates channel handlers from read, write, shared and async flags, sorts, reports initialized,
 * connected, closed, pending and busy states, takes a Registrar, and offers TryGetChannels over a
 * caller-supplied name-to-channel dictionary.
 */
using System;
using System.Collections.Generic;

internal interface IGraphicsState5
{
    ChannelHandler CreateHandler(bool read, bool write, bool shared, bool async);

    void Sort();

    bool IsInitialized();

    bool IsConnected();

    bool IsClosed();

    void SetRegistrar(Registrar registrar);

    bool TryGetChannels(System.Collections.Generic.Dictionary<System.String, ChannelBase> channels);

    bool HasPending();

    bool IsBusy();
}
