    /// <summary>
    /// Data is set only by SetLength, which sizes the tagged block at 12 bytes and writes the given
    /// value into its fifth byte.
    /// </summary>
    internal sealed class ControlPacket : TaggedBlock
    {
        internal ControlPacket()
        {
            this.SetTag(2133);
        }

        internal void SetLength(int m_algorithm)
        {
            this.SetSize(12);
            this.Data = new byte[12];
            this.Data[0] = 85;
            this.Data[1] = 8;
            this.Data[4] = (byte)m_algorithm;
        }
    }
