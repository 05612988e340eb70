/*
 * Describes a legend: a value range given by minimum, maximum and step, a display format, enabled
 * state, z-order, label, template, a data source and an optional listener held in ejfm. Legend
 * items live in a SortedList keyed by position. ParseItems fills it from delimited text, and
 * SerializeItems writes it back with empty slots kept so the positions survive a round trip.
 * Visiting wraps base and listener traversal between the visitor's enter and exit callbacks.
 * Cloning copies the scalars and deep-copies each item. ResetState clears the listener, the items
 * and the data source.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed partial class Legend : qzr
{
    /// <summary>
    /// aooe() is called on the data source before it is stored. GetDataSource repeats that call on
    /// every read.
    /// </summary>
    internal Legend(mmh owner, lnv dataSource, float minValue, float maxValue, float step, string format) : base(owner)
    {
        this.ejfo = 0f;
        this.ejfq = 0f;
        this.ejfr = 0f;
        dataSource.aooe();
        this.ejfn = dataSource;
        this.ejfo = minValue;
        this.ejfq = maxValue;
        this.ejfr = step;
        this.ejfu = format;
    }

    internal Legend(mmh owner) : base(owner)
    {
        this.ejfo = 0f;
        this.ejfq = 0f;
        this.ejfr = 0f;
    }

    internal override void __n099e6addcefa7af87bcfcfa0(ayy visitor)
    {
        visitor.__n170a1369289b5c6a7fbeded4(this);
        // Visit runs between the visitor's two Legend callbacks, so the base content and the
        // listener are traversed inside that pair.
        this.Visit(visitor);
        visitor.__nedc948f20b206ed56bc34958(this);
    }

    internal override void Visit(ayy visitor)
    {
        base.Visit(visitor);
        bool hasListener = this.ejfm != null;
        if (hasListener) {
            this.ejfm.ajkj(visitor);
        }
    }

    internal override void OnRender(jxm context, bool force = true)
    {
    }

    internal override void __n0f18566e4a99d4ee2571cabd(bool notify = true)
    {
        this.ejfy();
        base.__n0f18566e4a99d4ee2571cabd(notify);
    }

    public int GetZOrder()
    {
        int zOrder = this.ejfl;
        return zOrder;
    }

    public void SetZOrder(int zOrder)
    {
        this.ejfl = zOrder;
    }

    /// <summary>
    /// The listener is not assigned directly. The event helper on gbrv.diuh receives a ref to ejfm
    /// plus a pooled name and updates the field itself.
    /// </summary>
    public void SetListener(gli listener)
    {
        xyu events = this.gbrv.diuh;
        events.fxcw<gli>(this, ref this.ejfm, StringPool.cnru(237971816), listener);
    }

    public lnv GetDataSource()
    {
        this.gbsc();
        this.ejfn.aooe();
        lnv dataSource = this.ejfn;
        return dataSource;
    }

    internal void SetDataSource(lnv dataSource)
    {
        this.ejfn = dataSource;
    }

    public float GetMinValue()
    {
        float minValue = this.ejfo;
        return minValue;
    }

    public void SetMinValue(float minValue)
    {
        this.ejfo = minValue;
    }

    internal string GetLabel()
    {
        string label = this.ejfp;
        return label;
    }

    internal void SetLabel(string label)
    {
        this.ejfp = label;
    }

    public float GetMaxValue()
    {
        float maxValue = this.ejfq;
        return maxValue;
    }

    public void SetMaxValue(float maxValue)
    {
        this.ejfq = maxValue;
    }

    public float GetStep()
    {
        float step = this.ejfr;
        return step;
    }

    public void SetStep(float step)
    {
        this.ejfr = step;
    }

    public bool GetEnabled()
    {
        bool enabled = this.ejfs;
        return enabled;
    }

    public void SetEnabled(bool enabled)
    {
        this.ejfs = enabled;
    }

    public string GetFormat()
    {
        string format = this.ejfu;
        return format;
    }

    public void SetFormat(string format)
    {
        this.ejfu = format;
    }

    /// <summary>
    /// Creates the list lazily on first access, so callers never receive null. ejft itself stays
    /// null until this call or SetItems.
    /// </summary>
    internal SortedList<int, xtl> GetItems()
    {
        SortedList<int, xtl> items = this.ejft;
        if (items == null) {
            items = new SortedList<int, xtl>();
            this.ejft = items;
        }
        return items;
    }

    internal void SetItems(SortedList<int, xtl> items)
    {
        this.ejft = items;
    }

    internal void ParseItems(string text)
    {
        // The text is split on ';' only when it contains the pooled token. Otherwise the whole
        // text becomes a single part.
        string[] parts = text.Contains(StringPool.cnru(237613817)) ? text.Split(';', StringSplitOptions.None) : new string[] { text };
        for (int i = 0; i < parts.Length; i++) {
            // Parts that xtl.fvzp cannot parse return null and are skipped. Their index is still
            // consumed, so later items keep their original positions.
            xtl item = xtl.fvzp(parts[i]);
            bool parsed = item != null;
            if (parsed) {
                // SortedList.Add throws on a duplicate key, so ParseItems must run against an
                // empty list. Calling it twice without clearing fails at index 0.
                this.GetItems().Add(i, item);
            }
        }
    }

    internal string SerializeItems()
    {
        string result;
        bool isEmpty = this.ejft == null || this.ejft.Count == 0;
        if (isEmpty) {
            result = string.Empty;
        }
        else {
            StringBuilder builder = new StringBuilder();
            // Keys are sorted, so the last key is the highest position, and the loop writes every
            // slot from 0 up to it.
            int lastKey = this.ejft.Keys[this.ejft.Keys.Count - 1];
            for (int index = 0; index <= lastKey; index++) {
                bool hasItem = this.ejft.ContainsKey(index);
                if (hasItem) {
                    builder.Append(this.ejft[index].ToString());
                }
                builder.Append(';');
            }
            // Missing slots produce empty fields. Items at keys 0 and 2 become "A;;C;", and
            // TrimEnd gives "A;;C".
            result = builder.ToString().TrimEnd(';');
        }
        return result;
    }

    public gly GetTemplate()
    {
        gly template = this.ejfv;
        return template;
    }

    public void SetTemplate(gly template)
    {
        this.ejfv = template;
    }

    public Legend Clone()
    {
        Legend clone = (Legend)this.__n87b2cec93f6378d06f7bee6c(true, this.gbrv, (jxm)null, -1);
        return clone;
    }

    internal override void AssignFrom(yrg source)
    {
        Legend other = (Legend)source;
        this.SetDataSource(other.GetDataSource());
        // The listener copied here is the value returned by the source's ejfy(). Base state is
        // assigned afterwards.
        this.SetListener(other.ejfy());
        base.AssignFrom(source);
    }

    internal override void __nb0b07def71953dbfe7a80f3c(yrg source)
    {
        Legend other = (Legend)source;
        this.ejfl = other.ejfl;
        this.ejfo = other.ejfo;
        this.ejfp = other.ejfp;
        this.ejfq = other.ejfq;
        this.ejfr = other.ejfr;
        this.ejfs = other.ejfs;
        // When the source has no item list, this object's existing list is left unchanged rather
        // than cleared.
        bool hasItems = other.ejft != null;
        if (hasItems) {
            this.ejft = new SortedList<int, xtl>();
            foreach (KeyValuePair<int, xtl> entry in other.ejft) {
                // Each item is copied through fvzo(), so the two legends do not share item
                // objects. Format and template are assigned directly.
                this.ejft.Add(entry.Key, entry.Value.fvzo());
            }
        }
        this.ejfu = other.ejfu;
        this.ejfv = other.ejfv;
        base.__nb0b07def71953dbfe7a80f3c(source);
    }

    internal override void ResetState()
    {
        bool hasListener = this.ejfm != null;
        if (hasListener) {
            this.ejfm.ajkl();
        }
        bool hasItems = this.ejft != null;
        if (hasItems) {
            this.ejft.Clear();
        }
        // The data source is dereferenced without a null check, so one must be set before
        // ResetState runs.
        this.ejfn.aoof();
        base.ResetState();
    }
}
