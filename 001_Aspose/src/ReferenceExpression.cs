/*
 * Turns a formula operand that refers to a cell range into values, cursors and relational operands
 * for the calculation engine. Each method resolves area through wst against an EvalContext3. The
 * result is null for the current sheet, a sheet span inside context.alwv.aayh when abau accepts
 * its bfth, or otherwise an external book read through ValueConverter2.EvaluateExternalReference.
 * Results are kept in a gvw cache that records the context.adrq/adrr position they were computed
 * at, which NeedsRecalc compares. The single int flags packs the kind, a change counter and change
 * bits that TryShift and IsAffectedByChange read and update.
 */
using System;
using System.Text;
using Aspose.Cells;

internal sealed class ReferenceExpression : ExpressionBase2
{
    /// <summary>
    /// Bits 0-25 of flags. IsAffectedByChange stores here the context.alwv.aaza value it last
    /// checked with a negative result, so later calls with the same or a lower aaza skip the
    /// rescan.
    /// </summary>
    private const int CounterMask = 67108863;

    /// <summary>
    /// Bit 27. TryShift sets it after shifting area, or after finding nothing to do, so that later
    /// TryShift calls do not move area a second time; ClearFlags resets it.
    /// </summary>
    private const int MovedFlag = 134217728;

    /// <summary>
    /// Bits 26 and 27, that is MovedFlag plus bit 26. TryShift sets both when it reports a change,
    /// and ClearFlags clears both.
    /// </summary>
    private const int ChangedFlags = 201326592;

    /// <summary>
    /// Bit 29. It memoizes a positive IsAffectedByChange result, and TryShift clears it together
    /// with the counter whenever the area or its cache changes.
    /// </summary>
    private const int AffectedFlag = 536870912;

    /// <summary>
    /// The referenced range. TryShift replaces it, and the copies returned by Duplicate, Rebind and
    /// the Offset helpers get a range derived from it through wsv or wsw.
    /// </summary>
    private CellRange area;
    
    /// <summary>
    /// Packed state: the counter in bits 0-25, bit 26 and MovedFlag (bit 27) for change tracking,
    /// bit 28 for IsFlagged, AffectedFlag (bit 29), and bits 30-31, which GetKind reads and
    /// MarkDirty sets. The public constructor writes the kind shifted left by 25.
    /// </summary>
    private int flags;
    
    /// <summary>
    /// Created lazily on first use by EnsureCache, Evaluate, GetTarget, GetReference and the
    /// operand helpers. NeedsRecalc resets it through soj() and TryShift through som().
    /// </summary>
    private gvw cache;

    /// <summary>
    /// Only the kind is stored in flags, so the counter and every change bit start at zero and the
    /// first IsAffectedByChange call always scans.
    /// </summary>
    public ReferenceExpression(ValueKind6 kind, CellRange area)
    {
        this.area = area;
        this.flags = (int)kind << 25;
    }

    /// <summary>
    /// Copies an existing flags word as is, so the new expression keeps the kind and change bits of
    /// its source.
    /// </summary>
    private ReferenceExpression(CellRange area, int flags)
    {
        this.area = area;
        this.flags = flags;
    }

    /// <summary>
    /// The copy uses area.wsv() and the same flags but starts with no cache, so it computes its own
    /// results.
    /// </summary>
    public override FormulaValue2 Duplicate(int columnOffset)
    {
        return new ReferenceExpression(area.wsv(), flags);
    }

    /// <summary>
    /// Returns this when the kind already matches. Otherwise it returns a new expression built by
    /// the public constructor, whose change bits are cleared and which has no cache.
    /// </summary>
    public ReferenceExpression WithKind(ValueKind6 kind)
    {
        if (kind == GetKind()) 
        {
            return this;
        }
        return new ReferenceExpression(kind, area);
    }

    public CellRange GetArea() 
    {
        return area;
    }

    /// <summary>
    /// True only when wst resolves a span and abau rejects its bfth, the case other methods route
    /// to EvaluateExternalReference. A null span, meaning the current sheet, gives false.
    /// </summary>
    internal bool HasVisibleCell(EvalContext3 context)
    {
        ArrayCellInfo sheets = area.wst(context);
        return sheets != null && !context.alwv.abau((int) sheets.bfth);
    }

    /// <summary>
    /// Reads bit 28, which the results of Offset, OffsetRows and OffsetColumns carry. GetTarget
    /// skips setting a Validation's cilr for an empty result when this bit is set.
    /// </summary>
    internal bool IsFlagged()
    {
        return (flags & 268435456) != 0;  
    }
    
    internal void SetFlag(bool flag)
    {
        if (flag)
        {
            this.flags |= 268435456;
        }
        else
        {
            this.flags &= ~268435456;
        }
    }

    /// <summary>
    /// Clears bit 26 and MovedFlag so the next TryShift can move area again. The counter,
    /// AffectedFlag and kind bits are kept.
    /// </summary>
    internal void ClearFlags()
    {
        flags &= ~ChangedFlags;
    }

    public override bool IsCellReference()
    {
        return true;   
    }

    public override ValueKind4 GetValueKind()
    {
        return ValueKind4.Reference;    
    }

    public override object GetValue()
    {
        return area;
    }

    public override bool IsResolved()
    {
        return true;
    }

    /// <summary>
    /// compatibilityFlags is not consulted; the method only makes sure a gvw exists.
    /// </summary>
    public override void EnsureCache(int compatibilityFlags)
    {
        if (cache == null)
        {
            cache = new gvw();
        }
    }

    public override CalcCache GetCache()
    {
        return cache;
    }

    /// <summary>
    /// A gvw is adopted directly, and any other CalcCache is copied into a fresh gvw through soj
    /// with the mask 0x7f000000, so this.cache is always either a gvw or null.
    /// </summary>
    public override void SetCache(CalcCache cache)
    {
        if (cache == null)
        {
            this.cache = null;
        }
        else if (cache is gvw)
        {
            this.cache = (gvw) cache;
        }
        else
        {
            this.cache = new gvw();
            this.cache.soj(cache, 0x7f000000);
        }
    }

    /// <summary>
    /// When area.wsx() holds, the result is built by CreateExternalFromReference from the wsu
    /// result for this context; otherwise by CreateFromReference.
    /// </summary>
    public override Token2 CreateAreaResult(EvalContext2 context)
    {
        if (area.wsx())
        {
            return CellRefFactory.CreateExternalFromReference(area.wsu(context), area);
        }
        return CellRefFactory.CreateFromReference(area);
    }

    /// <summary>
    /// Decides whether the cached value must be recomputed. Every path that returns true first
    /// resets an existing cache through soj().
    /// </summary>
    public override bool NeedsRecalc(EvalContext3 context, int compatibilityFlags)
    {
        // Bit 1 of compatibilityFlags forces recalculation with no further checks.
        if ((compatibilityFlags & 1) != 0)
        {
            if (cache != null)
            {
                cache.soj();
            }
            return true;
        }
        // With bit 2 set or a wto() area, recalculation can only happen while context.alwv.aazg is
        // on; otherwise the cached value stands.
        if ((compatibilityFlags & 2) != 0 || area.wto())
        {
            if (!context.alwv.aazg)
            {
                return false;
            }
        }
        ArrayCellInfo sheets = area.wst(context);
        // Multi-sheet spans, ListObject actions and DataValidation actions never request
        // recalculation here.
        if ((sheets != null && sheets.bfti != sheets.bftj) || context.adrn == ActionKind.ListObject || context.adrn == ActionKind.DataValidation) 
        {
            return false;
        }
        
        if (context.alwv.aazg)
        {
            // A null span means the current sheet, so context.alwt serves as its index.
            int worksheetIndex = sheets == null ? context.alwt : sheets.bfti;
            if (area.wto())
            {
                // A wto() area recalculates only when the aazh filter set holds this sheet
                // together with row wtb() and column wtc().
                if (context.alwv.aazh.ContainsKey(worksheetIndex, area.wtb(), area.wtc()))
                {
                    if (cache != null)
                    {
                        cache.soj();
                    }
                    return true;
                }
                return false;
            }
            if ((compatibilityFlags & 2) != 0)
            {
                if (context.alwv.aazh.ContainsCellInArea(area.wtu(), worksheetIndex))
                {
                    if (cache != null)
                    {
                        cache.soj();
                    }
                    return true;
                }
                return false;
            }
        }

        // sok() > -1 means a value was stored with a position, because Evaluate and GetTarget
        // store context.adrq and adrr with it. Depending on wtp() and wtq(), only the column, only
        // the row, or both are compared. The cached value is kept when the stored position equals
        // the current one, or when neither position passes the area's test (wtj, wtt or wsy).
        if (cache != null && cache.sok() > -1)
        {
            // Example: with wtp() true, a stored sol() of 4 and context.adrr of 4 return false at
            // once. With sol() 2 and adrr 7, the result is false only if wtj rejects both 2 and 7.
            if (area.wtp())
            {
                if (cache.sol() == context.adrr ||
                     (!area.wtj(cache.sol())
                       && !area.wtj((int) context.adrr)))
                {
                    return false;
                }
            }
            else if (area.wtq())
            {
                if (cache.sok() == context.adrq ||
                     (!area.wtt(cache.sok())
                       && !area.wtt(context.adrq)))
                {
                    return false;
                }
            }
            else if (!area.wsy(cache.sok(), cache.sol()) && !area.wsy(context.adrq, (int) context.adrr))
            {
                return false;
            }
        }
        if (cache != null)
        {
            cache.soj();
        }
        return true;
    }

    /// <summary>
    /// The checks run in a fixed order and the first match wins: wtn() gives Indirect, a null wsz()
    /// gives Dynamic, a wst that does not resolve gives Indirect, and an area that is not wto()
    /// outside bqoc mode gives Dynamic.
    /// </summary>
    public override AccessKind GetErrorCode(EvalContext3 context, int compatibilityFlags)
    {
        if (area.wtn())
        {
            return AccessKind.Indirect;
        }
        if (area.wsz() == null)
        {
            return AccessKind.Dynamic;
        }
        if (area.wst(context) == null)
        {
            return AccessKind.Indirect;
        }
        if (!area.wto() && !ArrayFormulaHelpers.bqoc(compatibilityFlags))
        {
            return AccessKind.Dynamic;
        }
        return AccessKind.None;
    }

    /// <summary>
    /// Rebinds the reference from the given workbook into the external link at externalIndex,
    /// matching sheets by name to get the link's own sheet indices. It returns ErrorValue.agsb when
    /// wsv resolves no span, or when the span's bfth is neither cjey() nor a sheet with an Internal
    /// source.
    /// </summary>
    public override FormulaValue2 Rebind(EvalContext3 context, int externalIndex, Workbook workbook)
    {
        WorksheetCollection sheets = workbook.Worksheets;
        ArrayCellInfo sheetRange = this.area.wsv(sheets);
        if (sheetRange == null || (sheetRange.bfth != sheets.cjey() && sheets.cjez()[(int) sheetRange.bfth].GetSourceKind() != AddInKind.Internal))
        {
            return ErrorValue.agsb;
        }
        
        ExternalLink link = context.alwv.aayh.cjez()[externalIndex];
        int i = link.IndexOfSheet(sheets[(int) sheetRange.bfti].Name);
        // A missing name triggers one reload of the link's sheet names from the workbook and one
        // retry; i can still be negative after that.
        if (i < 0)
        {
            link.LoadSheetNames(workbook);
            i = link.IndexOfSheet(sheets[(int) sheetRange.bfti].Name);
        }
        // A single-sheet span maps to the range i..i; otherwise the last sheet of the span is
        // looked up in the same way.
        if (sheetRange.bfti == sheetRange.bftj)
        {
            return new ReferenceExpression(this.area.wsv(context.alwv.abaj(externalIndex, i, i)), flags);
        }

        int j = link.IndexOfSheet(sheets[(int) sheetRange.bftj].Name);
        if (j < 0)
        {
            link.LoadSheetNames(workbook);
            j = link.IndexOfSheet(sheets[(int) sheetRange.bftj].Name);
        }
        return new ReferenceExpression(this.area.wsv(context.alwv.abaj(externalIndex, i, j)), flags);
    }

    /// <summary>
    /// With both wtl() and wtm() true the result is None. With only wtl() it is Columns, with only
    /// wtm() it is Rows, and with neither it is Rows|Columns. In these last three cases an area
    /// that is not wto() gives None unless isWhereOperand is set.
    /// </summary>
    public override CacheKind GetFillMode(EvalContext3 context, bool isWhereOperand)
    {
        if (area.wtl())
        {
            if (area.wtm())
            {
                return CacheKind.None;
            }
            if (!isWhereOperand && !area.wto())
            {
                return CacheKind.None;
            }
            return CacheKind.Columns;
        }
        if (area.wtm())
        {
            if (!isWhereOperand && !area.wto())
            {
                return CacheKind.None;
            }
            return CacheKind.Rows;
        }
        if (!isWhereOperand && !area.wto())
        {
            return CacheKind.None;
        }
        return CacheKind.Rows | CacheKind.Columns;
    }

    /// <summary>
    /// Adjusts area when the current position (context.adrq, adrr) differs from
    /// pzFirstRow/pzFirstColumn, and reports whether cached results must be dropped. Only the
    /// dimensions for which wtl() or wtm() hold are shifted. When MovedFlag is already set, the
    /// change is still reported but area is not moved again.
    /// </summary>
    public override bool TryShift(EvalContext3 context, int pzFirstRow, int pzFirstColumn, bool offsetByFormula)
    {
        bool areaChanged = false;
        
        if (context.adrq != pzFirstRow)
        {
            if (context.adrr != pzFirstColumn)
            {
                if (area.wtl() || area.wtm())
                {
                    areaChanged = true;
                    if ((flags & MovedFlag) == 0)
                    {
                        // Example: context.adrq 7 with pzFirstRow 2, and context.adrr 5 with
                        // pzFirstColumn 3, shift area through wsx by 5 rows and 2 columns.
                        area = area.wsx(context.adrq - pzFirstRow, context.adrr - pzFirstColumn);
                    }
                }   
            }
            else if (area.wtl())
            {
                areaChanged = true;
                if ((flags & MovedFlag) == 0)
                {
                    area = area.wsx(context.adrq - pzFirstRow);
                }
            }
        }
        else if (context.adrr != pzFirstColumn && area.wtm())
        {
            areaChanged = true;
            if ((flags & MovedFlag) == 0)
            {
                area = area.wsy(context.adrr - pzFirstColumn);
            }                
        }
        
        if (areaChanged)
        {
            // Clearing the counter and AffectedFlag makes the next IsAffectedByChange rescan the
            // new area. Setting ChangedFlags also sets MovedFlag, which blocks another shift until
            // ClearFlags runs.
            flags &= ~(CounterMask | AffectedFlag);
            if (cache != null)
            {
                cache.som();
                // A cached cursor in sog is prepared again only when this call actually moved
                // area.
                if (cache.sog != null && (flags & MovedFlag) == 0)
                {
                    ((ArgumentBase)cache.sog).Prepare(context);
                }
            }
            flags |= ChangedFlags;
            return true;
        }
        
        if (!offsetByFormula)
        {
            // Even when area does not move, a multi-row area seen from another row, or a
            // multi-column area seen from another column, can give different values, so the cache
            // is dropped.
            if (context.adrq != pzFirstRow && area.wts() > 1 || context.adrr != pzFirstColumn && area.wtr() > 1)
            {
                flags &= ~(CounterMask | AffectedFlag);
                if (cache != null)
                {
                    cache.som();
                }
                flags |= ChangedFlags;
                return true;
            }
        }

        // While aaza changes are pending and aayz is off, an affected area on a worksheet action
        // registers the calling formula cell through abai and then reports the change.
        if (!context.alwv.aayz && context.alwv.aaza > 0 && context.adrn == ActionKind.Worksheet &&
            IsAffectedByChange(context))
        {
            context.alwv.abai(context.alwt, (FormulaCell)context.adro, -1, (FormulaCell)null);
            if (cache != null)
            {
                cache.som();
            }
            flags |= ChangedFlags;
            return true;
        }

        // Nothing changed. Setting MovedFlag makes later calls skip shifting area until ClearFlags
        // runs.
        flags |= MovedFlag;
        return false;
    }

    /// <summary>
    /// Tests area against context.alwv.abai(sheetIndex, CellArea) and memoizes the answer in flags.
    /// A true result sets AffectedFlag. A false result stores aaza in the counter, so later calls
    /// return false at once until aaza grows past the stored value.
    /// </summary>
    private bool IsAffectedByChange(EvalContext3 context)
    {
        if ((flags & AffectedFlag) != 0)
        {
            return true;
        }
        // Example: a counter of 3 with aaza 3 returns false without scanning, while aaza 4 scans
        // again.
        if ((flags & CounterMask) >= context.alwv.aaza)
        {
            return false;
        }
        ArrayCellInfo sheets = area.wst(context);
        if (sheets == null)
        {
            if (context.alwv.abai(context.alwt, area.wtu()))
            {
                flags |= AffectedFlag;
                return true;
            }
            flags &= ~CounterMask;
            flags |= context.alwv.aaza;
            return false;
        }
        // For spans that abau rejects, the counter is filled with all ones, so the result stays
        // false for any aaza up to CounterMask.
        if (!context.alwv.abau((int) sheets.bfth)) 
        {
            flags |= CounterMask;
            return false;
        }
        int worksheetIndex = sheets.bfti;
        CellArea cellArea = area.wtu();
        if (worksheetIndex == sheets.bftj)
        {
            if (context.alwv.abai(worksheetIndex, cellArea))
            {
                flags |= AffectedFlag;
                return true;
            }
            flags &= ~CounterMask;
            flags |= context.alwv.aaza;
            return false;
        }

        // A span can be stored high-to-low, so the bounds are swapped before the inclusive loop.
        // Example: bfti 5 and bftj 2 scan sheets 2, 3, 4 and 5.
        int lastIndex = sheets.bftj;
        if (worksheetIndex > lastIndex)
        {
            lastIndex = worksheetIndex;
            worksheetIndex = sheets.bftj;
        }

        for (; worksheetIndex <= lastIndex; worksheetIndex++)
        {
            if (context.alwv.abai(worksheetIndex, cellArea))
            {
                flags |= AffectedFlag;
                return true;
            }
        }
        flags &= ~CounterMask;
        flags |= context.alwv.aaza;
        return false;
    }

    /// <summary>
    /// A byFormula call returns true at once. Otherwise a cached inner value (sof) answers the
    /// call; if there is none, the value is loaded, stored in the cache with the current position,
    /// and evaluated.
    /// </summary>
    public override bool Evaluate(EvalContext3 context, bool byFormula)
    {
        if (byFormula)
        {
            return true;
        }
        if (cache == null)
        {
            cache = new gvw();
        }
        else if (cache.sof != null)
        {
            return cache.sof.Evaluate(context, byFormula);
        }
        ArrayCellInfo sheets = area.wst(context);
        FormulaValue2 value;
        // Only one sheet can be evaluated, so a 3-D span becomes ErrorValue.agsb.
        if (sheets != null && sheets.bfti != sheets.bftj) 
        {
            value = ErrorValue.agsb;
        }
        else if (GetKind() == ValueKind6.Array) 
        {
            // The Array kind reads the top-left cell (wtb, wtc) whatever the current position.
            // Other kinds go through LoadCellValue's intersection with context.adrq and adrr.
            value = LoadCell(context, sheets, area.wtb(), area.wtc(), true, false);
        }
        else
        {
            value = LoadCellValue(context, sheets, context.adrq, (int) context.adrr, true, false, false);
        }
        cache.soj(value, context.adrq, (int) context.adrr);
        return value.Evaluate(context, byFormula);
    }

    public override object ToReferredArea(EvalContext3 context)
    {
        return new ReferredArea(area, context);
    }

    /// <summary>
    /// Shifting right by 25 and masking with 96 keeps only bits 30 and 31 of flags, so the result
    /// is 0, 32, 64 or 96 cast to ValueKind6.
    /// </summary>
    public override ValueKind6 GetKind()
    {
        return (ValueKind6)(flags >> 25 & 96);
    }

    public override ValueKind6 GetResultKind(EvalContext3 context)
    {
        return ValueKind6.Reference;
    }

    /// <summary>
    /// Sets bits 30 and 31, the bits GetKind reads.
    /// </summary>
    public override void MarkDirty()
    {
        flags |= unchecked((int) 0xc0000000);
    }

    /// <summary>
    /// Clears bits 30-31, then ORs in the kind shifted left by 25, as the public constructor does.
    /// </summary>
    internal void SetKind(ValueKind6 kind)
    {
        flags &= ~unchecked((int) 0xc0000000);
        flags |= (int) kind << 25;
    }
    
    public override byte GetPriority()
    {
        return byte.MaxValue;
    }

    /// <summary>
    /// Number conversion is handed to the value that GetTarget resolves.
    /// </summary>
    public override NumberValue ResolveWith(EvalContext3 context, ConversionMode mode)
    {
        return GetTarget(context).ResolveWith(context, mode);
    }

    /// <summary>
    /// A null target is rendered as an empty StringValue2.
    /// </summary>
    public override StringValue2 GetText(EvalContext3 context)
    {
        FormulaValue2 actualValue = GetTarget(context);
        return actualValue == null ? new StringValue2("") : actualValue.GetText(context);
    }

    /// <summary>
    /// A null target yields BoolValue.FalseInstance.
    /// </summary>
    public override BoolValue GetDisplayValue(EvalContext3 context)
    {
        FormulaValue2 actualValue = GetTarget(context);
        return actualValue == null ? BoolValue.FalseInstance : actualValue.GetDisplayValue(context);
    }

    /// <summary>
    /// Resolves the referenced value for the current position. When a cached sof exists and aayz is
    /// off, the cached value is reused, but dependencies and the affected check are still recorded.
    /// Otherwise the value is loaded according to the action and cached unless aayz or aazg is on.
    /// </summary>
    public override FormulaValue2 GetTarget(EvalContext3 context)
    {
        ArrayCellInfo sheets;
        if (cache == null)
        {
            cache = new gvw();
        }
        else if (cache.sof != null && !context.alwv.aayz)
        {            
            // The dependency is registered on the top-left cell; nothing is registered for spans
            // that abau rejects.
            if (context.alwv.aayr && context.adrn == ActionKind.Worksheet)
            {
                sheets = this.area.wst(context);
                if (sheets == null)
                {
                    context.alwv.abai(context, context.alwt, this.area.wtb(), this.area.wtc());
                }
                else if (context.alwv.abau((int) sheets.bfth))
                {
                    context.alwv.abai(context, (int) sheets.bfti, this.area.wtb(), this.area.wtc());
                }
            }

            if (context.alwv.aaza > 0 && context.adrn == ActionKind.Worksheet &&
                IsAffectedByChange(context))
            {
                context.alwv.abai(context.alwt, (FormulaCell)context.adro, -1, (FormulaCell)null);
            }

            FormulaValue2 cached = cache.sof.GetTarget(context);
            if (cached.nqm())
            {
                _ = context.alwo;
                return cached;
            }
            return cached;
        }

        sheets = this.area.wst(context);
        FormulaValue2 result;
        if (sheets != null && sheets.bfti != sheets.bftj) 
        {
            result = ErrorValue.agsb;
        }
        else if (context.alwj || context.adrn == ActionKind.ListObject)
        {
            result = LoadCell(context, sheets, this.area.wtb(), this.area.wtc(), false, true);
            if (context.alwv.aays == CalcTarget.Precedents)
            {
                if (sheets == null)
                {
                    context.alwv.aazn.afrd(context.alwt, CellArea.cblm(this.area.wtb(), this.area.wtc()));
                }
                else if (context.alwv.abau((int)sheets.bfth))
                {
                    context.alwv.aazn.afrd((int)sheets.bfti, CellArea.cblm(this.area.wtb(), this.area.wtc()));
                }
            }
        }
        else if (context.adrn == ActionKind.DataValidation)
        {
            result = LoadCell(context, sheets, this.area.wtb(), this.area.wtc(), false, true);
            // An empty result on a reference without bit 28 sets cilr on the Validation in adro.
            if (result.IsNull() && !IsFlagged())
            {
                ((Validation)context.adro).cilr = true;
            }
        }
        else
        {
            // The default path intersects with the current row and column, with dependency updates
            // and precedent tracking both on.
            result = LoadCellValue(context, sheets, context.adrq, (int) context.adrr, false, true, true);
        }

        // Nothing is cached while aayz or aazg is on.
        if (!context.alwv.aayz && !context.alwv.aazg)
        {
            cache.soj(result, context.adrq, (int) context.adrr);
        }

        if (result.nqm())
        {
            _ = context.alwo;
            return result;
        }
        return result;
    }

    /// <summary>
    /// Reads one cell for an intersection at (row, column). Dimensions for which wtp() or wtq()
    /// hold are pinned to wtb() or wtc(); the others must pass wtt(row) or wtj(column), or
    /// ErrorValue.agsc is returned. probeOnly returns a ProxyResult instead of calculating a
    /// recursive formula, update registers a dependency, and track records a precedent.
    /// </summary>
    private FormulaValue2 LoadCellValue(EvalContext3 context, ArrayCellInfo sheets, int row, int column, bool probeOnly, bool update, bool track)
    {
        if (!area.wtp()) 
        {
            // Example: with wtp() false, a row that wtt rejects returns agsc before any sheet is
            // touched.
            if (!area.wtt(row))
            {
                return ErrorValue.agsc;
            }
            if (!area.wtq())
            {
                if (!area.wtj(column))
                {
                    return ErrorValue.agsc;
                }
            }
            else
            {
                column = area.wtc();
            }
        }
        else if (!area.wtq())
        {
            if (!area.wtj(column))
            {
                return ErrorValue.agsc;
            }
            row = area.wtb();
        }
        else
        {
            row = area.wtb();
            column = area.wtc();
        }
        if (sheets == null) 
        {
            if (track && context.alwv.aays == CalcTarget.Precedents)
            {
                context.alwv.aazn.afrd(context.alwt, CellArea.cblm(row, column));
            }
            if (update && context.alwv.aayr && context.adrn == ActionKind.Worksheet)
            {
                context.alwv.abai(context, context.alwt, row, column);
            }
            // While aazg is on, a value held in the filter set under the key cbjy(sheet index,
            // row, column) is returned instead of the stored cell.
            if (context.alwv.aazg) {
                long key = Cell.cbjy(context.adrp.Index, row, column);
                CellFilterSet filterSet = context.alwv.aazh;
                object cachedValue = filterSet.cellKeys[key];
                if (cachedValue != null) {
                    if (filterSet.filter.alsv()) {
                        filterSet.filter.abos(key);
                    }
                    return (FormulaValue2)cachedValue;
                }
            }
            // A missing record is an empty cell, returned as NullTypeMarker.NullRef.
            CellRecord4 record = context.alwh.Rows.chom.vyf(row, new CellRecord4(column), 4);
            if (record == null) {
                return NullTypeMarker.NullRef;
            }
            if (record.bwad == ValueKind5.Formula) {
                FormulaCell formula = (FormulaCell) record.bwae;
                // In recursive mode a formula cell may have to be calculated before its value can
                // be read.
                if (context.alwv.aazm.Recursive) {
                    int sheetIndex = context.adrp.Index;
                    // When probeOnly is set (as Evaluate calls it) and avds holds for sheetIndex,
                    // a ProxyResult is returned instead of calculating here.
                    if (probeOnly) {
                        if (formula.avds(context, sheetIndex)) {
                            return new ProxyResult(sheetIndex, formula);
                        }
                    }
                    else if (formula.avde(context, sheetIndex)) {
                        context.alwv.abaj();
                        if (formula.avdj() && context.alwv.aays == CalcTarget.Precedents) {
                            ArrayFormula arrayFormula;
                            if (formula.avdf()) {
                                arrayFormula = (ArrayFormula) formula;
                            }
                            else {
                                arrayFormula = (ArrayFormula) formula.avds(context.alwv.aayh[sheetIndex].Cells);
                            }
                            // For an array formula with a nonzero array type, the anchor is
                            // recorded as a precedent. If aazn.afqu is then set, the formula's
                            // current value is returned without calculating.
                            if (arrayFormula.GetArrayType() != 0) {
                                context.alwv.aazn.afrd(FormulaCell.avde(sheetIndex, arrayFormula.avcx), context);
                                if (context.alwv.aazn.afqu) {
                                    return formula.avdx();
                                }
                            }
                        }
                        EvalContext3 formulaContext = new EvalContext3(context);
                        formula.avds(formulaContext);
                        if (!context.alwv.aayz) {
                            // A calculated formula for which avdh holds, on a worksheet action, is
                            // registered against the calling formula cell adro.
                            if (formula.avdh() && context.adrn == ActionKind.Worksheet) {
                                context.alwv.abai(context.alwt, (FormulaCell) context.adro, context.alwt, formula);
                            }
                        }
                    }
                    else if (formula.avdl()) {
                        context.alwv.abat();
                    }

                    return formula.avdx();
                }
                // Outside recursive mode, a formula with avcz 0 returns StringValue2.bzhp, after
                // calling alww when cbjm.bjrl is set.
                if (formula.avcz == 0) {
                    if (context.alwv.aazm.cbjm.bjrl) {
                        context.alww(context.adrp, formula);
                    }
                    return StringValue2.bzhp;
                }
            }
            // Plain values are converted from the record's stored kind bwad and payload bwae.
            return ValueConverter2.ConvertTypedValue(record.bwad, record.bwae);
        }
        // This other-sheet branch repeats the steps above, with the Cells taken from aayh at index
        // bfti.
        if (context.alwv.abau((int)sheets.bfth)) 
        {
            // A sheet index past the end of aayh yields ErrorValue.agsb.
            if (sheets.bfti >= context.alwv.aayh.Count)
            {
                return ErrorValue.agsb;
            }

            if (track && context.alwv.aays == CalcTarget.Precedents)
            {
                context.alwv.aazn.afrd((int)sheets.bfti, CellArea.cblm(row, column));
            }

            if (update && context.alwv.aayr && context.adrn == ActionKind.Worksheet)
            {
                context.alwv.abai(context, (int) sheets.bfti, row, column);
            }
            Cells cells = context.alwv.aayh[(int) sheets.bfti].Cells;
            if (context.alwv.aazg) {
                long key = Cell.cbjy(cells.cbmq.Index, row, column);
                CellFilterSet filterSet = context.alwv.aazh;
                object cachedValue = filterSet.cellKeys[key];
                if (cachedValue != null) {
                    if (filterSet.filter.alsv()) {
                        filterSet.filter.abos(key);
                    }
                    return (FormulaValue2)cachedValue;
                }
            }
            CellRecord4 record = cells.Rows.chom.vyf(row, new CellRecord4(column), 4);
            if (record == null) {
                return NullTypeMarker.NullRef;
            }
            if (record.bwad == ValueKind5.Formula) {
                FormulaCell formula = (FormulaCell) record.bwae;
                if (context.alwv.aazm.Recursive) {
                    int sheetIndex = cells.cbmq.Index;
                    if (probeOnly) {
                        if (formula.avds(context, sheetIndex)) {
                            return new ProxyResult(sheetIndex, formula);
                        }
                    }
                    else if (formula.avde(context, sheetIndex)) {
                        context.alwv.abaj();
                        if (formula.avdj() && context.alwv.aays == CalcTarget.Precedents) {
                            ArrayFormula arrayFormula;
                            if (formula.avdf()) {
                                arrayFormula = (ArrayFormula) formula;
                            }
                            else {
                                arrayFormula = (ArrayFormula) formula.avds(context.alwv.aayh[sheetIndex].Cells);
                            }
                            if (arrayFormula.GetArrayType() != 0) {
                                context.alwv.aazn.afrd(FormulaCell.avde(sheetIndex, arrayFormula.avcx), context);
                                if (context.alwv.aazn.afqu) {
                                    return formula.avdx();
                                }
                            }
                        }
                        EvalContext3 formulaContext = new EvalContext3(context);
                        // When the copied context's adrp is not the target sheet, adry switches
                        // it, so the formula is calculated against its own sheet.
                        if ((object) formulaContext.adrp != cells.cbmq) {
                            formulaContext.adry(cells.cbmq);
                        }
                        formula.avds(formulaContext);
                        if (!context.alwv.aayz) {
                            if (formula.avdh() && context.adrn == ActionKind.Worksheet) {
                                context.alwv.abai(context.alwt, (FormulaCell) context.adro, cells.cbmq.Index, formula);
                            }
                        }
                    }
                    else if (formula.avdl()) {
                        context.alwv.abat();
                    }

                    return formula.avdx();
                }
                if (formula.avcz == 0) {
                    if (context.alwv.aazm.cbjm.bjrl) {
                        context.alww(cells.cbmq, formula);
                    }
                    return StringValue2.bzhp;
                }
            }
            return ValueConverter2.ConvertTypedValue(record.bwad, record.bwae);
        }
        else
        {
            // When abau rejects bfth, the value comes from sheet bfti of the external book.
            return ValueConverter2.EvaluateExternalReference(context, (int) sheets.bfth, (int) sheets.bfti, row, column, true);
        }
    }

    /// <summary>
    /// Reads the cell at (row, column) with no intersection. rowAreaCheck is passed on to
    /// EvaluateCellResult, and update registers a dependency for worksheet actions while aayr is
    /// on.
    /// </summary>
    private FormulaValue2 LoadCell(EvalContext3 context, ArrayCellInfo sheets, int row, int column, bool rowAreaCheck, bool update)
    {
        if (sheets == null)
        {
            if (update && context.alwv.aayr && context.adrn == ActionKind.Worksheet)
            {
                context.alwv.abai(context, context.alwt, row, column);
            }
            return ValueConverter2.EvaluateCellResult(context.alwh, row, column, rowAreaCheck, context);
        }
        if (context.alwv.abau((int) sheets.bfth))
        {
            if (sheets.bfti >= context.alwv.aayh.Count)
            {
                return ErrorValue.agsb;
            }
            if (update && context.alwv.aayr && context.adrn == ActionKind.Worksheet)
            {
                context.alwv.abai(context, (int) sheets.bfti, row, column);
            }
            return ValueConverter2.EvaluateCellResult(context.alwv.aayh[(int) sheets.bfti].Cells, row, column, rowAreaCheck, context);
        }
        return ValueConverter2.EvaluateExternalReference(context, (int) sheets.bfth, (int) sheets.bfti, row, column, true);
    }

    internal bool IsOutOfBounds(EvalContext3 context)
    {
        return IsAreaInvalid(area.wst(context), context);
    }

    /// <summary>
    /// Reports whether a span cannot be read. A null span is the current sheet and is valid. For
    /// spans abau accepts, the only check is that the larger of bfti and bftj lies inside aayh.
    /// External spans are invalid in ListObject actions, when the link's sheet names are missing or
    /// too few, or when a sheet in the span is not a Worksheet of the resolved workbook or, with no
    /// workbook, has no sheet cache.
    /// </summary>
    internal bool IsAreaInvalid(ArrayCellInfo sheets, EvalContext3 context)
    {
        if (sheets == null)
        {
            return false;
        }
        if (context.alwv.abau((int) sheets.bfth))
        {
            return System.Math.Max(sheets.bfti, sheets.bftj) >= context.alwv.aayh.Count;
        }
        if (context.adrn == ActionKind.ListObject)
        {
            return true;
        }
        int i;
        ExternalLink link = context.alwv.aayh.cjez()[(int) sheets.bfth];
        // The highest index num is checked first; the loop then walks the rest of the span
        // downwards and skips num.
        int num = System.Math.Max(sheets.bfti, sheets.bftj);
        if (link.GetSheetNames() == null || num >= link.GetSheetNames().Length)
        {
            return true;
        }
        Workbook workbook = link.ResolveWorkbook(context);
        if (workbook != null)
        {
            Worksheet worksheet = workbook.Worksheets[link.GetSheetNames()[num]];
            if (worksheet == null)
            {
                return true;
            }
            if (worksheet.Type != SheetType.Worksheet)
            {
                return true;
            }
        }
        else if (link.GetSheetCache(num) == null)
        {
            return true;
        }
        // The loop runs only when bftj is greater than bfti; when bfti >= bftj, only num is
        // checked.
        if (sheets.bftj > sheets.bfti)
        {
            for (i = sheets.bftj; i >= sheets.bfti; i--)
            {
                if (i != num)
                {
                    if (workbook != null)
                    {
                        Worksheet worksheet2 = workbook.Worksheets[link.GetSheetNames()[i]];
                        if (worksheet2 == null)
                        {
                            return true;
                        }
                        if (worksheet2.Type != SheetType.Worksheet)
                        {
                            return true;
                        }
                    }
                    else if (link.GetSheetCache(i) == null)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns ErrorValue.agsb for a span that cannot be read, and this expression unchanged
    /// otherwise.
    /// </summary>
    public override FormulaValue2 ToErrorIfInvalid(EvalContext3 context)
    {
        if (IsOutOfBounds(context))
        {
            return ErrorValue.agsb;
        }
        return this;
    }

    public override FormulaValue2 Normalize(EvalContext3 context)
    {
        return ToErrorIfInvalid(context);
    }

    public override bool IsSheetScoped()
    {
        return false;
    }

    /// <summary>
    /// AllowsEmpty, AllowsText and AllowsLogical share one pattern: when wto(), wtp() or wtq()
    /// holds respectively, the answer is true; otherwise it follows bqoc(compatibilityFlags).
    /// </summary>
    public override bool AllowsEmpty(EvalContext3 context, int compatibilityFlags)
    {
        if (!area.wto())
        {
            return ArrayFormulaHelpers.bqoc(compatibilityFlags);
        }
        return true;
    }

    public override bool AllowsText(EvalContext3 context, int compatibilityFlags)
    {
        if (!area.wtp())
        {
            return ArrayFormulaHelpers.bqoc(compatibilityFlags);
        }
        return true;
    }

    public override bool AllowsLogical(EvalContext3 context, int compatibilityFlags)
    {
        if (!area.wtq())
        {
            return ArrayFormulaHelpers.bqoc(compatibilityFlags);
        }
        return true;
    }

    /// <summary>
    /// In bqoc mode the key is 4294967297, whose high and low 32-bit halves are both 1. Otherwise
    /// ajor builds it from wts() and wtr().
    /// </summary>
    public override long GetSizeKey(EvalContext3 context, int compatibilityFlags)
    {
        if (ArrayFormulaHelpers.bqoc(compatibilityFlags))
        {
            return 4294967297;
        }
        return ExpressionBase2.ajor(area.wts(), area.wtr());
    }

#region Operation based on arrays

    /// <summary>
    /// Picks one cell of the area. dims is used both ways: on entry dims[0] and dims[1] hold row
    /// and column offsets, with negative ones counting from the end; on exit they hold the row and
    /// column counts, or 1 for pinned dimensions. Offsets out of range return ErrorValue.agrx. In
    /// Reference mode the result is a one-cell reference; otherwise the cell value is loaded.
    /// </summary>
    public override FormulaValue2 Offset(int[] dims, EvalContext3 context, int compatibilityFlags)
    {
        // bqoc mode and wto() areas return this expression as a 1 by 1 result.
        if (ArrayFormulaHelpers.bqoc(compatibilityFlags) || area.wto())
        {
            dims[0] = 1;
            dims[1] = 1;
            return this;
        }
        int row;
        if (area.wtp())
        {
            dims[0] = 1;
            row = area.wtb();
        }
        else
        {
            row = dims[0];
            dims[0] = area.wts();
            // Example: with wtb() 10 and wts() 5, offset -1 gives -1+5 = 4 and then row 14, while
            // offset -6 gives -1 and returns agrx. A non-negative offset of 2 gives row 12, which
            // must not exceed wtg().
            if (row < 0)
            {
                row += dims[0];
                if (row < 0)
                {
                    // dims[1] is set before returning, so the caller still gets the column count
                    // on a row error.
                    dims[1] = area.wtr();
                    return ErrorValue.agrx;
                }
                row += area.wtb();
            }
            else
            {
                row += area.wtb();
                if (row > area.wtg())
                {
                    dims[1] = area.wtr();
                    return ErrorValue.agrx;
                }
            }
        }
        int col;
        if (area.wtq())
        {
            dims[1] = 1;
            col = area.wtc();
        }
        else
        {
            col = dims[1];
            dims[1] = area.wtr();
            if (col < 0)
            {
                col += dims[1];
                if (col < 0)
                {
                    return ErrorValue.agrx;
                }
                col += area.wtc();
            }
            else
            {
                col += area.wtc();
                if (col > area.wth())
                {
                    return ErrorValue.agrx;
                }
            }
        }
        if (ArrayFormulaHelpers.bqod(compatibilityFlags) == ValueKind6.Reference)
        {
            // The one-cell copy keeps the kind and change bits and adds bit 28, so IsFlagged is
            // true on it.
            return new ReferenceExpression(area.wsw(row, col), flags | 268435456); 
        }
        // The dependency registered here is on the area's top-left cell, not on the cell that was
        // picked.
        if (context.alwv.aayr && context.adrn == ActionKind.Worksheet)
        {
            ArrayCellInfo sheets = area.wsz();
            if (sheets == null)
            {
                context.alwv.abai(context, context.alwt, area.wtb(), area.wtc());
            }
            else if (context.alwv.abau((int)sheets.bfth))
            {
                context.alwv.abai(context, (int)sheets.bfti, area.wtb(), area.wtc());
            }
        }
        return LoadCell(context, area.wst(context), row, col, true, true);
    }

    /// <summary>
    /// Works like Offset for rows only. dims[0] holds the row offset on entry and wts() on exit,
    /// and the result is a one-row reference across wtc()..wth() that carries bit 28. In bqoc mode,
    /// or when wtp() holds, the method returns this with dims[0] set to 1.
    /// </summary>
    public override FormulaValue2 OffsetRows(int[] dims, EvalContext3 context, int compatibilityFlags)
    {
        if (ArrayFormulaHelpers.bqoc(compatibilityFlags) || area.wtp()) 
        {
            dims[0] = 1;
            return this;
        }
        int row = dims[0];
        dims[0] = area.wts();
        if (row < 0)
        {
            row += dims[0];
            if (row < 0)
            {
                return ErrorValue.agrx;
            }
            row += area.wtb();
        }
        else
        {
            row += area.wtb();
            if (row > area.wtg())
            {
                return ErrorValue.agrx;
            }
        }
        return new ReferenceExpression(area.wsw(row, area.wtc(), row, area.wth()), flags | 268435456); 
    }

    /// <summary>
    /// Column counterpart of OffsetRows: dims[0] carries the column offset on entry and wtr() on
    /// exit, and the result spans rows wtb()..wtg() at a single column.
    /// </summary>
    public override FormulaValue2 OffsetColumns(int[] dims, EvalContext3 context, int compatibilityFlags)
    {
        if (ArrayFormulaHelpers.bqoc(compatibilityFlags) || area.wtq())
        {
            dims[0] = 1;
            return this;
        }
        int col = dims[0];
        dims[0] = area.wtr();
        if (col < 0)
        {
            col += dims[0];
            if (col < 0)
            {
                return ErrorValue.agrx;
            }
            col += area.wtc();
        }
        else
        {
            col += area.wtc();
            if (col > area.wth())
            {
                return ErrorValue.agrx;
            }
        }
        return new ReferenceExpression(area.wsw(area.wtb(), col, area.wtg(), col), flags | 268435456);
    }

    /// <summary>
    /// Builds a cursor over the referenced cells, trying each case in turn. bqoc mode wraps this
    /// expression. A cached cursor in sog is sliced and reused. A span that cannot be read yields
    /// an error cursor, which is also cached. Reference mode enumerates the range, a wto() area
    /// wraps its cell value, and larger areas get one cursor per sheet, combined for 3-D spans.
    /// </summary>
    public override Cursor2 GetReference(EvalContext3 context, int compatibilityFlags)
    {
        if (ArrayFormulaHelpers.bqoc(compatibilityFlags))
        {
            return new ArrayReference(this, ValueKind6.Reference, ValueKind4.Reference, false);
        }

        ArrayCellInfo sheets;
        Cursor2 cursor;
        if (ArrayFormulaHelpers.bqod(compatibilityFlags) != ValueKind6.Reference && cache != null && cache.sog != null)
        {
            cursor = cache.sog.Slice(context);
            if (cursor != null)
            {
                // A non-scalar slice still registers a range dependency for the calling formula
                // through bbmp.
                if (!cursor.IsScalar() && context.alwv.aayr && context.adrn == ActionKind.Worksheet)
                {
                    ArrayCellInfo cachedSheets = area.wst(context);
                    if (cachedSheets == null)
                    {
                        context.alwh.cbmg.beez.bbmp(((FormulaCell)context.adro).avcx, context.alwt, area.wtb(), area.wtc(), area.wtg(), area.wth());
                    }
                    else if (context.alwv.abau((int)cachedSheets.bfth))
                    {
                        context.alwh.cbmg.beez.bbmp(((FormulaCell) context.adro).avcx, (int) cachedSheets.bfti, area.wtb(), area.wtc(), area.wtg(), area.wth());
                    }
                }

                // When IsReversed is set on the cached cursor it is cleared instead of applying
                // Diagonal; otherwise the cursor goes through Diagonal.
                if (((ArgumentBase)cursor).IsReversed())
                {
                    ((ArgumentBase)cursor).IsReversed(false);
                }
                else
                {
                    cursor = cursor.Diagonal(context);
                }
                ((ArgumentBase)cursor).Prepare(context);
                return cursor;
            }
        }
        sheets = area.wst(context);
        if (IsAreaInvalid(sheets, context))
        {
            if (cache == null)
            {
                cache = new gvw();
            }
            // Both the value cache and sog receive the error, so later calls reuse this cursor
            // from sog.
            cache.soj((FormulaValue2) ErrorValue.agsb, context.adrq, (int) context.adrr);
            cursor = new ArrayReference((FormulaValue2) ErrorValue.agsb, ValueKind6.Reference, ValueKind4.Reference, false);
            cache.sog = cursor;
            return cursor;
        }
        if (ArrayFormulaHelpers.bqod(compatibilityFlags) == ValueKind6.Reference)
        {
            CellRange target = area;
            // When wst resolved a span other than the area's own wsz(), the enumerated range is
            // rebound to it through wsv.
            if ((object)sheets != area.wsz())
            {
                target = area.wsv(sheets);
            }
            return new CellRangeEnumerator(ValueKind6.Reference, ValueKind4.Reference, target);
        }

        if (context.alwv.aays == CalcTarget.Precedents)
        {
            if (sheets == null)
            {
                context.alwv.aazn.afrd(context.alwt, area.wtu());
            }
            else if (context.alwv.abau((int)sheets.bfth))
            {
                int num = sheets.bfti;
                int num2 = sheets.bftj;
                if (num == num2)
                {
                    context.alwv.aazn.afrd(num, area.wtu());
                }
                else
                {
                    // The span bounds are put in low-to-high order before each sheet is recorded
                    // as a precedent.
                    if (num > num2)
                    {
                        num2 = num;
                        num = sheets.bftj;
                    }

                    area.wtu();
                    while (num <= num2)
                    {
                        context.alwv.aazn.afrd(num, area.wtu());
                        num++;
                    }
                }
            }
        }

        if (area.wto())
        {
            if (context.alwv.aayr && context.adrn == ActionKind.Worksheet)
            {
                if (sheets == null)
                {
                    context.alwv.abai(context, context.alwt, area.wtb(), area.wtc());
                }
                else if (context.alwv.abau((int) sheets.bfth))
                {
                    context.alwv.abai(context, (int) sheets.bfti, area.wtb(), area.wtc());
                }
            }
            // In alwm mode, when wtl() or wtm() holds, Rows or Columns respectively is removed
            // from context.alws.
            if (context.alwm && context.alws != CacheKind.None)
            {
                if (area.wtl())
                {
                    context.alws &= ~CacheKind.Rows;
                }
                if (area.wtm())
                {
                    context.alws &= ~CacheKind.Columns;
                }
            }

            if (cache != null && cache.sof != null)
            {
                // A cached single value is turned into a cursor and relabelled with Reference
                // order and layout.
                Cursor2 cachedCursor = cache.sof.GetReference(context, compatibilityFlags);
                cachedCursor.SetOrder(ValueKind4.Reference);
                cachedCursor.SetLayoutKind(ValueKind6.Reference);
                return cachedCursor;
            }

            FormulaValue2 cellValue;
            // A null span, or the span that is context.alwu itself, is read from the current sheet
            // adrp.
            if (sheets == null || (object)sheets == context.alwu)
            {
                cellValue = ValueConverter2.EvaluateCellResult(context.adrp.Cells, area.wtb(), area.wtc(), true, context);
            }
            else if (context.alwv.abau((int)sheets.bfth))
            {
                cellValue = ValueConverter2.EvaluateCellResult(context.alwv.aayh[(int)sheets.bfti].Cells, area.wtb(), area.wtc(), true, context);
            }
            else
            {
                cellValue = ValueConverter2.EvaluateExternalReference(context, (int)sheets.bfth, (int)sheets.bfti, area.wtb(), area.wtc(), true);
            }
            if (cache == null)
            {
                cache = new gvw();
            }
            // The value just read is cached at the current position before it is wrapped.
            cache.soj(cellValue, context.adrq, (int)context.adrr);

            cursor = new ArrayReference(cellValue, ValueKind6.Reference, ValueKind4.Reference, false);
            return cursor;
        }
        if (context.alwv.aayr && context.adrn == ActionKind.Worksheet)
        {
            if (sheets == null || context.alwv.abau((int)sheets.bfth))
            {
                context.alwh.cbmg.beez.bbmp(((FormulaCell)context.adro).avcx, sheets == null ? context.alwt : sheets.bfti, area.wtb(), area.wtc(), area.wtg(), area.wth());
            }
        }

        // alws is saved here and passed back to alww after the cursor is built.
        CacheKind savedKind = context.alws;
        if (context.alwm)
        {
            context.alww();
        }

        if (sheets == null)
        {
            // From here on sheets is never null, because context.alwu takes the place of a null
            // span.
            sheets = context.alwu;
        }
        if (sheets.bfti == sheets.bftj)
        {
            cursor = GetSheetCursor(context, (int)sheets.bfth, (int)sheets.bfti);
        }
        else
        {
            // For a 3-D span where both wtp() and wtq() hold, each sheet adds one value to a
            // MatchCursor, and flag records whether any of those cells is in the aazh filter set.
            if (area.wtp() && area.wtq())
            {
                FormulaValue2[] array = new FormulaValue2[sheets.bftj - sheets.bfti + 1];
                bool flag = false;
                if (context.alwv.abau((int)sheets.bfth))
                {
                    for (int i = 0; i < array.Length; i++)
                    {
                        int worksheetIndex3 = sheets.bfti + i;
                        array[i] = ValueConverter2.EvaluateCellResult(context.alwv.aayh[worksheetIndex3].Cells, area.wtb(), area.wtc(), true, context);
                        if (!flag && context.alwv.aazg && context.alwv.aazh.ContainsKey(worksheetIndex3, area.wtb(), area.wtc()))
                        {
                            flag = true;
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < array.Length; j++)
                    {
                        array[j] = ValueConverter2.EvaluateExternalReference(context, (int)sheets.bfth, sheets.bfti + j, area.wtb(), area.wtc(), true);
                    }
                }
                return new MatchCursor(ValueKind6.Reference, ValueKind4.Reference, new TermList(array), true, 0, array.Length, NullTypeMarker.NullRef, 0, false, flag);
            }
            // Other 3-D areas get one cursor per sheet, combined by eiv with the area's wts() and
            // wtr().
            Cursor2[] array2 = new Cursor2[sheets.bftj - sheets.bfti + 1];
            for (int k = 0; k < array2.Length; k++)
            {
                array2[k] = GetSheetCursor(context, (int)sheets.bfth, sheets.bfti + k);
            }
            cursor = new eiv(ValueKind6.Reference, ValueKind4.Reference, array2, area.wts(), area.wtr());
        }
        
        if (context.alwm)
        {
            if (cache != null)
            {
                // The finished cursor is stored in the cache through son only in alwm mode.
                cache.son(cursor, context);
            }
            context.alww(savedKind);
        }
        return cursor;
    }

    /// <summary>
    /// Builds the cursor for one sheet. In alwm mode, cellArea is widened by the spread of
    /// context.alwr around the current position, and Rows or Columns is cleared from context.alws
    /// where wtl(), wtm(), wtj() or wtk() hold. FilterRule.bzfg then produces the cursor. Row and
    /// column handling is chosen by whether wts() or wtr() is 1.
    /// </summary>
    private Cursor2 GetSheetCursor(EvalContext3 context, int externalIndex, int sheetIndex)
    {
        CellArea cellArea = area.wtu();
        if (area.wts() == 1)
        {
            if (context.alwm)
            {
                if (area.wtl())
                {
                    context.alws &= ~CacheKind.Rows;
                }
                if (area.wtf())
                {
                    if (!area.wtk())
                    {
                        context.alws &= ~CacheKind.Columns;
                        // Example: alwr.EndColumn 9 with context.adrr 4 extends EndColumn by 5.
                        cellArea.EndColumn += context.alwr.EndColumn - context.adrr;
                    }
                }
                else
                {
                    cellArea.StartColumn += context.alwr.StartColumn - context.adrr;
                    if (area.wtk())
                    {
                        context.alws &= ~CacheKind.Columns;
                    }
                    else
                    {
                        cellArea.EndColumn += context.alwr.EndColumn - context.adrr;
                    }
                }
            }

            // A one-row area that cblm() accepts is read as one value in an ArrayReference instead
            // of a filtered cursor.
            if (cellArea.cblm())
            {
                bool cached = false;
                FormulaValue2 cellValue;
                if (context.alwv.abau(externalIndex))
                {
                    cellValue = ValueConverter2.EvaluateCellResult(context.alwv.aayh[sheetIndex].Cells, cellArea.StartRow, cellArea.StartColumn, true, context);
                    if (!cached && context.alwv.aazg && context.alwv.aazh.ContainsKey(sheetIndex, cellArea.StartRow, cellArea.StartColumn))
                    {
                        cached = true;
                    }
                }
                else
                {
                    cellValue = ValueConverter2.EvaluateExternalReference(context, externalIndex, sheetIndex, cellArea.StartRow, cellArea.StartColumn, true);
                }
                return new ArrayReference(cellValue, ValueKind6.Reference, ValueKind4.Reference, cached);
            }
            return FilterRule.bzfg(context, externalIndex, sheetIndex, cellArea, area, false);
        }

        if (area.wtr() == 1)
        {
            if (context.alwm)
            {
                if (area.wtm())
                {
                    context.alws &= ~CacheKind.Columns;
                }
                if (area.wte())
                {
                    if (!area.wtj())
                    {
                        context.alws &= ~CacheKind.Rows;
                        // EndRow is recomputed from wtg() rather than added to: for example, wtg()
                        // 20, alwr.EndRow 15 and adrq 10 give 25.
                        cellArea.EndRow = area.wtg() + context.alwr.EndRow - context.adrq;
                    }
                }
                else
                {
                    // Example: wtb() 3, alwr.StartRow 8 and adrq 10 give StartRow 1.
                    cellArea.StartRow = area.wtb() + context.alwr.StartRow - context.adrq;
                    if (area.wtj())
                    {
                        context.alws &= ~CacheKind.Rows;
                    }
                    else
                    {
                        cellArea.EndRow = area.wtg() + context.alwr.EndRow - context.adrq;
                    }
                }
            }

            return FilterRule.bzfg(context, externalIndex, sheetIndex, cellArea, area, false);
        }

        // Areas with more than one row and column apply both the row widening and the column
        // widening.
        if (context.alwm)
        {
            if (area.wte())
            {
                if (!area.wtj())
                {
                    context.alws &= ~CacheKind.Rows;
                    cellArea.EndRow = area.wtg() + context.alwr.EndRow - context.adrq;
                }
            }
            else
            {
                cellArea.StartRow = area.wtb() + context.alwr.StartRow - context.adrq;
                if (area.wtj())
                {
                    context.alws &= ~CacheKind.Rows;
                }
                else
                {
                    cellArea.EndRow = area.wtg() + context.alwr.EndRow - context.adrq;
                }
            }

            if (area.wtf())
            {
                if (!area.wtk())
                {
                    context.alws &= ~CacheKind.Columns;
                    cellArea.EndColumn += context.alwr.EndColumn - context.adrr;
                }
            }
            else
            {
                cellArea.StartColumn += context.alwr.StartColumn - context.adrr;
                if (area.wtk())
                {
                    context.alws &= ~CacheKind.Columns;
                }
                else
                {
                    cellArea.EndColumn += context.alwr.EndColumn - context.adrr;
                }
            }
        }
        return FilterRule.bzfg(context, externalIndex, sheetIndex, cellArea, area, false);
    }

    /// <summary>
    /// Builds a cursor of relOp results over the referenced cells, following GetReference. A span
    /// that cannot be read caches the error and broadcasts relOp applied to it over wts() by wtr()
    /// cells. wto() areas go to GetCellOperand; other areas build one operand per sheet, and a 3-D
    /// span combines them in a MatrixRange.
    /// </summary>
    public Cursor2 GetOperand(EvalContext3 context, CellAccumulator relOp, int options)
    {
        ArrayCellInfo sheets = this.area.wst(context);
        if (IsAreaInvalid(sheets, context))
        {
            if (cache == null)
            {
                cache = new gvw();
            }
            cache.soj((FormulaValue2) ErrorValue.agsb, context.adrq, (int) context.adrr);
            return new BroadcastArray((FormulaValue2) BoolValue.Of(relOp.rxf((FormulaValue2) ErrorValue.agsb)), ValueKind6.Value, ValueKind4.Operator, this.area.wts(), this.area.wtr());
        }
        if (this.area.wto())
        {
            if (sheets == null)
            {
                // A null span uses context.alwv.aayw as the book index and the current sheet alwt.
                return GetCellOperand(context, context.alwv.aayw, context.alwt, relOp, options);
            }
            return GetCellOperand(context, (int) sheets.bfth, (int) sheets.bfti, relOp, options);
        }
        if (context.alwv.aayr && context.adrn == ActionKind.Worksheet)
        {
            if (sheets == null || context.alwv.abau((int)sheets.bfth))
            {
                context.alwh.cbmg.beez.bbmp(((FormulaCell)context.adro).avcx, sheets == null ? context.alwt : sheets.bfti, this.area.wtb(), this.area.wtc(), this.area.wtg(), this.area.wth());
            }
        }
        // alws is saved before alww() and passed back on every exit below, including the early
        // null return.
        CacheKind savedKind = context.alws;
        if (context.alwm)
        {
            context.alww();
        }

        if (sheets == null)
        {
            sheets = context.alwu;
        }
        if (sheets.bfti == sheets.bftj)
        {
            Cursor2 single = GetSheetOperand(context, (int)sheets.bfth, (int)sheets.bfti, relOp, options);
            if (context.alwm)
            {
                context.alww(savedKind);
            }
            return single;
        }

        Cursor2[] array = new Cursor2[sheets.bftj - sheets.bfti + 1];
        for (int i = 0; i < array.Length; i++)
        {
            Cursor2 item = GetSheetOperand(context, (int)sheets.bfth, sheets.bfti + i, relOp, options);
            // A null operand for any sheet makes the whole 3-D operand null.
            if (item == null)
            {
                if (context.alwm)
                {
                    context.alww(savedKind);
                }
                return null;
            }
            array[i] = item;
        }
        FormulaValue2 defaultValue;
        // The MatrixRange default is relOp.rxh() unless CellEntry2.IsEmptyMask(options) holds, in
        // which case it is BoolValue.FalseInstance.
        if (!CellEntry2.IsEmptyMask(options))
        {
            defaultValue = relOp.rxh();
        }
        else
        {
            defaultValue = BoolValue.FalseInstance;
        }
        MatrixRange matrix = new MatrixRange(ValueKind6.Value, ValueKind4.Matrix, array, defaultValue);
        if (context.alwm)
        {
            context.alww(savedKind);
        }
        return matrix;
    }

    /// <summary>
    /// Applies relOp to one cell. The value comes from the cache's sof when there is one. Otherwise
    /// it is read, recorded as a precedent for books that abau accepts, and cached at the current
    /// position. The options bits then choose the form of the result.
    /// </summary>
    private Cursor2 GetCellOperand(EvalContext3 context, int externalIndex, int sheetIndex, CellAccumulator relOp, int options)
    {
        if (context.alwv.aayr && context.adrn == ActionKind.Worksheet && context.alwv.abau(externalIndex))
        {
            context.alwv.abai(context, sheetIndex, area.wtb(), area.wtc());
        }
        if (context.alwm && context.alws != CacheKind.None)
        {
            if (area.wtl()) 
            {
                context.alws &= ~CacheKind.Rows;
            }
            if (area.wtm()) 
            {
                context.alws &= ~CacheKind.Columns;
            }                
        }

        FormulaValue2 cellValue;
        if (cache != null && cache.sof != null)
        {
            // GetTarget is applied twice: once to reach the cached value and once more to resolve
            // what that value refers to.
            cellValue = cache.sof.GetTarget(context).GetTarget(context);
        }
        else
        {
            if (context.alwv.abau(externalIndex))
            {
                cellValue = ValueConverter2.EvaluateCellResult(context.alwv.aayh[sheetIndex].Cells, area.wtb(), area.wtc(), true, context);
                if (context.alwv.aays == CalcTarget.Precedents)
                {
                    context.alwv.aazn.afrd(sheetIndex, CellArea.cblm(area.wtb(), area.wtc()));
                }
            }
            else
            {
                cellValue = ValueConverter2.EvaluateExternalReference(context, externalIndex, sheetIndex, area.wtb(), area.wtc(), true);
            }
            if (cache == null)
            {
                cache = new gvw();
            }
            cache.soj(cellValue, context.adrq, (int)context.adrr);
            // The cache keeps the value as read; only the local copy is resolved through
            // GetTarget.
            cellValue = cellValue.GetTarget(context);
        }

        // Bits 16 or 32 keep the value only if its kind equals relOp.rxf() and relOp.rxf(value)
        // accepts it. Bit 64 keeps it when rxh(value) >= 0, and bit 128 when rxh(value) <= 0.
        // Rejected values become relOp.rxh(). Without these bits the result is the boolean from
        // relOp.rxf(value).
        if ((options & 48) != 0)
        {
            return new ArrayReference(cellValue.GetValueKind() == relOp.rxf() && relOp.rxf(cellValue) ? cellValue : relOp.rxh(), ValueKind6.Value, ValueKind4.Operator, false);
        }
        if ((options & 64) != 0)
        {
            return new ArrayReference(cellValue.GetValueKind() == relOp.rxf() && relOp.rxh(cellValue) >= 0 ? cellValue : relOp.rxh(), ValueKind6.Value, ValueKind4.Operator, false);
        }
        if ((options & 128) != 0)
        {
            return new ArrayReference(cellValue.GetValueKind() == relOp.rxf() && relOp.rxh(cellValue) <= 0 ? cellValue : relOp.rxh(), ValueKind6.Value, ValueKind4.Operator, false);
        }
        return new ArrayReference((FormulaValue2) BoolValue.Of(relOp.rxf(cellValue)), ValueKind6.Value, ValueKind4.Operator, false);
    }

    /// <summary>
    /// Per-sheet counterpart of GetSheetCursor. It records rg as a precedent, widens rg in alwm
    /// mode in the same way, sends one-row areas that cblm() accepts to GetCellOperand, and sends
    /// every other area to CellEntry2.ResolveInArea.
    /// </summary>
    private Cursor2 GetSheetOperand(EvalContext3 context, int externalIndex, int sheetIndex, CellAccumulator relOp, int options)
    {
        CellArea rg = area.wtu();
        if (context.alwv.aays == CalcTarget.Precedents && context.alwv.abau(externalIndex))
        {
            context.alwv.aazn.afrd(sheetIndex, rg);
        }

        if (area.wts() == 1)
        {
            if (context.alwm)
            {
                if (area.wtl())
                {
                    context.alws &= ~CacheKind.Rows;
                }
                if (area.wtf())
                {
                    if (!area.wtk())
                    {
                        context.alws &= ~CacheKind.Columns;
                        rg.EndColumn += context.alwr.EndColumn - context.adrr;
                    }
                }
                else
                {
                    rg.StartColumn += context.alwr.StartColumn - context.adrr;
                    if (area.wtk())
                    {
                        context.alws &= ~CacheKind.Columns;
                    }
                    else
                    {
                        rg.EndColumn += context.alwr.EndColumn - context.adrr;
                    }
                }
            }
            
            if (rg.cblm())
            {
                return GetCellOperand(context, externalIndex, sheetIndex, relOp, options);
            }
            return CellEntry2.ResolveInArea(relOp, context, externalIndex, sheetIndex, rg, area, options);
        }

        if (area.wtr() == 1)
        {
            if (context.alwm)
            {
                if (area.wtm())
                {
                    context.alws &= ~CacheKind.Columns;
                }
                if (area.wte())
                {
                    if (!area.wtj())
                    {
                        context.alws &= ~CacheKind.Rows;
                        // Example: wtg() 20, alwr.EndRow 15 and adrq 10 set EndRow to 25.
                        rg.EndRow = area.wtg() + context.alwr.EndRow - context.adrq;
                    }
                }
                else
                {
                    rg.StartRow = area.wtb() + context.alwr.StartRow - context.adrq;
                    if (area.wtj()) 
                    {
                        context.alws &= ~CacheKind.Rows;
                    }
                    else
                    {
                        rg.EndRow = area.wtg() + context.alwr.EndRow - context.adrq;
                    }
                }
            }

            return CellEntry2.ResolveInArea(relOp, context, externalIndex, sheetIndex, rg, area, options);
        }

        if (context.alwm)
        {
            if (area.wte())
            {
                if (!area.wtj())
                {
                    context.alws &= ~CacheKind.Rows;
                    rg.EndRow = area.wtg() + context.alwr.EndRow - context.adrq;
                }
            }
            else
            {
                rg.StartRow = area.wtb() + context.alwr.StartRow - context.adrq;
                if (area.wtj())
                {
                    context.alws &= ~CacheKind.Rows;
                }
                else
                {
                    rg.EndRow = area.wtg() + context.alwr.EndRow - context.adrq;
                }                
            }

            if (area.wtf())
            {
                if (!area.wtk())
                {
                    context.alws &= ~CacheKind.Columns;
                    rg.EndColumn += context.alwr.EndColumn - context.adrr;
                }
            }
            else
            {
                rg.StartColumn += context.alwr.StartColumn - context.adrr;
                if (area.wtk()) 
                {
                    context.alws &= ~CacheKind.Columns;
                }
                else
                {
                    rg.EndColumn += context.alwr.EndColumn - context.adrr;
                }                           
            } 
        }
        return CellEntry2.ResolveInArea(relOp, context, externalIndex, sheetIndex, rg, area, options);
    }

    /// <summary>
    /// Without FormatOptions the area writes itself through wsu; with options it uses wsv.
    /// </summary>
    public override void AppendTo(StringBuilder builder, FormatOptions options)
    {
        if (options == null)
        {
            area.wsu(builder);
        }
        else
        {
            area.wsv(builder, options);
        }
    }
#endregion
}
