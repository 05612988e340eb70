/*
 * Converts an IHistory source into a FontFile through one method.
 */
using System;
using System.Resources;
using System.Security.Cryptography;

internal interface IPageConverter
{
    FontFile Convert(IHistory source);
}
