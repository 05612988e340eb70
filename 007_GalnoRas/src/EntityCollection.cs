/*
 * An ordered, index-addressable collection of IdentifierInfo items that adds no behaviour of its
 * own.
 */
using System.Collections.ObjectModel;

internal sealed class EntityCollection : Collection<IdentifierInfo>
{
}
