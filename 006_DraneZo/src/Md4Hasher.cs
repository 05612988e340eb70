/// <summary>
/// Computes an MD4 digest incrementally. Update appends bytes, keeps partial 64-byte blocks in
/// buffer and runs Transform on each full block, while count tracks the message length in bits.
/// Finish pads the message, appends that length, writes the state words into digest and calls
/// Reset, so the instance can hash again. ComputeHash is Update followed by Finish on one range.
/// </summary>
internal sealed class Md4Hasher
{
#region 字段
private uint[] state;
private byte[] buffer;
/// <summary>
/// Message length in bits: count[0] holds the low 32 bits and count[1] the high bits carried over.
/// </summary>
private uint[] count;
/// <summary>
/// Sixteen little-endian words decoded from the current 64-byte block, reused by every Transform.
/// </summary>
private uint[] block;
/// <summary>
/// Finish returns this same array, so a later Finish overwrites a digest that a caller kept without
/// copying.
/// </summary>
private byte[] digest;
#endregion
#region 构造函数
public Md4Hasher()
{
    this.state = new uint[4];
    this.count = new uint[2];
    this.buffer = new byte[64];
    this.digest = new byte[16];
    this.block = new uint[16];
    this.Reset();
}

/// <summary>
/// 计算一个byte数组的MD4值
/// </summary>
/// <param name="data">数组</param>
public byte[] ComputeHash(byte[] data) {
    return ComputeHash(data, 0, data.Length);
}

/// <summary>
/// 计算一个byte指定部分的MD4值
/// </summary>
/// <param name="data">数组</param>
/// <param name="offset">起始位置</param>
/// <param name="length">长度</param>
public byte[] ComputeHash(byte[] data, int offset, int length) {
    // Any bytes passed to Update since the last Finish are hashed together with this range, and
    // Finish then resets the state.
    Update(data, offset, length);
    return Finish();
}
#endregion
#region 初始化函数
/// <summary>
/// MD4初始化
/// </summary>
private void Reset() {
    /* 
    Load magic initialization constants.
    */
    this.count[0] = (uint)0;
    this.count[1] = (uint)0;
    this.state[0] = (uint)0x67452301;
    this.state[1] = (uint)0xefcdab89;
    this.state[2] = (uint)0x98badcfe;
    this.state[3] = (uint)0x10325476;
    System.Array.Clear((System.Array)this.buffer, 0, 64);
    System.Array.Clear((System.Array)this.block, 0, 16);
}
#endregion
#region 生成部分特征值
/// <summary>
/// 计算部分特征
/// </summary>
/// <param name="data">数组</param>
/// <param name="offset">起始位置</param>
/// <param name="length">长度</param>
internal void Update(byte[] data, int offset, int length) {
    // Number of bytes already waiting in buffer: the bit count divided by 8, modulo 64.
    var index = (int)(count[0] >> 3) & 63;
    count[0] += (uint)(length << 3);
    // If the addition wrapped count[0], the result is smaller than what was added, so one is
    // carried into the high word.
    if ((long)count[0] < (length << 3)) {
        count[1]++;
    }
    // length << 3 loses the top three bits of length, and length >> 29 adds them to the high word.
    count[1] += (uint)(length >> 29);
    int i, position;
    i = 64 - index;
    position = 0;
    // Example: with 10 bytes buffered and length 100, i is 54. Those 54 bytes complete the buffer
    // and are transformed, no further full block fits, and the last 46 bytes go to buffer at index
    // 0.
    if (length >= i) {
        System.Array.Copy((System.Array)data, offset, (System.Array)this.buffer, index, i);
        Transform(this.state, this.buffer, 0);
        position = i;
        while (position + 64 - 1 < length) {
            Transform(this.state, data, offset + position);
            position += 64;
        }
        index = 0;
    }
    System.Array.Copy((System.Array)data, offset + position, (System.Array)this.buffer, index, length - position);
}
/// <summary>
/// Generate the final portion of the MD4 signature
/// </summary>
internal byte[] Finish() {
    var bits = new byte[8];
    // The bit length is captured before padding because the Update calls below advance count.
    Encode(bits, this.count);
    var index = ((this.count[0] >> 3) & 63);
    // Pads the buffered length to 56 mod 64, leaving room for the 8 length bytes: index 3 gives 53
    // bytes and index 60 gives 60, so padLength runs from 1 to 64.
    var padLength = (uint)((index < 56) ? (56 - index) : (120 - index));
    Update(CreatePadding((int)padLength), 0, (int)padLength);
    Update(bits, 0, 8);
    Encode(this.digest, this.state);
    Reset();
    return this.digest;
}
#endregion
#region 特征值处理
private static byte[] CreatePadding(int length) {
    if (length > 0) {
        byte[] padding;
        padding = new byte[length];
        padding[0] = (byte)0x80;
        return padding;
    }
    return null;
}
private static uint F(uint x, uint y, uint z) {
    return (x & y) | ((~x) & z);
}
private static uint G(uint x, uint y, uint z) {
    return (x & y) | (x & z) | (y & z);
}
private static uint H(uint x, uint y, uint z) {
    return (x ^ y) ^ z;
}
private static uint RotateLeft(uint x, byte n) {
    return (x << n) | (x >> (32 - n));
}
private static void FF(ref uint a, uint b, uint c, uint d, uint x, byte s) {
    a += F(b, c, d) + x;
    a = RotateLeft(a, s);
}
private static void GG(ref uint a, uint b, uint c, uint d, uint x, byte s) {
    a += G(b, c, d) + x + 0x5A827999;
    a = RotateLeft(a, s);
}
private static void HH(ref uint a, uint b, uint c, uint d, uint x, byte s) {
    a += H(b, c, d) + x + 0x6ED9EBA1;
    a = RotateLeft(a, s);
}
private static void Encode(byte[] output, uint[] input) {
    int i, j;
    i = 0;
    for (j = 0; j < output.Length; j += 4) {
        output[j] = (byte)input[i];
        output[j + 1] = (byte)(input[i] >> 8);
        output[j + 2] = (byte)(input[i] >> 16);
        output[j + 3] = (byte)(input[i] >> 24);
        i++;
    }
}
private static void Decode(uint[] output, byte[] input, int offset) {
    int i, j;
    i = 0;
    for (j = offset; i < output.Length; j += 4) {
        output[i] = (uint)(input[j] | (input[j + 1] << 8) | (input[j + 2] << 16) | (input[j + 3] << 24));
        i++;
    }
}
private void Transform(uint[] digestState, byte[] input, int offset) {
    var a = digestState[0];
    var b = digestState[1];
    var c = digestState[2];
    var d = digestState[3];
    Decode(this.block, input, offset);
    // Round one uses F with the message words in order and shifts 3, 7, 11 and 19.
    FF(ref a, b, c, d, this.block[0], 3);
    FF(ref d, a, b, c, this.block[1], 7);
    FF(ref c, d, a, b, this.block[2], 11);
    FF(ref b, c, d, a, this.block[3], 19);
    FF(ref a, b, c, d, this.block[4], 3);
    FF(ref d, a, b, c, this.block[5], 7);
    FF(ref c, d, a, b, this.block[6], 11);
    FF(ref b, c, d, a, this.block[7], 19);
    FF(ref a, b, c, d, this.block[8], 3);
    FF(ref d, a, b, c, this.block[9], 7);
    FF(ref c, d, a, b, this.block[10], 11);
    FF(ref b, c, d, a, this.block[11], 19);
    FF(ref a, b, c, d, this.block[12], 3);
    FF(ref d, a, b, c, this.block[13], 7);
    FF(ref c, d, a, b, this.block[14], 11);
    FF(ref b, c, d, a, this.block[15], 19);
    // Round two uses G and takes the words by column (0, 4, 8, 12, then 1, 5, ...) with shifts 3,
    // 5, 9 and 13.
    GG(ref a, b, c, d, this.block[0], 3);
    GG(ref d, a, b, c, this.block[4], 5);
    GG(ref c, d, a, b, this.block[8], 9);
    GG(ref b, c, d, a, this.block[12], 13);
    GG(ref a, b, c, d, this.block[1], 3);
    GG(ref d, a, b, c, this.block[5], 5);
    GG(ref c, d, a, b, this.block[9], 9);
    GG(ref b, c, d, a, this.block[13], 13);
    GG(ref a, b, c, d, this.block[2], 3);
    GG(ref d, a, b, c, this.block[6], 5);
    GG(ref c, d, a, b, this.block[10], 9);
    GG(ref b, c, d, a, this.block[14], 13);
    GG(ref a, b, c, d, this.block[3], 3);
    GG(ref d, a, b, c, this.block[7], 5);
    GG(ref c, d, a, b, this.block[11], 9);
    GG(ref b, c, d, a, this.block[15], 13);
    // Round three uses H in the order 0, 8, 4, 12, 2, 10, ... with shifts 3, 9, 11 and 15.
    HH(ref a, b, c, d, this.block[0], 3);
    HH(ref d, a, b, c, this.block[8], 9);
    HH(ref c, d, a, b, this.block[4], 11);
    HH(ref b, c, d, a, this.block[12], 15);
    HH(ref a, b, c, d, this.block[2], 3);
    HH(ref d, a, b, c, this.block[10], 9);
    HH(ref c, d, a, b, this.block[6], 11);
    HH(ref b, c, d, a, this.block[14], 15);
    HH(ref a, b, c, d, this.block[1], 3);
    HH(ref d, a, b, c, this.block[9], 9);
    HH(ref c, d, a, b, this.block[5], 11);
    HH(ref b, c, d, a, this.block[13], 15);
    HH(ref a, b, c, d, this.block[3], 3);
    HH(ref d, a, b, c, this.block[11], 9);
    HH(ref c, d, a, b, this.block[7], 11);
    HH(ref b, c, d, a, this.block[15], 15);
    // Adding the round results to the incoming state chains this block onto every earlier one.
    digestState[0] += a;
    digestState[1] += b;
    digestState[2] += c;
    digestState[3] += d;
}
#endregion
}
