/*
 * Converts a source object into a browser window object.
 */
using System;

internal interface ITextConverter : scu
{
    IBrowserWindow Convert(tfa source);
}
