/// <summary>
/// Fills buffers with bytes read in circle mode.
/// </summary>
internal sealed class KeystreamGenerator : ixz
{
    /// <summary>
    /// Reads a specified number of bytes into a buffer.
    /// </summary>
    /// <param name="buffer">The result buffer.</param>
    public override void Fill(byte[] buffer)
    {
        // Read bytes to a buffer
        for (int i = 0; i < cfwv; i++)
        {
            // Copies cfwv bytes, one per read through cfwx, whatever the buffer length; a shorter
            // buffer throws IndexOutOfRangeException.
            cfwr.__ncc97784028a2a2ffc65b1930(cfwx);
            buffer[i] = cfwx[0];
        }

        // Increment pass counter and when it reaches the limit, reset the counter
        cfww++;
        if (cfww == cfwo)
        {
            // cfxb runs only while cfwo is below cfwp; the counter resets either way.
            if (cfwo < cfwp)
            {
                cfxb();
            }
            cfww = 0;
        }
    }
}
