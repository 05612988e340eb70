/*
 * Matches candidates whose height or width lies in an inclusive range, with the dimension chosen
 * at construction. The constructor checks min and max against zero and max against min before
 * storing anything, and the values stay fixed afterwards.
 */
namespace GalnoRas.Watermark.Search.SearchCriteria
{
    public class SizeSearchCriteria : SearchCriteria
    {
        private double m_min;
        private double m_max;
        private Common.Dimension m_dimension;

        public SizeSearchCriteria(Common.Dimension dimension, double min, double max)
        {
            ArgumentChecker.bzh(StringLookup.aix(1145186178), min, 0d);
            ArgumentChecker.bzg(StringLookup.aix(1145186188), max, 0d);
            ArgumentChecker.bzg(StringLookup.aix(1145186188), max, StringLookup.aix(1145186178), min);
            SetMinimum(min);
            SetMaximum(max);
            SetDimension(dimension);
        }

        public double Minimum
        {
            get
            {
                return m_min;
            }
        }

        private void SetMinimum(double min)
        {
            m_min = min;
        }


        public double Maximum
        {
            get
            {
                return m_max;
            }
        }

        private void SetMaximum(double max)
        {
            m_max = max;
        }


        public Common.Dimension Dimension
        {
            get
            {
                return m_dimension;
            }
        }

        private void SetDimension(Common.Dimension dimension)
        {
            m_dimension = dimension;
        }

        internal override bool Matches(PossibleWatermark value)
        {
            // Only Height selects the height test; any other Dimension value falls through to
            // width.
            if (Dimension == Common.Dimension.Height)
            {
                // Inclusive on both ends: with a range of 10 to 20, heights of 10 and 20 match and
                // 20.5 does not.
                return value.Height >= Minimum && value.Height <= Maximum;
            }

            return value.Width >= Minimum && value.Width <= Maximum;
        }

        internal override void Accept(CriteriaVisitor visitor)
        {
            visitor.__nd095348469555dec600ad411(this);
        }
    }
}
