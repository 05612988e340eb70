/*
 * Disposable network host that loads a FontFace for a FontRequest.
 */
using System;

interface IFontFaceProvider : INetworkHost, IDisposable
{
    FontFace LoadFace(FontRequest request);
}
