/*
 * Applies important page sizes and margins from style declarations to a page layout result.
 * ApplyPageSizes clones the input and, by the mode its margins report, runs either the margin-only
 * path or the size-and-margin path. Both paths read declarations for page keys 1, 2 and 4 from the
 * factory's node map and skip key 1 when that page is absent. They pass each important margin
 * value to a resolver picked by whether cfhu is null. The size path first writes left, right and
 * first page sizes into the placements, so the resolver sees the updated layout.
 */
using System;
using System.Collections.Generic;

internal sealed class PageSizeResolver
{
    /// <summary>
    /// Each entry pairs two lengths, the first five built with egfl and the last three with egfn;
    /// the first number is the smaller in every entry, for example 148.0 and 210.0.
    /// </summary>
    private static readonly Dictionary<CssValue, Tuple<CssLength2, CssLength2>> paperSizes;

    private static readonly IDomKey[] pageKeys;

    /// <summary>
    /// Four margin value kinds, 184 to 187, read for every visited page key.
    /// </summary>
    private static readonly ValueKind3[] marginKinds;

    static PageSizeResolver()
    {
        pageKeys = new global::IDomKey[]
        {
            (global::IDomKey)1,
            (global::IDomKey)2,
            (global::IDomKey)4
        };

        marginKinds = new global::ValueKind3[]
        {
            (global::ValueKind3)184,
            (global::ValueKind3)185,
            (global::ValueKind3)186,
            (global::ValueKind3)187
        };
        paperSizes = new Dictionary<CssValue, Tuple<CssLength2, CssLength2>>
    {
        {
            Registry6.Defaults.enky,
            new Tuple<CssLength2, CssLength2>(UnitConverter4.egfl(148.0), UnitConverter4.egfl(210.0))
        },
        {
            Registry6.Defaults.enkz,
            new Tuple<CssLength2, CssLength2>(UnitConverter4.egfl(210.0), UnitConverter4.egfl(297.0))
        },
        {
            Registry6.Defaults.enla,
            new Tuple<CssLength2, CssLength2>(UnitConverter4.egfl(297.0), UnitConverter4.egfl(420.0))
        },
        {
            Registry6.Defaults.enlb,
            new Tuple<CssLength2, CssLength2>(UnitConverter4.egfl(176.0), UnitConverter4.egfl(250.0))
        },
        {
            Registry6.Defaults.enlc,
            new Tuple<CssLength2, CssLength2>(UnitConverter4.egfl(250.0), UnitConverter4.egfl(353.0))
        },
        {
            Registry6.Defaults.enld,
            new Tuple<CssLength2, CssLength2>(UnitConverter4.egfn(8.5), UnitConverter4.egfn(11.0))
        },
        {
            Registry6.Defaults.enle,
            new Tuple<CssLength2, CssLength2>(UnitConverter4.egfn(8.5), UnitConverter4.egfn(14.0))
        },
        {
            Registry6.Defaults.enlf,
            new Tuple<CssLength2, CssLength2>(UnitConverter4.egfn(11.0), UnitConverter4.egfn(17.0))
        }
    };
    }
    public static ActionResult ApplyPageSizes(ActionResult source, DocumentContext context)
    {
        // All later changes go to the value returned by Clone; mode 0 applies margins only, mode 1
        // sizes and margins, and any other mode skips both.
        ActionResult result = ActionResult.dez.Clone(source);
        switch (source.GetMargins().cfhj())
        {
        case (cdt)0:
            result = ApplyMargins(result, context);
            break;
        case (cdt)1:
            result = ApplySizeAndMargins(result, context);
            break;
        }

        // When cfhs is set after either path, the cfhs and cfht placements are passed back through
        // cfhr together.
        if (result.GetMargins().cfhs() != null)
        {
            result.GetMargins().cfhr(result.GetMargins().cfhs(), result.GetMargins().cfht());
        }

        return result;
    }
    /// <summary>
    /// Applies only margins marked important. Key 1 is skipped when the node map lacks it; keys 2
    /// and 4 are read with the dictionary indexer, so the node map must hold them or a
    /// KeyNotFoundException is thrown.
    /// </summary>
    private static ActionResult ApplyMargins(ActionResult source, DocumentContext context)
    {
        // When cfhu is null the code works on cfhs and cfht and uses TargetResolver; otherwise
        // PlacementCommand handles the single placement.
        TargetResolverBase resolver;
        if (source.GetMargins().cfhu() == null)
        {
            resolver = new TargetResolver(source);
        }
        else
        {
            resolver = new PlacementCommand(source);
        }

        IDomNodeFactory factory = (IDomNodeFactory)((CreationContext)(object)context.Context).gqxu();
        System.Collections.Generic.Dictionary<global::IDomKey, CssStyleDeclaration> declarations = factory.GetNodeMap(context);
        IDomKey[] keys = pageKeys;
        foreach (IDomKey key in keys)
        {
            if (key == (IDomKey)1 && !declarations.ContainsKey(key))
            {
                continue;
            }

            ValueKind3[] kinds = marginKinds;
            foreach (ValueKind3 kind in kinds)
            {
                // The declaration index is looked up per kind, so each margin kind reads its own
                // slot.
                int index = factory.__n1ae6746bd833fe59c5454d81(kind);
                CssValue value;
                if (declarations[key].TryGetImportantValue(index, out value))
                {
                    resolver.aool(kind, (PrimitiveValue)(object)value, key);
                }
            }
        }

        return resolver.ApplyAndBuild();
    }

    /// <summary>
    /// Returns null for a value not marked important, which callers treat as no size given;
    /// otherwise converts it with sav.euvl.
    /// </summary>
    private static Frame2 GetImportantSize(CssStyleDeclaration declaration, int index)
    {
        CssValue value = declaration.GetValue(index);
        if (!declaration.IsImportant(index))
        {
            return null;
        }

        return sav.euvl(value);
    }

    private static ActionResult ApplySizeAndMargins(ActionResult source, DocumentContext context)
    {
        Frame2 leftSize = null;
        int index = 0;
        Frame2 rightSize = null;
        ActionResult result;
        CreationContext creationContext = (CreationContext)(object)context.Context;
        // The scope is created before the try and disposed in finally, so it is released even when
        // a missing key 2 or 4 makes the dictionary indexer throw.
        RenderScope scope = new RenderScope(creationContext, source);
        try
        {
            IDomNodeFactory factory = (IDomNodeFactory)creationContext.gqxu();
            System.Collections.Generic.Dictionary<global::IDomKey, CssStyleDeclaration> declarations = factory.GetNodeMap(context);
            // Kind 262 gives the size slot used for keys 2, 4 and 1; the variable is reused for
            // margin indices in the loop below.
            index = factory.__n1ae6746bd833fe59c5454d81((ValueKind3)262);
            CssStyleDeclaration leftDeclaration = declarations[(IDomKey)2];
            CssStyleDeclaration rightDeclaration = declarations[(IDomKey)4];
            leftSize = GetImportantSize(leftDeclaration, index);
            rightSize = GetImportantSize(rightDeclaration, index);
            // Only left set uses SetLeftPageSize, only right uses SetRightPageSize, both set and
            // equal in gewz and gewx are written directly, and both set but different go through
            // SetPageSizes. Neither set leaves sizes alone. For example, equal gewz but different
            // gewx goes to SetPageSizes.
            if (leftSize != null)
            {
                if (rightSize == null)
                {
                    SetLeftPageSize(source, leftSize);
                }
                else if (leftSize.gewz() == rightSize.gewz() && leftSize.gewx() == rightSize.gewx())
                {
                    if (source.GetMargins().cfhu() == null)
                    {
                        source.GetMargins().cfhs().PageSize = leftSize;
                        source.GetMargins().cfht().PageSize = rightSize;
                    }
                    else
                    {
                        // With one placement and equal sizes, only that placement's size is set;
                        // the left size matches it, so nothing is lost.
                        source.GetMargins().cfhu().PageSize = rightSize;
                    }
                }
                else
                {
                    SetPageSizes(source, leftSize, rightSize);
                }
            }
            else if (rightSize != null)
            {
                SetRightPageSize(source, rightSize);
            }

            // Presence of page 1 comes from factory.HasNode here, not from the node map as in
            // ApplyMargins, and the same flag decides whether key 1 margins are read below.
            bool hasFirstPage = factory.HasNode((IDomKey)1);
            if (hasFirstPage)
            {
                Frame2 firstSize = GetImportantSize(declarations[(IDomKey)1], index);
                if (firstSize != null)
                {
                    // Without a cfhw placement, one is added via cfhx only when the first size
                    // differs in gewz or gewx from the cfht or cfhu placement, reusing that
                    // placement's offset; an existing one just gets the new size.
                    if (source.GetMargins().cfhw() == null)
                    {
                        if (source.GetMargins().cfhu() == null)
                        {
                            if (firstSize.gewz() != source.GetMargins().cfht().PageSize.gewz() || firstSize.gewx() != source.GetMargins().cfht().PageSize.gewx())
                            {
                                source.GetMargins().cfhx(new PagePlacement(firstSize, source.GetMargins().cfht().Offset));
                            }
                        }
                        else if (firstSize.gewz() != source.GetMargins().cfhu().PageSize.gewz() || firstSize.gewx() != source.GetMargins().cfhu().PageSize.gewx())
                        {
                            source.GetMargins().cfhx(new PagePlacement(firstSize, source.GetMargins().cfhu().Offset));
                        }
                    }
                    else
                    {
                        source.GetMargins().cfhw().PageSize = firstSize;
                    }
                }
            }

            TargetResolverBase resolver;
            // Chosen after the size updates so the check sees the placements those updates leave.
            if (source.GetMargins().cfhu() == null)
            {
                resolver = new TargetResolver(source);
            }
            else
            {
                resolver = new PlacementCommand(source);
            }

            IDomKey[] keys = pageKeys;
            foreach (IDomKey key in keys)
            {
                if (key == (IDomKey)1)
                {
                    if (!hasFirstPage)
                    {
                        continue;
                    }
                }

                ValueKind3[] kinds = marginKinds;
                foreach (ValueKind3 kind in kinds)
                {
                    index = factory.__n1ae6746bd833fe59c5454d81(kind);
                    CssValue value;
                    if (declarations[key].TryGetImportantValue(index, out value))
                    {
                        resolver.aool(kind, (PrimitiveValue)(object)value, key);
                    }
                }
            }

            // This path finishes with ApplyAndReset, while ApplyMargins uses ApplyAndBuild.
            result = resolver.ApplyAndReset();
        }
        finally
        {
            ((System.IDisposable)scope).Dispose();
        }

        return result;
    }

    /// <summary>
    /// With a single placement, cfhr splits it into new left and right placements that both keep
    /// its offset.
    /// </summary>
    private static void SetPageSizes(ActionResult source, Frame2 leftSize, Frame2 rightSize)
    {
        if (source.GetMargins().cfhu() == null)
        {
            source.GetMargins().cfhs().PageSize = leftSize;
            source.GetMargins().cfht().PageSize = rightSize;
            return;
        }

        source.GetMargins().cfhr(new PagePlacement(leftSize, source.GetMargins().cfhu().Offset), new PagePlacement(rightSize, source.GetMargins().cfhu().Offset));
    }

    /// <summary>
    /// With a single placement, only the left side gets a new placement with the size; the existing
    /// placement is passed as the right side.
    /// </summary>
    private static void SetLeftPageSize(ActionResult source, Frame2 size)
    {
        if (source.GetMargins().cfhu() == null)
        {
            source.GetMargins().cfhs().PageSize = size;
            return;
        }

        source.GetMargins().cfhr(new PagePlacement(size, source.GetMargins().cfhu().Offset), source.GetMargins().cfhu());
    }

    /// <summary>
    /// Mirror of SetLeftPageSize: the existing single placement stays on the left and a new sized
    /// placement becomes the right side.
    /// </summary>
    private static void SetRightPageSize(ActionResult source, Frame2 size)
    {
        if (source.GetMargins().cfhu() == null)
        {
            source.GetMargins().cfht().PageSize = size;
            return;
        }

        source.GetMargins().cfhr(source.GetMargins().cfhu(), new PagePlacement(size, source.GetMargins().cfhu().Offset));
    }
}
