/*
 * yvi extension exposing an IFontKey state and an array of doubles.
 */
using System;
internal interface IValueSource : yvi
{
    IFontKey GetState();
    global::System.Double[] GetValues();
}
