/*
 * Single-method converter that turns an hcb source into an lne.
 */
using System;

internal interface IConverter
{
    lne Convert(hcb source);
}
