/*
 * Creates request handles from an address or from an exception, and event listeners for a window
 * with either a text or an object body.
 */
using System;

internal interface IRequestFactory
{
    IRequestHandle CreateRequest(string address);

    IRequestHandle CreateErrorRequest(Exception exception, bool handled);

    IEventListener CreateTextListener(BrowserWindow window, IRequestSettings settings, string body);

    IEventListener CreateListener(BrowserWindow window, IRequestSettings settings, object body);
}
