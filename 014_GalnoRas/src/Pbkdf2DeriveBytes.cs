/*
 * Derives key bytes from a password and salt with the PBKDF2 scheme over an HMAC, working from
 * copies of the inputs taken at construction. GetBytes builds whole HMAC-sized blocks, each one
 * computed by Func, and then trims the total to the requested count. The shared m_buffer holds
 * each intermediate HMAC output.
 */
using System;
using System.Security.Cryptography;

internal sealed class Pbkdf2DeriveBytes : DeriveBytes
{
    public Pbkdf2DeriveBytes(byte[] password, byte[] salt, int iterations) 
    {
        if (password == null) throw new ArgumentNullException(nameof(password));
        if (salt == null) throw new ArgumentNullException(nameof(salt));
        if (iterations < 1) throw new ArgumentException("Iterations should be a positive number");

        // The inputs are cloned, so later changes to the caller's arrays do not alter the derived
        // keys.
        m_password = (byte[]) password.Clone();
        m_salt = (byte[]) salt.Clone();
        m_iterations = iterations;
        m_buffer = new byte[m_hmac.GetHashSize()];
    }
  
    /// <summary>
    /// Computes one block: U1 is the HMAC of the salt followed by the block index, and each later U
    /// is the HMAC of the previous one, XORed into the output. With iterations of 1, the block is
    /// just U1.
    /// </summary>
    private void Func(byte[] salt, int iterations, byte[] blockIndex, byte[] output, int offset)
    {
        if (salt != null)
            m_hmac.Update(salt, 0, salt.Length);

        m_hmac.Update(blockIndex, 0, blockIndex.Length);

        m_hmac.Finish(m_buffer, 0);

        Buffer.BlockCopy(m_buffer, 0, output, offset, m_buffer.Length);
        for (int i = 1; i < iterations; i++)
        {
            m_hmac.Update(m_buffer, 0, m_buffer.Length);
            m_hmac.Finish(m_buffer, 0);
            for (int j = 0; j < m_buffer.Length; j++)
            {
                output[offset + j] ^= m_buffer[j];
            }
        }
    }
 
    public override byte[] GetBytes(int count)
    {
        byte[] result;

        int hashLength = m_hmac.GetHashSize();
        // This is ceiling division: with a hashLength of 32, a count of 20 gives 1 block and a
        // count of 33 gives 2.
        int keyLength = (count + hashLength - 1) / hashLength;
        byte[] T_block = new byte[4];
        result = new byte[keyLength * hashLength];
        int outputBytes = 0;
        // The key is set on every call, and the block counter is a fresh local array, so repeated
        // calls with the same count return the same bytes.
        m_hmac.SetKey(m_password);
        for (int i = 1; i <= keyLength; i++)
        {               
            // Increments the 4-byte big-endian block counter, carrying into the next byte when one
            // wraps, so the blocks are numbered 1, 2, 3 and so on.
            for (int j = 3; ++T_block[j] == 0; j--) ;               
            Func(m_salt, m_iterations, T_block, result, outputBytes);
            outputBytes += hashLength;
        }
     
        // The unused tail of the last block is dropped; for example, 33 bytes requested from 64
        // generated keeps the first 33.
        if (count < result.Length)
        {
            byte[] temp = new byte[count];
            Buffer.BlockCopy(result, 0, temp, 0, count);
            result = temp;
        }

        return result;
    }
  
    public override void Reset()
    {
        // Always throws NotSupportedException.
        throw new NotSupportedException();
    }

    private byte[] m_salt, m_password;

    private readonly byte[] m_buffer;

    private int m_iterations;

    private readonly HmacComputer m_hmac = new HmacComputer();
}
