/*
 * Converts lengths among the font-relative CSS units em, ex, ch and rem and points, using one
 * UnitConverter5 per relative unit that reports that unit's size in points. The constructor stores
 * the given converter in the slot of the starting unit, and the setters fill the other slots.
 * ConvertLength goes through points: it multiplies by the source unit's point size and divides by
 * the target's. A conversion between different units throws unless every relative unit it touches
 * has a converter set, so callers must fill the slots they need before converting.
 */
using System;
using DraneZo.HelperClasses;

namespace DraneZo
{
    internal sealed class LengthConverter3 : LengthBase
    {
        /// <summary>
        /// Each slot stays null until the constructor or its setter fills it; EnsureUnitAvailable
        /// reports a missing one.
        /// </summary>
        UnitConverter5 chUnit;
        UnitConverter5 exUnit;
        UnitConverter5 emUnit;
        UnitConverter5 remUnit;

        public LengthConverter3(CssUnit3 currUnit, double value, UnitConverter5 em)
            : base(currUnit)
        {
            // A null converter is refused outright, so the slot for the starting unit is filled
            // right after construction.
            if (em == null)
                throw new ArgumentNullException(StringTable5.Lookup(-844772381));

            switch (currUnit)
            {
                case CssUnit3.Em:
                    emUnit = em;
                    break;

                case CssUnit3.Ex:
                    exUnit = em;
                    break;

                case CssUnit3.Ch:
                    chUnit = em;
                    break;

                case CssUnit3.Rem:
                    remUnit = em;
                    break;

                // A point starting unit stores the converter in the em slot, so a later conversion
                // between Pt and Em can use it without a call to SetEmUnit.
                case CssUnit3.Pt:
                    emUnit = em;
                    break;

                // Units other than the five listed throw, matching IsSupportedUnit.
                default:
                    throw new ArgumentOutOfRangeException(StringTable5.Lookup(-844772376), currUnit, null);
            }

            base.__nb741577d7c6474ea92361466(value);
        }

        public UnitConverter5 CharUnit()
        {
            return chUnit;
        }

        public void SetCharUnit(UnitConverter5 paramCh)
        {
            chUnit = paramCh;
        }

        public UnitConverter5 ExUnit()
        {
            return exUnit;
        }

        public void SetExUnit(UnitConverter5 paramEx)
        {
            exUnit = paramEx;
        }

        public UnitConverter5 EmUnit()
        {
            return emUnit;
        }

        public void SetEmUnit(UnitConverter5 paramEm)
        {
            emUnit = paramEm;
        }

        public UnitConverter5 RemUnit()
        {
            return remUnit;
        }

        public void SetRemUnit(UnitConverter5 paramRem)
        {
            remUnit = paramRem;
        }

        /// <summary>
        /// Unit kind, scale and base unit that this class reports to LengthBase; the base unit is
        /// points, the one every conversion below passes through.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        protected override LengthUnit2 DefaultUnit()
        {
            return LengthUnit2.FontRelative;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected override int DefaultScale()
        {
            return 1000;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected override CssUnit3 DefaultBase()
        {
            return CssUnit3.Pt;
        }

        /// <summary>
        /// Accepts exactly the five units the constructor can store.
        /// </summary>
        public override bool IsSupportedUnit(CssUnit3 currUnit)
        {
            return (currUnit == CssUnit3.Em) ||
                   (currUnit == CssUnit3.Ch) ||
                   (currUnit == CssUnit3.Rem) ||
                   (currUnit == CssUnit3.Ex) ||
                   (currUnit == CssUnit3.Pt);
        }

        /// <summary>
        /// Same-unit requests return v unchanged before any checks, so they succeed even with empty
        /// slots. Example: with em at 12 pt and ex at 6 pt, 2 em to ex is 2 * 12 / 6 = 4, and 18 pt
        /// to em is 18 / 12 = 1.5. A target point size of zero is not checked, so the double
        /// division yields infinity or NaN.
        /// </summary>
        protected override double ConvertLength(CssUnit3 cu, CssUnit3 nu, double v)
        {
            if (cu == nu)
                return v;

            // Both ends are checked first, so a missing converter raises its own specific error
            // here rather than a null dereference inside the formula.
            EnsureUnitAvailable(cu);
            EnsureUnitAvailable(nu);
            switch (cu)
            {
                case CssUnit3.Em:
                    switch (nu)
                    {
                        case CssUnit3.Ch:
                            return v * EmUnit().GetValue(CssUnit3.Pt) / CharUnit().GetValue(CssUnit3.Pt);

                        case CssUnit3.Ex:
                            return v * EmUnit().GetValue(CssUnit3.Pt) / ExUnit().GetValue(CssUnit3.Pt);

                        case CssUnit3.Rem:
                            return v * EmUnit().GetValue(CssUnit3.Pt) / RemUnit().GetValue(CssUnit3.Pt);

                        case CssUnit3.Pt:
                            return v * EmUnit().GetValue(CssUnit3.Pt);
                    }
                    break;

                case CssUnit3.Ch:
                    switch (nu)
                    {
                        case CssUnit3.Em:
                            return v * CharUnit().GetValue(CssUnit3.Pt) / EmUnit().GetValue(CssUnit3.Pt);

                        case CssUnit3.Ex:
                            return v * CharUnit().GetValue(CssUnit3.Pt) / ExUnit().GetValue(CssUnit3.Pt);

                        case CssUnit3.Rem:
                            return v * CharUnit().GetValue(CssUnit3.Pt) / RemUnit().GetValue(CssUnit3.Pt);

                        case CssUnit3.Pt:
                            return v * CharUnit().GetValue(CssUnit3.Pt);
                    }
                    break;


                case CssUnit3.Ex:
                    switch (nu)
                    {
                        case CssUnit3.Em:
                            return v * ExUnit().GetValue(CssUnit3.Pt) / EmUnit().GetValue(CssUnit3.Pt);

                        case CssUnit3.Ch:
                            return v * ExUnit().GetValue(CssUnit3.Pt) / CharUnit().GetValue(CssUnit3.Pt);

                        case CssUnit3.Rem:
                            return v * ExUnit().GetValue(CssUnit3.Pt) / RemUnit().GetValue(CssUnit3.Pt);

                        case CssUnit3.Pt:
                            return v * ExUnit().GetValue(CssUnit3.Pt);
                    }
                    break;

                case CssUnit3.Rem:
                    switch (nu)
                    {
                        case CssUnit3.Em:
                            return v * RemUnit().GetValue(CssUnit3.Pt) / EmUnit().GetValue(CssUnit3.Pt);

                        case CssUnit3.Ch:
                            return v * RemUnit().GetValue(CssUnit3.Pt) / CharUnit().GetValue(CssUnit3.Pt);

                        case CssUnit3.Ex:
                            return v * RemUnit().GetValue(CssUnit3.Pt) / ExUnit().GetValue(CssUnit3.Pt);

                        case CssUnit3.Pt:
                            return v * RemUnit().GetValue(CssUnit3.Pt);
                    }
                    break;

                // Points are the common base, so leaving points only divides by the target unit's
                // point size.
                case CssUnit3.Pt:
                    switch (nu)
                    {
                        case CssUnit3.Em:
                            return v / EmUnit().GetValue(CssUnit3.Pt);

                        case CssUnit3.Ch:
                            return v / CharUnit().GetValue(CssUnit3.Pt);

                        case CssUnit3.Ex:
                            return v / ExUnit().GetValue(CssUnit3.Pt);

                        case CssUnit3.Rem:
                            return v / RemUnit().GetValue(CssUnit3.Pt);
                    }
                    break;
            }

            // Reached only for a unit pair with no case above, such as a unit that IsSupportedUnit
            // rejects.
            throw new ApplicationException(StringTable5.Lookup(-844775142));
        }

        /// <summary>
        /// Pt, and any other unit, passes with no check, because point conversions need no
        /// converter of their own.
        /// </summary>
        void EnsureUnitAvailable(CssUnit3 cu)
        {
            switch (cu)
            {
                case CssUnit3.Em:
                    if (EmUnit() == null)
                        throw new ApplicationException(StringTable5.Lookup(-844772355));
                    break;

                case CssUnit3.Ex:
                    if (ExUnit() == null)
                        throw new ApplicationException(StringTable5.Lookup(-844772462));
                    break;

                case CssUnit3.Ch:
                    if (CharUnit() == null)
                        throw new ApplicationException(StringTable5.Lookup(-844772426));
                    break;

                case CssUnit3.Rem:
                    if (RemUnit() == null)
                        throw new ApplicationException(StringTable5.Lookup(-844770217));
                    break;

                default:
                    break;
            }
        }
    }
}
