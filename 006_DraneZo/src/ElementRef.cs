/// <summary>
/// Reads a packed table whose entries start at offset 8. Entry a starts at 8 + a * stride, for
/// example 8 + 3 * 6 = 26 for entry 3 with stride 6.
/// </summary>
internal sealed class ElementRef : ElementBase6
{
    internal sealed class ElementRefBuilder : AccessorBase
    {
        /// <summary>
        /// It stays -1 until SetSize is called, so ComputeOffset rejects every value index.
        /// </summary>
        private int size = -1;

        protected ElementRefBuilder(Device2 a, ByteBuffer b)
            : base(a, b)
        {
        }

        protected ElementRefBuilder(Device2 a, ElementCursor b)
            : base(a, b)
        {
        }

        public static ElementRef.ElementRefBuilder Create(Device2 pageContext, ByteBuffer parentElement)
        {
            return new ElementRef.ElementRefBuilder(pageContext, parentElement);
        }

        protected override ElementResult CreateElement(ElementCursor a)
        {
            return new ElementRef(bvay(), a, this.size);
        }

        public void SetSize(int a)
        {
            if (a < 0)
            {
                throw new System.InvalidOperationException(StringTable5.Lookup(-844765719));
            }
            // The size also goes to the element already built, not only to elements created later.
            size = a;
            ((ElementRef)(object)gwrv()).valueCount = a;
        }
    }

    private int valueCount;

    private ElementRef(Device2 a, ElementCursor b, int c)
        : base(a, b)
    {
        valueCount = c;
    }

    public int ReadFirstInt()
    {
        return this.azdi.goxq(0);
    }

    public int ReadCount()
    {
        return this.azdi.goxr(2);
    }

    public int ReadStride()
    {
        return this.azdi.goxw(4);
    }

    public int ComputeIndex(int a)
    {
        if (a < 0 || a >= ReadCount())
        {
            throw new System.IndexOutOfRangeException();
        }
        return azdi.goxm(8 + (a * ReadStride()));
    }

    public int ComputeSecondIndex(int index)
    {
        if (index < 0 || index >= ReadCount())
        {
            throw new System.IndexOutOfRangeException();
        }
        return azdi.goxm(8 + (index * ReadStride()) + 1);
    }

    public int ComputeOffset(int a, int b)
    {
        if (a < 0 || a >= ReadCount() || b < 0 || b >= valueCount)
        {
            throw new System.IndexOutOfRangeException();
        }
        // Values follow the two index slots; entry 3, value 1, stride 6 reads offset 8 + 18 + 2 +
        // 1 = 29.
        return azdi.goxm(8 + (a * ReadStride()) + 2 + b);
    }
}
