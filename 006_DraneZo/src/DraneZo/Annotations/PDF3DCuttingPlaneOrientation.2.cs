/*
 * Holds three optional rotation angles for a cutting plane, with null marking an unset axis;
 * ToString joins them with looked-up separators and uses looked-up placeholder text for null
 * angles.
 */
namespace DraneZo.Annotations
{
    public class PDF3DCuttingPlaneOrientation
    {
        private double? _angleX;
        private double? _angleY;
        private double? _angleZ;

        /// <summary>
        /// Same values PDF3DCrossSection uses when its dictionary has no orientation entry.
        /// </summary>
        public PDF3DCuttingPlaneOrientation()
        {
            _angleX = null;
            _angleY = 0;
            _angleZ = 0;
        }

        /// <summary>
        /// No check happens here; PDF3DCrossSection's setter accepts only combinations with exactly
        /// one null angle.
        /// </summary>
        public PDF3DCuttingPlaneOrientation(double? angleX, double? angleY, double? angleZ)
        {
            _angleX = angleX;
            _angleY = angleY;
            _angleZ = angleZ;
        }

        public double? AngleX
        {
            get { return _angleX; }
            set { _angleX = value; }
        }

        public double? AngleY
        {
            get { return _angleY; }
            set { _angleY = value; }
        }

        public double? AngleZ
        {
            get { return _angleZ; }
            set { _angleZ = value; }
        }

        public override string ToString()
        {
            string orientationArr = string.Empty;
            // Each double is formatted with the current culture, so the decimal separator follows
            // that culture.
            if (_angleX.HasValue)
                orientationArr += _angleX.Value.ToString() + StringTable5.Lookup(-844756260);
            else
                orientationArr += StringTable5.Lookup(-844183416);
            if (_angleY.HasValue)
                orientationArr += _angleY.Value.ToString() + StringTable5.Lookup(-844756260);
            else
                orientationArr += StringTable5.Lookup(-844183416);
            if (_angleZ.HasValue)
                orientationArr += _angleZ.Value.ToString();
            else
                orientationArr += StringTable5.Lookup(-844753787);
            return orientationArr;
        }
    }
}
