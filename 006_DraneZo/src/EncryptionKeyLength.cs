/*
 * Names two key lengths, with implicit values 0 and 1.
 */
using System.Resources;
using System.Diagnostics.CodeAnalysis;

internal enum EncryptionKeyLength
{
    Rc4FortyBit,
    Rc4OneTwentyEightBit
}
