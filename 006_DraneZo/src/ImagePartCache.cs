/// <summary>
/// Caches binary parts under integer ids and gives identical content the same id. Parts arrive with
/// a fixed id through AddPartWithId, or are matched by content or given the next free id through
/// GetOrAddPartId. GetPartBytes looks parts up by id, and WritePartsToPackage writes them all as
/// base64 elements through the item source's session.
/// </summary>
internal sealed class ImagePartCache
{
    private ItemSource _itemSource;
    /// <summary>
    /// Keyed by part id; both adding paths and both lookups share this dictionary.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, CachedPart> _blobs = new System.Collections.Generic.Dictionary<int, CachedPart>();
    /// <summary>
    /// Ids handed out here start at 1 and skip ids already taken by AddPartWithId, which shares the
    /// same dictionary.
    /// </summary>
    private int _blobsCounter = 1;

    public ImagePartCache(ItemSource itemSource)
    {
        _itemSource = itemSource;
    }

    public void AddPartWithId(int id, byte[] blob)
    {
        // Dictionary.Add throws ArgumentException if the id is already taken.
        _blobs.Add(id, new CachedPart(id, blob));
    }

    /// <summary>
    /// Returns the existing id when a cached part has the same content; otherwise assigns the next
    /// free counter value.
    /// </summary>
    public int GetOrAddPartId(byte[] blob)
    {
        CachedPart blobData;
        if (TryFindBlob(blob, out blobData))
        {
            return blobData.GetId();
        }

        // Example: ids 1 and 2 were added through AddPartWithId while the counter is 1, so the new
        // part gets id 3 and the counter moves to 4.
        while (_blobs.ContainsKey(_blobsCounter))
        {
            _blobsCounter++;
        }

        blobData = new CachedPart(_blobsCounter, blob);
        var id = _blobsCounter;
        _blobsCounter = id + 1;
        _blobs.Add(id, blobData);
        return blobData.GetId();
    }

    public byte[] GetPartBytes(int id)
    {
        CachedPart blobData;
        if (false == TryFindBlob(id, out blobData))
        {
            // An unknown id is an error here rather than a null result.
            throw new System.ArgumentException(string.Format(StringDecoder2.GetString(1580887777), id));
        }

        return blobData.GetContent();
    }

    /// <summary>
    /// Matches on the hash and then on the content, so only equal blobs share one id.
    /// </summary>
    private bool TryFindBlob(byte[] blob, out CachedPart blobData)
    {
        // Each lookup hashes the blob and then scans every cached part, so its cost grows with the
        // cache size.
        var hash = ComputeHash(blob);
        foreach (var value in _blobs.Values)
        {
            if (value.GetHash() != hash || !ContentEquals(value.GetContent(), blob))
            {
                continue;
            }

            blobData = value;
            return true;
        }

        blobData = null;
        return false;
    }

    private bool TryFindBlob(int id, out CachedPart blobData)
    {
        if (_blobs.TryGetValue(id, out blobData))
        {
            return true;
        }

        blobData = null;

        return false;
    }

    private static bool ContentEquals(byte[] a, byte[] b)
    {
        if (a == null || b == null)
        {
            // Two null blobs count as equal, while a null and a non-null blob do not.
            return a == b;
        }

        return System.Linq.Enumerable.SequenceEqual(a, b);
    }

    private static int ComputeHash(byte[] array)
    {
        // The hash is the hash code of a Guid built from the bytes by GuidConverter.
        return GuidConverter.ToGuid(array).GetHashCode();
    }

    /// <summary>
    /// Writes nothing when the cache is empty or the item source is not a StreamHandler. Otherwise
    /// it writes one outer element holding, for each part, an element with an id attribute and the
    /// base64 content.
    /// </summary>
    internal void WritePartsToPackage()
    {
        if (0 == _blobs.Count)
        {
            return;
        }

        var stream = _itemSource as StreamHandler;
        if (stream == null)
        {
            return;
        }

        stream.GetSession().WriteStartElement(StringDecoder2.GetString(1580206073));

        foreach (var value in _blobs.Values)
        {
            stream.GetSession().WriteStartElement(StringDecoder2.GetString(1581223298));
            stream.GetSession().WriteAsAttribute(StringDecoder2.GetString(1580722801), value.GetId());
            var content = System.Convert.ToBase64String(value.GetContent());
            stream.GetSession().WriteData(content);
            stream.GetSession().WriteEndElement();
        }

        stream.GetSession().WriteEndElement();
    }

    private sealed class CachedPart
    {
        private readonly int _id;
        private readonly int _blobHash;
        private readonly byte[] _blob;

        public CachedPart(int id, byte[] blob)
        {
            _id = id;
            _blob = blob;
            // A null blob leaves the stored hash at 0.
            if (blob != null)
            {
                _blobHash = ImagePartCache.ComputeHash(blob);
            }
        }

        public int GetHash()
        {
            return _blobHash;
        }

        public int GetId()
        {
            return _id;
        }

        public byte[] GetContent()
        {
            return _blob;
        }
    }
}
