/*
 * Holds index, flag, rank and level settings for a control, and copies them all in CopyFrom after
 * the base data.
 */
namespace Aspose.Cells
{
    internal sealed class FormatSettings2 : ControlCommonData
    {
        internal int FirstIndex;
        internal int SecondIndex;
        internal int ThirdIndex;
        /// <summary>
        /// These four indexes start at 1, while the others start at 0.
        /// </summary>
        internal int FourthIndex = 1;
        internal int FifthIndex = 1;
        internal int SixthIndex = 1;
        internal int SeventhIndex = 1;
        internal byte Flags;
        internal int Rank;
        internal int Level;

        internal FormatSettings2()
        {
        }

        internal override void CopyFrom(ControlCommonData source, CopyOptions options)
        {
            base.CopyFrom(source, options);
            // The source must be a FormatSettings2, or the cast throws after the base copy has
            // already run.
            FormatSettings2 other = (FormatSettings2)source;
            FirstIndex = other.FirstIndex;
            SecondIndex = other.SecondIndex;
            ThirdIndex = other.ThirdIndex;
            FourthIndex = other.FourthIndex;
            FifthIndex = other.FifthIndex;
            SixthIndex = other.SixthIndex;
            SeventhIndex = other.SeventhIndex;
            Flags = other.Flags;
            Rank = other.Rank;
            Level = other.Level;
        }
    }
}
