/*
 * Wraps a shading dictionary in a new dictionary, then later picks a strategy object for it based
 * on its numeric type entry. The constructor stores the wrapper, and CreateStrategy reads the
 * shading back through fgvl() and caches the chosen object in ayph.
 */
using System;

internal sealed partial class StrategySelector : FactoryBase
{
    public StrategySelector(FormContext context, PdfDictionary shading)
        : base(context)
    {
        PdfDictionary dictionary = CurveFactory.dvxo(context);
        // Besides the shading, the wrapper gets a name entry and the integer 2 under fixed keys.
        dictionary.__nc1d6208d51180600bbebe22f(StringTable.xlq(-319905397), (IPdfValue)CurveFactory.dvxi(StringTable.xlq(-319942955)));
        dictionary.__nc1d6208d51180600bbebe22f(StringTable.xlq(-319945773), (IPdfValue)CurveFactory.dvxp(2));
        dictionary.__nc1d6208d51180600bbebe22f(StringTable.xlq(-319945759), (IPdfValue)shading);
        __n34d08bb486e90ed5b79f18df(dictionary);
    }

    public sca CreateStrategy()
    {
        if (ayph == null)
        {
            PdfDictionary shading = fgvl().__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-319945759)).__n3528b50e1bc61be996ff9dc5();
            // The first three types receive the dictionary itself. The last four receive it
            // through an as-cast to ITagSet, which yields null for a dictionary that is not a tag
            // set.
            switch ((vto)shading.__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-319945741)).__nfff3904176ad142ae867bfdb().__nf6dc79e71ff454926e2261d1())
            {
                case vto.FunctionBased:
                    ayph = new jin(shading);
                    break;

                case vto.Axial:
                    ayph = new aak(shading);
                    break;

                case vto.Radial:
                    ayph = new ucb(shading);
                    break;

                case vto.FreeFormGouraud:
                    ayph = new lts(shading as ITagSet);
                    break;

                case vto.LatticeFormGouraud:
                    ayph = new jdf(shading as ITagSet);
                    break;

                case vto.CoonsPatch:
                    ayph = new sqz(shading as ITagSet);
                    break;

                case vto.TensorProductPatch:
                    ayph = new tpu(shading as ITagSet);
                    break;

                // An unknown type throws before anything is cached, so a later call reads the
                // entry again.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        return ayph;
    }

    /// <summary>
    /// Returns null when the key is absent.
    /// </summary>
    public PdfDictionary GetParentConfig()
    {
        if (fgvl().__n7a209ea4a09b862a89c98d92(StringTable.xlq(-319943417)))
        {
            return fgvl().__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-319943417)).__n3528b50e1bc61be996ff9dc5();
        }
        return null;
    }
}
