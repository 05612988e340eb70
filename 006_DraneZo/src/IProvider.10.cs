/*
 * Contract returning an IImageSource3 source.
 */
using DraneZo;

internal interface IProvider
{
    IImageSource3 GetSource();
}
