/*
 * Declares contracts only: nine interfaces and one abstract exception type, none with a method
 * body, so all behaviour comes from implementers. No interface here refers to another one declared
 * alongside it. Several extend base interfaces declared elsewhere, so an implementer must also
 * supply those inherited members.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal interface IValueHolder8 : IBaseCollection, IValueProvider2
{
    object CreateValue<T>();
}

internal interface IByteCursor
{
    byte GetByte();

    void SetByte(byte value);

    IByteCursor Clone();
}

/// <summary>
/// Extending IDisposable lets a reader sit in a using statement, so Dispose still runs when reading
/// throws.
/// </summary>
internal interface IRangeReader : IDisposable
{
    double GetDouble();

    void SetDouble(double value);

    int GetPosition();

    int GetCount();

    bool MoveNext();

    IStateSet GetRecord();
}

/// <summary>
/// The compiler picks an overload by argument count and types. A bool value selects the (target,
/// name, bool, label) form, an int value selects the int form, and a fifth index argument selects
/// the object form.
/// </summary>
internal interface IAttributeWriter : IAttributeSource
{
    void SetProperty4(object target, ILabelInfo label);

    void SetProperty5(object target, ILabelInfo label);

    void SetProperty6(object target, string name, ILabelInfo label);

    void SetProperty2(object target, string name, ILabelInfo label);

    void SetProperty3(object target, ILabelInfo label);

    void SetProperty2(object target, ILabelInfo label);

    void SetProperty(object target, string name, int value, ILabelInfo label);

    void SetProperty(object target, ILabelInfo label);

    void SetProperty(object target, string name, ILabelInfo label);

    void SetProperty2(object target, string name, int value, ILabelInfo label);

    void SetProperty(object target, string name, object value, int index, ILabelInfo label);

    void SetProperty(object target, string name, bool value, ILabelInfo label);
}

internal interface IItemList3 : IEnumerable<ItemRecord>, IEnumerable
{
    int GetCount();

    ItemRecord this[int index] { get; }

    ItemRecord FindItem(string name);
}

internal interface IReferenceHolder2<T> : IRingBuffer<T> where T : class
{
    Reference<T> GetReference();

    void SetReference(Reference<T> reference);
}

internal interface IStateMap
{
    StateDefaults GetDefaults();

    void Set(StateKey key, StateValue value);

    bool Contains(StateKey key);

    StateValue Get(StateKey key);
}

internal interface IItemCollection4
{
    List<Item> GetItems();

    void AddItem(Item item);
}

internal interface IScorer<T>
{
    IDistanceMetric<T> GetModel();

    double Score(Sample<T> sample);
}

internal abstract class ValueException : SystemException
{
    public abstract object GetErrorValue();
}
