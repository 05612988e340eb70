internal sealed class HeaderReader
{
    private FontHintWriter m_record;

    internal HeaderReader(FontHintWriter record)
    {
        this.m_record = record;
    }

    /// <summary>
    /// The array is as long as the data stream, and the first slot is preset to sum plus cnt. With
    /// no stream data the array is empty and is returned as it is.
    /// </summary>
    internal int[] ReadChecked(uint sum, uint cnt)
    {
        int[] result = new int[(int)this.m_record.GetDataStream().Length];
        if (result.Length > 0)
        {
            result[0] = (int)(sum + cnt);
        }

        if (this.m_record.GetDataStream().Length > 0 && this.m_record.GetDataStream().CanRead)
        {
            // Reads the first half plus one bytes, for example 6 of 10, and copies each into the
            // result, replacing the preset first slot.
            int countHalf = (int)this.m_record.GetDataStream().Length / 2 + 1;

            byte[] all = this.m_record.GetDataStream().ToArray();
            for (int i = 0; i < countHalf; i++)
            {
                // A mismatch with the secondary target is reported with code 150, but the loop
                // still copies the byte.
                if (all[i] != (byte)this.m_record.GetSecondaryTarget().igz()[i])
                {
                    ProcessState.chw(150);
                }

                result[i] = all[i];
            }

            ProcessState.chw(false);
        }

        return result;
    }

    internal FontHintWriter Stream()
    {
        return this.m_record;
    }

    internal void Stream(FontHintWriter value)
    {
        this.m_record = value;
    }
}
