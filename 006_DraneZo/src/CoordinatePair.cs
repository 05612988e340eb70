    /// <summary>
    /// Holds an X/Y pair of doubles and exposes them as dynamic members through DynamicMemberBase
    /// overrides. Each override compares the integer id with the character codes of 'X' and 'Y'.
    /// Setters store the value and return it, getters return the field, and any other id goes to
    /// the base class.
    /// </summary>
    internal sealed class CoordinatePair
        : DynamicMemberBase
    {
        public double X;
        public double Y;

        public CoordinatePair(double x, double y)
        {
            SetCoordinates(
              this, x, y);
        }

        /// <summary>
        /// A static helper that takes the target instance, so the constructor sets both fields in
        /// one call.
        /// </summary>
        protected static void SetCoordinates(
          CoordinatePair that,
          double x,
          double y)
        {
            that.X = x;
            that.Y = y;
        }

        public override double GetDoubleWithFlag(string name, int id, double value, bool flag)
        {
            // The int is compared with the char 'X', so only id 88 selects X and only 89 selects
            // Y.
            if (id == 'X')
            {
                X = (value);
                return value;
            }

            if (id == 'Y')
            {
                Y = (value);
                return value;
            }

            return base.GetDoubleWithFlag(name, id, value, flag);
        }

        public override object __nded4f19be9a3bc56d01cb514(string name, int id, object value, bool flag)
        {
            if (id == 'X')
            {
                // The object setter converts through StringOps.ahgo before storing, but it returns
                // the original unconverted value.
                X = StringOps.ahgo(value);
                return value;
            }

            if (id == 'Y')
            {
                Y = StringOps.ahgo(value);
                return value;
            }

            return base.__nded4f19be9a3bc56d01cb514(name, id, value, flag);
        }

        public override object GetFlags(string name, int id, bool first, bool second, bool third)
        {
            if (id == 'X')
                return X;
            else if (id == 'Y')
                return Y;
            return base.GetFlags(name, id, first, second, third);
        }

        public override double GetNumberWithFlags(string name, int id, bool first, bool second)
        {
            if (id == 'X')
                return X;
            else if (id == 'Y')
                return Y;
            return base.GetNumberWithFlags(name, id, first, second);
        }

        public override void SetHandler(DynamicArray<string> names)
        {
            // Two decoded names are added before the base class adds its own, so this class's
            // names come first in the list.
            names.Add(StringDecoder2.DecodeString(1580565922));
            names.Add(StringDecoder2.DecodeString(1580565930));
            base.SetHandler(names);
        }
    }
