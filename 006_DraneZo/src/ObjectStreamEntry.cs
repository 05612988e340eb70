/*
 * Locates an entry by container, unsigned stream number and unsigned index.
 */
using System;

internal sealed class ObjectStreamEntry : mpa
{
    internal aagw Container;

    internal uint StreamNumber;

    internal uint Index;
}
