    /// <summary>
    /// A binding node that holds four integer edges: left, top, right and bottom. Each edge has a
    /// method-style getter and a setter overload with the same name. Values are stored as given,
    /// with no range checks, so negative or inconsistent edges are accepted.
    /// </summary>
    internal sealed class Margins
        : NodeBinding2
    {
        private int left;
        private int top;
        private int right;
        private int bottom;

        public Margins(
          AttributeType type,
          PclParameter parameter,
          int leftValue,
          int topValue,
          int rightValue,
          int bottomValue)
          : base(type)
        {
            // link is an inherited field; the base constructor only receives the type, so the
            // parameter is attached here.
            link = parameter;
            left = leftValue;
            top = topValue;
            right = rightValue;
            bottom = bottomValue;
        }

        public int Left()
        {
            return left;
        }

        public void Left(int value)
        {
            left = value;
        }

        public int Top()
        {
            return top;
        }

        public void Top(int value)
        {
            top = value;
        }

        public int Right()
        {
            return right;
        }

        public void Right(int value)
        {
            right = value;
        }

        public int Bottom()
        {
            return bottom;
        }

        public void Bottom(int value)
        {
            bottom = value;
        }
    }
