/*
 * Contracts for a binding layer. They cover attribute resolution from a type and instance, binding
 * creation from several kinds of description, per-context tracking of type descriptors, named
 * attribute writing, object conversion and scope selection from a query context. A delegate
 * receives an object together with a Type.
 */
using System;
using System.Collections.Generic;

internal interface IAttributeResolver
{
    IEnumerable<IAttributeInfo> ResolveAttributes(Type type, object instance);
    IAttributeInfo ResolveAttribute(Type type, object instance, string name, bool inherit);
}

/// <summary>
/// Twelve overloads. Each of BindingSpec, BindingRule, BindingMap and BindingPath can be bound to a
/// context plus a name, a target plus a name, or a target plus a ResourceLocator. All of them
/// report through OperationResult rather than returning the binding itself.
/// </summary>
internal interface IBindingFactory
{
    OperationResult CreateBinding(BindingContext context, BindingSpec spec, string name);
    OperationResult CreateBinding(BindingTarget target, BindingSpec spec, string name);
    OperationResult CreateBinding(BindingTarget target, BindingSpec spec, ResourceLocator locator);
    OperationResult CreateBinding(BindingContext context, BindingRule rule, string name);
    OperationResult CreateBinding(BindingTarget target, BindingRule rule, string name);
    OperationResult CreateBinding(BindingTarget target, BindingRule rule, ResourceLocator locator);
    OperationResult CreateBinding(BindingContext context, BindingMap map, string name);
    OperationResult CreateBinding(BindingTarget target, BindingMap map, string name);
    OperationResult CreateBinding(BindingTarget target, BindingMap map, ResourceLocator locator);
    OperationResult CreateBinding(BindingContext context, BindingPath path, string name);
    OperationResult CreateBinding(BindingTarget target, BindingPath path, string name);
    OperationResult CreateBinding(BindingTarget target, BindingPath path, ResourceLocator locator);
}

/// <summary>
/// Every member takes a context of type T as its last argument, so implementations receive that
/// state on each call.
/// </summary>
internal interface IEntityRepository<T>
{
    bool Exists(ITypeDescriptor descriptor, T context);
    bool Matches(ITypeDescriptor left, ITypeDescriptor right, T context);
    bool Matches(IAttributeInfo attribute, ITypeDescriptor descriptor, T context);
    void Attach(ITypeDescriptor descriptor, T context);
    void Map(ITypeDescriptor descriptor, Type sourceType, Type targetType, T context);
    void Detach(ITypeDescriptor descriptor, T context);
    void Bind(ITypeDescriptor descriptor, Type type, T context);
    void Evict(ITypeDescriptor descriptor, T context);
}

internal interface IAttributeWriter
{
    void WriteAttribute(object value, string name);
}

internal interface IObjectConverter
{
    ConvertedValue Convert(object value);
}

internal interface ISelector
{
    Scope Select(QueryContext context);
}

internal delegate void ObjectTypeHandler(object value, Type type);
