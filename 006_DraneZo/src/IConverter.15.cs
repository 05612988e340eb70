/*
 * Converts a uob value into an xxe.
 */
using System;
interface IConverter
{
    xxe Convert(uob p0);
}
