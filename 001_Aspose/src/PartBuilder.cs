/*
 * Collects the fields of one DER-encoded record and assembles them in a fixed order into a
 * DerSequence. Single-slot setters replace any earlier value. Add and the number/time Set
 * overloads append entries to a list, which becomes one nested sequence. Build and BuildResult run
 * the same checks on the defaults and time slots, differ only in whether the wrapper slot must be
 * empty or filled, and then both call BuildSequence.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class PartBuilder
{
    private FunctionWrapper wrapper;

    private ConfigDefaults defaults;

    private Asn1Time time;

    private Asn1Time secondaryTime;

    private WritableContent content;

    private List<Asn1Collection> items;

    /// <summary>
    /// Written first in every built sequence, and no setter changes it.
    /// </summary>
    private Asn1Integer version = Asn1Integer.One;

    public void Set(FunctionWrapper value)
    {
        wrapper = value;
    }

    public void Set(ConfigDefaults value)
    {
        defaults = value;
    }

    public void Set(Asn1UtcTime value)
    {
        time = new Asn1Time(value);
    }

    public void SetSecondary(Asn1UtcTime value)
    {
        // A null argument clears the secondary time, so BuildSequence then leaves it out.
        secondaryTime = ((value != null) ? new Asn1Time(value) : null);
    }

    public void Set(Asn1Time value)
    {
        time = value;
    }

    public void SetSecondary(Asn1Time value)
    {
        secondaryTime = value;
    }

    /// <summary>
    /// The list is created only on the first call, so with no entries items stays null and
    /// BuildSequence adds no nested sequence.
    /// </summary>
    public void Add(Asn1Collection item)
    {
        if (items == null)
        {
            items = new List<Asn1Collection>();
        }
        items.Add(item);
    }

    public void Set(Asn1Integer number, Asn1UtcTime when, int index)
    {
        Set(number, new Asn1Time(when), index);
    }

    public void Set(Asn1Integer number, Asn1Time when, int index)
    {
        Set(number, when, index, null);
    }

    /// <summary>
    /// Each optional part adds a key and its record at the same list position, so the two lists
    /// stay paired. Index 0 adds nothing and a null context adds nothing; with both present, key 09
    /// comes before key 11. A failed ToBytes surfaces as an ArgumentException whose message carries
    /// the IOException text.
    /// </summary>
    public void Set(Asn1Integer number, Asn1Time when, int index, ArgsContext context)
    {
        List<ObjectIdentifier> keys = new List<ObjectIdentifier>();
        List<CertificateRecord> records = new List<CertificateRecord>();
        if (index != 0)
        {
            IndexedName name = new IndexedName(index);
            try
            {
                keys.Add(OrderedKeyMap.ConstantKey09);
                records.Add(new CertificateRecord(false, new BigIntegerValue(name.ToBytes())));
            }
            catch (IOException ex)
            {
                throw new ArgumentException("illegal certificate" + ex);
            }
        }
        if (context != null)
        {
            try
            {
                keys.Add(OrderedKeyMap.ConstantKey11);
                records.Add(new CertificateRecord(false, new BigIntegerValue(context.ToBytes())));
            }
            catch (IOException ex2)
            {
                throw new ArgumentException("illegal certificate" + ex2);
            }
        }
        // When no key was added, no map is built and null goes on to AddOptional.
        OrderedKeyMap map = ((keys.Count >= 1) ? new OrderedKeyMap(keys, records) : null);
        Set(number, when, map);
    }

    /// <summary>
    /// Each call appends a new entry to items, so entries keep call order in the nested sequence.
    /// </summary>
    public void Set(Asn1Integer number, Asn1Time when, OrderedKeyMap map)
    {
        Asn1Vector vector = new Asn1Vector(number, when);
        vector.AddOptional(map);
        Add(new DerSequence(vector));
    }

    public void Set(OrderedKeyMap value)
    {
        content = value;
    }

    /// <summary>
    /// Shares the content slot with the OrderedKeyMap overload, and whichever is called last is
    /// what BuildSequence writes.
    /// </summary>
    public void Set(CompressionLevel value)
    {
        content = value;
    }

    /// <summary>
    /// Build is for instances without a wrapper, while BuildResult requires one. Both reject an
    /// unset defaults or time, and a restricted defaults value, before any encoding.
    /// </summary>
    public Asn1Collection Build()
    {
        if (wrapper != null)
        {
            throw new InvalidOperationException("can not get object, use getSignerInfoPursePerConstruction");
        }
        if (defaults == null || time == null)
        {
            throw new InvalidOperationException("should initialize with parameter(digestOID, signature)");
        }
        if (defaults.IsRestricted())
        {
            throw new InvalidOperationException("putting of incorrect object object");
        }
        return BuildSequence();
    }

    public PartResult BuildResult()
    {
        if (wrapper == null || defaults == null || time == null)
        {
            throw new InvalidOperationException("should initialize with parameter(digestAlgorithmIdentifier, signAlgorithmIdentifier, signature)");
        }
        if (defaults.IsRestricted())
        {
            throw new InvalidOperationException("putting of incorrect object object");
        }
        return PartResult.FromObject((object)BuildSequence());
    }

    private Asn1Collection BuildSequence()
    {
        Asn1Vector vector = new Asn1Vector(7);
        vector.Add(version);
        vector.AddOptional(wrapper);
        vector.Add(defaults);
        vector.Add(time);
        vector.AddOptional(secondaryTime);
        // An empty or never-created list leaves the nested sequence out instead of writing an
        // empty one.
        if (items != null && items.Count > 0)
        {
            WritableContent[] parts = items.ToArray();
            vector.Add(new DerSequence(parts));
        }
        // The content slot is always added last, under tag number 0.
        vector.Add(true, 0, content);
        return new DerSequence(vector);
    }
}
