internal abstract class SettingsAccessor
{
    /// <summary>
    /// Caches the renderer settings and the name table once. nameTable is null if the session's
    /// Encoding() result is not a NameTable7, and the name getters need it for every index other
    /// than -1.
    /// </summary>
    internal SettingsAccessor(ContextBase3 context)
    {
        this.context = context;
        this.settings = context.GetRenderer();
        this.nameTable = this.context.GetOwner().GetSession().Encoding() as NameTable7;
    }

    public string GetTitle()
    {
        // -1 marks an unset title; any other value, e.g. 3, is returned as nameTable.GetNameAt(3).
        if (this.settings.GetStartRow() == -1)
        {
            return null;
        }
        return this.nameTable.GetNameAt(this.settings.GetStartRow());
    }

    /// <summary>
    /// Discards the index that ResolveTitleId returns; call ResolveTitleId instead when the caller
    /// needs the stored index.
    /// </summary>
    public void SetTitle(string name)
    {
        this.ResolveTitleId(name);
    }

    /// <summary>
    /// Stores whatever index FindNameIndex yields for the name and returns it by reading it back
    /// from settings.
    /// </summary>
    public int ResolveTitleId(string name)
    {
        this.settings.SetStartRow(PdfUtils.FindNameIndex(this.context.GetOwner().GetSession(), name));
        return this.settings.GetStartRow();
    }

    public void SaveTitleId(int id)
    {
        // The index is checked against the session before it is stored; the store itself goes
        // through a fresh context.GetRenderer() call rather than the cached settings field.
        PdfUtils.ValidateStringIndex(this.context.GetOwner().GetSession(), id);
        this.context.GetRenderer().SetStartRow(id);
    }

    /// <summary>
    /// Author uses the end-row slot, with the same -1 rule and name lookup as the title.
    /// </summary>
    public string GetAuthor()
    {
        if (this.settings.GetEndRow() == -1)
        {
            return null;
        }
        return this.nameTable.GetNameAt(this.settings.GetEndRow());
    }

    public void SetAuthor(string name)
    {
        this.ResolveAuthorId(name);
    }

    public int ResolveAuthorId(string name)
    {
        this.settings.SetEndRow(PdfUtils.FindNameIndex(this.context.GetOwner().GetSession(), name));
        return this.settings.GetEndRow();
    }

    public void SaveAuthorId(int id)
    {
        PdfUtils.ValidateStringIndex(this.context.GetOwner().GetSession(), id);
        this.context.GetRenderer().SetEndRow(id);
    }

    /// <summary>
    /// Subject uses the start-column slot.
    /// </summary>
    public string GetSubject()
    {
        if (this.settings.GetStartColumn() == -1)
        {
            return null;
        }
        return this.nameTable.GetNameAt(this.settings.GetStartColumn());
    }

    public void SetSubject(string name)
    {
        this.ResolveSubjectId(name);
    }

    public int ResolveSubjectId(string name)
    {
        this.settings.SetStartColumn(PdfUtils.FindNameIndex(this.context.GetOwner().GetSession(), name));
        return this.settings.GetStartColumn();
    }

    public void SaveSubjectId(int id)
    {
        PdfUtils.ValidateStringIndex(this.context.GetOwner().GetSession(), id);
        this.context.GetRenderer().SetStartColumn(id);
    }

    /// <summary>
    /// Keywords use the end-column slot.
    /// </summary>
    public string GetKeywords()
    {
        if (this.settings.GetEndColumn() == -1)
        {
            return null;
        }
        return this.nameTable.GetNameAt(this.settings.GetEndColumn());
    }

    public void SetKeywords(string name)
    {
        this.ResolveKeywordsId(name);
    }

    public int ResolveKeywordsId(string name)
    {
        this.settings.SetEndColumn(PdfUtils.FindNameIndex(this.context.GetOwner().GetSession(), name));
        return this.settings.GetEndColumn();
    }

    public void SaveKeywordsId(int id)
    {
        PdfUtils.ValidateStringIndex(this.context.GetOwner().GetSession(), id);
        this.context.GetRenderer().SetEndColumn(id);
    }

    /// <summary>
    /// Creator uses the start-channel slot.
    /// </summary>
    public string GetCreator()
    {
        if (this.settings.GetStartChannel() == -1)
        {
            return null;
        }
        return this.nameTable.GetNameAt(this.settings.GetStartChannel());
    }

    public void SetCreator(string name)
    {
        this.ResolveCreatorId(name);
    }

    public int ResolveCreatorId(string name)
    {
        this.settings.SetStartChannel(PdfUtils.FindNameIndex(this.context.GetOwner().GetSession(), name));
        return this.settings.GetStartChannel();
    }

    public void SaveCreatorId(int id)
    {
        PdfUtils.ValidateStringIndex(this.context.GetOwner().GetSession(), id);
        this.context.GetRenderer().SetStartChannel(id);
    }

    /// <summary>
    /// Producer uses the end-channel slot.
    /// </summary>
    public string GetProducer()
    {
        if (this.settings.GetEndChannel() == -1)
        {
            return null;
        }
        return this.nameTable.GetNameAt(this.settings.GetEndChannel());
    }

    public void SetProducer(string name)
    {
        this.ResolveProducerId(name);
    }

    public int ResolveProducerId(string name)
    {
        this.settings.SetEndChannel(PdfUtils.FindNameIndex(this.context.GetOwner().GetSession(), name));
        return this.settings.GetEndChannel();
    }

    public void SaveProducerId(int id)
    {
        PdfUtils.ValidateStringIndex(this.context.GetOwner().GetSession(), id);
        this.context.GetRenderer().SetEndChannel(id);
    }

    /// <summary>
    /// Language uses the row-offset slot.
    /// </summary>
    public string GetLanguage()
    {
        if (this.settings.GetRowOffset() == -1)
        {
            return null;
        }
        return this.nameTable.GetNameAt(this.settings.GetRowOffset());
    }

    public void SetLanguage(string name)
    {
        this.ResolveLanguageId(name);
    }

    public int ResolveLanguageId(string name)
    {
        this.settings.SetRowOffset(PdfUtils.FindNameIndex(this.context.GetOwner().GetSession(), name));
        return this.settings.GetRowOffset();
    }

    public void SaveLanguageId(int id)
    {
        PdfUtils.ValidateStringIndex(this.context.GetOwner().GetSession(), id);
        this.context.GetRenderer().SetRowOffset(id);
    }

    /// <summary>
    /// Category uses the format slot.
    /// </summary>
    public string GetCategory()
    {
        if (this.settings.GetFormat() == -1)
        {
            return null;
        }
        return this.nameTable.GetNameAt(this.settings.GetFormat());
    }

    public void SetCategory(string name)
    {
        this.ResolveCategoryId(name);
    }

    public int ResolveCategoryId(string name)
    {
        this.settings.SetFormat(PdfUtils.FindNameIndex(this.context.GetOwner().GetSession(), name));
        return this.settings.GetFormat();
    }

    public void SaveCategoryId(int id)
    {
        PdfUtils.ValidateStringIndex(this.context.GetOwner().GetSession(), id);
        this.context.GetRenderer().SetFormat(id);
    }

    /// <summary>
    /// Description uses the timeout slot.
    /// </summary>
    public string GetDescription()
    {
        if (this.settings.GetTimeout() == -1)
        {
            return null;
        }
        return this.nameTable.GetNameAt(this.settings.GetTimeout());
    }

    public void SetDescription(string name)
    {
        this.ResolveDescriptionId(name);
    }

    public int ResolveDescriptionId(string name)
    {
        this.settings.SetTimeout(PdfUtils.FindNameIndex(this.context.GetOwner().GetSession(), name));
        return this.settings.GetTimeout();
    }

    public void SaveDescriptionId(int id)
    {
        PdfUtils.ValidateStringIndex(this.context.GetOwner().GetSession(), id);
        // Unlike the other Save*Id methods, this one writes through the cached settings field
        // instead of calling context.GetRenderer() again.
        this.settings.SetTimeout(id);
    }

    /// <summary>
    /// The remaining accessors copy values between callers and settings with no validation, under
    /// names that differ from the settings members they use; for example, width reads the
    /// minimum-time member.
    /// </summary>
    public bool IsEnabled()
    {
        return this.settings.GetIsEnabled();
    }

    public void SetEnabled(bool enabled)
    {
        this.settings.SetIsEnabled(enabled);
    }

    public int GetPriority()
    {
        // The settings value goes through an explicit (int) cast; the same cast appears for width,
        // height and count.
        return (int)this.settings.GetPosition();
    }

    public void SetPriority(int value)
    {
        this.settings.SetPosition(value);
    }

    public int GetWidth()
    {
        return (int)this.settings.GetMinimumTime();
    }

    public void SetWidth(int value)
    {
        this.settings.SetMinimumTime(value);
    }

    public int GetHeight()
    {
        return (int)this.settings.GetMaximumTime();
    }

    public void SetHeight(int value)
    {
        this.settings.SetMaximumTime(value);
    }

    public int GetDepth()
    {
        return this.settings.GetFrameCount();
    }

    public void SetDepth(int value)
    {
        this.settings.SetFrameCount(value);
    }

    /// <summary>
    /// Reads via GetSourceOrDefault, so what comes back when no source is set is decided by
    /// ScanSettings, not here.
    /// </summary>
    public AffineMatrix6 GetMode()
    {
        return this.settings.GetSourceOrDefault();
    }

    public void SetMode(AffineMatrix6 value)
    {
        this.settings.SetSource(value);
    }

    public int GetOffset()
    {
        return this.settings.GetMode();
    }

    public void SetOffset(int value)
    {
        this.settings.SetMode(value);
    }

    public BoundingBox2 GetColor()
    {
        return this.settings.GetPalette();
    }

    public void SetColor(BoundingBox2 value)
    {
        this.settings.SetPalette(value);
    }

    public int GetSize()
    {
        return this.settings.GetRowCount();
    }

    public void SetSize(int value)
    {
        this.settings.SetRowCount(value);
    }

    public double[] GetWeights()
    {
        return this.settings.GetWeights();
    }

    public void SetWeights(double[] value)
    {
        this.settings.SetWeights(value);
    }

    public int GetCount()
    {
        return (int)this.settings.GetLastValue();
    }

    public void SetCount(int value)
    {
        this.settings.SetLastValue(value);
    }

    public int GetLimit()
    {
        return this.settings.GetColumnIndex();
    }

    public void SetLimit(int value)
    {
        this.settings.SetColumnIndex(value);
    }

    public int GetMinimum()
    {
        return this.settings.GetChannelCount();
    }

    public void SetMinimum(int value)
    {
        this.settings.SetChannelCount(value);
    }

    public int GetMaximum()
    {
        return this.settings.GetBitDepth();
    }

    public void SetMaximum(int value)
    {
        this.settings.SetBitDepth(value);
    }

    public int GetStep()
    {
        return this.settings.GetBufferSize();
    }

    public void SetStep(int value)
    {
        this.settings.SetBufferSize(value);
    }

    public int GetIndex()
    {
        return this.settings.GetPriority();
    }

    public void SetIndex(int value)
    {
        this.settings.SetPriority(value);
    }

    /// <summary>
    /// Both names are resolved against the session and stored as indices; tileIndex is stored as
    /// given, with no check.
    /// </summary>
    public void SetLabels(string first, string second, int tileIndex)
    {
        this.settings.SetColumnOffset(PdfUtils.FindNameIndex(this.context.GetOwner().GetSession(), first));
        this.settings.SetFrameIndex(PdfUtils.FindNameIndex(this.context.GetOwner().GetSession(), second));
        this.settings.SetTileIndex(tileIndex);
    }

    public void SetLabelIds(int firstId, int secondId, int tileIndex)
    {
        // Both ids are validated before any of the three settings fields is written.
        PdfUtils.ValidateStringIndex(this.context.GetOwner().GetSession(), firstId);
        PdfUtils.ValidateStringIndex(this.context.GetOwner().GetSession(), secondId);
        this.settings.SetColumnOffset(firstId);
        this.settings.SetFrameIndex(secondId);
        this.settings.SetTileIndex(tileIndex);
    }

    public void ReadLabels(out string first, out string second, out int tileIndex)
    {
        // Each label follows the same -1-to-null rule as the named fields; tileIndex is returned
        // unchanged.
        string text = (this.settings.GetColumnOffset() == -1) ? null : this.nameTable.GetNameAt(this.settings.GetColumnOffset());
        first = text;
        second = ((this.settings.GetFrameIndex() == -1) ? null : this.nameTable.GetNameAt(this.settings.GetFrameIndex()));
        tileIndex = this.settings.GetTileIndex();
    }

    public void ReadLabelIds(out int firstId, out int secondId, out int tileIndex)
    {
        // Raw indices, -1 included, are returned without any name lookup.
        firstId = this.settings.GetColumnOffset();
        secondId = this.settings.GetFrameIndex();
        tileIndex = this.settings.GetTileIndex();
    }

    public StoreAccessor GetCache()
    {
        // The store is created at most once and then reused.
        if (this.store == null)
        {
            // With no handler, null is returned and nothing is cached, so a later call can still
            // create the store once a handler exists.
            if (this.context.GetHandler() == null)
            {
                return null;
            }
            // Once created, the store keeps being returned even if the handler later becomes null.
            this.store = new DefaultStoreAccessor(this.context);
        }
        return this.store;
    }

    /// <summary>
    /// Owner of the renderer, handler and session used by every lookup and validation.
    /// </summary>
    private ContextBase3 context;

    /// <summary>
    /// Renderer settings cached at construction; every field accessor reads it.
    /// </summary>
    private ScanSettings settings;

    /// <summary>
    /// Name table used to turn stored indices back into strings.
    /// </summary>
    private NameTable7 nameTable;

    /// <summary>
    /// Created lazily by GetCache; stays null until a call finds a handler present.
    /// </summary>
    private StoreAccessor store;
}
