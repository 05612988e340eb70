/*
 * Provides two abstract bases over PDF dictionary objects and one concrete grayscale color
 * converter. DictionaryObjectBase reads a resolved dictionary in which pairs are stored as a flat
 * key, value, key, value array under the key from GetKeyName. From which entries are present, it
 * classifies the node as leaf, root or intermediate. Adding a pair rebuilds that array in the
 * order given by GetDefinedKeys and rewrites a limits array. ImageObjectBase writes a color-space
 * entry and optional color components at construction, then lazily builds and caches objects read
 * back from its entries. GrayscaleColorSpace copies a single gray component into R, G and B.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal abstract class DictionaryObjectBase : LazyPdfObject, ITreeNode2, IChannelState, IStreamObject, DocumentContext
{
    /// <summary>
    /// Gives both the order Rebuild writes pairs in and the first and last keys of its limits
    /// array. It must return at least one key.
    /// </summary>
    protected abstract IStreamObject[] GetDefinedKeys();

    /// <summary>
    /// Called by AddPair before a pair is stored. An override can reject the pair by throwing.
    /// </summary>
    protected abstract void ValidatePair(IStreamObject key, IStreamObject value);

    protected abstract ITreeNode2 WrapNode(IChannelState state);

    protected abstract ITreeNode2 WrapNode(ITreeNode2 node, bool locked);

    /// <summary>
    /// Name of the dictionary entry that holds the flat pair array.
    /// </summary>
    protected abstract string GetKeyName();

    /// <summary>
    /// Guards reads and edits of the pair array. C# locks are reentrant, so AddPair can still call
    /// GetPairs, which takes the same lock.
    /// </summary>
    private object locker = new object();

    /// <summary>
    /// Reuses the object number and generation of the existing state.
    /// </summary>
    internal DictionaryObjectBase(IChannelState state) : base((DocumentContext)state, state.ObjectNumber(), state.Generation())
    {
    }

    /// <summary>
    /// Allocates a new indirect object number with generation 0 and starts from an empty stream
    /// dictionary.
    /// </summary>
    internal DictionaryObjectBase(DocumentContext context) : base(context, context.DictionaryObj().NewIndirect(), 0)
    {
        Value(PdfObjectFactory.CreateStreamDictionary(context, default(bool?)));
    }

    /// <summary>
    /// Returns null when the resolved value is not a dictionary. Most readers below check for that
    /// case first.
    /// </summary>
    protected INamedValueMap GetDictionary()
    {
        INamedValueMap dictionary = Resolve() as INamedValueMap;
        return dictionary;
    }

    /// <summary>
    /// Returns null, not a partial array, when the dictionary or the child list is missing or when
    /// any element fails to resolve through GetWav.
    /// </summary>
    public ITreeNode2[] GetChildren()
    {
        if (GetDictionary() == null){return null;}
        IMutableNodeList list = null;
        if (GetDictionary().ContainsKey(StringDecoder2.GetString(1580231742))){list = GetDictionary().GetChild(StringDecoder2.GetString(1580231742)).GetSdl();}
        if (list == null) {return null;}
        ITreeNode2[] children = new ITreeNode2[list.GetCount()];
        for (int i = 0; i < list.GetCount(); i++)
        {
            IChannelState state = list[i].GetWav();
            if (state == null){return null;}
            children[i] = WrapNode(state);
        }
        return children;
    }

    /// <summary>
    /// Only this read takes the lock. The null return after it also covers a dictionary without
    /// that entry.
    /// </summary>
    public IMutableNodeList GetData()
    {
        lock (locker) 
        {
            if (GetDictionary().ContainsKey(StringDecoder2.GetString(1581169937)))
            {
                return GetDictionary().GetChild(StringDecoder2.GetString(1581169937)).GetSdl();
            }
        }
        return null;
    }

    /// <summary>
    /// A flat array of n elements gives n/2 pairs, so with 5 elements the odd last element is
    /// dropped and 2 pairs are returned.
    /// </summary>
    public ValuePair4[] GetPairs()
    {
        lock (locker)
        {
            IMutableNodeList list = GetPairArray();
            if (list == null) { return null; }
            ValuePair4[] pairs = new ValuePair4[list.GetCount() / 2];
            for (int i = 0; i < (list.GetCount() / 2); i++)
            {
                pairs[i] = new ValuePair4(list[i * 2], list[i * 2 + 1]);
            }
            return pairs;
        }
    }

    /// <summary>
    /// The node classes follow from two entries. With no data entry the node is a leaf. With a data
    /// entry but no pair array it is a root. With both it is intermediate.
    /// </summary>
    public bool IsLeaf()
    {
        return GetData() == null;
    }

    public bool IsRoot()
    {
        if (GetPairs() != null)
        {
            return false;
        }
        return GetData() != null;
    }

    public bool IsIntermediate()
    {
        if (IsLeaf())
        {
            return false;
        }
        return !IsRoot();
    }

    /// <summary>
    /// Intermediate nodes cannot be wrapped. Leaves and roots are wrapped with locked set to false,
    /// and CreateNodeCopy passes true.
    /// </summary>
    public ITreeNode2 CreateNode()
    {
        if (IsIntermediate())
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1581151691));
        }
        return WrapNode(this, false);
    }

    public ITreeNode2 CreateNodeCopy()
    {
        lock (locker)
        {
            if (IsIntermediate()) { throw new InvalidOperationException(StringDecoder2.GetString(1581151714)); }
            return WrapNode(this, true);
        }
    }

    public virtual List<ValuePair4> FindAll(IStreamObject key)
    {
        lock (locker)
        {
            List<ValuePair4> result = new List<ValuePair4>();
            IMutableNodeList list = GetPairArray();
            if (list != null)
            {
                for (int i = 0; i < list.GetCount() / 2; i++)
                {
                    // Keys are matched by value through ExpressionHelper.AreEqual, so every equal
                    // key is returned, including duplicates.
                    if (ExpressionHelper.AreEqual(list[i * 2], key))
                    {
                        result.Add(new ValuePair4(list[i * 2], list[i * 2 + 1]));
                    }
                }
            }
            return result;
        }
    }

    public virtual void RemoveAll(IStreamObject key)
    {
        lock (locker)
        {
            IMutableNodeList list = GetPairArray();
            if (list != null)
            {
                // Walks pairs from the end so that removing one does not shift pairs not yet
                // visited.
                for (int i = list.GetCount() / 2 - 1; i >= 0; i--)
                {
                    if (ExpressionHelper.AreEqual(list[i * 2], key))
                    {
                        // After the key is removed, its value moves down to the same index, so the
                        // second RemoveAt at that index deletes the value.
                        list.RemoveAt(i * 2);
                        list.RemoveAt(i * 2);
                    }
                }
            }
        }
    }

    private IMutableNodeList GetPairArray()
    {
        if (GetDictionary() == null)
        {
            return null;
        }
        if (!GetDictionary().ContainsKey(GetKeyName()))
        {
            return null;
        }
        return GetDictionary().GetChild(GetKeyName()).GetSdl();
    }

    public virtual void AddPair(IStreamObject key, IStreamObject value)
    {
        lock (locker)
        {
            // A pair can be added only when a pair array already exists.
            if (GetPairs() == null) { throw new InvalidOperationException(StringDecoder2.GetString(1581151645)); }
            ValidatePair(key, value);
            GetDictionary().GetChild(GetKeyName()).GetSdl().AddRange(new IStreamObject[] { key, value });
            Rebuild();
        }
    }

    /// <summary>
    /// Rebuilds the pair array in GetDefinedKeys order, matching keys by reference, not by
    /// AreEqual. For each defined key only the first matching pair is kept, and pairs whose key is
    /// not a defined key are left out. With keys [A,B,C] and pairs (C,3),(A,1), the new array is
    /// [A,1,C,3] and the limits array is [A,C].
    /// </summary>
    private void Rebuild()
    {
        IStreamObject[] keys = GetDefinedKeys();
        int pairIndex;
        ValuePair4[] pairs;
        int keyIndex;
        IMutableNodeList limits;
        IMutableNodeList ordered = PdfObjectFactory.CreateArray(this);
        pairs = GetPairs();
        for (keyIndex = 0; keyIndex < keys.Length; keyIndex++)
        {
            for (pairIndex = 0; pairIndex < pairs.Length; pairIndex++)
            {
                if ((object)keys[keyIndex] == (object)pairs[pairIndex].First()){
                    ordered.AddRange(new IStreamObject[] { pairs[pairIndex].First(), pairs[pairIndex].Second() });
                    break;
                }
            }
        }
        // Replaces the old pair array as a whole instead of editing it in place.
        GetDictionary().AddChild(GetKeyName(), (IStreamObject)ordered);
        limits = PdfObjectFactory.CreateArray(this);
        // With a single defined key, that key is written as both bounds.
        limits.Add(keys[0]);
        if (keys.Length == 1){ limits.Add(keys[0]);}
        else { limits.Add(keys[keys.Length - 1]); }
        GetDictionary().AddChild(StringDecoder2.GetString(1581169937), (IStreamObject)limits);
    }
}

/// <summary>
/// On top of LayeredContent, stores the color space from an IImageProcessor and optional color
/// components, and rebuilds typed objects from those entries on demand.
/// </summary>
internal abstract class ImageObjectBase : LayeredContent, IDocumentDictionary, INamedValueMap, IStreamObject, DocumentContext, IEnumerable<KeyValuePair<string, IStreamObject>>, IEnumerable
{
    private IDataSource2 info;
    private IAxisRange axisRange;
    private IImageProcessor pages;

    protected ImageObjectBase(DocumentContext context, IImageProcessor processor, IDataSource2 source) : base(context)
    {
        if (processor == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581180362));
        }

        // A supplied source must have the same root as the processor's filter, so the stored
        // components and color space match.
        if (source != null && processor.GetFilter() != source.GetRoot())
        {
            throw new ArgumentException(StringDecoder2.GetString(1581180179));
        }

        SetChild(StringDecoder2.GetString(1580231921), processor.GetResources());
        if (source != null)
        {
            SetChild(StringDecoder2.GetString(1580723001), (IStreamObject)PdfObjectFactory.CreateArrayFromEnumerable(context, (IEnumerable<IStreamObject>)source.GetComponents()));
        }
    }

    public ShadingType2 GetCatalog()
    {
        int value = GetChild(StringDecoder2.GetString(1580231911)).GetSm().IntValue();
        return (ShadingType2)value;
    }
    
    /// <summary>
    /// Built once and cached. When GetYuv on the entry is null, the entry is read as an array
    /// through GetSdl. Otherwise the color space is made from GetYuv.
    /// </summary>
    public IImageProcessor GetPages()
    {
        if (pages == null)
        {
            IStreamObject entry = GetChild(StringDecoder2.GetString(1580231921));
            if (entry.GetYuv() == null)
            {
                pages = PdfObjectFactory.CreateColorSpaceFromArray(entry.GetSdl(), null);
            }
            else
            {
                pages = PdfObjectFactory.CreateColorSpaceByKind(entry.GetYuv());
            }
        }
        return pages;
    }
    
    /// <summary>
    /// Uses GetPages so that the components are read against the stored color space. While the key
    /// is absent the result stays null and the check repeats on every call.
    /// </summary>
    public IDataSource2 GetInfo()
    {
        if (info == null && ContainsKey(StringDecoder2.GetString(1580723001)))
        {
            info = PdfObjectFactory.CreateColorFromComponents(GetChild(StringDecoder2.GetString(1580723001)).GetSdl(), GetPages());
        }

        return info;
    }

    public IAxisRange GetAxisRange()
    {
        if (axisRange == null && ContainsKey(StringDecoder2.GetString(1580232462)))
        {
            axisRange = PdfObjectFactory.CreateRectangle(GetChild(StringDecoder2.GetString(1580232462)).GetSdl());
        }

        return axisRange;
    }

    /// <summary>
    /// A missing entry yields a new false value. This result is not cached.
    /// </summary>
    public IFlagValue GetFlagValue()
    {
        if (!ContainsKey(StringDecoder2.GetString(1581180218)))
        {
            return PdfObjectFactory.CreateBoolean(false);
        }
        IFlagValue flag = GetChild(StringDecoder2.GetString(1581180218)).GetFwk();
        return flag;
    }
}

/// <summary>
/// The gray value is copied unchanged into all three RGB channels. The count overloads expect rgb
/// to hold 3*count items.
/// </summary>
internal sealed class GrayscaleColorSpace : ColorConverterBase
{
    public override double[] ToRgb(double[] gray, double[] rgb)
    {
        rgb[0] = gray[0];
        rgb[1] = gray[0];
        rgb[2] = gray[0];
        return rgb;
    }

    public override byte[] ToRgb(byte[] gray, byte[] rgb)
    {
        rgb[0] = gray[0];
        rgb[1] = gray[0];
        rgb[2] = gray[0];
        return rgb;
    }

    /// <summary>
    /// Each source value fills three target slots. For example, gray [0.2, 0.8] with count 2 gives
    /// [0.2,0.2,0.2,0.8,0.8,0.8].
    /// </summary>
    public override double[] ToRgb(double[] gray, double[] rgb, int count)
    {
        int target = 0;
        int source = 0;
        while (source < count)
        {
            double value = gray[source];
            rgb[target++] = value;
            rgb[target++] = value;
            rgb[target++] = value;
            source++;
        }
        return rgb;
    }

    public override byte[] ToRgb(byte[] gray, byte[] rgb, int count)
    {
        int target = 0;
        int source = 0;
        while (source < count)
        {
            byte value = gray[source];
            rgb[target++] = value;
            rgb[target++] = value;
            rgb[target++] = value;
            source++;
        }
        return rgb;
    }

    /// <summary>
    /// Thresholds the first component into one bit. Values below 0.01 give 0 and others give 1, so
    /// 0.005 gives 0 and 0.5 gives 1.
    /// </summary>
    public override byte[] Multiply(double[] components, byte[] result)
    {
        if (components[0] < 0.01)
        {
            result[0] = 0;
        }
        else
        {
            result[0] = 1;
        }
        return result;
    }

    /// <summary>
    /// These overrides return the input array itself and leave result untouched.
    /// </summary>
    public override double[] Subtract(double[] components, double[] result)
    {
        return components;
    }

    public override byte[] Subtract(byte[] components, byte[] result)
    {
        return components;
    }

    public override double[] Filter(double[] components, double[] result, int count)
    {
        return components;
    }

    public override byte[] Filter(byte[] components, byte[] result, int count)
    {
        return components;
    }

    public override ColorSpaceKind2 GetHeader()
    {
        return ColorSpaceKind2.DeviceGray;
    }

    public override ColorSpaceKind GetFilter()
    {
        return ColorSpaceKind.DeviceGray;
    }

    public override int GetBitsPerComponent()
    {
        return 1;
    }

    public override IDataSource2 GetDecodeParms()
    {
        return new GrayColor();
    }

    public override IStreamObject GetResources()
    {
        INamedValue colorSpace = GetColorSpace();
        return colorSpace;
    }

    /// <summary>
    /// In addition to the base check, every component must lie in 0..1 inclusive.
    /// </summary>
    protected override bool IsValidInput(double[] components)
    {
        if (!base.IsValidInput(components))
        {
            return false;
        }

        foreach (double d in components)
        {
            if (d < 0d || d > 1d)
            {
                return false;
            }
        }

        return true;
    }
}
