/*
 * Holds a workbook's cell and value metadata: a list of metadata types, a string table, and two
 * lists of blocks that point into those types by MetaRecordRef. A value-metadata index vm is
 * 1-based: it selects _Values.Blocks[vm-1]. The first reference in that block names a type and a
 * record, and for rich values the record is an Rvb that indexes sheets.RichData. _cacheRichValues
 * is built lazily and kept aligned with _Values.Blocks, so vm-1 indexes both. Dynamic-array cell
 * metadata is detected by counting XLDAPR records, and values are copied between workbooks with
 * AddCopyVM, which memoises results per copy operation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Cells.Collections;
using Aspose.Cells.RichDatas;

namespace Aspose.Cells.Metas
{
    #region MetaSetting
    

    internal class MetaSettings
    {
        /// <summary>
        /// Position + 1 is the type index stored in MetaRecordRef.TypeIndex and returned by
        /// GetMetaTypeIndexByName.
        /// </summary>
        internal List<AbstractMeta> metas = new List<AbstractMeta>();
        internal List<string> Strings;//String tabel start with pos=0
        /// <summary>
        /// Cell metadata blocks; can stay null until CellsMeta is read.
        /// </summary>
        internal ValueMetaSetting _Cells;
        /// <summary>
        /// Value metadata blocks; can stay null until ValueMeta is read, and InitRichValuesCache
        /// does nothing while it is null.
        /// </summary>
        internal ValueMetaSetting _Values;
        internal string ExtLst = null;

        /// <summary>
        /// -1 means the metas have not been scanned yet, 0 means a scan found no dynamic-array
        /// records, and a positive value is the count found or 1 after CreateDynamicArrayMeta.
        /// </summary>
        int DynamicArrayId=-1;
        /// <summary>
        /// Ids below DynamicArrayId, filled in rising order by the scan; IsDynamicArrayFormula
        /// relies on that order for its binary search.
        /// </summary>
        int[] DynamicArrayIds;
        /// <summary>
        /// Entry k is the rich value for vm k+1; it must grow in step with _Values.Blocks.
        /// </summary>
        internal List<CellRichValue> _cacheRichValues ;

        internal MetaSettings()
        {   
        }
        /// <summary>
        /// Appends to this instance without clearing it, so it expects an empty target. Any meta
        /// that is not a Future meta is cast to MdxMeta. Neither the dynamic-array state nor the
        /// rich-value cache is copied; both are rebuilt on demand.
        /// </summary>
        internal void Copy(MetaSettings source, CopyOptions options)
        {
            foreach (AbstractMeta m in source.metas)
            {

                if (m.ElementType == MetaInfoType.Future)
                {
                    FutureMeta fm = new FutureMeta();
                    fm.Copy((FutureMeta)m,options);
                    metas.Add(fm);
                }
                else
                {
                    MdxMeta mm = new MdxMeta();
                    mm.Copy((MdxMeta)m,options);
                    metas.Add(mm);
                }
            }

            // The list is rebuilt element by element, so adding to or removing from one list does
            // not affect the other.
            if(source.Strings !=null)
            {
                Strings = new List<string>();
                foreach (string s in source.Strings)
                {
                    Strings.Add(s);
                }
            }


            if (source._Cells != null)
            {
                _Cells = new ValueMetaSetting();
                _Cells.Copy(source._Cells, options);
            }


            if (source._Values != null)
            {
                _Values = new ValueMetaSetting();
                _Values.Copy(source._Values, options);
            }

            ExtLst = source.ExtLst;
        }

        /// <summary>
        /// True only when at least one metadata type exists and at least one block exists across
        /// cell and value metadata together.
        /// </summary>
        internal bool NeedToExport
        {
            get
            {
                if (metas.Count <= 0) return false;
                int count=0;
                if (_Cells != null)
                    count += _Cells.Blocks.Count; 
                if (_Values != null)
                    count += _Values.Blocks.Count;
                return count > 0;
            }
        }

        /// <summary>
        /// Exact, case-sensitive comparison; returns the first type with that name or null.
        /// </summary>
        internal AbstractMeta GetMetaByName(string name)
        {
            foreach (AbstractMeta m in metas)
            {
                if (m.MetaTypeDefinition.Name == name) return m;
            }
            return null;
        }
        /// <summary>
        /// Returns a 1-based type index, or 0 when the name is not found and cannot be added. With
        /// metas [XLDAPR, XLRICHVALUE], "XLRICHVALUE" gives 2. With add set, only "XLRICHVALUE" is
        /// created, and the result is the new Count.
        /// </summary>
        internal int GetMetaTypeIndexByName(string name,bool add)
        {
            int index=0;
            foreach (AbstractMeta m in metas)
            {
                // Incremented before the comparison, so the first entry answers 1 rather than 0.
                index++;
                if (m.MetaTypeDefinition.Name == name)
                    return index;
               
            }
            if (add)
            {
                switch (name)
                {
                    case "XLRICHVALUE":
                        FutureMeta m = new FutureMeta();
                        m.MetaTypeDefinition.InitXLRICHVALUE();
                        metas.Add(m);
                        return metas.Count;
                }
               
            }
            return 0;
        }

        /// <summary>
        /// Scans once, on the first call, counting DynamicArray records in all XLDAPR metas. With
        /// three such records the counter ends at 3 and DynamicArrayIds becomes {1,2}, because each
        /// id is recorded when the next one is counted. With none found, the method returns 0
        /// unless add is set, which creates an XLDAPR meta and fixes the id at 1.
        /// </summary>
        internal int GetDynamicArrayId(bool add)
        {
            // A positive id is final; later calls skip the scan and the creation path.
            if (DynamicArrayId > 0) return DynamicArrayId;


            // After a scan that found nothing the value is 0, so later calls do not scan again;
            // they only decide whether to create.
            if (DynamicArrayId == -1)
            {
                DynamicArrayId = 0;
                IntArrayList ids = new IntArrayList();
                foreach (AbstractMeta am in metas)
                {
                    if (am.Type == MetaType.XLDAPR)
                    {
                        FutureMeta f = am as FutureMeta;
                        foreach (FutureMetadataRecord r in f.Records)
                        {
                            if (r.Type == FutureMetadataRecordType.DynamicArray)
                            {
                                DynamicArrayId++;
                                // The first record sets the main id, and each further record adds
                                // the previous counter value to the extra ids.
                                if (DynamicArrayId > 1)
                                {
                                    ids.Add(DynamicArrayId - 1);
                                }
                            }
                        }
                    }
                }
                if (ids.Count > 0)
                    DynamicArrayIds = ids.ToArray(false);
            }
            if (DynamicArrayId > 0)
            {
                return DynamicArrayId;
            }
            if (add)
            {
                CreateDynamicArrayMeta();
                DynamicArrayId = 1;
            }
            return DynamicArrayId;
        }

        /// <summary>
        /// Passes false, so a check never adds a dynamic-array meta. With three records found,
        /// cmIndex 1, 2 and 3 give true and 4 gives false.
        /// </summary>
        internal bool IsDynamicArrayFormula(int cmIndex)
        {
            int mainIndex = GetDynamicArrayId(false);
            if (mainIndex == cmIndex) return true;

            if (DynamicArrayId < 1 || DynamicArrayIds == null) return false;
            // With exactly two records the extra ids are just {1}, so a direct comparison replaces
            // the search.
            if (DynamicArrayIds.Length == 1) return DynamicArrayIds[0] == cmIndex;
            return Array.BinarySearch<int>(DynamicArrayIds, cmIndex) > -1;

        }

        /// <summary>
        /// Builds the cache only once and only when value metadata exists. RichData is initialised
        /// first because GetRichValueMetadata reads from it. Each block gets exactly one entry, and
        /// an unresolved block gets an UnknownCellRichValue with VM i+1 so that positions stay
        /// aligned.
        /// </summary>
        internal void InitRichValuesCache(WorksheetCollection sheets)
        {
            if (this._cacheRichValues == null && this._Values != null)
            {
                this._cacheRichValues = new List<CellRichValue>();

                sheets.RichData.InitCache(sheets);
             

                for (int i = 0; i < _Values.Blocks.Count; i++)
                {
                    CellRichValue rv = GetRichValueMetadata(i, sheets);
                    if (rv == null)
                    {
                        rv = new UnknownCellRichValue();
                        rv.VM = i + 1;
                    }
                    _cacheRichValues.Add(rv);
                }

            }


        }

        /// <summary>
        /// vm is 1-based, and 0 or a negative value returns null. The cache must exist and hold at
        /// least vm entries. With clone set, only a FormattedNumber is copied; any other type is
        /// returned as the cached instance itself, so changing it changes the cache.
        /// </summary>
        internal CellRichValue GetRichValue(int vm,WorksheetCollection sheets,bool clone)
        {
            if (vm <= 0) return null;

            InitRichValuesCache(sheets);

             CellRichValue value = _cacheRichValues[(vm-1 )];
             if (clone && value.Type == CellRichValueType.FormattedNumber)
             {
                 FormattedNumberValue fn = value as FormattedNumberValue;
                 FormattedNumberValue ck = new FormattedNumberValue();

                 ck.Copy(fn);
                 value = ck;
             }

             return value;


        }

        /// <summary>
        /// Only the first reference in a block is used. A non-Future type, or a record that is not
        /// an Rvb, gives an UnknownCellRichValue, while a null answer from RichData is passed back
        /// to the caller.
        /// </summary>
        CellRichValue GetRichValueMetadata(int index, WorksheetCollection sheets)
        {
            if (index >= _Values.Blocks.Count) return null;
            MetaRecordRef rRef = _Values.Blocks[index][0];
            // TypeIndex is 1-based, hence the -1.
            AbstractMeta meta = metas[rRef.TypeIndex - 1];
            if (meta.ElementType == MetaInfoType.Future)
            {
                FutureMeta fm = (FutureMeta)meta;
               
                FutureMetadataRecord record =fm.Records[rRef.ValueIndex];
                if (record.Type == FutureMetadataRecordType.Rvb)
                {
                   FutureRvb rvb= record as FutureRvb;
        
                   CellRichValue val = sheets.RichData.GetValueMetadata(rvb.Value, sheets);
                   if (val != null)
                       val.VM = index + 1;
                   return val;
                }
            }

            UnknownCellRichValue ret = new UnknownCellRichValue();
            ret.VM = index + 1;
            return ret;
        }

        /// <summary>
        /// Adds an XLDAPR type holding one record that is dynamic and not collapsed. It then adds a
        /// cell-metadata block that points at that type, whose index is the new metas.Count, and at
        /// record 0.
        /// </summary>
        void CreateDynamicArrayMeta()
        {
            FutureMeta m = new FutureMeta();
            m.MetaTypeDefinition.InitAsXLDAPR();
            FutureDynamicArrayProperties props = new FutureDynamicArrayProperties();
            props.IsDynamic = true;
            props.IsCollapsed = false;
            m.AddDynamicArrayProperties(props);
            metas.Add(m);
            MetaRecordRef rRef = new MetaRecordRef(metas.Count, 0);
            List<MetaRecordRef> refs = new List<MetaRecordRef>();
            refs.Add(rRef);
            this.CellsMeta.Blocks.Add(refs);
        }

        /// <summary>
        /// Creates an empty block list on first use, so callers can add blocks without a null
        /// check.
        /// </summary>
        internal ValueMetaSetting CellsMeta
        {
            get
            {
                if (this._Cells == null)
                {
                    _Cells = new ValueMetaSetting();
                }
                return this._Cells;
            }
        }

        internal ValueMetaSetting ValueMeta
        {
            get
            {
                if (this._Values == null)
                {
                    this._Values = new ValueMetaSetting();
                }
                return this._Values;
            }
        }


        /// <summary>
        /// Wraps an image index that is already registered and stores it as a new rich value.
        /// </summary>
        internal CellRichValue AddImage(int i, string name, string alt, WorksheetCollection sheets)
        {
            LocalImageCellValue m = new LocalImageCellValue(sheets, i, 5, alt);
            m._Name = name;
            return AddRichValue(m, sheets);
        }
        /// <summary>
        /// Stores the image bytes first and uses the returned index. An empty or null url gives a
        /// local image; otherwise the value is a web image that carries url and addr2.
        /// </summary>
        internal CellRichValue AddImage(byte[] image,string url,string addr2, WorksheetCollection sheets)
        {
            CellRichValue m = null;
            int index = sheets.DggContainer.AddImage(image, null);
            if (string.IsNullOrEmpty(url))
            {
                m = new LocalImageCellValue(sheets, index, 5, null);
            }
            else
            {
                m = new WebImageCellValue(sheets,index, url,addr2, 5, null,false,false);
            }
            return AddRichValue(m, sheets);
        }

       

        /// <summary>
        /// Registers the value in RichData, then maps the returned index to a vm. The cache is
        /// initialised beforehand, so the entry appended by AddRichValueMetadata lands at vm-1.
        /// </summary>
        internal CellRichValue AddRichValue(CellRichValue metadata, WorksheetCollection sheets)
        {
            if (this._cacheRichValues == null)
            {
                this.InitRichValuesCache(sheets);
            }
            int i = sheets.RichData.AddValue(metadata, sheets);
            int vm = AddRichValueMetadata(i, sheets);

            return _cacheRichValues[vm - 1];
        }



        /// <summary>
        /// The row and column offsets are used only for Spill errors; other error types keep just
        /// their type and sub-type.
        /// </summary>
        internal CellRichValue AddErrorValue(ErrorCellValueType errorType, int rowOffset, int columnOffset, int subType, WorksheetCollection sheets)
        {
            ErrorCellValue error = null;
            if (errorType == ErrorCellValueType.Spill)
            {
                error = new SpillErrorCellValue(rowOffset, columnOffset, subType);
            }
            else
            {
                error = new ErrorCellValue(errorType, subType);
            }

            return this.AddRichValue(error, sheets);
            
        }

        /// <summary>
        /// Returns the position among all records, Rvb or not, of the first Rvb whose value equals
        /// rvb, or -1.
        /// </summary>
        int IndexOfRvbInFuture(int rvb, FutureMeta m)
        {
            int i = -1;
            foreach (FutureMetadataRecord r in m.Records)
            {
                i++;
                if (r.Type != FutureMetadataRecordType.Rvb)
                    continue;

                int Value= (r as FutureRvb).Value;
                if (Value == rvb)
                {
                    
                    return i;
                }
            }
            return -1;
        }


       /// <summary>
       /// Returns the vm for rich value index rvb and creates the XLRICHVALUE type if it is
       /// missing. If a value block already references a matching record, its vm is reused.
       /// Otherwise a new Rvb record and a one-reference block are appended. Example: with four
       /// blocks, the new block makes the count 5, so the method returns vm 5 and fills cache slot
       /// 4.
       /// </summary>
       internal int AddRichValueMetadata(int rvb,WorksheetCollection sheets)
       {
           InitRichValuesCache(sheets);
           int index = this.GetMetaTypeIndexByName("XLRICHVALUE", true);
         

           FutureMeta m = metas[index - 1] as FutureMeta;
           int recordIndex = IndexOfRvbInFuture(rvb, m);
       
           // Search returns a zero-based block position, so +1 turns it into a vm.
           if (_Values != null && recordIndex != -1)
           {
               int i = ValueMeta.Search(index, recordIndex);
               if (i != -1)
               {
                   return i + 1;
               }
           }


           FutureMetadataRecord record = new FutureRvb(rvb);
          
           m.Records.Add(record);
           recordIndex = m.Records.Count - 1;
       


           MetaRecordRef rRef = new MetaRecordRef(index, recordIndex);
           List<MetaRecordRef> refs = new List<MetaRecordRef>();
           refs.Add(rRef);
           ValueMeta.Blocks.Add(refs);


           // The cache is still null when _Values did not exist at the InitRichValuesCache call
           // above; ValueMeta has only just created it.
           if (_cacheRichValues == null)
           {
               _cacheRichValues = new List<CellRichValue>();
           }

           // The cached entry is the object RichData holds for rvb, so setting its VM here also
           // updates the value seen through RichData.
           CellRichValue value = sheets.RichData._CacheRichValue[rvb];
           
           int vm = ValueMeta.Blocks.Count;
           value.VM = vm;
           _cacheRichValues.Add(value);

           return vm;
       }

       /// <summary>
       /// Copies the rich value behind a source vm into this workbook and returns the new value. vm
       /// must be at least 1. Results, including null, are stored in options.metaHash under the
       /// source vm, so each source vm is copied at most once per copy operation. An out-of-range
       /// vm, or missing source metadata, returns null without being stored.
       /// </summary>
       internal CellRichValue AddCopyVM(int vm, CopyOptions options)
       {
           WorksheetCollection srcSheets = options.SourceWorkbook.Worksheets;
           MetaSettings srcMeta = srcSheets._MetaSettings;
           int index = vm - 1;
           if (srcMeta == null || srcMeta._Values == null || index >= srcMeta._Values.Blocks.Count)
               return null;

           if (options.metaHash == null)
               options.metaHash = new System.Collections.Hashtable();

           if (options.metaHash.ContainsKey(vm))
               return (CellRichValue)options.metaHash[vm];


           MetaRecordRef rRef = srcMeta._Values.Blocks[index][0];
           AbstractMeta meta = srcMeta.metas[rRef.TypeIndex - 1];
           CellRichValue value = null;
           if (meta.ElementType == MetaInfoType.Future)
           {
               FutureMeta fm = (FutureMeta)meta;

               FutureMetadataRecord record = fm.Records[rRef.ValueIndex];
               if (record.Type == FutureMetadataRecordType.Rvb)
               {
                   FutureRvb rvb = record as FutureRvb;

                  RichValue rv = srcSheets.RichData._Values[rvb.Value];

                   CellRichValue val = srcSheets.RichData.GetValueMetadata(rvb.Value, srcSheets);
                   if (val != null)
                   {
                       switch (val.Type)
                       {
                           // Images are added again from their bytes so that they get an image
                           // index in the destination workbook.
                           case CellRichValueType.LocalImage:
                               LocalImageCellValue li = val as LocalImageCellValue;
                               value = AddImage(li.Image, null,null, options.DestWorkbook.Worksheets);
                               break;
                           case CellRichValueType.WebImage:
                               WebImageCellValue wi = val as WebImageCellValue;
                               // A web image without a referenced image is left null here and goes
                               // through the generic copy below.
                               if (wi.RefImageIndex > -1)
                               value = AddImage(wi.Image, wi.address,wi.moreImagesAddress, options.DestWorkbook.Worksheets);

                               break;
                           case CellRichValueType.Entity:
                               break;
                           // Unknown values are stored as null, so later requests for this vm
                           // return null at once.
                           case CellRichValueType.Unknown:
                               options.metaHash[vm] = null;
                               return null;
                           case CellRichValueType.Error:

                               break;
                           case CellRichValueType.SpillError:
                               break;
                       }

                   }

                   // Entity, Error and SpillError values, plus anything the cases above did not
                   // build, are copied through RichData and then given a new vm in this workbook.
                   if (value == null)
                   {
                       int newRvb = options.DestWorkbook.Worksheets.RichData.AddCopy(rv, srcSheets.RichData, srcSheets, options);
                       if (newRvb != -1)
                       {
                           int newVm = this.AddRichValueMetadata(newRvb, options.DestWorkbook.Worksheets);
                           value = GetRichValue(newVm, options.DestWorkbook.Worksheets, false);
                       }
                       else
                           value = null;
                       
                   }



               }
           }
           // Also reached when the source type is not Future or its record is not an Rvb; the null
           // stored here stops repeated lookups.
           options.metaHash[vm] = value;
           return value;
       }
    }


    /// <summary>
    /// Describes one metadata type: its name, its MetaType, a minimum supported version and a bit
    /// set of options. Each Is* property reads or writes one bit of option through its mask.
    /// </summary>
    internal class MetaTypeDefinition
    {
        /// <summary>
        /// Each mask is a single bit. ASSIGN is bit 22 and COERCE is bit 28, so bits 23 to 27 have
        /// no property.
        /// </summary>
        private const int GHOST_ROW = 1;
        private const int GHOST_COL = 2;
        private const int EDIT = 4;
        private const int DELETE = 8;
        private const int COPY = 16;
        private const int PASTE_ALL = 32;
        private const int PASTE_FORMULAS = 64;
        private const int PASTE_VALUES = 128;
        private const int PASTE_FORMATS = 256;
        private const int PASTE_COMMENTS = 512;
        private const int PASTE_DATA_VALIDATION = 1024;
        private const int PASTE_BORDERS = 2048;
        private const int PASTE_COL_WIDTHS = 4096;
        private const int PASTE_NUMBER_FORMATS = 8192;
        private const int MERGE = 16384;
        private const int SPLIT_FIRST = 32768;
        private const int SPLIT_ALL = 65536;
        private const int ROW_COL_SHIFT = 131072;
        private const int CLEAR_ALL = 262144;
        private const int CLEAR_FORMATS = 524288;
        private const int CLEAR_CONTENTS = 1048576;
        private const int CLEAR_COMMENTS = 2097152;
        private const int ASSIGN = 4194304;
        private const int COERCE = 268435456;
        private const int ADJUST = 536870912;
        private const int CELL_META = 1073741824;

        string name;

        /// <summary>
        /// 最小支持版本
        /// </summary>
        internal int minSupportedVersion;

        internal MetaType _Type = MetaType.Unknown;
        /// <summary>
        /// 属性开关
        /// </summary>
        internal int option;

        internal MetaTypeDefinition()
        {
        }

        internal void Copy(MetaTypeDefinition source)
        {
            this._Type = source._Type;
            this.name = source.name;
            this.option = source.option;
            this.minSupportedVersion = source.minSupportedVersion;
        }

        /// <summary>
        /// Sets name directly, not through the Name setter, so _Type is assigned here as well. The
        /// flags are OR'd into option, and bits set earlier stay set.
        /// </summary>
        internal void InitAsXLDAPR()
        {
            name = "XLDAPR";
            _Type = MetaType.XLDAPR;
            minSupportedVersion = 120000;
            IsCopy = true;
            IsPasteAll = true;
            IsPasteValues = true;
            IsMerge = true;
            IsSplitFirst = true;
            IsRowColShift = true;
            IsClearFormats = true;
            IsClearComments = true;
            IsAssign = true;
            IsCoerce = true;
            IsCellMeta = true;

        }
        /// <summary>
        /// Same flags as InitAsXLDAPR except IsCellMeta.
        /// </summary>
        internal void InitXLRICHVALUE()
        {
            name = "XLRICHVALUE";
            _Type = MetaType.XLRICHVALUE;
            minSupportedVersion = 120000;

            IsCopy = true;
            IsPasteAll = true;
            IsPasteValues = true;
            IsMerge = true;
            IsSplitFirst = true;
            IsRowColShift = true;
            IsClearFormats = true;
            IsClearComments = true;
            IsAssign = true;

            IsCoerce = true;
        }

        /// <summary>
        /// Example: with option 0, SetOption(COPY, true) gives 16, and SetOption(COPY, false) then
        /// gives 0 again; other bits are untouched.
        /// </summary>
        void SetOption(int mask,bool v)
        {
            if (v)
            {
                option |= mask;
            }
            else
            {
                option &= ~(mask);
            }
        }

        bool GetOption(int mask)
        {
            return (option & mask) != 0;
        }

        #region Others
        internal string Name
        {
            get { return name; }
            // Only "XLMDX", "XLRICHVALUE" and "XLDAPR" change _Type; any other name leaves the
            // previous type in place.
            set
            {
                name = value;
                switch (value)
                {
                    case "XLMDX":
                        _Type = MetaType.XLMDX;
                        break;

                    case "XLRICHVALUE":
                        _Type = MetaType.XLRICHVALUE;
                        break;
                    case "XLDAPR":
                        _Type = MetaType.XLDAPR;
                        break;
                }
            }
        }
        #endregion

        #region options
        internal bool IsGhostRow
        {
            get { return GetOption(GHOST_ROW); }
            set { SetOption(GHOST_ROW, value); }
        }

        internal bool IsGhostCol
        {
            get { return GetOption(GHOST_COL); }
            set { SetOption(GHOST_COL, value); }
        }

        internal bool IsEdit
        {
            get { return GetOption(EDIT); }
            set { SetOption(EDIT, value); }
        }

        internal bool IsDelete
        {
            get { return GetOption(DELETE); }
            set { SetOption(DELETE, value); }
        }

        internal bool IsCopy
        {
            get { return GetOption(COPY); }
            set { SetOption(COPY, value); }
        }

        internal bool IsPasteAll
        {
            get { return GetOption(PASTE_ALL); }
            set { SetOption(PASTE_ALL, value); }
        }

        internal bool IsPasteFormulas
        {
            get { return GetOption(PASTE_FORMULAS); }
            set { SetOption(PASTE_FORMULAS, value); }
        }

        internal bool IsPasteValues
        {
            get { return GetOption(PASTE_VALUES); }
            set { SetOption(PASTE_VALUES, value); }
        }

        internal bool IsPasteFormats
        {
            get { return GetOption(PASTE_FORMATS); }
            set { SetOption(PASTE_FORMATS, value); }
        }

        internal bool IsPasteComments
        {
            get { return GetOption(PASTE_COMMENTS); }
            set { SetOption(PASTE_COMMENTS, value); }
        }

        internal bool IsPasteDataValidation
        {
            get { return GetOption(PASTE_DATA_VALIDATION); }
            set { SetOption(PASTE_DATA_VALIDATION, value); }
        }

        internal bool IsPasteBorders
        {
            get { return GetOption(PASTE_BORDERS); }
            set { SetOption(PASTE_BORDERS, value); }
        }

        internal bool IsPasteColWidths
        {
            get { return GetOption(PASTE_COL_WIDTHS); }
            set { SetOption(PASTE_COL_WIDTHS, value); }
        }

        internal bool IsPasteNumberFormats
        {
            get { return GetOption(PASTE_NUMBER_FORMATS); }
            set { SetOption(PASTE_NUMBER_FORMATS, value); }
        }

        internal bool IsMerge
        {
            get { return GetOption(MERGE); }
            set { SetOption(MERGE, value); }
        }

        internal bool IsSplitFirst
        {
            get { return GetOption(SPLIT_FIRST); }
            set { SetOption(SPLIT_FIRST, value); }
        }

        internal bool IsSplitAll
        {
            get { return GetOption(SPLIT_ALL); }
            set { SetOption(SPLIT_ALL, value); }
        }

        internal bool IsRowColShift
        {
            get { return GetOption(ROW_COL_SHIFT); }
            set { SetOption(ROW_COL_SHIFT, value); }
        }

        internal bool IsClearAll
        {
            get { return GetOption(CLEAR_ALL); }
            set { SetOption(CLEAR_ALL, value); }
        }

        internal bool IsClearFormats
        {
            get { return GetOption(CLEAR_FORMATS); }
            set { SetOption(CLEAR_FORMATS, value); }
        }

        internal bool IsClearContents
        {
            get { return GetOption(CLEAR_CONTENTS); }
            set { SetOption(CLEAR_CONTENTS, value); }
        }

        internal bool IsClearComments
        {
            get { return GetOption(CLEAR_COMMENTS); }
            set { SetOption(CLEAR_COMMENTS, value); }
        }

        internal bool IsAssign
        {
            get { return GetOption(ASSIGN); }
            set { SetOption(ASSIGN, value); }
        }

        internal bool IsCoerce
        {
            get { return GetOption(COERCE); }
            set { SetOption(COERCE, value); }
        }

        internal bool IsAdjust
        {
            get { return GetOption(ADJUST); }
            set { SetOption(ADJUST, value); }
        }

        internal bool IsCellMeta
        {
            get { return GetOption(CELL_META); }
            set { SetOption(CELL_META, value); }
        }

        #endregion
    }



    /// <summary>
    /// Stands for a value-metadata block that could not be resolved to a known rich value. Because
    /// ToStructure returns null, it yields no rich-value structure.
    /// </summary>
    internal class UnknownCellRichValue : CellRichValue
    {
        internal override CellRichValueType Type
        {
            get
            {
                return CellRichValueType.Unknown;
            }
        }

        internal override RichValue ToStructure(RichValueStructure valueStructure, RichDataSetting richDataSetting)
        {
            return null;
        }

        public UnknownCellRichValue()
        {
        }

        /// <summary>
        /// One shared instance; setting VM on it would affect every user, so callers that need a VM
        /// create their own.
        /// </summary>
        internal static UnknownCellRichValue Unknown = new UnknownCellRichValue();
    }

    #endregion
    /// <summary>
    /// Points at one record: a type in MetaSettings.metas and a record position within that type.
    /// </summary>
    internal class MetaRecordRef
    {
        //warning Index Base From 1
        internal int TypeIndex;
        //warning Index Base From 0
        internal int ValueIndex;
        internal MetaRecordRef(int typeIndex, int valueIndex)
        {
            TypeIndex = typeIndex;
            ValueIndex = valueIndex;
        }

        internal MetaRecordRef() { }
    }

    /// <summary>
    /// Block position + 1 is the metadata index that cells refer to, so blocks must only be
    /// appended and never reordered.
    /// </summary>
    internal class ValueMetaSetting
    {
        internal List<List<MetaRecordRef>> Blocks;
        internal ValueMetaSetting()
        {
            Blocks = new List<List<MetaRecordRef>>();
        }
        /// <summary>
        /// Copies each reference into a new object and appends the blocks after any that already
        /// exist.
        /// </summary>
        internal void Copy(ValueMetaSetting source, CopyOptions options)
        {
            foreach (List<MetaRecordRef> l in source.Blocks)
            {
                List<MetaRecordRef> refs = new List<MetaRecordRef>();
                foreach (MetaRecordRef r in l)
                {
                    refs.Add(new MetaRecordRef(r.TypeIndex, r.ValueIndex));
                }
                Blocks.Add(refs);
            }
        }

        /// <summary>
        /// Returns the zero-based position of the first block that holds a reference with both
        /// indexes equal, or -1.
        /// </summary>
        internal int Search(int type, int index)
        {
            for (int i = 0; i < Blocks.Count; i++)
            {
                List<MetaRecordRef> l = Blocks[i];
                foreach (MetaRecordRef r in l)
                {
                    if (r.TypeIndex == type && r.ValueIndex == index)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }
    }
}
