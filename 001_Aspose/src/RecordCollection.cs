/*
 * Holds SecretKeyRing objects keyed by the apqy() value of each ring's primary key, plus a list
 * keeping the order rings were added, which WriteTo follows when encoding. Construction reads
 * packets from bytes or a stream, skips marker packets and rejects any other packet that is not a
 * key ring. Lookups search user ids or key ids across the rings, and WithEntry and WithoutEntry
 * return new collections built on copies of the dictionary and order list, leaving the original
 * unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

internal sealed class RecordCollection
{
    private readonly IDictionary<long, SecretKeyRing> keyRings;
    private readonly IList<long> keyOrder;

    private RecordCollection(IDictionary<long, SecretKeyRing> rings, IList<long> order)
    {
        keyRings = rings;
        keyOrder = order;
    }

    public RecordCollection(byte[] data)
        : this((new MemoryStream(data, false)))
    {
    }

    public RecordCollection(Stream stream)
        : this((new PacketReader(stream).ReadAllPackets()))
    {
    }

    public RecordCollection(IEnumerable<ICustomElement> packets)
    {
        keyRings = new Dictionary<long, SecretKeyRing>();
        keyOrder = new List<long>();
        foreach (ICustomElement item in packets)
        {
            if (item is MarkerPacket)
            {
                continue;
            }
            SecretKeyRing keyRing = item as SecretKeyRing;
            if (keyRing == null)
            {
                // A non-marker packet that is not a SecretKeyRing aborts construction; a repeated
                // primary key makes Dictionary.Add throw, so duplicates are rejected too.
                throw new ComputeException($"{StringHelpers.GetTypeName(item)}{StringTable.xjd(-301789437)}");
            }
            long key = keyRing.GetPrimaryKey().apqy();
            keyRings.Add(key, keyRing);
            keyOrder.Add(key);
        }
    }

    public int GetCount()
    {
        return keyOrder.Count;
    }

    public IEnumerable<SecretKeyRing> FindByName(string name)
    {
        return FindEntries(name, false, false);
    }

    public IEnumerable<SecretKeyRing> FindByNameOptions(string name, bool matchMode)
    {
        return FindEntries(name, matchMode, false);
    }

    public IEnumerable<SecretKeyRing> FindEntries(string name, bool matchMode, bool includeHidden)
    {
        // Lazily yields rings whose primary key packet's user ids match name: matchMode chooses
        // substring search over whole-string comparison, and includeHidden switches from ordinal
        // to ordinal ignoring case. A ring is yielded once per matching user id, so it can appear
        // more than once.
        CompareInfo compareInfo = CultureInfo.InvariantCulture.CompareInfo;
        CompareOptions options = includeHidden ? CompareOptions.OrdinalIgnoreCase : CompareOptions.Ordinal;
        foreach (SecretKeyRing item in GetKeyRings())
        {
            foreach (string userId in item.GetPrimaryKeyPacket().wlk())
            {
                if (matchMode)
                {
                    if (compareInfo.IndexOf(userId, name, options) >= 0)
                    {
                        yield return item;
                    }
                }
                else if (compareInfo.Compare(userId, name, options) == 0)
                {
                    yield return item;
                }
            }
        }
    }

    public ValueSource FindItem(long keyId)
    {
        foreach (SecretKeyRing item in GetKeyRings())
        {
            ValueSource keyPacket = item.FindKeyPacket(keyId);
            if (keyPacket != null)
            {
                return keyPacket;
            }
        }
        return null;
    }

    public SecretKeyRing FindEntry(long keyId)
    {
        // The dictionary only holds primary-key ids, so on a miss every ring's key packets are
        // scanned to find other key ids; null when nothing matches.
        if (keyRings.TryGetValue(keyId, out SecretKeyRing value))
        {
            return value;
        }
        foreach (SecretKeyRing item in GetKeyRings())
        {
            if (item.FindKeyPacket(keyId) != null)
            {
                return item;
            }
        }
        return null;
    }

    public bool ContainsKey(long keyId)
    {
        return FindItem(keyId) != null;
    }

    public byte[] ToBytes()
    {
        MemoryStream memoryStream = new MemoryStream();
        WriteTo(memoryStream);
        return memoryStream.ToArray();
    }

    public void WriteTo(Stream stream)
    {
        EncodingWriter writer = EncodingWriter.bbjf(stream);
        foreach (long item in keyOrder)
        {
            keyRings[item].Encode(writer);
        }
    }

    private ICollection<SecretKeyRing> GetKeyRings()
    {
        return keyRings.Values;
    }

    public static RecordCollection WithEntry(RecordCollection collection, SecretKeyRing keyRing)
    {
        long key = keyRing.GetPrimaryKey().apqy();
        // Throws ArgumentException when a ring with the same primary key is already present; the
        // new ring goes to the end of the order.
        if (collection.keyRings.ContainsKey(key))
        {
            throw new ArgumentException(StringTable.xjd(-301789346));
        }
        Dictionary<long, SecretKeyRing> dictionary = new Dictionary<long, SecretKeyRing>(collection.keyRings);
        List<long> list = new List<long>(collection.keyOrder);
        dictionary[key] = keyRing;
        list.Add(key);
        return new RecordCollection(dictionary, list);
    }

    public static RecordCollection WithoutEntry(RecordCollection collection, SecretKeyRing keyRing)
    {
        long key = keyRing.GetPrimaryKey().apqy();
        // Throws ArgumentException when no ring has that primary key; removal is by key id, so a
        // different ring object with the same key is removed.
        if (!collection.keyRings.ContainsKey(key))
        {
            throw new ArgumentException(StringTable.xjd(-301790071));
        }
        Dictionary<long, SecretKeyRing> dictionary = new Dictionary<long, SecretKeyRing>(collection.keyRings);
        List<long> list = new List<long>(collection.keyOrder);
        dictionary.Remove(key);
        list.Remove(key);
        return new RecordCollection(dictionary, list);
    }
}
