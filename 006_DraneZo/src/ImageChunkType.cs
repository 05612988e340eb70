/*
 * Enumerates nine image chunk kinds, each with an explicit 32-bit integer value, so reordering
 * members changes no value.
 */
using DraneZo;

internal enum ImageChunkType
{
    Lossy = 1448097824,
    Lossless = 1448097868,
    Extended = 1448097880,
    Anim = 1095649613,
    AnimationFrame = 1095650630,
    Alph = 1095520328,
    XmpChunk = 1481461792,
    Exif = 1163413830,
    IccProfileChunk = 1229144912,
}
