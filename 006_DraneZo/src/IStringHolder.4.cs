/*
 * Holds a URI string through paired set and get methods.
 */
using System;

internal interface IStringHolder {
    void SetUri(string uri);
    String GetUri();
}
