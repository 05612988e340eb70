/*
 * Declares a class with no members of its own, combining a base class and several interfaces.
 */
using System;

internal sealed class UnitKindProvider : FilterGroup, jui, FlowContainer2, IContentWriter, IPropertySet, IDisposable
{
}
