/*
 * Contract that converts an mso source into an ayn result.
 */
using System;

internal interface IConverter3
{
    ayn Convert(mso source);
}
