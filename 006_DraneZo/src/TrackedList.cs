/*
 * A scriptable abstract list that subscribes to property changes of every FlaggedDisposable item
 * while the item is held. It ends that subscription when the item leaves, whether by clear,
 * replace or remove. Every mutator first throws through ThrowError7 if the list is shared, and
 * index-based calls other than insert throw through ThrowError1 when out of range. Attaching
 * clears an item's active flag and detaching sets it again. Incoming items that are not active are
 * stored as CreateInstance() copies, and the stored item is what each mutator returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[BrowserApi]
[Scope(ElementKind.List)]
internal abstract class TrackedList<T> : FlaggedDisposable, System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable
{
    /// <summary>
    /// The items of the list.
    /// </summary>
    private readonly System.Collections.Generic.List<T> items = new System.Collections.Generic.List<T>();

    /// <summary>
    /// Change subscriptions of the items, by item.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<T, System.IDisposable> subscriptions =
        new System.Collections.Generic.Dictionary<T, System.IDisposable>();

    #region (ctors)

    protected TrackedList()
    { }

    /// <summary>
    /// Each item goes through AppendItem inside one FlagTask scope, so it gets the same shared
    /// check, copy and subscription as any later append.
    /// </summary>
    protected TrackedList(System.Collections.Generic.IEnumerable<T> collection)
    {
        using (new FlagTask(this))
        {
            using (var enumerator = collection.GetEnumerator())
                while (enumerator.MoveNext())
                    this.AppendItem(enumerator.Current);
        }
    }

    #endregion (ctors)
    #region properties

    [Tag("item")]
    public T this[ulong index]
    {
        get { return GetItem(index); }
        // Setting through the indexer is a full ReplaceItem, with its checks and subscription
        // swap.
        set { ReplaceItem(value, index); }
    }

    /// <summary>
    /// Length and NumberOfItems report the same count, and Length is the bound used by every index
    /// check.
    /// </summary>
    [Tag("length")]
    public ulong Length
    {
        get { return (ulong)this.items.Count; }
    }

    [Tag("numberOfItems")]
    public ulong NumberOfItems
    {
        get { return (ulong)this.items.Count; }
    }

    #endregion (properties)
    #region methods

    [Tag("clear")]
    public void Clear()
    {
        if (this.IsShared())
            ThrowHelper.ThrowError7();

        using (new FlagTask(this))
        {
            // Each item is detached while it is still in the list, and the list is emptied only
            // afterwards.
            foreach (var item in this.items)
                this.DetachItem(item);

            this.items.Clear();
        }

        LogUnreleased(this, StringDecoder2.GetString(1580350018));
    }

    [Tag("initialize")]
    public T Initialize(T newItem)
    {
        if (this.IsShared())
            ThrowHelper.ThrowError7();

        using (new FlagTask(this))
        {
            foreach (var member in this.items)
                this.DetachItem(member);

            this.items.Clear();

            // A FlaggedDisposable reporting not active, which is how AttachItem leaves every item
            // it attaches, is replaced by its CreateInstance() result, so an item already held by
            // a list is stored as that copy.
            if (newItem is FlaggedDisposable newDisposable)
                if (!newDisposable.IsActive())
                    newItem = (T)newDisposable.CreateInstance();

            this.items.Add(newItem);
            this.AttachItem(newItem);
        }

        LogUnreleased(this, StringDecoder2.GetString(1580350018));
        return newItem;
    }

    [Tag("getItem")]
    public T GetItem(ulong index)
    {
        // index is unsigned, so only the upper bound needs a check, and an index equal to Length
        // throws.
        if (index >= this.Length)
            ThrowHelper.ThrowError1();

        return this.items[(int)index];
    }

    [Tag("insertItemBefore")]
    public T InsertItemBefore(T newItem, ulong index)
    {
        if (this.IsShared())
            ThrowHelper.ThrowError7();

        if (newItem is FlaggedDisposable newDisposable) if (!newDisposable.IsActive())
            newItem = (T)newDisposable.CreateInstance();

        // Unlike the other index checks this one clamps, so index 9 on a 3-item list inserts at
        // position 3.
        if (index > this.Length)
            index = Length;

        this.items.Insert((int)index, newItem);
        this.AttachItem(newItem);

        return newItem;
    }

    [Tag("replaceItem")]
    public T ReplaceItem(T newItem, ulong index)
    {
        if (this.IsShared())
            ThrowHelper.ThrowError7();

        if (index >= this.Length)
            ThrowHelper.ThrowError1();

        if (newItem is FlaggedDisposable newDisposable) if (!newDisposable.IsActive())
            newItem = (T)newDisposable.CreateInstance();

        using (new FlagTask(this))
        {
            // The old item is detached first, which ends its subscription and sets its active flag
            // again, and the new item takes the same position.
            this.DetachItem(this.items[(int)index]);
            this.items.RemoveAt((int)index);
            this.items.Insert((int)index, newItem);
            this.AttachItem(newItem);
        }

        LogUnreleased(this, StringDecoder2.GetString(1580350018));
        return newItem;
    }

    [Tag("removeItem")]
    public T RemoveItem(ulong index)
    {
        if (this.IsShared())
            ThrowHelper.ThrowError7();

        if (index >= this.Length)
            ThrowHelper.ThrowError1();

        var item = this.items[(int)index];
        // The removed item comes back active, so it can be stored elsewhere without being copied.
        this.items.RemoveAt((int)index);
        this.DetachItem(item);

        return item;
    }

    [Tag("appendItem")]
    public T AppendItem(T newItem)
    {
        if (this.IsShared())
            ThrowHelper.ThrowError7();

        if (newItem is FlaggedDisposable newDisposable) if (!newDisposable.IsActive())
            newItem = (T)newDisposable.CreateInstance();

        this.items.Add(newItem);
        this.AttachItem(newItem);

        return newItem;
    }

    #endregion (methods)
    #region local methods

    /// <summary>
    /// Returns an enumerator that iterates through the collection.
    /// </summary>
    public System.Collections.Generic.IEnumerator<T> GetEnumerator()
    { return (System.Collections.Generic.IEnumerator<T>)this.items.GetEnumerator(); }

    /// <summary>
    /// Returns an enumerator for the collection instance.
    /// </summary>
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    { return this.GetEnumerator(); }

    /// <summary>
    /// Stops listening to changes of the specified item.
    /// </summary>
    private void DetachItem(T item)
    {
        // subscriptions[item] expects the entry that AttachItem adds for every FlaggedDisposable
        // item it stores.
        if (item is FlaggedDisposable disposable)
        {
            disposable.SetActive(true);
            this.subscriptions[item].Dispose();
            this.subscriptions.Remove(item);
        }
        LogUnreleased(this, StringDecoder2.GetString(1580350018));
    }

    /// <summary>
    /// Starts listening to changes of the specified item.
    /// </summary>
    private void AttachItem(T item)
    {
        if (item is FlaggedDisposable disposable)
        {
            disposable.SetActive(false);
            // The registration is kept per item so that DetachItem or DisposeCore can end it, and
            // Add throws if the same key is already present.
            var registration = PropertyChangedObservable.ObservePropertyChanged(disposable).__n31b8359a68dab71f43b5588e(lcx<bwi<System.ComponentModel.PropertyChangedEventArgs>>.djvs(new Action<bwi<System.ComponentModel.PropertyChangedEventArgs>>(this.OnItemChanged)));
            this.subscriptions.Add(item, registration);
        }
        LogUnreleased(this, StringDecoder2.GetString(1580350018));
    }

    #endregion (local methods)
    #region overrides

    protected override void DisposeCore(bool disposing)
    {
        // Only the registrations are disposed, while the items, their active flags and the
        // dictionary stay as they are.
        foreach (var registration in this.subscriptions.Values)
            registration.Dispose();
    }

    internal override FlaggedDisposable Clone3()
    {
        var _result = (TrackedList<T>)(object)base.Clone3();

        foreach (var item in _result)
        {
            var disposable = item as FlaggedDisposable;
            if (disposable == null)
                continue;

            // Each FlaggedDisposable in the clone gets the NameChanged mutation flag set, and
            // other items are skipped.
            disposable.flags.SetFlag(Node4.NodeMutationEvents.NameChanged, true);
        }

        return _result;
    }

    #endregion (overrides)
    #region event handlers

    /// <summary>
    /// A property change on an attached item only logs, using a different fixed string from the one
    /// the mutators pass.
    /// </summary>
    private void OnItemChanged(bwi<System.ComponentModel.PropertyChangedEventArgs> e)
    { LogUnreleased(this, StringDecoder2.GetString(1580673972)); }

    #endregion (event handlers)
}
