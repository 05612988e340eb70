/*
 * A serializable, sealed ContainerNode that adds no members of its own.
 */
using System;

[Serializable]
internal sealed class ChildCollection : ContainerNode
{
}
