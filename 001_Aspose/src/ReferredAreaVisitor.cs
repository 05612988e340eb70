/*
 * Walks formula tokens and gathers every cell area they reference into a ReferredAreaCollection.
 * Direct references, whether plain, relative (N) or 3-D, are added as soon as they are read. Names
 * are expanded by CollectNameAreas, which replays the name's own tokens through a nested child
 * visitor and copies the result back. visitedNames stops a name from being expanded twice, and the
 * optional cache stores each name's areas so that later visitors sharing it can reuse them. Every
 * handler returns false.
 */
using System;
using System.Collections;
using Aspose.Cells;

internal sealed class ReferredAreaVisitor : FormulaTokenVisitor
{
    /// <summary>
    /// A shared empty array cached for names that yield no areas. A cache hit then finds a non-null
    /// entry and adds nothing, instead of re-parsing the name.
    /// </summary>
    private readonly ReferredArea[] emptyAreas;

    private readonly EvalContext3 context;

    private readonly ReferredAreaCollection areas;

    /// <summary>
    /// One flag per entry in the workbook's name list, set the first time a name is expanded.
    /// </summary>
    private readonly FlagSet2 visitedNames;

    private readonly bool useCache;

    /// <summary>
    /// Maps a name index to its ReferredArea[]. It is null when caching is off and is shared by all
    /// child visitors.
    /// </summary>
    private readonly Hashtable cache;

    internal ReferredAreaVisitor(EvalContext3 evalContext, FormulaTokenReader reader, ReferredAreaCollection result, bool cacheNames)
        : base(reader)
    {
        emptyAreas = new ReferredArea[0];
        context = evalContext;
        areas = result;
        visitedNames = FlagSet2.ajss(evalContext.adrw().cjcq.Count);
        useCache = cacheNames;
        cache = ((!cacheNames) ? null : new Hashtable());
    }

    /// <summary>
    /// Child visitor for one name: it gets a copy of the parent's reader and eval context and
    /// shares the cache. With caching off, it shares the parent's visited flags, so a name met
    /// anywhere in the tree is expanded only once. With caching on, it gets its own set derived
    /// from the parent's through ajsv.
    /// </summary>
    private ReferredAreaVisitor(ReferredAreaVisitor parent, ReferredAreaCollection result)
        : base(parent.buxw.Copy())
    {
        emptyAreas = parent.emptyAreas;
        context = new EvalContext3(parent.context);
        areas = result;
        visitedNames = ((!parent.useCache) ? parent.visitedNames : FlagSet2.ajss(parent.visitedNames.ajsv()));
        useCache = parent.useCache;
        cache = parent.cache;
    }

    internal EvalContext3 GetWorkbook()
    {
        return context;
    }

    internal void ClearVisited()
    {
        visitedNames.ajsu(false);
    }

    public override bool OnExtended()
    {
        // Only extended tokens of sub-kind 25 are decoded. Their value is added when it is a cell
        // reference, and SkipExtendedAttr moves past them. Every other extended token is skipped
        // as a fixed 6 bytes.
        if (buxw.GetBuffer()[buxw.GetTokenPos() + 1] == 25)
        {
            FormulaValue2 value = new BitFieldHelper(buxw.GetBuffer(), buxw.GetTokenPos(), buxw.GetDataPos()).ToErrorIfInvalid(context);
            if (value.IsCellReference())
            {
                areas.chau(new ReferredArea(((ReferenceExpression)(object)value).GetArea(), context));
            }

            buxw.SkipExtendedAttr();
        }
        else
        {
            buxw.AdvanceTokenBy(6);
        }

        return false;
    }

    public override bool OnName()
    {
        buxw.AdvanceToken();
        CollectNameAreas(buxw.ReadIndex());
        return false;
    }

    public override bool OnNameX()
    {
        buxw.AdvanceToken();
        int sheetIndex = buxw.ReadUInt16();
        int nameIndex = buxw.ReadIndex();
        // The sheet entry's bfth selects the external link that owns the name.
        int linkIndex = context.alwv.aayh.cjev()[sheetIndex].bfth;
        ExternalLink link = context.alwv.aayh.cjez()[linkIndex];
        // Internal links resolve through the same path as OnName. For external names, the stored
        // formula is parsed in the link's context without visited or cache checks, and only a
        // cell-reference result is kept.
        if (link.IsInternal())
        {
            CollectNameAreas(nameIndex);
        }
        else
        {
            FormulaValue2 value = CellFormulaRecord.ParseTokensFromBytes(((CellFormulaRecord)link.GetLinks()[nameIndex]).Data.alzg, (EvalContext2)context, linkIndex);
            if (value.IsCellReference())
            {
                areas.chau(new ReferredArea(((ReferenceExpression)(object)value).GetArea(), context));
            }
        }

        return false;
    }

    private void CollectNameAreas(int nameIndex)
    {
        // An already expanded name adds nothing. The flag is set before the nested visit, so with
        // a shared flag set a name that refers to itself returns here instead of recursing.
        if (visitedNames[nameIndex])
        {
            return;
        }

        visitedNames[nameIndex] = true;
        if (useCache)
        {
            object cached = cache[nameIndex];
            if (cached != null)
            {
                ReferredArea[] array = (ReferredArea[])cached;
                if (array.Length != 0)
                {
                    for (int i = 0; i < array.Length; i++)
                    {
                        areas.chau(array[i]);
                    }
                }

                return;
            }
        }

        Name name = context.alwv.aayh.cjcq[nameIndex];
        // A name with no token bytes, or with tokens that yield no areas, falls through to cache
        // the empty marker.
        if (name.cfyr.alzg != null)
        {
            ReferredAreaCollection nameAreas = new ReferredAreaCollection();
            ReferredAreaVisitor nested = new ReferredAreaVisitor(this, nameAreas);
            nested.context.adsa();
            // The name's token bytes are loaded into the child's reader and visited by the child,
            // so its areas land in nameAreas rather than in this collection.
            nested.buxw.WriteBytes(name.cfyr.alzg, 0, -1);
            nested.buxw.VisitTokens(nested);
            if (nameAreas.Count > 0)
            {
                int index;
                if (useCache)
                {
                    ReferredArea[] array = new ReferredArea[nameAreas.Count];
                    // Areas are added to the outer collection last first, while the cached array
                    // keeps the original order. For example, nameAreas [A,B] adds B then A, and a
                    // later cache hit adds A then B.
                    for (index = array.Length - 1; index > -1; index--)
                    {
                        ReferredArea referredArea = nameAreas[index];
                        array[index] = referredArea;
                        areas.chau(referredArea);
                    }

                    cache.Add(nameIndex, array);
                }
                else
                {
                    for (index = nameAreas.Count - 1; index > -1; index--)
                    {
                        areas.chau(nameAreas[index]);
                    }
                }

                return;
            }
        }

        if (useCache)
        {
            cache.Add(nameIndex, emptyAreas);
        }
    }

    public override bool OnRef()
    {
        areas.chau(new ReferredArea(buxw.ReadReference(), context));
        return false;
    }

    public override bool OnArea()
    {
        areas.chau(new ReferredArea(buxw.ReadArea3D().wsu(), context));
        return false;
    }

    public override bool OnRefN()
    {
        // Relative (N) tokens are resolved against context.adrq and adrr before the area is
        // recorded.
        areas.chau(new ReferredArea(buxw.CreateRange(context.adrq, (int)context.adrr), context));
        return false;
    }

    public override bool OnAreaN()
    {
        areas.chau(new ReferredArea(buxw.SetRange(context.adrq, (int)context.adrr).wsu(), context));
        return false;
    }

    public override bool On3dRef()
    {
        areas.chau(new ReferredArea(buxw.CreateRangeFrom((EvalContext2)context), context));
        return false;
    }

    public override bool OnArea3d()
    {
        areas.chau(new ReferredArea(buxw.SetRangeFrom((EvalContext2)context).wsu(), context));
        return false;
    }
}
