internal sealed partial class StructureTypes : laa
{
    /// <summary>
    /// Record holding seven short values.
    /// </summary>
    public sealed class ShortRecord : StructureTypes.zxm
    {
        /// <summary>
        /// value1 to value7 hold the constructor's b to h in that order; a and i go to the base.
        /// </summary>
        private short value1;

        private short value2;

        private short value3;

        private short value4;

        private short value5;

        private short value6;

        private short value7;

        /// <summary>
        /// Creates a new record.
        /// </summary>
        public ShortRecord(int a, short b, short c, short d, short e, short f, short g, short h, byte[] i) : 
            base(a, i)
        {
            // Plain assignments with no range check; any short value, negative included, is stored
            // as given.
            value1 = b;
            value2 = c;
            value3 = d;
            value4 = e;
            value5 = f;
            value6 = g;
            value7 = h;
        }
    }
}
