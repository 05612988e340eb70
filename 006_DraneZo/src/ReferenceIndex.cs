using System.Collections.Generic;

using System.Linq;


/// <summary>
///     Maps object ids to indices and back.
/// </summary>
internal sealed class ReferenceIndex : CacheBase, IUintIndexMap, IObjectIdPool
{
    /// <summary>
    ///     The object mapping between PdfId to Base32Id.
    /// </summary>
    internal readonly Dictionary<uint, int> indexById;

    /// <summary>
    ///     The object mapping between Base32Id to PdfId.
    /// </summary>
    internal readonly Dictionary<int, List<uint>> idsByIndex;

    /// <inheritdoc />
    public ReferenceIndex(RuleSetBase document) : base(document)
    {
        // Two-way map: each id maps to one index, while one index can collect several ids.
        this.indexById = new Dictionary<uint, int>();
        this.idsByIndex = new Dictionary<int, List<uint>>();
    }

    /// <summary>
    ///     Get the first PdfId for the given Base32Id. Returns uint.MaxValue when not found. This method is O(1).
    /// </summary>
    public uint ToUnsigned(int base32Id)
    {
        if (!this.idsByIndex.TryGetValue(base32Id, out var ids))
            return uint.MaxValue;

        // Lists are only created when an id is added, so any stored list has at least one entry
        // and ids[0] is safe.
        var ret = ids[0];

        return ret;
    }

    /// <summary>
    ///     Determines whether the index contains an element with the specified key.
    /// </summary>
    /// <param name="key">The key to be located.</param>
    /// <returns>
    ///     true if the index contains an element with the specified key; otherwise, false. 
    /// </returns>
    public bool IsReserved(uint key)
    {
        var ret = this.indexById.ContainsKey(key);

        return ret;
    }

    /// <summary>
    ///     Get all PdfIds for the given Base32Id. This method is O(1).
    /// </summary>
    public List<uint> ToCodeList(int base32Id)
    {
        if (!this.idsByIndex.TryGetValue(base32Id, out var ids))
            return new List<uint>();

        // The live inner list is returned, so changes made by the caller alter the index.
        var ret = ids;

        return ret;
    }

    /// <summary>
    ///     Add a mapping relation.
    /// </summary>
    public void AddMapping(uint pdfId, int base32Id)
    {
        // While suspended, only ids accepted by MatchesCodePoint are recorded; the rest are
        // silently dropped.
        if (this.isSuspended && !this.documentHandle.MatchesCodePoint(pdfId))
            return;

        // Remapping an id overwrites it here but leaves it in its old index's list, so the reverse
        // map can still list it under both.
        indexById[pdfId] = base32Id;
        if (!idsByIndex.ContainsKey(base32Id))
            idsByIndex[base32Id] = new List<uint>();
        // Allow multiple pdfObject's mapping to one xref object
        idsByIndex[base32Id].Add(pdfId);
        Trim();
    }

    /// <summary>
    ///     Add a mapping relation.
    /// </summary>
    public void AddMapping(uint pdfId, uint base32Id)
    {
        // Casting to int truncates, so large uint or long values wrap to other, possibly negative,
        // indices.
        AddMapping(pdfId, (int)base32Id);
    }

    /// <summary>
    ///     Add a mapping relation.
    /// </summary>
    public void AddMapping(uint pdfId, char base32Id)
    {
        AddMapping(pdfId, (int)base32Id);
    }

    /// <summary>
    ///     Add a mapping relation.
    /// </summary>
    public void AddMapping(uint pdfId, long base32Id)
    {
        AddMapping(pdfId, (int)base32Id);
    }

    /// <summary>
    ///     Get the Base32Id of the given PdfObjectId. Returns 0 when the pdfId is not in this table.
    /// </summary>
    public int ToInt(uint pdfId)
    {
        if (!this.indexById.TryGetValue(pdfId, out var ret))
            return 0;

        var ret1 = ret;

        return ret1;
    }

    /// <summary>
    ///     Get the Base32Id of the given PdfObjectId. Please use TryGet if you are not sure whether the pdfId is in this table.
    /// </summary>
    Scalar IObjectIdPool.__n04f178638bdab36ebcb2aa58(uint pdfId)
    {
        var ret = new Scalar(this.ToInt(pdfId));

        return ret;
    }

    /// <summary>
    ///     Get the first PdfId for the given Base32Id. This method is O(1).
    /// </summary>
    public uint GetId(Scalar base32Id)
    {
        var ret = this.ToUnsigned(base32Id.GetInt());

        return ret;
    }

    /// <summary>
    ///     Get all PdfObjectIds for the Base32Id. This method is O(1).
    /// </summary>
    public List<uint> GetIdsFor(Scalar base32Id)
    {
        var ret = this.ToCodeList(base32Id.GetInt());

        return ret;
    }

    /// <summary>
    ///     Generates a list of PdfObjectIds represented by this XrefTable. 
    /// </summary>
    /// <returns>A list of PdfObjectIds represented by this XrefTable. Won't return null.</returns>
    public List<uint> GetAllIds()
    {
        // A copy of the keys, so the caller can change it freely.
        var ret = new List<uint>(this.indexById.Keys);

        return ret;
    }

    /// <summary>
    ///     Add a mapping relation.
    /// </summary>
    public void Register(uint pdfId, Scalar base32Id)
    {
        AddMapping(pdfId, (int)base32Id);
    }

    /// <summary>
    ///     Removes all items from the index.
    /// </summary>
    public void Clear()
    {
        this.indexById.Clear();
        this.idsByIndex.Clear();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int CodeSpaceCount()
    {
        // Counts distinct ids, not indices; several ids can share one index.
        var ret = this.indexById.Keys.Count;

        return ret;
    }
}
