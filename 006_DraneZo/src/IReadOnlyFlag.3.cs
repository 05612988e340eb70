/*
 * Reports whether the implementer is read-only through a single bool call.
 */
#pragma warning disable

internal interface IReadOnlyFlag
{
    bool IsReadOnly();
}
