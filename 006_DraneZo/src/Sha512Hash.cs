/*
 * Computes a SHA-512 digest through the HashAlgorithm pipeline. HashCore sends input to
 * ProcessBlock in 128-byte blocks, and ProcessBlock mixes each block into the eight-word state.
 * Any partial block waits in buffer, and processedBytes counts the full blocks already done.
 * HashFinal pads the leftover bytes with a marker byte and the bit length, runs the last one or
 * two blocks, and writes the state out big-endian as 64 bytes.
 */
using System;
using System.Security.Cryptography;
using System.Collections.Generic;

internal sealed class Sha512Hash : HashAlgorithm
{
 /// <summary>
 /// Starting chaining values, copied with Clone so that hashing never alters this shared array.
 /// </summary>
 private static readonly ulong[] InitialState = new ulong[]{0x6a09e667f3bcc908, 0xbb67ae8584caa73b, 0x3c6ef372fe94f82b, 0xa54ff53a5f1d36f1, 0x510e527fade682d1, 0x9b05688c2b3e6c1f, 0x1f83d9abfb41bd6b, 0x5be0cd19137e2179};
 private byte[] buffer = new byte[128];
 private int bufferLength = 0;
 /// <summary>
 /// Counts only bytes already run through ProcessBlock, so it stays a multiple of 128; the final
 /// length adds bufferLength to it.
 /// </summary>
 private long processedBytes = 0;
 private ulong[] state = (ulong[])InitialState.Clone();
 private static ulong[] RoundConstants = {0x428a2f98d728ae22, 0x7137449123ef65cd, 0xb5c0fbcfec4d3b2f, 0xe9b5dba58189dbbc, 0x3956c25bf348b538, 0x59f111f1b605d019, 0x923f82a4af194f9b, 0xab1c5ed5da6d8118, 0xd807aa98a3030242, 0x12835b0145706fbe, 0x243185be4ee4b28c, 0x550c7dc3d5ffb4e2, 0x72be5d74f27b896f, 0x80deb1fe3b1696b1, 0x9bdc06a725c71235, 0xc19bf174cf692694, 0xe49b69c19ef14ad2, 0xefbe4786384f25e3, 0x0fc19dc68b8cd5b5, 0x240ca1cc77ac9c65, 0x2de92c6f592b0275, 0x4a7484aa6ea6e483, 0x5cb0a9dcbd41fbd4, 0x76f988da831153b5, 0x983e5152ee66dfab, 0xa831c66d2db43210, 0xb00327c898fb213f, 0xbf597fc7beef0ee4, 0xc6e00bf33da88fc2, 0xd5a79147930aa725, 0x06ca6351e003826f, 0x142929670a0e6e70, 0x27b70a8546d22ffc, 0x2e1b21385c26c926, 0x4d2c6dfc5ac42aed, 0x53380d139d95b3df, 0x650a73548baf63de, 0x766a0abb3c77b2a8, 0x81c2c92e47edaee6, 0x92722c851482353b, 0xa2bfe8a14cf10364, 0xa81a664bbc423001, 0xc24b8b70d0f89791, 0xc76c51a30654be30, 0xd192e819d6ef5218, 0xd69906245565a910, 0xf40e35855771202a, 0x106aa07032bbd1b8, 0x19a4c116b8d2d0c8, 0x1e376c085141ab53, 0x2748774cdf8eeb99, 0x34b0bcb5e19b48a8, 0x391c0cb3c5c95a63, 0x4ed8aa4ae3418acb, 0x5b9cca4f7763e373, 0x682e6ff3d6b2b8a3, 0x748f82ee5defb2fc, 0x78a5636f43172f60, 0x84c87814a1f0ab72, 0x8cc702081a6439ec, 0x90befffa23631e28, 0xa4506cebde82bde9, 0xbef9a3f7b2c67915, 0xc67178f2e372532b, 0xca273eceea26619c, 0xd186b8c721c0c207, 0xeada7dd6cde0eb1e, 0xf57d4f7fee6ed178, 0x06f067aa72176fba, 0x0a637dc5a2c898a6, 0x113f9804bef90dae, 0x1b710b35131c471b, 0x28db77f523047d84, 0x32caab7b40c72493, 0x3c9ebe0a15c9bebc, 0x431d67c49c100d4c, 0x4cc5d4becb3e42b6, 0x597f299cfc657e2a, 0x5fcb6fab3ad6faec, 0x6c44198c4a475817};

 public override void Initialize()
 {
 bufferLength = 0;
 processedBytes = 0;
 state = (ulong[])InitialState.Clone();
 }

 protected override void HashCore(byte[] data, int offset, int count)
 {
 int consumed;
 // A partly filled buffer is completed first; if the input cannot complete it, as with 10 bytes
 // arriving on top of 100 buffered, the bytes are only appended and nothing is hashed.
 if (bufferLength > 0)
 {
  if (count < (128 - bufferLength))
  {
  System.Array.Copy(data, offset, buffer, bufferLength, count);
  bufferLength += count;
  return;
  }
  else
  {
  consumed = 128 - bufferLength;
  System.Array.Copy(data, offset, buffer, bufferLength, consumed);
  ProcessBlock(buffer, 0);
  processedBytes += 128;
  bufferLength = 0;
  offset += consumed;
  count -= consumed;
  }
 }

 // Whole blocks are hashed straight from the caller's array; for a count of 300 this runs at
 // offsets 0 and 128 and leaves 44 bytes over.
 for (consumed = 0; consumed < count - (count % 128); consumed += 128)
 {
  ProcessBlock(data, offset + consumed);
  processedBytes += 128;
 }

 int remainder = count % 128;
 if (remainder != 0)
 {
  // The leftover bytes start just after the last whole block, at count - remainder past offset.
  System.Array.Copy(data, (count - remainder) + offset, buffer, 0, remainder);
  bufferLength = remainder;
 }
 }

 protected override byte[] HashFinal()
 {
 return FinishHash(buffer, 0, bufferLength);
 }

 private void ProcessBlock(byte[] block, int offset)
 {
 int round;
 ulong[] schedule = new ulong[80];
 ulong workA = state[0];
 ulong workE;
 ulong workB = state[1];
 ulong workC = state[2];
 ulong workF;
 ulong workG;
 ulong workD = state[3];
 workE = state[4];
 workF = state[5];
 workG = state[6];
 ulong workH = state[7];
 // The block's sixteen big-endian words fill schedule[0..15], and the loop below extends them to
 // the 80 words the rounds use.
 ulong[] words = ToUInt64BigEndian(block, offset, 128);
 System.Array.Copy(words, 0, schedule, 0, words.Length);
 for (round = 16; round < 80; round++)
 {
  // Each rotation is written as a shift pair, for example (x >> 19) | (x << 45) rotates right by
  // 19; the last term of each group is a plain shift, not a rotation.
  schedule[round] = ((((schedule[round - 2] >> 19) | (schedule[round - 2] << 45)) ^ ((schedule[round - 2] >> 61) | (schedule[round - 2] << 3)) ^ (schedule[round - 2] >> 6)) + schedule[round - 7] + (((schedule[round - 15] >> 1) | (schedule[round - 15] << 63)) ^ ((schedule[round - 15] >> 8) | (schedule[round - 15] << 56)) ^ (schedule[round - 15] >> 7)) + schedule[round - 16]);
 }

 for (round = 0; round < 80; round++)
 {
  // temp1 adds the rotated mix of workE, a choose step where workE selects bits from workF or
  // workG, the round constant and the schedule word; temp2 joins rotations of workA with the
  // bitwise majority of workA, workB and workC.
  ulong temp1 = workH + (((workE >> 14) | (workE << 50)) ^ ((workE >> 18) | (workE << 46)) ^ ((workE >> 41) | (workE << 23))) + ((workE & workF) ^ ((~workE) & workG)) + RoundConstants[round] + schedule[round];
  ulong sigma0 = ((workA >> 28) | (workA << 36)) ^ ((workA >> 34) | (workA << 30)) ^ ((workA >> 39) | (workA << 25));
  ulong temp2 = sigma0 + ((workA & workB) ^ (workA & workC) ^ (workB & workC));
  workH = workG;
  workG = workF;
  workF = workE;
  workE = workD + temp1;
  workD = workC;
  workC = workB;
  workB = workA;
  workA = temp1 + temp2;
 }

 // Adding the working values back into state, wrapping modulo 2^64, chains this block into the
 // next one.
 state[0] += workA;
 state[1] += workB;
 state[2] += workC;
 state[3] += workD;
 state[4] += workE;
 state[5] += workF;
 state[6] += workG;
 state[7] += workH;
 }

 private byte[] FinishHash(byte[] data, int offset, int length)
 {
 PadAndProcess(data, offset, length);
 byte[] wordBytes;
 List<byte> result = new List<byte>();
 // The eight state words are written in order, 8 bytes each, which gives the 64-byte digest.
 foreach (ulong word in state)
 {
  wordBytes = ToBytesBigEndian(new ulong[]{word}, 0, 1);
  result.AddRange(wordBytes);
 }

 return result.ToArray();
 }

 private void PadAndProcess(byte[] data, int offset, int length)
 {
 // processedBytes is a multiple of 128, so this is length mod 128, and the padding makes the tail
 // end 16 bytes short of a block boundary. With 5 leftover bytes the padding is 107 and the tail
 // is 128 bytes; with 112 bytes the result 0 becomes 128 and the tail grows to 256 bytes, two
 // blocks.
 int padding = (int)((length + processedBytes) & 127);
 padding = 112 - padding;
 if (padding < 1)
 {
  padding += 128;
 }

 byte[] tail = new byte[length + padding + 16];
 System.Array.Copy(data, offset, tail, 0, length);
 // The marker byte 0x80 follows the data, and the rest of the padding stays zero from allocation.
 tail[length] = 128;
 // The total length in bits fills the last 8 bytes; the 8 bytes before it stay zero as the high
 // half of the 16-byte length field.
 System.Array.Copy(ToBytesBigEndian(new ulong[]{((ulong)processedBytes + (ulong)length) * 8ul}, 0, 1), 0, tail, tail.Length - 8, 8);
 ProcessBlock(tail, 0);
 if (tail.Length == 256)
 {
  ProcessBlock(tail, 128);
 }
 }

 private static ulong[] ToUInt64BigEndian(byte[] source, int offset, int count)
 {
 if (count + offset > source.Length)
 {
  throw new System.ArgumentException(StringTable.bjbg(391536562));
 }

 if ((count % 8) != 0)
 {
  throw new System.ArgumentException(StringTable.bjbg(391536579));
 }

 ulong[] result = new ulong[count / 8];
 for (int i = 0, j = offset; i < result.Length; i++)
 {
  result[i] = ((ulong)((ulong)source[j++] << 56)) | ((ulong)((ulong)source[j++] << 48)) | ((ulong)((ulong)source[j++] << 40)) | ((ulong)((ulong)source[j++] << 32)) | ((ulong)((ulong)source[j++] << 24)) | ((ulong)((ulong)source[j++] << 16)) | ((ulong)((ulong)source[j++] << 8)) | source[j++];
 }

 return result;
 }

 private static byte[] ToBytesBigEndian(ulong[] source, int offset, int count)
 {
 if (count + offset > source.Length)
 {
  throw new System.ArgumentException(StringTable.bjbg(391536604));
 }

 // This limit keeps count * 8 within int: 0xfffffff * 8 is 0x7ffffff8.
 if (count > 0xfffffff)
 {
  throw new System.ArgumentOutOfRangeException(StringTable.bjbg(391910360));
 }

 byte[] result = new byte[count * 8];

 for (int i = offset; i < offset + count; i++)
 {
  for (int j = 0; j < 8; j++)
  {
  // Byte j of the word, counted from the low end, lands at position 7 - j, so the most significant
  // byte comes first.
  result[((i - offset) * 8) + (7 - j)] = (byte)(source[i] >> (j * 8));
  }
 }

 return result;
 }

 public static Sha512Hash NewSha512()
 {
 return new Sha512Hash();
 }
}
