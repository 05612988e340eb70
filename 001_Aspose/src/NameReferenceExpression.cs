/*
 * Represents a reference to a defined name inside a parsed formula, and resolves it lazily to the
 * expression the name stands for. The resolved definition is written to nameInfo.expression, so
 * later calls find it there. ResolveDefinition and GetValueType fill it by parsing nameInfo.data,
 * while ResolveExternalName takes it from a linked workbook. Bits 17, 18 and 19 on the record
 * steer the outcome toward InvalidName, no value or a type-mismatch mark. Most evaluation methods
 * pass through ResolveTarget and forward to the resolved expression, and an optional CalcCache
 * keeps the last final value. During each name evaluation the record is pushed on the session and
 * InNameEvaluation is set, then both are restored in reverse order.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Text;

internal sealed class NameReferenceExpression : ExpressionBase2
{
    /// <summary>
    /// Holds either the Aspose.Cells.Name or the CellFormulaRecord given to the constructor. The
    /// sheet-scoped and plain paths cast it back to Name, and IsSameName compares it by reference.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private object source;

    /// <summary>
    /// Supplies the expression, data, text, entryIndex and flag bits that drive resolution. Writing
    /// its expression field stores the resolved definition for later calls.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private NameRecord2 nameInfo;

    /// <summary>
    /// Encodes the kind of name: 0 for a plain name, -(sheetIndex + 1) for a sheet-scoped name and
    /// externIndex + 1 for an external one. So sheet 0 gives -1 and extern entry 0 gives 1, and the
    /// code decodes these with -nameIndex - 1 and nameIndex - 1.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int nameIndex;

    /// <summary>
    /// Holds the scope given at construction. ResetScope overwrites it with ValueKind6.Mult, and
    /// external lookups pass it to the temporary reference they build.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ValueKind6 scope;

    /// <summary>
    /// Holds the last value from ResolveFinalValue. It stays null unless EnsureCache creates it,
    /// which happens only for names that IsVolatile reports as volatile.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private CalcCache valueCache;

    /// <summary>
    /// A sheetIndex of -1 or less leaves nameIndex at 0, which is a plain name; sheetIndex 2 stores
    /// -3.
    /// </summary>
    public NameReferenceExpression(ValueKind6 kind, Aspose.Cells.Name name, int sheetIndex)
    {
        scope = kind;
        source = name;
        nameInfo = name.Record;
        if (sheetIndex > -1)
        {
            nameIndex = -sheetIndex - 1;
        }
    }

    /// <summary>
    /// Here externIndex 0 stores 1, and that value minus 1 later indexes the external sheet list in
    /// ResolveExternalName.
    /// </summary>
    public NameReferenceExpression(ValueKind6 kind, CellFormulaRecord record, int externIndex)
    {
        scope = kind;
        source = record;
        nameInfo = record.Data;
        nameIndex = externIndex + 1;
    }

    /// <summary>
    /// Leaves every field at its default; CloneWithCache fills them in.
    /// </summary>
    private NameReferenceExpression()
    {
    }

    public override FormulaValue2 CloneWithCache(int flags)
    {
        // With a locked cache, the same instance and cache are returned instead of a copy.
        if (valueCache != null && valueCache.IsLocked)
        {
            return this;
        }
        NameReferenceExpression copy = new NameReferenceExpression();
        copy.scope = scope;
        copy.source = source;
        copy.nameInfo = nameInfo;
        copy.nameIndex = nameIndex;
        // nameIndex is copied, so the copy keeps the same scoped, external or plain paths. The
        // cache is carried over only when flags is nonzero.
        if (flags != 0 && valueCache != null)
        {
            copy.valueCache = valueCache.Clone(flags);
        }
        return copy;
    }

    public override void ClearCache()
    {
        if (valueCache != null)
        {
            valueCache.Clear();
        }
    }

    public bool IsExternalReference()
    {
        return nameIndex > 0;
    }

    public NameRecord2 GetNameInfo()
    {
        return nameInfo;
    }

    [SpecialName]
    public override ValueKind4 GetExpressionKind()
    {
        return ValueKind4.Name;
    }

    [SpecialName]
    public override object GetNameSource()
    {
        return source;
    }

    [SpecialName]
    public override ValueKind6 GetScope()
    {
        return scope;
    }

    internal int GetNameIndex()
    {
        return nameIndex;
    }

    public override object EvaluateObject(EvalContext3 context)
    {
        // If ResolveTarget gives back this same instance, there is nothing further to evaluate, so
        // null is returned instead of recursing into itself.
        FormulaValue2 target = ResolveTarget(context);
        if ((object)target != this)
        {
            return target.EvaluateObject(context);
        }
        return null;
    }

    public override Token2 ToFormulaToken(EvalContext2 context)
    {
        if (nameIndex > 0)
        {
            // The positive index is reduced by 1 back to the extern entry, and both the index and
            // the name text are narrowed to short.
            return CellRefFactory.CreateExternalLiteralRef(RefFactory.FromIndex((short)(nameIndex - 1)), nameInfo.text);
        }
        // For a sheet-scoped name, -nameIndex - 1 recovers the sheet index (-3 gives sheet 2), and
        // the text comes from the Name itself.
        if (nameIndex < 0)
        {
            return CellRefFactory.CreateExternalLiteralRef(RefFactory.FromIndex((short)(-nameIndex - 1)), ((Aspose.Cells.Name)source).GetNameText());
        }
        return CellRefFactory.CreateLiteralRef(((Aspose.Cells.Name)source).GetNameText());
    }

    public override ValueKind6 GetReferencedExpression(EvalContext3 context)
    {
        // Prefers the stored definition; otherwise ResolveDefinition parses it and may store it
        // first.
        if (nameInfo.expression != null)
        {
            return nameInfo.expression.GetReferencedExpression(context);
        }
        return ResolveDefinition(context).GetReferencedExpression(context);
    }

    public override bool IsReferenceToNone(EvalContext3 context)
    {
        return ResolveDefinition(context).IsReferenceToNone(context);
    }

    public override CacheKind EvaluateValue(EvalContext3 context, bool flag)
    {
        // ResolveDefinition sets bit 18 when the definition's value type is none of Reference,
        // Area, Value or VTypeMismatch, and such names yield no value.
        if (nameInfo.IsBit18())
        {
            return CacheKind.None;
        }
        if (nameInfo.expression != null)
        {
            return nameInfo.expression.EvaluateValue(context, flag);
        }
        // The record stays pushed on the session only while the definition is evaluated, and is
        // popped before returning.
        FormulaValue2 definition = ResolveDefinition(context);
        context.Session.Push(nameInfo);
        CacheKind result = definition.EvaluateValue(context, flag);
        context.Session.Pop();
        return result;
    }

    public override bool TryAssignValue(EvalContext3 context, int row, int column, bool flag)
    {
        // Names with bit 18 only drop their cached value and report success. Names without a
        // resolved expression have nothing to update and also succeed.
        if (nameInfo.IsBit18())
        {
            if (valueCache != null)
            {
                valueCache.Value = null;
            }
            return true;
        }
        if (nameInfo.expression == null)
        {
            return true;
        }
        // The cache is updated only after the resolved expression accepts the assignment. On
        // refusal the cache is left as it is and false is returned.
        if (nameInfo.expression.TryAssignValue(context, row, column, flag))
        {
            if (valueCache != null)
            {
                valueCache.Update(context, row, column, flag);
            }
            return true;
        }
        return false;
    }

    public override bool IsErrorValue(EvalContext3 context, bool flag)
    {
        if (nameInfo.expression != null)
        {
            return nameInfo.expression.IsErrorValue(context, flag);
        }
        return ResolveDefinition(context).IsErrorValue(context, flag);
    }

    public override void ResetScope()
    {
        scope = ValueKind6.Mult;
    }

    [SpecialName]
    public override bool IsArray()
    {
        return false;
    }

    [SpecialName]
    public override bool IsScalar()
    {
        return true;
    }

    [SpecialName]
    public override byte GetTokenCode()
    {
        // Any scoped or external reference (nonzero nameIndex) gets code 57; plain names get 35.
        if (nameIndex != 0)
        {
            return 57;
        }
        return 35;
    }

    [SpecialName]
    public override bool IsVolatile()
    {
        // Names whose record is not PrefixAKind count as volatile, and only these get a CalcCache
        // in EnsureCache.
        return !nameInfo.IsPrefixAKind();
    }

    public override void EnsureCache(int flags)
    {
        if (!nameInfo.IsPrefixAKind() && valueCache == null)
        {
            valueCache = new CalcCache();
        }
    }

    public override bool TryRefreshValue(EvalContext3 context, int mode)
    {
        // The resolved expression is refreshed only for names without bit 18 that are already
        // resolved and not PrefixAKind. If that refresh fails, false is returned and the cache is
        // not invalidated.
        if (!nameInfo.IsBit18() && nameInfo.expression != null && !nameInfo.IsPrefixAKind() && !nameInfo.expression.TryRefreshValue(context, mode))
        {
            return false;
        }
        if (valueCache != null)
        {
            valueCache.Invalidate();
        }
        return true;
    }

    [SpecialName]
    public override CalcCache GetValueCache()
    {
        return valueCache;
    }

    [SpecialName]
    public override void SetValueCache(CalcCache cache)
    {
        valueCache = cache;
    }

    public override FormulaValue2 ResolveFinalValue(EvalContext3 context)
    {
        // Until the cache is invalidated or cleared, a stored value skips all resolution below.
        if (valueCache != null && valueCache.Value != null)
        {
            return valueCache.Value;
        }
        FormulaValue2 result = ResolveTarget(context);
        // When ResolveTarget returns this instance, no further resolution is attempted, and this
        // instance itself is cached and returned.
        if ((object)result != this)
        {
            result = AdjustSheetReference(result, context);
            // Names with bit 17 become ErrorValue.InvalidName even after a target was found.
            if (nameInfo.IsBit17())
            {
                result = ErrorValue.InvalidName;
            }
            else
            {
                // Scalar results are resolved with the record pushed and InNameEvaluation set.
                // Both are restored in reverse order, so the caller sees its earlier state again.
                if (result.IsScalar())
                {
                    context.Session.Push(nameInfo);
                    bool inNameEvaluation = context.InNameEvaluation;
                    context.InNameEvaluation = true;
                    result = ValueConverter2.ResolveChainBrent(result, context);
                    context.InNameEvaluation = inNameEvaluation;
                    context.Session.Pop();
                    // When dependencies are tracked, the definition is refreshed in mode 1 after
                    // evaluation.
                    if (context.Session.TrackDependencies && nameInfo.expression != null)
                    {
                        nameInfo.expression.TryRefreshValue(context, 1);
                    }
                }
                if (result.IsCellReference())
                {
                    // A multi-valued cell reference is narrowed to SSeq only at the outer level of
                    // an FX action, not while another name is being evaluated.
                    if (result.GetScope() == ValueKind6.Mult && !context.InNameEvaluation && context.Action == ActionKind.FX)
                    {
                        result = ((ReferenceExpression)(object)result).WithKind(ValueKind6.SSeq);
                    }
                    if (context.Session.TrackDependencies)
                    {
                        result.TryRefreshValue(context, 1);
                    }
                }
                // The result's own ResolveFinalValue runs last, so chains of names or references
                // are followed to their end before anything is cached.
                result = result.ResolveFinalValue(context);
            }
        }
        if (valueCache != null)
        {
            valueCache.Value = result;
        }
        return result;
    }

    public override FormulaValue2 ResolveTarget(EvalContext3 context)
    {
        // Unresolved names go through ResolveDefinition, which parses the stored definition.
        if (nameInfo.expression == null)
        {
            return ResolveDefinition(context);
        }
        // An external name whose stored expression is an error is looked up again in the linked
        // workbook. If that workbook lacks the name, null comes back and the stored error is
        // returned without a refresh.
        if (nameIndex > 0 && nameInfo.expression.IsError())
        {
            FormulaValue2 external = ResolveExternalName(context, allowMissing: true);
            if (external != null)
            {
                return external;
            }
        }
        else if (nameInfo.expression.TryRefreshValue(context, 0) && valueCache != null)
        {
            // A successful mode-0 refresh of the definition means the cached final value may be
            // stale, so the cache is invalidated.
            valueCache.Invalidate();
        }
        return nameInfo.expression;
    }

    public override FormulaValue2 GetReferenceTarget(EvalContext3 context)
    {
        return ResolveTarget(context);
    }

    private FormulaValue2 AdjustSheetReference(FormulaValue2 value, EvalContext3 context)
    {
        // Only cell references from non-external names with entryIndex above 0 are rebased. Both
        // ends must carry sheet index 65534, and the link at ExternalIndex must report
        // AddInKind.Same. The area is then moved to the sheet MapSheetIndex gives for entryIndex -
        // 1, so entryIndex 3 maps sheet 2.
        if (value.IsCellReference() && !IsExternalReference() && nameInfo.entryIndex > 0)
        {
            CellRange area = ((ReferenceExpression)(object)value).GetArea();
            ArrayCellInfo info = area.GetCellInfo();
            if (info != null && info.FirstSheetIndex == 65534 && info.LastSheetIndex == 65534 && context.Session.Worksheets.GetExternalLinks()[info.ExternalIndex].GetSourceKind() == AddInKind.Same)
            {
                return new ReferenceExpression(GetScope(), area.WithSheet(context.Session.MapSheetIndex(nameInfo.entryIndex - 1)));
            }
        }
        return value;
    }

    /// <summary>
    /// Each positional or indexed query resolves the target again and forwards to it; none of these
    /// methods keeps state of its own.
    /// </summary>
    public override bool EvaluateAt(EvalContext3 context, int index)
    {
        return ResolveTarget(context).EvaluateAt(context, index);
    }

    public override bool IsEqualAt(EvalContext3 context, int index)
    {
        return ResolveTarget(context).IsEqualAt(context, index);
    }

    public override bool IsBlankAt(EvalContext3 context, int index)
    {
        return ResolveTarget(context).IsBlankAt(context, index);
    }

    public override long GetLongAt(EvalContext3 context, int index)
    {
        return ResolveTarget(context).GetLongAt(context, index);
    }

    public override FormulaValue2 EvaluateIndexed(int[] indexes, EvalContext3 context, int flags)
    {
        return ResolveTarget(context).EvaluateIndexed(indexes, context, flags);
    }

    public override FormulaValue2 IsEqualIndexed(int[] indexes, EvalContext3 context, int flags)
    {
        return ResolveTarget(context).IsEqualIndexed(indexes, context, flags);
    }

    public override FormulaValue2 IsBlankIndexed(int[] indexes, EvalContext3 context, int flags)
    {
        return ResolveTarget(context).IsBlankIndexed(indexes, context, flags);
    }

    public override Cursor2 GetReferenceAt(EvalContext3 context, int flags)
    {
        // In an array context with the array flag set, this reference itself is wrapped as a
        // multi-valued ArrayReference instead of being resolved. The same happens when the target
        // is an error on a PrefixBKind record.
        if (context.IsArrayContext && ArrayFormulaHelpers.ArrayFlag(flags))
        {
            return new ArrayReference(this, ValueKind6.Mult, ValueKind4.Name, false);
        }
        FormulaValue2 target = ResolveTarget(context);
        if (target.IsError() && nameInfo.IsPrefixBKind())
        {
            return new ArrayReference(this, ValueKind6.Mult, ValueKind4.Name, false);
        }
        // The lowest flag bit is set for the target's call. A cursor of kind Value that is not
        // explicit is then widened to Mult.
        Cursor2 cursor = target.GetReferenceAt(context, flags | 1);
        if (cursor.GetKind() == ValueKind6.Value && !cursor.IsExplicit())
        {
            cursor.SetKind(ValueKind6.Mult);
        }
        return cursor;
    }

    private FormulaValue2 ResolveDefinition(EvalContext3 context)
    {
        // A stored definition is returned as is. The work below runs again on every call that
        // finds no stored expression.
        if (nameInfo.expression != null)
        {
            return nameInfo.expression;
        }
        FormulaValue2 result = null;
        AccessKind accessKind;
        bool inNameEvaluation;
        FormulaValue2 target;
        if (nameIndex > 0)
        {
            // External names come from the linked workbook, falling back to the stored tokens when
            // the name cannot be found there.
            result = ResolveExternalName(context, allowMissing: false);
        }
        else
        {
            // Records with bit 17, and records for which NeedsRecalc holds, are stored as
            // InvalidName with both references set to Error, so later calls return the error at
            // once.
            if (nameInfo.IsBit17() || nameInfo.NeedsRecalc((EvalContext2)context))
            {
                result = ErrorValue.InvalidName;
                nameInfo.expression = result;
                nameInfo.SetBothReferences(CacheKind.Error);
                return result;
            }
            // Parsing runs with errors suppressed and the record pushed; the saved flags are
            // restored before the result is checked.
            context.Session.Push(nameInfo);
            bool suppressErrors = context.SuppressErrors;
            bool wasInNameEvaluation = context.InNameEvaluation;
            context.SuppressErrors = true;
            context.InNameEvaluation = true;
            result = FormulaParser.Parse((EvalContext2)context, nameInfo.data, 0, -1, false);
            context.SuppressErrors = suppressErrors;
            context.InNameEvaluation = wasInNameEvaluation;
            context.Session.Pop();
            // A failed parse is stored as InvalidName in the same way.
            if (result == null)
            {
                result = ErrorValue.InvalidName;
                nameInfo.expression = result;
                nameInfo.SetBothReferences(CacheKind.Error);
                return result;
            }
        }
        // Records that already have bit 18 skip the classification and return the parsed result
        // without storing it.
        if (!nameInfo.IsBit18())
        {
            context.Session.Push(nameInfo);
            result = AdjustSheetReference(result, context);
            // The value type is read after AdjustSheetReference, with the record pushed.
            accessKind = result.GetValueType(context, ArrayFormulaHelpers.ArrayFlag(ValueKind6.Mult));
            context.Session.Pop();
            switch (accessKind)
            {
                // Any type other than Reference, Area, Value or VTypeMismatch sets bit 18 and
                // stores nothing. EvaluateValue then yields CacheKind.None, and GetValueType
                // reports Circular.
                default:
                    nameInfo.SetBothReferences(CacheKind.None);
                    nameInfo.SetBit18(true);
                    break;
                // References and areas are stored as they stand.
                case AccessKind.Reference:
                case AccessKind.Area:
                    nameInfo.SetBothReferences(CacheKind.None);
                    nameInfo.expression = result;
                    break;
                case AccessKind.Value:
                case AccessKind.VTypeMismatch:
                    // Value results of records with bit 17 become InvalidName.
                    if (nameInfo.IsBit17())
                    {
                        result = ErrorValue.InvalidName;
                    }
                    else
                    {
                        context.Session.Push(nameInfo);
                        inNameEvaluation = context.InNameEvaluation;
                        context.InNameEvaluation = true;
                        // With KeepReferences, a different reference target is returned directly.
                        // The break leaves the switch before that target is stored and before bit
                        // 19 is set, so the next call resolves again.
                        if (context.Session.KeepReferences)
                        {
                            target = result.GetReferenceTarget(context);
                            if ((object)target != result)
                            {
                                result = target;
                                context.InNameEvaluation = inNameEvaluation;
                                context.Session.Pop();
                                break;
                            }
                        }
                        else
                        {
                            // Otherwise the value chain is followed through names, and the outcome
                            // is rebased with AdjustSheetReference.
                            result = AdjustSheetReference(ValueConverter2.ResolveChainViaNames(result, context), context);
                        }
                        context.InNameEvaluation = inNameEvaluation;
                        context.Session.Pop();
                    }
                    nameInfo.expression = result;
                    // VTypeMismatch still stores the result, but also sets bit 19.
                    if (accessKind == AccessKind.VTypeMismatch)
                    {
                        nameInfo.SetBit19(true);
                    }
                    break;
            }
        }
        // Results other than Reference expressions have ResetScope called on them before being
        // returned.
        if (result.GetExpressionKind() != ValueKind4.Reference)
        {
            result.ResetScope();
        }
        return result;
    }

    public override AccessKind GetValueType(EvalContext3 context, int flags)
    {
        // Checks run in order: bit 17 reports Value, bit 18 reports Circular, and a stored
        // definition answers for itself.
        if (nameInfo.IsBit17())
        {
            return AccessKind.Value;
        }
        if (nameInfo.IsBit18())
        {
            return AccessKind.Circular;
        }
        if (nameInfo.expression != null)
        {
            return nameInfo.expression.GetValueType(context, flags);
        }
        // When NeedsRewrite holds, an error is stored without parsing. External names whose link
        // source kind is not the default AddInKind get InvalidReference; all others get
        // InvalidName.
        if (nameInfo.NeedsRewrite(context.Session.Worksheets))
        {
            if (nameIndex > 0 && ((CellFormulaRecord)source).GetExternalLink().GetSourceKind() != default(AddInKind))
            {
                nameInfo.expression = ErrorValue.InvalidReference;
            }
            else
            {
                nameInfo.expression = ErrorValue.InvalidName;
            }
            return AccessKind.Value;
        }
        if (nameIndex > 0)
        {
            return ResolveExternalName(context, allowMissing: false).GetValueType(context, flags);
        }
        // Local names are parsed here with the same suppressed-error setup as in
        // ResolveDefinition, but only the type is returned and a valid parse is not stored.
        context.Session.Push(nameInfo);
        bool suppressErrors = context.SuppressErrors;
        bool inNameEvaluation = context.InNameEvaluation;
        context.SuppressErrors = true;
        context.InNameEvaluation = true;
        FormulaValue2 parsed = FormulaParser.Parse((EvalContext2)context, nameInfo.data, 0, -1, false);
        // A failed parse is stored as InvalidName and reports Value. So is a parse whose name
        // source is this reference's own source, which keeps the name from being followed into
        // itself.
        if (parsed == null || parsed.GetNameSource() == source)
        {
            nameInfo.expression = ErrorValue.InvalidName;
            context.SuppressErrors = suppressErrors;
            context.InNameEvaluation = inNameEvaluation;
            context.Session.Pop();
            return AccessKind.Value;
        }
        AccessKind result = parsed.GetValueType(context, flags);
        context.SuppressErrors = suppressErrors;
        context.InNameEvaluation = inNameEvaluation;
        context.Session.Pop();
        return result;
    }

    private FormulaValue2 ResolveExternalName(EvalContext3 context, bool allowMissing)
    {
        int index = 0;
        // nameIndex - 1 selects the external sheet entry (nameIndex 3 reads entry 2), and that
        // entry's ExternalIndex picks the link.
        ushort linkIndex = context.Session.Worksheets.GetExternalSheets()[nameIndex - 1].ExternalIndex;
        Aspose.Cells.Workbook workbook;
        Aspose.Cells.Name name;
        FormulaValue2 result;
        EvalContext3 linkedContext = default(EvalContext3);
        ExternalLink link = context.Session.Worksheets.GetExternalLinks()[linkIndex];
        workbook = link.ResolveWorkbook(context);
        FormulaValue2 parsed;
        if (workbook != null)
        {
            Aspose.Cells.NameCollection names = workbook.Worksheets.AllNames;
            // entryIndex - 1 indexes the link's sheet names. An out-of-range value, including
            // entryIndex 0, or a sheet missing from the loaded workbook gives -1; otherwise the
            // sheet's InternalIndex is used.
            index = nameInfo.entryIndex - 1;
            if (index > -1 && index < link.GetSheetNames().Length)
            {
                Aspose.Cells.Worksheet sheet = workbook.Worksheets[link.GetSheetNames()[index]];
                if (sheet == null)
                {
                    index = -1;
                }
                else
                {
                    index = sheet.InternalIndex;
                }
            }
            else
            {
                index = -1;
            }
            // The name is looked up by its text in the linked workbook's names, using the sheet
            // index computed above.
            index = names.IndexOf(nameInfo.text, index, true);
            if (index > -1)
            {
                name = names[index];
                // An already resolved definition is cloned with flags 2130706432 instead of being
                // returned directly.
                if (name.Record.expression != null)
                {
                    result = name.Record.expression.CloneWithCache(2130706432);
                }
                else
                {
                    // Otherwise the name is resolved through a temporary reference, in a context
                    // bound to the linked workbook that carries the caller's Row and Column. That
                    // context is disposed right after.
                    NameReferenceExpression reference = new NameReferenceExpression(scope, name, -1);
                    linkedContext = new EvalContext3(context.Session.Push(linkIndex, workbook));
                    linkedContext.InNameEvaluation = true;
                    linkedContext.Row = context.Row;
                    linkedContext.Column = context.Column;
                    result = reference.ResolveTarget(linkedContext);
                    linkedContext.Dispose();
                    // If that resolution returned the linked name's stored expression, it is
                    // cloned as well.
                    if (name.Record.expression != null && (object)result == name.Record.expression)
                    {
                        result = result.CloneWithCache(2130706432);
                    }
                }
                // Rebind ties the result to the calling context, the link index and the workbook.
                return result.Rebind(context, linkIndex, workbook);
            }
        }
        // With no loaded workbook or no matching name, ResolveTarget passes allowMissing true and
        // gets null. Otherwise the stored token bytes are parsed, and a cell reference gets its
        // ExternalIndex set to the link index.
        if (allowMissing)
        {
            return null;
        }
        parsed = CellFormulaRecord.ParseTokensFromBytes(nameInfo.data, (EvalContext2)context, linkIndex);
        if (parsed.IsCellReference())
        {
            ((ReferenceExpression)(object)parsed).GetArea().GetCellInfo().ExternalIndex = linkIndex;
        }
        return parsed;
    }

    public override void AppendFormulaText(StringBuilder builder, FormatOptions options)
    {
        // Without options, the raw name text is written. With options, plain names lose a leading
        // "_xlfn." ("_xlfn.ABC" becomes "ABC"), external names are formatted with entry nameIndex
        // - 1, and sheet-scoped names with sheet -nameIndex - 1.
        if (options == null)
        {
            builder.Append(nameInfo.text);
        }
        else if (nameIndex == 0)
        {
            builder.Append(nameInfo.text.StartsWith("_xlfn.") ? nameInfo.text.Substring(6) : nameInfo.text);
        }
        else if (nameIndex > 0)
        {
            builder.Append(options.FormatExternalName(nameIndex - 1, nameInfo.text));
        }
        else
        {
            builder.Append(options.FormatSheetName(-nameIndex - 1, ((Aspose.Cells.Name)source).GetNameText()));
        }
    }

    public override bool IsSameName(FormulaValue2 other)
    {
        // Two name references match only when they hold the same source object, compared by
        // reference; any other expression kind never matches.
        if (other.GetExpressionKind() != ValueKind4.Name)
        {
            return false;
        }
        NameReferenceExpression reference = (NameReferenceExpression)other;
        return source == reference.source;
    }
}
