/*
 * Produces page-number text for a pagination artifact. Each number is the page's position within
 * the inherited page subset, counted from StartPage and shifted so counting begins at StartNumber.
 * It is then formatted with Prefix and Suffix into Text. The setters clamp NumberOfDigits and
 * StartNumber, so the stored values always stay in range.
 */
using System.Collections.Generic;

namespace DraneZo
{
    public class BatesNArtifact : PaginationArtifact
    {
        private int _numberOfDigits = 6;
        private int _startNumber = 1;
        private string _prefix;
        private string _suffix;

        /// <summary>
        /// Sets the inherited alignment to bottom-right and the four inherited values to 72, 72, 36
        /// and 36.
        /// </summary>
        public BatesNArtifact()
            : base(ArtifactType.Pagination, ArtifactSubtype.BatesN)
        {
            hesa = VerticalAlignment.Bottom;
            herz = HorizontalAlignment.Right;
            hery = 72d;
            herx = 72d;
            herv = 36d;
            herw = 36d;
        }

        /// <summary>
        /// Only the base reads the stored data here, so these settings keep their field defaults:
        /// six digits, start 1, and null Prefix and Suffix.
        /// </summary>
        internal BatesNArtifact(ArtifactCollection parent, Artifact.ArtifactData data, List<Operator> rops, INamedValueMap owneropt)
            : base(parent, data, rops, owneropt)
        {
        }

        internal override Artifact CreateInstance()
        {
            return new BatesNArtifact();
        }

        /// <summary>
        /// Gets or sets maximum count of digits.
        /// </summary>
        public int NumberOfDigits
        {
            get { return _numberOfDigits; }
            set
            {
                // Out-of-range values are clamped to 3 through 15 rather than rejected, so 2 is
                // stored as 3 and 20 as 15.
                if (value < 3)
                {
                    _numberOfDigits = 3;
                }
                else if (value > 15)
                {
                    _numberOfDigits = 15;
                }
                else
                {
                    _numberOfDigits = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets number which will start the numbering.
        /// </summary>
        public int StartNumber
        {
            get { return _startNumber; }
            set
            {
                // Zero and negative values become 1, so numbering never starts below 1.
                if (value < 1)
                {
                    _startNumber = 1;
                }
                else
                {
                    _startNumber = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets string to be placed before number.
        /// </summary>
        public string Prefix
        {
            get { return _prefix; }
            set { _prefix = value; }
        }

        /// <summary>
        /// Gets or sets string to be placed after number.
        /// </summary>
        public string Suffix
        {
            get { return _suffix; }
            set { _suffix = value; }
        }

        internal override void ApplyToForm(XForm xForm)
        {
            INamedValueMap resources = xForm.hmso.__na9da9eac0c02df734c1add76();
            string key = StringDecoder2.GetString(1580232102);
            resources.SetChild(key, hkft(xForm, StringDecoder2.GetString(1581168396)));
        }

        internal override void __n90df2424b6eece8f69c00094(int number)
        {
            string start = StringDecoder2.GetString(1581166938);
            int z = NumberOfDigits;
            // The digit count is placed between two decoded pieces, so the format string changes
            // with NumberOfDigits. string.Format then fills it with Prefix, the computed number
            // and Suffix, in that order.
            string text = start + z.ToString() + StringDecoder2.GetString(1581166952);

            Text = string.Format(text, Prefix, BatesNumber(number), Suffix);
        }

        internal override Artifact Clone()
        {
            BatesNArtifact obj = (BatesNArtifact) base.Clone();

            obj.NumberOfDigits = NumberOfDigits;
            obj.StartNumber = StartNumber;
            obj.Prefix = Prefix;
            obj.Suffix = Suffix;

            return obj;
        }

        private int BatesNumber(int number)
        {
            int difference;
            // Counts how many pages of the chosen subset lie from StartPage up to this page. With
            // StartPage 3, page 5 and StartNumber 1, the default case gives 5 - 3 + 1 = 3.
            switch (Subset)
            {
                case Subset.Even:
                    // Halving both ends counts the even pages, so with StartPage 1, page 6 gives 3
                    // - 0 = 3.
                    difference = number / 2 - (StartPage - 1) / 2;
                    break;
                case Subset.Odd:
                    // Rounding the page up counts the odd pages, so with StartPage 1, page 5 gives
                    // 3 - 0 = 3.
                    difference = (number + 1) / 2 - StartPage / 2;
                    break;
                default:
                    difference = number - StartPage + 1;
                    break;
            }

            // The first counted page has a difference of 1, so subtracting 1 gives it exactly
            // StartNumber.
            return StartNumber + difference - 1;
        }
    }
}
