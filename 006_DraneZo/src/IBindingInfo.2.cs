/*
 * Binding metadata with settable base type, priority and owner, able to resolve and bind a target.
 */
using System;
internal interface IBindingInfo
{
    string Label();
    bool IsEnabled();
    Type ValueType();
    Type BaseType();
    void SetBaseType(Type type);
    int Priority();
    void SetPriority(int priority);
    QuoteStyle Owner();
    void SetOwner(QuoteStyle owner);
    /// <summary>
    /// The constraint limits T to Attribute subclasses.
    /// </summary>
    T GetAttribute<T>() where T : Attribute;
    ITypeResolver3 Resolve(object target);
    void Bind(object target, object value);
}
