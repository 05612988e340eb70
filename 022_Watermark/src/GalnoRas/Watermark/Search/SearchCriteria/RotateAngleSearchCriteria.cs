/*
 * Matches candidates whose rotate angle, after AngleConverter.bbh, lies within an inclusive range
 * of degrees. The constructor checks each bound against 0 and 360, then checks maxAngle against
 * minAngle, and the bounds cannot change afterwards.
 */
namespace GalnoRas.Watermark.Search.SearchCriteria
{
    public class RotateAngleSearchCriteria : SearchCriteria
    {
        private double m_minAngle;
        private double m_maxAngle;

        public RotateAngleSearchCriteria(double minAngle, double maxAngle)
        {
            ArgumentChecker.bzg(StringLookup.aix(1145186232), minAngle, 0d, 360d);
            ArgumentChecker.bzg(StringLookup.aix(1145186217), maxAngle, 0d, 360d);
            ArgumentChecker.bzg(StringLookup.aix(1145186217), maxAngle, StringLookup.aix(1145186232), minAngle);
            SetMinimumAngle(minAngle);
            SetMaximumAngle(maxAngle);
        }

        public double MinimumAngle
        {
            get
            {
                return m_minAngle;
            }
        }

        private void SetMinimumAngle(double minAngle)
        {
            m_minAngle = minAngle;
        }

        public double MaximumAngle
        {
            get
            {
                return m_maxAngle;
            }
        }

        private void SetMaximumAngle(double maxAngle)
        {
            m_maxAngle = maxAngle;
        }

        internal override bool Matches(PossibleWatermark value)
        {
            double angle = AngleConverter.bbh(value.RotateAngle);
            // Both ends are inclusive: with a range of 0 to 90, angles of 0 and 90 match.
            return angle >= MinimumAngle && angle <= MaximumAngle;
        }

        internal override void Accept(CriteriaVisitor visitor)
        {
            visitor.__nd095348469555dec600ad411(this);
        }
    }
}
