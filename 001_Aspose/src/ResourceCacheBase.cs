/// <summary>
/// Caches generated parts so each distinct font or image maps to one entry. Each entry has a
/// numeric id, a file name and a path under partType. GetEntry keys entries by font name plus style
/// number, and GetImage keys them by oleId. On a miss, either method builds a name from its table's
/// current count, takes the next id from the shared counter and stores the result. Because ids are
/// shared, font and image ids interleave. GetName hands out one name per extension from a separate
/// counter.
/// </summary>
internal abstract class ResourceCacheBase {
    private int nameCounter;

    private int idCounter;

    private readonly string partType;

    private readonly System.Collections.Hashtable imageTable = new System.Collections.Hashtable();

    private readonly System.Collections.Hashtable entryTable = new System.Collections.Hashtable();

    private readonly System.Collections.Hashtable nameTable = new System.Collections.Hashtable();

    protected ResourceCacheBase(string partType) {
        this.partType = partType;
    }

    internal FilteredText GetEntry(FontMetrics image) {
        var hashCode = image.GetFontName();
        var num = (int)image.GetStyleFlags();
        // The key concatenates the name and the number, so name "A1" with style 2 and name "A"
        // with style 12 share the key "A12".
        var key = hashCode + num;
        var pictureData = (FilteredText)this.entryTable[key];
        if (pictureData == null) {
            // The name is built before insertion, so it uses the count of earlier entries and the
            // first entry gets 0.
            var imageFileName = this.BuildEntryFileName(image);
            pictureData = new FilteredText(this.NextId(), imageFileName, this.GetPartPath(imageFileName), image);
            this.entryTable[key] = pictureData;
        }

        return pictureData;
    }

    internal dcv GetImage(string oleId, byte[] emfData) {
        var ole = (dcv)this.imageTable[oleId];
        if (ole == null) {
            // Conversion runs only on a miss, so a later call with the same oleId returns the
            // first result even if its data differs.
            var emfdata = ImageHelper.ConvertImage(emfData);
            var extension = this.BuildImageFileName(emfData);
            ole = new dcv(this.NextId(), extension, this.GetPartPath(extension), emfdata);
            this.imageTable[oleId] = ole;
        }

        return ole;
    }

    [BoolFlag(true)]
    internal virtual void OnFlush() {
    }

    internal string GetName(string extension) {
        var text = (string)this.nameTable[extension];
        if (text != null) {
            return text;
        }

        // The counter is incremented after use, so the first name ends in 0.
        text = StringTable.xjd(-301248936) + NumberFormatter.aped(this.nameCounter++);
        this.nameTable[extension] = text;
        return text;
    }

    private string BuildEntryFileName(FontMetrics image) {
        var stringBuilder = new System.Text.StringBuilder(16);
        stringBuilder.Append(StringTable.xjd(-301248952));
        stringBuilder.Append(
            NumberFormatter.aped(this.entryTable.Count));
        // The file name suffix depends on whether the font reports itself dirty.
        stringBuilder.Append(image.GetIsDirty() ? StringTable.xjd(-301248591) : StringTable.xjd(-301248956));
        return stringBuilder.ToString();
    }

    private string BuildImageFileName(byte[] imageBytes) {
        var imageType = ImageLoader.DetectImageType(imageBytes);
        var stringBuilder = new System.Text.StringBuilder(16);
        stringBuilder.Append(StringTable.xjd(-301267687));
        stringBuilder.Append(
            NumberFormatter.aped(this.imageTable.Count));
        stringBuilder.Append(ImageLoader.GetImageTypeName(imageType));
        return stringBuilder.ToString();
    }

    private string GetPartPath(string filePath) {
        return this.CombinePath(filePath);
    }

    private string CombinePath(string filePath) {
        return PathValidator.bbxy(this.partType, filePath);
    }

    internal int NextId() {
        var text = this;
        // The counter is incremented before it is returned, so the first id is 1 and CurrentId
        // returns 0 until then.
        var num = this.idCounter + 1;
        var num2 = num;
        text.idCounter = num;
        return num2;
    }

    internal int CurrentId() {
        return this.idCounter;
    }

    /// <summary>
    /// Returns the live table, so changes made by callers affect later lookups.
    /// </summary>
    internal System.Collections.Hashtable GetEntryTable() {
        return this.entryTable;
    }

    internal System.Collections.Hashtable GetImageTable() {
        return this.imageTable;
    }
}
