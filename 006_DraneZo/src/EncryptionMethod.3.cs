/*
 * Names two encryption methods, with implicit values 0 and 1.
 */
using System.Resources;
using System.Diagnostics.CodeAnalysis;

internal enum EncryptionMethod
{
    Rc4FortyBit,
    Rc4OneTwentyEightBit
}
