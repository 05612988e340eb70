/*
 * Keeps a workbook's rich value data: structures that list the keys of each kind of value, values
 * whose strings point at a structure by index, local and web image pools, type definitions,
 * supporting property bag data and a rich style sheet. A cache of cell value objects runs parallel
 * to the value list, and GetValueMetadata reads it. AddValue turns a cell value into a reused or
 * new structure and value. AddCopy brings a value over from another workbook's setting, along with
 * what it refers to. DeleteImage and ContainImage keep the image references in step with the image
 * pool.
 */
using Aspose.Cells.Collections;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Metas;
using Aspose.Cells.Serialization.Json;
using System;
using System.Collections.Generic;

namespace Aspose.Cells.RichDatas
{
	internal class RichDataSetting
	{
		internal List<RichValueStructure> _Structures;
		internal List<RichValue> _Values;
        internal RichArrayDataCollection _arrayDatas;
        internal IntArrayList _LocalImagePool;
        internal List<RichValueTypeDefinition> _valueTypeDefinitions;
        internal List<RichWebImage> _WebImagePool;

        /// <summary>
        /// Entry i is the object built from _Values[i]; AddValue and AddCopy append to both lists
        /// together so the positions stay matched.
        /// </summary>
        internal List<CellRichValue> _CacheRichValue;

        //spb 
        internal List<RichValue> _SpbValues;
        /// <summary>
        /// AddCopy may share this list and the property bag values with a source setting instead of
        /// copying them.
        /// </summary>
        internal List<RichValueStructure> _SpbStructures;
        internal List<RichSimpleData[]> _SpbArrayDatas;
        internal RichStyleSheet _RichStyleSheet;
        internal RichStyleSheet RichStyleSheet
        {
            get
            {
                // Created on first read, so this property never returns null; code that must know
                // whether a sheet exists reads the field instead, as CopyRichStyles and
                // FormattedNumberValue do.
                if (_RichStyleSheet == null) _RichStyleSheet = new RichStyleSheet();
                return _RichStyleSheet;
            }
        }
        internal void InitCache(WorksheetCollection sheets)
        {
            // Does nothing when there are no values or the cache already exists, so repeated calls
            // neither rebuild nor duplicate entries.
            if (this._Values == null) return;
            if (this._CacheRichValue != null) return;
            _CacheRichValue = new List<CellRichValue>();
            for (int i = 0; i < _Values.Count; i++)
            {
                // Built in value order, so cache position i matches value position i.
                CellRichValue cb = CreateRichValue(i, sheets);
                _CacheRichValue.Add(cb);
            }
        }

		internal RichDataSetting()
		{

		}

        internal List<RichValueTypeDefinition> TypeDefinitions
        {
            get
            {
                if (_valueTypeDefinitions == null)
                {
                    _valueTypeDefinitions = new List<RichValueTypeDefinition>();
                }
                return _valueTypeDefinitions;
            }
        }

        internal List<RichValueStructure> Structures
        {
            get
            {
                if (_Structures == null)
                {
                    _Structures = new List<RichValueStructure>();
                }
                return _Structures;
            }
        }
        internal List<RichValue> Values 
        { 
            get 
            {
                if (_Values == null)
                {
                    _Values = new List<RichValue>(); 
                }
                return _Values; 
            }
        }

        /// <summary>
        /// A linear scan with IsSame in which the first match wins; -1 means none.
        /// </summary>
        internal int IndexOfRichValue(RichValue value)
        {
            List<RichValue> values = this.Values;
            for (int i = 0; i < values.Count; i++)
            {
                RichValue value2 = values[i];
                if (value2.IsSame(value))
                    return i;
            }
            return -1;
        }
        /// <summary>
        /// Shifts every image reference at or above index down by one, across the web image pool,
        /// the local image pool and the cached image values. For example, deleting image 2 turns
        /// the local pool entries [1, 3, 4] into [1, 2, 3].
        /// </summary>
        internal void DeleteImage(int index)
        {
            if (this._WebImagePool!=null)
            {
                for (int i = 0; i < this._WebImagePool.Count; i++)
                {
                    var item = this._WebImagePool[i];
                    if (item._RefImageIndex >= index)
                    {
                        item._RefImageIndex--;
                    }
                }
            }
            if (this._LocalImagePool != null)
            {
                for (int i = 0; i < this._LocalImagePool.Count; i++)
                {
                    var item = this._LocalImagePool[i];
                    if (item >= index)
                    {
                        this._LocalImagePool[i] = item - 1;
                    }
                }
            }
            // Cached image values hold their own image index, so they are shifted too; otherwise
            // their Image property would read a different pool entry.
            if (this._CacheRichValue != null)
            {
                foreach (var item in this._CacheRichValue)
                {
                    switch (item.Type)
                    {
                        case CellRichValueType.LocalImage:
                            LocalImageCellValue limage = item as LocalImageCellValue;
                            if (limage._RefImageIndex >= index)
                            {
                                limage._RefImageIndex--;
                            }
                            break;
                        case CellRichValueType.WebImage:
                            WebImageCellValue wim = item as WebImageCellValue;
                            if (wim._RefImageIndex >= index)
                            {
                                wim._RefImageIndex--;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// True when any web or local pool entry refers to the given image index; cached values are
        /// not checked.
        /// </summary>
        internal bool ContainImage(int index)
        {
            if (this._WebImagePool != null)
            {
                for (int i = 0; i < this._WebImagePool.Count; i++)
                {
                    var item = this._WebImagePool[i];
                    if (item._RefImageIndex == index)
                    {
                        return true;
                    }
                }
            }
            if (this._LocalImagePool != null)
            {
                for (int i = 0; i < this._LocalImagePool.Count; i++)
                {
                    var item = this._LocalImagePool[i];
                    if (item == index)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the web image's position in the web image pool, appending its rich data when no
        /// existing entry IsSame as it.
        /// </summary>
        internal int GetWebImageRvb(WebImageCellValue webImage)
        {
            var richWebImage = webImage.ToWebImageRichData();
            int ii = this.IndexOf(richWebImage);
            if (ii == -1)
            {
                this.WebImagePool.Add(richWebImage);
                ii = this.WebImagePool.Count - 1;
            }
            return ii;
        }

        internal int IndexOf(RichWebImage r)
        {
            var pool = WebImagePool;
            for (int i = 0; i < pool.Count; i++)
            {
                var item = pool[i];
                if (item.IsSame(r))
                    return i;
            }
            return -1;
        }


        void InitRvTypesInfo(CellRichValue v)
        {
            bool isDefinedGobal = false;
            foreach (var item2 in TypeDefinitions)
            {
                if (item2.IsGobal) isDefinedGobal = true;
                break;
            }
            if (!isDefinedGobal)
            {
                //only write a simple rich value.
                RichValueTypeDefinition t = new RichValueTypeDefinition();
                t.InitGobal();
                TypeDefinitions.Add(t);
            }
        }


        /// <summary>
        /// Returns the position of the first structure equal to v by IsSame, or -1 when none
        /// matches or no structures exist yet.
        /// </summary>
        internal int GetStructureByType(RichValueStructure v)
        {
            if (this._Structures == null) return -1;
            for (int i = 0; i < this._Structures.Count; i++)
            {
                var item = this._Structures[i];
                if (item.IsSame(v)) return i;
            }
            return -1;
        }

        /// <summary>
        /// For example, with the pool [4, 7], image index 7 gives 1, while image index 9 is
        /// appended and gives 2.
        /// </summary>
        internal int GetLocalImageRvb(int _RefImageIndex)
        {
            var ii = LocalImagePool.IndexOf(_RefImageIndex);
            if (ii == -1)
            {
                this.LocalImagePool.Add(_RefImageIndex);
                ii = LocalImagePool.Count - 1;
            }
            return ii;
        }

        /// <summary>
        /// Returns the value's position in Values, or -1 when the cell value produces no rich
        /// value.
        /// </summary>
        internal int AddValue(CellRichValue data, WorksheetCollection sheets)
        {
            this.InitRvTypesInfo(data);
            RichValueStructure rs = new RichValueStructure();
            // ToStructure fills rs with the keys and returns the matching strings, and it may add
            // entries to the image pools along the way.
            RichValue rv = data.ToStructure(rs, this);
            var inds = GetStructureByType(rs);
            bool isNew = false;
            // A structure not seen before is appended; no existing value can refer to a new
            // structure, so the duplicate search is skipped for it.
            if (inds == -1)
            {
                this.Structures.Add(rs);
                inds = Structures.Count - 1;
                isNew = true;
            }
            if (rv != null)
            {
                // The structure index is set before the search so the value is compared in its
                // final form; an equal value returns its existing position and adds nothing to the
                // cache.
                rv.IndexOfStructure = inds;
                if (!isNew)
                {
                    //Is the same Value?
                    var old = IndexOfRichValue(rv);
                    if (old != -1) return old;
                } 
                Values.Add(rv);
                if (_CacheRichValue == null) _CacheRichValue = new List<CellRichValue>();
                _CacheRichValue.Add(data);
                return  Values.Count - 1;
            }
            // When ToStructure returns null, a structure added above stays in the list, but no
            // value or cache entry is added.
            return -1;
        }



        internal IntArrayList LocalImagePool
        {
            get
            {
                if (_LocalImagePool == null)
                {
                    _LocalImagePool = new IntArrayList();
                }

                return _LocalImagePool;
            }
        }

        internal List<RichWebImage> WebImagePool
        {
            get
            {
                if (_WebImagePool == null)
                {
                    _WebImagePool = new List<RichWebImage>();
                }
                return _WebImagePool;
            }
        }

        /// <summary>
        /// Copies one value from another workbook's setting and returns its position here, or -1
        /// when the two settings hold different property bag value lists. It reuses equal
        /// structures and values and copies any values or arrays the value refers to.
        /// </summary>
        internal int AddCopy(RichValue sourceRichValue, RichDataSetting source, WorksheetCollection sourceSheets, CopyOptions options)
        {
            // Compares the lists by reference: two different property bag lists cannot be merged,
            // so the copy is refused.
            if (source._SpbValues != null && this._SpbValues != null)
            {
                if (source._SpbValues != this._SpbValues)
                {
                    return -1;
                }
            }
            // A destination without property bag data takes the source's lists as they are, shared
            // rather than duplicated, together with copies of its rich styles.
            if (source._SpbValues != null && this._SpbValues == null)
            {
                this._SpbValues = source._SpbValues;
                this._SpbStructures = source._SpbStructures;
                this.CopyRichStyles(source, options);
            }

            // Array data is brought over whole, and only when this setting has none yet; an
            // existing list is kept and gains single arrays through AddCopy below.
            if (source._arrayDatas != null)
            {
                if (_arrayDatas == null)
                {
                    _arrayDatas = new RichArrayDataCollection();
                    _arrayDatas.Copy(source._arrayDatas, options);
                }
            }

            RichValueStructure sourceStructure = source.Structures[sourceRichValue.IndexOfStructure];

            // A python structure needs the source's python data, which the destination workbook
            // adopts when it has none of its own.
            if (sourceStructure._Name == "_python" && options.DestWorkbook.Worksheets._pythonData == null)
            {
                options.DestWorkbook.Worksheets._pythonData = sourceSheets._pythonData;
            }
            InitRvTypesInfo(null);
            int newStructureIndex = -1;//new _Structures
            if (_Structures == null)
            {
                _Structures = new List<RichValueStructure>();
            }
            else
            {
                // Looks for an equal existing structure so the copied value can point at it rather
                // than at a duplicate.
                for (int i = 0; i < _Structures.Count; i++)
                {
                    RichValueStructure item = _Structures[i];
                    if (item.IsSame(sourceStructure))
                    {
                        newStructureIndex = i;
                        break;
                    }
                }
            }
            bool isNewStructure = newStructureIndex == -1;
            if (isNewStructure)
            {
                RichValueStructure newSourceStructure = new RichValueStructure();
                newSourceStructure.Copy(sourceStructure, options);
                this._Structures.Add(newSourceStructure);
                newStructureIndex = this._Structures.Count - 1;
            }
            var newRichValue = new RichValue();
            newRichValue.Copy(sourceRichValue, options);
            //Copy other source.
            for (int j = 0; j < newRichValue.ReadValues.Length; j++)
            {
                // Key j describes read value j. A reference to another rich value is copied
                // recursively and its text is rewritten to the new position, so "3" becomes "7"
                // when source value 3 lands at position 7 here. Array references are rewritten the
                // same way through the array collection.
                var k = sourceStructure.Keys[j];
                if (k.ValueType == RichValueValueType.IsRichValue)
                {
                    int index0 = PalFormatter.ParseInt(newRichValue.ReadValues[j]);
                    int ii = this.AddCopy(source.Values[index0], source, sourceSheets, options);
                    newRichValue.ReadValues[j] = PalFormatter.IntToStr(ii);
                }
                else if (k.ValueType == RichValueValueType.IsRichArray)
                {
                    int index0 = PalFormatter.ParseInt(newRichValue.ReadValues[j]);
                    var ii = _arrayDatas.AddCopy(source._arrayDatas, index0, options, this);
                    newRichValue.ReadValues[j] = PalFormatter.IntToStr(ii);
                }
            }
            newRichValue.IndexOfStructure = newStructureIndex;
            // Only a reused structure can already have an equal value, so the search is skipped
            // for a new structure.
            if (!isNewStructure)
            {
                //try find same value in values.
                for (int i = 0; i < _Values.Count; i++)
                {
                    RichValue item = _Values[i];
                    if (item.IsSame(newRichValue))
                    {
                        return i;
                    }
                }
            }
            Values.Add(newRichValue);
            int n = Values.Count - 1;
            // The cache entry is built against the destination workbook's worksheets, so it
            // resolves its structure and images there.
            var vv = CreateRichValue(n, options.DestWorkbook.Worksheets);
            if (_CacheRichValue == null) _CacheRichValue = new List<CellRichValue>();
            _CacheRichValue.Add(vv);
            return n;
        }


        /// <summary>
        /// Reads the cache directly, so the cache must already be built and rvb must be in range.
        /// </summary>
        internal CellRichValue GetValueMetadata(int rvb, WorksheetCollection sheets)
        {
            return _CacheRichValue[rvb];
        }
        CellRichValue CreateRichValue(int rvb, WorksheetCollection sheets)
        {
            var rv = this.Values[rvb];
            var rs = this.Structures[rv.IndexOfStructure];
            // The structure name picks the class: both linked entity names share one class, and
            // any unknown name becomes a plain entity.
            switch (rs._Name)
            {
                case "_localImage":
                    LocalImageCellValue lic = new LocalImageCellValue(sheets);
                    lic.FromRichValue(rv);
                    return lic;
                case "_webimage":
                    WebImageCellValue webImage = new WebImageCellValue(sheets);
                    webImage.FromRichValue(rv);
                    return webImage;
                case "_error":
                    ErrorCellValue ev = ErrorCellValue.FromRichValue(sheets, rv);
                    return ev;
                case "_formattednumber":
                    FormattedNumberValue fnv = FormattedNumberValue.FromRichValue(sheets, rv);
                    return fnv;
                case "_linkedentity":
                case "_linkedentity2":
                    LinkEntityCellValue ec = new LinkEntityCellValue(sheets);
                    ec.From(rv);
                    return ec;
                case "_python":
                    EntityCellValue pe = new EntityCellValue(sheets, Aspose.Cells.Metas.CellRichValueType.PythonProject);
                    pe.From(rv);
                    return pe;
                default:
                    EntityCellValue e = new EntityCellValue(sheets);
                    e.From(rv);
                    return e;
            }
        }



        /// <summary>
        /// Replaces each list with an element-by-element copy of the source's, and most lists that
        /// are null in the source are left as they are here. The cache is not copied; while it is
        /// still null, InitCache builds it from the copied values.
        /// </summary>
        internal void Copy(RichDataSetting source, CopyOptions options)
        {
            if (source._Structures != null)
            {
                this._Structures = new List<RichValueStructure>();
                foreach (var item in source._Structures)
                {
                    RichValueStructure v = new RichValueStructure(item._Name);
                    v.Copy(item, options);
                    _Structures.Add(v);
                }
            }
            if (source._valueTypeDefinitions != null)
            {
                this._valueTypeDefinitions = new List<RichValueTypeDefinition>();
                foreach (var item in source._valueTypeDefinitions)
                {
                    RichValueTypeDefinition v = new RichValueTypeDefinition();
                    v.Copy(item, options);
                    _valueTypeDefinitions.Add(v);
                }
            }
            if (source._LocalImagePool != null)
            {
                this._LocalImagePool = new IntArrayList();
                this._LocalImagePool.Add(source._LocalImagePool);
            }
            if (source._WebImagePool != null)
            {
                _WebImagePool = new List<RichWebImage>();
                foreach (var item in source._WebImagePool)
                {
                    RichWebImage v = new RichWebImage();
                    v.Copy(item, options);
                    _WebImagePool.Add(v);
                }
            }
            if (source._Values != null)
            {
                this._Values = new List<RichValue>();
                foreach (var item in source._Values)
                {
                    var v = new RichValue();
                    v.Copy(item, options);
                    _Values.Add(v);
                }
            }
            if (source._arrayDatas != null)
            {
                this._arrayDatas = new RichArrayDataCollection();
                this._arrayDatas.Copy(source._arrayDatas, options);
            }
            if (source._SpbStructures != null)
            {
                this._SpbStructures = new List<RichValueStructure>();
                foreach (var item in source._SpbStructures)
                {
                    RichValueStructure v = new RichValueStructure(item._Name);
                    v.Copy(item, options);
                    _SpbStructures.Add(v);
                }
            }
            if (source._SpbArrayDatas != null)
            {
                this._SpbArrayDatas = new List<RichSimpleData[]>();
                foreach (var item in source._SpbArrayDatas)
                {
                    RichSimpleData[] v = new RichSimpleData[item.Length];
                    // Array.Copy copies element references, so the new arrays hold the same
                    // RichSimpleData objects as the source.
                    Array.Copy(item, v, item.Length);
                    _SpbArrayDatas.Add(v);
                }
            }
            // Unlike the other lists, a null source property bag value list also clears this one.
            this._SpbValues = source._SpbValues;
            if (source._SpbValues != null)
            {
                this._SpbValues = new List<RichValue>();
                foreach (var item in source._SpbValues)
                {
                    var v = new RichValue();
                    v.Copy(item, options);
                    _SpbValues.Add(v);
                }
            }
            CopyRichStyles(source, options);
        }

        void CopyRichStyles(RichDataSetting source, CopyOptions options)
        {
            if (source._RichStyleSheet == null) return;
            // A fresh sheet replaces any existing one, so earlier styles are not merged with the
            // copied ones.
            _RichStyleSheet = new RichStyleSheet();
            this.RichStyleSheet.Copy(source._RichStyleSheet, options);
        }
    }
}
