/*
 * A sealed exception type with no members of its own beyond those of Exception.
 */
using System;

internal sealed class CryptoException2 : Exception
{
}
