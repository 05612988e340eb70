/*
 * Turns table, row and scope callbacks into labels for a renderer, backed by a keyed state store,
 * a record buffer and document operations from the context. The first callback for a table or row
 * records its scope and, if no table or row object is open, registers the scope's label providers;
 * the paired callback then opens such an object, which stays open until the next entry or the
 * closing callback stops it. On close, the scope's pending labels and resources are flushed to the
 * renderer and its key is cleared from the store.
 */
using System.Collections.Generic;

internal sealed class SessionHost : ugv
{
    private bool enabled = true;
    /// <summary>
    /// The table or row object opened by the paired callback; while it is non-null, EnterScope
    /// skips label registration.
    /// </summary>
    private ILifecycle lifecycle;
    private int idCounter;

    protected void CreateRenderer(ifd context, string name, System.IO.Stream stream)
    {
        this.renderer = new ruv(context, name, this.fmks, stream);
    }

    public SessionHost(ifd context, string name, System.IO.Stream stream)
        : base(context)
    {
        this.CreateRenderer(context, name, stream);
        // Falls back to a new yya when the context supplies none, so GetStyleSheets never returns
        // null.
        this.documentOperations = context.cfyz().fdaa();
        if (this.documentOperations == null)
        {
            this.documentOperations = new yya();
        }
        this.stateStore = new jhk();
        this.enabled = context.cgav();
    }

    private IDocumentOperations documentOperations;

    public IDocumentOperations GetStyleSheets()
    {
        return this.documentOperations;
    }

    protected rhs renderer;

    public rhs GetRenderer()
    {
        return this.renderer;
    }

    private jhk stateStore;

    public jhk GetStateStore()
    {
        return this.stateStore;
    }

    private RecordBuffer recordBuffer = new RecordBuffer();

    public override RecordBuffer __n3cdc5c28df06a82e5aa73d8a()
    {
        return this.recordBuffer;
    }

    public bool IsEnabled()
    {
        return this.enabled;
    }

    public override void __n88bb5b36a04b29525e1328fc()
    {
    }

    public override void __nabd07a8b5b8ecd09cab7506b(urq scope)
    {
        var culture = scope.foxc();
        if (culture != null)
        {
            this.renderer.__nd68804d04c108e3c8462adce(culture);
        }
    }
    private urq currentScope;

    private void EnterScope(sod entry)
    {
        this.currentScope = entry.__n894142de218f2d86da2c1620();
        // The lifecycle check runs before StopLifecycle, so a scope entered while an object is
        // open gets no labels registered; instead the open object receives the entry's measurement
        // source and is stopped. The foww() scope's providers are added only when it exists.
        if (this.lifecycle == null)
        {
            this.RegisterLabels(this.currentScope.cage());
            if (this.currentScope.foww() != null)
            {
                this.RegisterLabels(this.currentScope.foww().cage());
            }
        }
        this.StopLifecycle(entry.fcar());
        entry.fcan();
    }

    private void StopLifecycle(IMeasurementSource source)
    {
        // With nothing open this does nothing; clearing the field lets the next EnterScope
        // register labels again.
        if (this.lifecycle != null)
        {
            this.lifecycle.Attach(source);
            this.lifecycle.Stop();
            this.lifecycle = null;
        }
    }

    private void RegisterLabels(List<ILabelProvider> providers)
    {
        foreach (var provider in providers)
        {
            var label = new edn(provider);
            this.RegisterLabel(label);
        }
    }

    public override void __nf7a8c94aa4147016b403273d(lsz table)
    {
        this.EnterScope(table);
    }

    public override void __na19d2c884fa1a93278c04465(lsz table)
    {
        // A table object opens only when dfuo() is true; otherwise the next scope registers its
        // labels normally.
        if (table.dfuo())
        {
            var created = this.GetStyleSheets().CreateTable(this, table);
            created.__n06ceaf8c083e2faf57a09646();
            this.lifecycle = created;
        }
    }

    public override void __n54b0bda52f12015057b2515e(krm row)
    {
        this.EnterScope(row);
    }

    public override void __n54d83ce366e1c67fee3eb573(krm row)
    {
        var created = this.GetStyleSheets().CreateRow(this, row);
        created.__n06ceaf8c083e2faf57a09646();
        this.lifecycle = created;
    }

    public void AddEvent(sod entry, int index)
    {
        this.recordBuffer.Add(entry, index);
    }

    public override void __nf3682f8d0338dfd0a757e7af()
    {
        this.StopLifecycle(null);
        if (this.currentScope != null)
        {
            var pending = this.currentScope.foxa();
            if (pending != null)
            {
                // Items are taken from the front and removed one at a time, so they reach
                // RegisterLabel in list order and the scope's pending list is empty afterwards.
                while (pending.Count > 0)
                {
                    var item = pending[0];
                    pending.RemoveAt(0);
                    var label = new aank(item);
                    this.RegisterLabel(label);
                }
            }

            var resources = this.currentScope.foxb();
            if (resources != null)
            {
                var table = new gks(resources);
                this.RegisterLabel(table);
                if (!table.HasEntries())
                {
                    this.renderer.__n037c19de7c8eac5582c5386e(table);
                }
            }

            this.stateStore.cmog(this.currentScope.__n267cd46efba44f6b43b8413e());
        }
        this.renderer.__nf3682f8d0338dfd0a757e7af();
    }

    private void RegisterLabel(IIndexedLabel label)
    {
        // For a resource table, each key takes its items from the state store; a missing or empty
        // list is reported through the context's reporter and the table is stored under that key
        // instead. The table reaches the renderer here only if it has entries afterwards; any
        // other label is always passed on.
        if (label is IResourceTable2)
        {
            var table = (IResourceTable2)label;
            var keys = table.GetKeys();
            foreach (var key in keys)
            {
                var items = this.stateStore.cmoj(key);
                if (items != null && items.Count != 0)
                {
                    table.Register(key, items);
                }
                else
                {
                    var reporter = mtc.dlho(this.__na3e2ce8e38c19709f0f09fd2().cgas());
                    reporter.__nb2f7972d61ca34e7a427ae3e(this, label.GetLabel(), key);
                    this.stateStore.cmom(key, table);
                }
            }
            if (table.HasEntries())
            {
                this.renderer.__n037c19de7c8eac5582c5386e(label);
                return;
            }
        }
        else
        {
            this.renderer.__n037c19de7c8eac5582c5386e(label);
        }
    }

    public string NextId()
    {
        // The per-instance counter is bumped before use, so ids run as the string-table prefix
        // followed by 1, 2, 3 and so on.
        this.idCounter = this.idCounter + 1;
        var id = StringTable2.GetString2(-1499678746) + this.idCounter;
        return id;
    }

    /// <summary>
    /// These members forward to the state store; ClearItem uses the same call the closing callback
    /// makes for the scope key, and SetItemList the one RegisterLabel uses for a missing key.
    /// </summary>
    public void StoreItem(string key, aub item)
    {
        this.stateStore.cmoe(key, item);
    }

    public void RemoveItem(string key)
    {
        this.stateStore.cmof(key);
    }

    public void ClearItem(string key)
    {
        this.stateStore.cmog(key);
    }

    public bool HasItem(string key)
    {
        return this.stateStore.cmoh(key);
    }

    public void AddItem(aub item)
    {
        this.stateStore.cmoi(item);
    }

    public List<aub> GetItems(string key)
    {
        return this.stateStore.cmoj(key);
    }

    public void SetItemList(string key, IResourceTable2 table)
    {
        this.stateStore.cmom(key, table);
    }
}
