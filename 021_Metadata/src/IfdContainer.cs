/// <summary>
/// Two containers are equal when they hold the same tag ids with equal tag values; the IFD offset
/// takes no part in Equals.
/// </summary>
internal sealed class IfdContainer : System.IEquatable<IfdContainer> {
    private readonly System.Collections.Generic.List<TiffTagEntry> tags;
    private long ifdOffset;
    /// <summary>
    /// Initializes a new instance of the <see cref="IfdContainer" /> class.
    /// </summary>
    /// <param name="image">The image.</param>
    internal IfdContainer(TreeNode2 image) {
        // The offset must fit an unsigned 32-bit value (0 to 2^32 - 1), and at least one tag is
        // required, so an empty directory is rejected.
        ArgumentGuard.ThrowIfOutOfRange((double)((AlignedRecord)image).CurrentOffset(), 0d, 4.294967295e+09, StringTable.GetTagName(-510298262));
        ArgumentGuard.ThrowIfOutOfRange((double)image.CurrentOffset().GetTags().Count, 1d, 4.294967295e+09, StringTable.GetTagName(-510298251));
        this.ifdOffset = ((AlignedRecord)image).CurrentOffset();
        // The list is kept as returned, not copied here.
        this.tags = image.CurrentOffset().GetTags();
    }
    public long GetIfdOffset() {
        return this.ifdOffset;
    }
    /// <summary>
    /// Sets the IFD offset.
    /// </summary>
    /// <param name="offset">The IFD offset.</param>
    internal void SetIfdOffset(long offset) {
        if (offset < 0L) {
            throw new System.ArgumentOutOfRangeException(StringTable.GetTagName(-510298299));
        }
        this.ifdOffset = offset;
    }
    /// <summary>
    /// Gets the ifd tags count.
    /// </summary>
    /// <value>The ifd tags count.</value>
    public int GetTagCount() {
        return this.tags.Count;
    }
    /// <summary>
    /// This returns the internal list itself, so callers that add or remove entries change this
    /// container and its tag count.
    /// </summary>
    internal System.Collections.Generic.List<TiffTagEntry> GetTags() {
        return this.tags;
    }
    /// <summary>
    /// Compares to another IFD container.
    /// </summary>
    /// <param name="other">The another IFD container.</param>
    public bool Equals(IfdContainer other) {
        if (other == null) {
            return false;
        }
        // Equal counts plus every own tag found in the other container means the id sets match,
        // unless an id is duplicated.
        if (GetTagCount() != other.GetTagCount()) {
            return false;
        }
        foreach (TiffTagEntry tag in tags) {
            // FindTag returns the first entry with the id, so a repeated id is always compared
            // with the other container's first entry for it.
            TiffTagEntry otherTag = other.FindTag(tag.GetTagId());
            if (otherTag == null) {
                return false;
            }
            if (!tag.Equals((object)otherTag)) {
                return false;
            }
        }
        return true;
    }
    public override bool Equals(object obj) {
        return Equals(obj as IfdContainer);
    }
    public override int GetHashCode() {
        return GetTagCount();
    }
    /// <summary>
    /// Determines whether the specified TIFF tag exists.
    /// </summary>
    /// <param name="id">The TIFF tag identifier.</param>
    internal bool ContainsTag(GalnoRas.Metadata.Formats.Image.TiffTagID id) {
        // FindIndex yields -1 when no tag has the id.
        return IndexOfTag(id) > -1;
    }
    /// <summary>
    /// Looks up the index of the TIFF tag.
    /// </summary>
    /// <param name="id">The TIFF tag identifier.</param>
    internal int IndexOfTag(GalnoRas.Metadata.Formats.Image.TiffTagID id) {
        return this.tags.FindIndex(tag => tag.GetTagId() == id);
    }
    /// <summary>
    /// Looks up the TIFF tag.
    /// </summary>
    /// <param name="id">The TIFF tag identifier.</param>
    internal TiffTagEntry FindTag(GalnoRas.Metadata.Formats.Image.TiffTagID id) {
        // Returns null when no tag has the id.
        return this.tags.Find(tag => tag.GetTagId() == id);
    }
    /// <summary>
    /// Determines whether two IFD containers have the same tags.
    /// </summary>
    /// <returns>
    /// <c>true</c> if container have the same tags ; otherwise, <c>false</c>.
    /// </returns>
    internal static bool HaveSameTags(IfdContainer first, IfdContainer second) {
        System.Collections.Generic.List<TiffTagEntry> otherTags = second.GetTags();
        return first.ContainsAllTags(otherTags);
    }
    /// <summary>
    /// Determines whether all container tags identifiers found in another id collection.
    /// </summary>
    /// <param name="otherIDs">The other IDs collection.</param>
    internal bool ContainsAllTags(System.Collections.Generic.List<TiffTagEntry> otherIDs) {
        // A tag passes when this container lacks its id, when both values are equal, or when it is
        // StripOffsets, ExifIfd or GpsIfd, whose values may differ. Only a differing value of any
        // other shared id fails.
        foreach (TiffTagEntry tag in otherIDs) {
            TiffTagEntry ownTag = this.FindTag(tag.GetTagId());
            if (ownTag == null || (ownTag.Equals((object)tag) || tag.GetTagId() == GalnoRas.Metadata.Formats.Image.TiffTagID.StripOffsets || tag.GetTagId() == GalnoRas.Metadata.Formats.Image.TiffTagID.ExifIfd || tag.GetTagId() == GalnoRas.Metadata.Formats.Image.TiffTagID.GpsIfd)) {
                continue;
            }
            return false;
        }
        return true;
    }
}
