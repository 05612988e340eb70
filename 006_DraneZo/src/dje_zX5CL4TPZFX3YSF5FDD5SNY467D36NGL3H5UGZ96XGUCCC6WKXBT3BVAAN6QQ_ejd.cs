internal static partial class dje_zX5CL4TPZFX3YSF5FDD5SNY467D36NGL3H5UGZ96XGUCCC6WKXBT3BVAAN6QQ_ejd
{
    /// <summary>
    /// Assigning or passing a Record copies all seven fields, so changing a copy leaves the
    /// original unchanged.
    /// </summary>
    internal struct Record
    {
        public dje_zNXN6AS4RKAMSTSU3KBNYV_ejd Item;

        /// <summary>
        /// In a default Record, the three int values start at zero and Flag starts false.
        /// </summary>
        public int FirstValue;

        public int SecondValue;

        public int ThirdValue;

        public dje_z36P9FT49_ejd Descriptor;

        public bool Flag;

        public dje_z4SEELSPEVZC6MVXEDGJ5C89T97UQ_ejd Details;
    }
}
