/// <summary>
/// Implements the RC4 stream cipher. Initialize runs the key schedule: it fills a 256-byte
/// permutation, swaps entries while cycling through the key bytes, and resets both indices.
/// Transform XORs each input byte with the next keystream byte and writes the result at the output
/// offset. The state advances with every byte, so encrypting and decrypting are the same call, and
/// the two sides match only if they process the stream in the same order after the same Initialize.
/// </summary>
internal sealed class Rc4Cipher
{
    private int indexI;

    private int indexJ;

    private readonly byte[] state = new byte[256];

    public Rc4Cipher()
    {
    }

    public void Transform(byte[] a)
    {
        Transform(a, 0, a.Length, a, 0);
    }

    public void Transform(byte[] a, byte[] b)
    {
        Transform(a, 0, a.Length, b, 0);
    }

    public void Transform(byte[] a, int b, int c)
    {
        Transform(a, b, c, a, b);
    }

    public void Transform(byte[] a, int b, int c, byte[] d, int e)
    {
        int num = c + b;
        for (int i = b; i < num; i++)
        {
            indexI = indexI + 1 & 0xFF;
            indexJ = state[indexI] + indexJ & 0xFF;
            byte b2 = state[indexI];
            state[indexI] = state[indexJ];
            state[indexJ] = b2;
            d[i - b + e] = (byte)(a[i] ^ state[(state[indexI] + state[indexJ]) & 0xFF]);
        }
    }

    public void Initialize(byte[] a)
    {
        Initialize(a, 0, a.Length);
    }

    public void Initialize(byte[] a, int b, int c)
    {
        int num = 0;
        int num2 = 0;
        for (int i = 0; i < 256; i++)
        {
            state[i] = (byte)i;
        }

        indexI = 0;
        indexJ = 0;
        for (int num3 = 0; num3 < 256; num3++)
        {
            num2 = (a[num + b] + state[num3] + num2) & 0xFF;
            byte b2 = state[num3];
            state[num3] = state[num2];
            state[num2] = b2;
            num = (num + 1) % c;
        }
    }
}
