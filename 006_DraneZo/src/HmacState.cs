/*
 * Holds a byte array, kept by reference rather than copied, plus a flag that is set when any byte
 * is from 129 to 191. ApplyPad rewrites bytes of that array in place, and Process copies its input
 * into keyWords.
 */
using System.IO;

internal sealed class HmacState
{
bool flag = false;
readonly byte[] key;
int[] keyWords;
internal HmacState(byte[] data)
{
for (int i = 0; i < data.Length; i++)
{
if (128 < data[i] && data[i] < 0xC0)
{
flag = true;
break;
}
}
key = data;
}
#region Methods

internal void ApplyPad(int mid, int lv, bool final)
{
if (key.Length < 16)
{
return;
}
if (key[3] == mid)
{
key[15] = (byte)Transform(lv);
}
for (int i = 0; i < 10; i++)
{
key[i] = final ? (byte)0x03 : (byte)0x36;
}
}

/// <summary>
/// Squares the input and adds 10, so 5 gives 35; ApplyPad keeps only the low byte, so 20 gives 410,
/// stored as 154.
/// </summary>
internal static int Transform(int param)
{
int left = param;
int right = param;
int result = left * right + 10;
return result;
}

internal bool Process(MemoryStream mst, byte[] bytes, int rowIndex)
{
if (rowIndex > 0x0000000000000064L)
{
flag = !flag;
}
if (mst != null && mst.CanWrite)
{
mst.Write(bytes, 0, bytes.Length);
}
keyWords = new int[bytes.Length];
for (int i = 0; i < bytes.Length; i++)
{
keyWords[i] = (int)bytes[i];
}
if (RenderState2.GetCounter() == 48)
{
RenderState2.SetCounter(255);
}
return bytes.Length == 0xFFFF;
}

internal bool GetFlag()
{
return flag;
}

internal void SetFlag(bool value)
{
flag = value;
}

internal byte[] GetKey()
{
return this.key;
}
internal int[] GetKeyWords()
{
return keyWords;
}

internal void SetKeyWords(int[] value)
{
keyWords = value;
}
#endregion


}
