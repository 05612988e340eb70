    /// <summary>
    /// Holds a payload made of a length count and a byte array. ReadPayload and WritePayload mirror
    /// each other: the count goes through the xch helpers first, then the data follows. The data is
    /// read as twice the count in bytes.
    /// </summary>
    internal sealed class BinaryPayload2 : mzj
    {
        private int length;
        private byte[] data;

        internal int GetLength()
        {
            return length;
        }

        internal void SetLength(int n)
        {
            this.length = n;
        }

        internal byte[] GetData()
        {
            return data;
        }

        internal void SetData(byte[] data)
        {
            this.data = data;
        }

        protected override void ReadPayload(System.IO.BinaryReader br)
        {
            SetLength(xch.fydq(br));
            // A length of 5 reads 10 bytes. ReadBytes returns fewer bytes if the stream ends
            // early. WritePayload writes the stored length and the stored array separately, so a
            // later read only lines up if the data is twice the length.
            SetData(br.ReadBytes(this.GetLength() * 2));
        }

        protected override void WritePayload(System.IO.BinaryWriter bw)
        {
            xch.fydt(bw, GetLength());
            bw.Write(GetData());
        }
    }
