/*
 * Keeps the caller's byte array by reference and a flag that starts true when any byte lies in
 * 129..191; Pad rewrites that array in place.
 */
using System.IO;
internal sealed class KeyPadBuffer {
private bool flag;
private readonly byte[] block;
private int[] values;
internal KeyPadBuffer(byte[] data) {
for (int i = 0; i < data.Length; i++) {
if (data[i] > 128 && data[i] < 192) {
flag = true;
break;
}
}
block = data;
}
internal void Pad(int marker, int seed, bool useShortFill) {
if (block.Length < 16) {
return;
}
if (block[3] == marker) {
// Seed 20 gives 20*20+10 = 410, which the byte cast cuts to 154.
block[15] = (byte)ComputeOffset(seed);
}
for (int i = 0; i < 10; i++) {
block[i] = useShortFill ? (byte)3 : (byte)54;
}
}
internal static int ComputeOffset(int value) {
return value * value + 10;
}
internal bool Process(System.IO.MemoryStream stream, byte[] data, int count) {
if (count > 100) {
flag = !flag;
}
if (stream != null && stream.CanWrite) {
stream.Write(data, 0, data.Length);
}
// Values gets a fresh int copy of data on each call; the return value is true only when data is
// exactly 65535 bytes long.
values = new int[data.Length];
for (int i = 0; i < data.Length; i++) {
values[i] = data[i];
}
if (RuntimeSettings.GetSharedValue() == 48) {
RuntimeSettings.SetSharedValue(255);
}
return data.Length == 65535;
}
internal bool GetFlag() {
return flag;
}
internal void SetFlag(bool value) {
flag = value;
}
internal byte[] GetBlock() {
return block;
}
internal int[] GetValues() {
return values;
}
internal void SetValues(int[] value) {
values = value;
}
}
