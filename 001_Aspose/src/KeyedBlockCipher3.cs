/*
 * Encrypts and decrypts 16-byte blocks with a keyed cipher of 32 rounds whose working state is
 * four 32-bit words held in StateWord0 to StateWord3, fields of the BitslicedBlockCipher base.
 * Every ApplySBox routine takes four words and leaves its result in those fields, which the code
 * reads back right away. LinearTransform and InverseLinearTransform act on those fields in place.
 * ExpandKey turns the key bytes into 132 words, 33 groups of four, and EncryptBlock and
 * DecryptBlock read the same layout from RoundKeys. Because the state lives in instance fields,
 * one instance holds the words of only one block operation at a time.
 */
using System;
internal sealed class KeyedBlockCipher3 : BitslicedBlockCipher
{
  public KeyedBlockCipher3()
  {
    
  }
  public override string AlgorithmName()
  {
    return StringTable.xjd(-301793304);
  }
  /// <summary>
  /// Requires a key whose length is a positive multiple of 4; any other length, including zero,
  /// ends in ArgumentException. Words are read from the end of the key toward its start, padded to
  /// eight words, stretched by a linear recurrence into 132 words, and then each group of four is
  /// replaced by one ApplySBox output.
  /// </summary>
  internal override int[] ExpandKey(byte[] key)
  {
    int[] subkeys;
    int[] keyWords = new int[16];
    int i;
    int j;
    int offset = 0;
    int count = 0;
    // offset starts at the last whole word: for a 16-byte key the loop reads offsets 12, 8 and 4
    // into keyWords[0] to keyWords[2], so the key's final four bytes become word 0.
    offset = key.Length - 4;
    for(; offset > 0; offset -= 4)
    {
      keyWords[count++] = (int) ByteConverter2.bujm(key,offset);
    }
    // offset lands exactly on 0 only for lengths that are positive multiples of 4: a 6-byte key
    // steps from 2 to -2 and an empty key starts at -4, and both throw.
    if (offset == 0)
    {
      keyWords[count++] = (int) ByteConverter2.bujm(key,0);
      // A key shorter than 32 bytes gets a single word of 1 right after its own words, and the
      // rest stay 0 from array creation; for the 16-byte key that is keyWords[4] = 1 with
      // keyWords[5] to [7] zero, while a 32-byte key fills all eight and gets no padding.
      if (count < 8)
      {
        keyWords[count] = 1;
      }
    }
    else
    {
      throw new ArgumentException(StringTable.xjd(-301795192));
    }
    // 132 words are 33 groups of four: one mixed in before each of the 32 rounds and one more at
    // the output.
    int totalWords = 132;
    subkeys = new int[totalWords];
    // Subtraction binds tighter than ^, so each step mixes in the constant ^ (i - 8); for i = 8
    // that is words 0, 3, 5 and 7, the constant and 0, rotated left by 11 bits. These eight words
    // overwrite keyWords[8] to [15].
    for(i = 8; i < 16; i++)
    {
      keyWords[i] = BitOperations.RotateLeft(keyWords[i - 8] ^ keyWords[i - 5] ^ keyWords[i - 3] ^ keyWords[i - 1] ^ -1640531527 ^ i - 8,11);
    }
    // Only the eight derived words seed the schedule; the padded key words in keyWords[0] to [7]
    // do not appear in subkeys directly.
    Array.Copy(keyWords,8,subkeys,0,8);
    // The same recurrence continues over subkeys itself, but here the index mixed in is j, not j -
    // 8; for j = 8 it combines subkeys[0], [3], [5] and [7] with the constant ^ 8. Every word is
    // produced before any group is transformed below, so the transforms never feed back into the
    // recurrence.
    for(j = 8; j < totalWords; j++)
    {
      subkeys[j] = BitOperations.RotateLeft(subkeys[j - 8] ^ subkeys[j - 5] ^ subkeys[j - 3] ^ subkeys[j - 1] ^ -1640531527 ^ j,11);
    }
    // Each group of four words goes through one ApplySBox routine, and the four results must be
    // copied out before the next call overwrites StateWord0 to StateWord3. The routines cycle 6,
    // 4, 2, 0, 14, 12, 10, 8 by group: group 0 (words 0 to 3) uses 6 and group 7 (words 28 to 31)
    // uses 8.
    ApplySBox6(subkeys[0],subkeys[1],subkeys[2],subkeys[3]);
    subkeys[0] = StateWord0;
    subkeys[1] = StateWord1;
    subkeys[2] = StateWord2;
    subkeys[3] = StateWord3;
    ApplySBox4(subkeys[4],subkeys[5],subkeys[6],subkeys[7]);
    subkeys[4] = StateWord0;
    subkeys[5] = StateWord1;
    subkeys[6] = StateWord2;
    subkeys[7] = StateWord3;
    ApplySBox2(subkeys[8],subkeys[9],subkeys[10],subkeys[11]);
    subkeys[8] = StateWord0;
    subkeys[9] = StateWord1;
    subkeys[10] = StateWord2;
    subkeys[11] = StateWord3;
    ApplySBox0(subkeys[12],subkeys[13],subkeys[14],subkeys[15]);
    subkeys[12] = StateWord0;
    subkeys[13] = StateWord1;
    subkeys[14] = StateWord2;
    subkeys[15] = StateWord3;
    // Group 4 switches to the higher routines, 14 down to 8, completing the first cycle of eight
    // groups.
    ApplySBox14(subkeys[16],subkeys[17],subkeys[18],subkeys[19]);
    subkeys[16] = StateWord0;
    subkeys[17] = StateWord1;
    subkeys[18] = StateWord2;
    subkeys[19] = StateWord3;
    ApplySBox12(subkeys[20],subkeys[21],subkeys[22],subkeys[23]);
    subkeys[20] = StateWord0;
    subkeys[21] = StateWord1;
    subkeys[22] = StateWord2;
    subkeys[23] = StateWord3;
    ApplySBox10(subkeys[24],subkeys[25],subkeys[26],subkeys[27]);
    subkeys[24] = StateWord0;
    subkeys[25] = StateWord1;
    subkeys[26] = StateWord2;
    subkeys[27] = StateWord3;
    ApplySBox8(subkeys[28],subkeys[29],subkeys[30],subkeys[31]);
    subkeys[28] = StateWord0;
    subkeys[29] = StateWord1;
    subkeys[30] = StateWord2;
    subkeys[31] = StateWord3;
    // Group 8 starts the second cycle with routine 6 again; the routine depends only on the group
    // number modulo 8.
    ApplySBox6(subkeys[32],subkeys[33],subkeys[34],subkeys[35]);
    subkeys[32] = StateWord0;
    subkeys[33] = StateWord1;
    subkeys[34] = StateWord2;
    subkeys[35] = StateWord3;
    ApplySBox4(subkeys[36],subkeys[37],subkeys[38],subkeys[39]);
    subkeys[36] = StateWord0;
    subkeys[37] = StateWord1;
    subkeys[38] = StateWord2;
    subkeys[39] = StateWord3;
    ApplySBox2(subkeys[40],subkeys[41],subkeys[42],subkeys[43]);
    subkeys[40] = StateWord0;
    subkeys[41] = StateWord1;
    subkeys[42] = StateWord2;
    subkeys[43] = StateWord3;
    ApplySBox0(subkeys[44],subkeys[45],subkeys[46],subkeys[47]);
    subkeys[44] = StateWord0;
    subkeys[45] = StateWord1;
    subkeys[46] = StateWord2;
    subkeys[47] = StateWord3;
    ApplySBox14(subkeys[48],subkeys[49],subkeys[50],subkeys[51]);
    subkeys[48] = StateWord0;
    subkeys[49] = StateWord1;
    subkeys[50] = StateWord2;
    subkeys[51] = StateWord3;
    ApplySBox12(subkeys[52],subkeys[53],subkeys[54],subkeys[55]);
    subkeys[52] = StateWord0;
    subkeys[53] = StateWord1;
    subkeys[54] = StateWord2;
    subkeys[55] = StateWord3;
    ApplySBox10(subkeys[56],subkeys[57],subkeys[58],subkeys[59]);
    subkeys[56] = StateWord0;
    subkeys[57] = StateWord1;
    subkeys[58] = StateWord2;
    subkeys[59] = StateWord3;
    ApplySBox8(subkeys[60],subkeys[61],subkeys[62],subkeys[63]);
    subkeys[60] = StateWord0;
    subkeys[61] = StateWord1;
    subkeys[62] = StateWord2;
    subkeys[63] = StateWord3;
    // Group 16, words 64 to 67, starts the third cycle.
    ApplySBox6(subkeys[64],subkeys[65],subkeys[66],subkeys[67]);
    subkeys[64] = StateWord0;
    subkeys[65] = StateWord1;
    subkeys[66] = StateWord2;
    subkeys[67] = StateWord3;
    ApplySBox4(subkeys[68],subkeys[69],subkeys[70],subkeys[71]);
    subkeys[68] = StateWord0;
    subkeys[69] = StateWord1;
    subkeys[70] = StateWord2;
    subkeys[71] = StateWord3;
    ApplySBox2(subkeys[72],subkeys[73],subkeys[74],subkeys[75]);
    subkeys[72] = StateWord0;
    subkeys[73] = StateWord1;
    subkeys[74] = StateWord2;
    subkeys[75] = StateWord3;
    ApplySBox0(subkeys[76],subkeys[77],subkeys[78],subkeys[79]);
    subkeys[76] = StateWord0;
    subkeys[77] = StateWord1;
    subkeys[78] = StateWord2;
    subkeys[79] = StateWord3;
    ApplySBox14(subkeys[80],subkeys[81],subkeys[82],subkeys[83]);
    subkeys[80] = StateWord0;
    subkeys[81] = StateWord1;
    subkeys[82] = StateWord2;
    subkeys[83] = StateWord3;
    ApplySBox12(subkeys[84],subkeys[85],subkeys[86],subkeys[87]);
    subkeys[84] = StateWord0;
    subkeys[85] = StateWord1;
    subkeys[86] = StateWord2;
    subkeys[87] = StateWord3;
    ApplySBox10(subkeys[88],subkeys[89],subkeys[90],subkeys[91]);
    subkeys[88] = StateWord0;
    subkeys[89] = StateWord1;
    subkeys[90] = StateWord2;
    subkeys[91] = StateWord3;
    ApplySBox8(subkeys[92],subkeys[93],subkeys[94],subkeys[95]);
    subkeys[92] = StateWord0;
    subkeys[93] = StateWord1;
    subkeys[94] = StateWord2;
    subkeys[95] = StateWord3;
    // Group 24, words 96 to 99, starts the fourth cycle.
    ApplySBox6(subkeys[96],subkeys[97],subkeys[98],subkeys[99]);
    subkeys[96] = StateWord0;
    subkeys[97] = StateWord1;
    subkeys[98] = StateWord2;
    subkeys[99] = StateWord3;
    ApplySBox4(subkeys[100],subkeys[101],subkeys[102],subkeys[103]);
    subkeys[100] = StateWord0;
    subkeys[101] = StateWord1;
    subkeys[102] = StateWord2;
    subkeys[103] = StateWord3;
    ApplySBox2(subkeys[104],subkeys[105],subkeys[106],subkeys[107]);
    subkeys[104] = StateWord0;
    subkeys[105] = StateWord1;
    subkeys[106] = StateWord2;
    subkeys[107] = StateWord3;
    ApplySBox0(subkeys[108],subkeys[109],subkeys[110],subkeys[111]);
    subkeys[108] = StateWord0;
    subkeys[109] = StateWord1;
    subkeys[110] = StateWord2;
    subkeys[111] = StateWord3;
    ApplySBox14(subkeys[112],subkeys[113],subkeys[114],subkeys[115]);
    subkeys[112] = StateWord0;
    subkeys[113] = StateWord1;
    subkeys[114] = StateWord2;
    subkeys[115] = StateWord3;
    ApplySBox12(subkeys[116],subkeys[117],subkeys[118],subkeys[119]);
    subkeys[116] = StateWord0;
    subkeys[117] = StateWord1;
    subkeys[118] = StateWord2;
    subkeys[119] = StateWord3;
    ApplySBox10(subkeys[120],subkeys[121],subkeys[122],subkeys[123]);
    subkeys[120] = StateWord0;
    subkeys[121] = StateWord1;
    subkeys[122] = StateWord2;
    subkeys[123] = StateWord3;
    ApplySBox8(subkeys[124],subkeys[125],subkeys[126],subkeys[127]);
    subkeys[124] = StateWord0;
    subkeys[125] = StateWord1;
    subkeys[126] = StateWord2;
    subkeys[127] = StateWord3;
    // Group 32 is the 33rd and last; since 32 modulo 8 is 0 it also uses routine 6. EncryptBlock
    // uses it only at the output and DecryptBlock only at the input.
    ApplySBox6(subkeys[128],subkeys[129],subkeys[130],subkeys[131]);
    subkeys[128] = StateWord0;
    subkeys[129] = StateWord1;
    subkeys[130] = StateWord2;
    subkeys[131] = StateWord3;
    return subkeys;
  }
  /// <summary>
  /// Reads one 16-byte block at inOff and writes one at outOff; every input byte is read before any
  /// output byte is written, so input and output may be the same region. Round r, for r from 0 to
  /// 31, xors group r of RoundKeys into the state, applies ApplySBox number 2 × (r mod 8), and then
  /// LinearTransform, except in the last round.
  /// </summary>
  internal override void EncryptBlock(byte[] input,int inOff,byte[] output,int outOff)
  {
    // Words enter in reverse: the bytes at inOff become StateWord3 and those at inOff + 12 become
    // StateWord0, and the output is written back in the same reversed order.
    StateWord3 = (int) ByteConverter2.bujm(input,inOff);
    StateWord2 = (int) ByteConverter2.bujm(input,inOff + 4);
    StateWord1 = (int) ByteConverter2.bujm(input,inOff + 8);
    StateWord0 = (int) ByteConverter2.bujm(input,inOff + 12);
    // The xor with the round key is evaluated in the argument list, before the routine replaces
    // StateWord0 to StateWord3 with its result.
    ApplySBox0(RoundKeys[0] ^ StateWord0,RoundKeys[1] ^ StateWord1,RoundKeys[2] ^ StateWord2,RoundKeys[3] ^ StateWord3);
    LinearTransform();
    ApplySBox2(RoundKeys[4] ^ StateWord0,RoundKeys[5] ^ StateWord1,RoundKeys[6] ^ StateWord2,RoundKeys[7] ^ StateWord3);
    LinearTransform();
    ApplySBox4(RoundKeys[8] ^ StateWord0,RoundKeys[9] ^ StateWord1,RoundKeys[10] ^ StateWord2,RoundKeys[11] ^ StateWord3);
    LinearTransform();
    ApplySBox6(RoundKeys[12] ^ StateWord0,RoundKeys[13] ^ StateWord1,RoundKeys[14] ^ StateWord2,RoundKeys[15] ^ StateWord3);
    LinearTransform();
    ApplySBox8(RoundKeys[16] ^ StateWord0,RoundKeys[17] ^ StateWord1,RoundKeys[18] ^ StateWord2,RoundKeys[19] ^ StateWord3);
    LinearTransform();
    ApplySBox10(RoundKeys[20] ^ StateWord0,RoundKeys[21] ^ StateWord1,RoundKeys[22] ^ StateWord2,RoundKeys[23] ^ StateWord3);
    LinearTransform();
    ApplySBox12(RoundKeys[24] ^ StateWord0,RoundKeys[25] ^ StateWord1,RoundKeys[26] ^ StateWord2,RoundKeys[27] ^ StateWord3);
    LinearTransform();
    ApplySBox14(RoundKeys[28] ^ StateWord0,RoundKeys[29] ^ StateWord1,RoundKeys[30] ^ StateWord2,RoundKeys[31] ^ StateWord3);
    LinearTransform();
    // Round 8 uses group 8 (words 32 to 35) and starts the routine cycle again at 0.
    ApplySBox0(RoundKeys[32] ^ StateWord0,RoundKeys[33] ^ StateWord1,RoundKeys[34] ^ StateWord2,RoundKeys[35] ^ StateWord3);
    LinearTransform();
    ApplySBox2(RoundKeys[36] ^ StateWord0,RoundKeys[37] ^ StateWord1,RoundKeys[38] ^ StateWord2,RoundKeys[39] ^ StateWord3);
    LinearTransform();
    ApplySBox4(RoundKeys[40] ^ StateWord0,RoundKeys[41] ^ StateWord1,RoundKeys[42] ^ StateWord2,RoundKeys[43] ^ StateWord3);
    LinearTransform();
    ApplySBox6(RoundKeys[44] ^ StateWord0,RoundKeys[45] ^ StateWord1,RoundKeys[46] ^ StateWord2,RoundKeys[47] ^ StateWord3);
    LinearTransform();
    ApplySBox8(RoundKeys[48] ^ StateWord0,RoundKeys[49] ^ StateWord1,RoundKeys[50] ^ StateWord2,RoundKeys[51] ^ StateWord3);
    LinearTransform();
    ApplySBox10(RoundKeys[52] ^ StateWord0,RoundKeys[53] ^ StateWord1,RoundKeys[54] ^ StateWord2,RoundKeys[55] ^ StateWord3);
    LinearTransform();
    ApplySBox12(RoundKeys[56] ^ StateWord0,RoundKeys[57] ^ StateWord1,RoundKeys[58] ^ StateWord2,RoundKeys[59] ^ StateWord3);
    LinearTransform();
    ApplySBox14(RoundKeys[60] ^ StateWord0,RoundKeys[61] ^ StateWord1,RoundKeys[62] ^ StateWord2,RoundKeys[63] ^ StateWord3);
    LinearTransform();
    // Round 16 uses group 16, words 64 to 67, at the start of the third cycle.
    ApplySBox0(RoundKeys[64] ^ StateWord0,RoundKeys[65] ^ StateWord1,RoundKeys[66] ^ StateWord2,RoundKeys[67] ^ StateWord3);
    LinearTransform();
    ApplySBox2(RoundKeys[68] ^ StateWord0,RoundKeys[69] ^ StateWord1,RoundKeys[70] ^ StateWord2,RoundKeys[71] ^ StateWord3);
    LinearTransform();
    ApplySBox4(RoundKeys[72] ^ StateWord0,RoundKeys[73] ^ StateWord1,RoundKeys[74] ^ StateWord2,RoundKeys[75] ^ StateWord3);
    LinearTransform();
    ApplySBox6(RoundKeys[76] ^ StateWord0,RoundKeys[77] ^ StateWord1,RoundKeys[78] ^ StateWord2,RoundKeys[79] ^ StateWord3);
    LinearTransform();
    ApplySBox8(RoundKeys[80] ^ StateWord0,RoundKeys[81] ^ StateWord1,RoundKeys[82] ^ StateWord2,RoundKeys[83] ^ StateWord3);
    LinearTransform();
    ApplySBox10(RoundKeys[84] ^ StateWord0,RoundKeys[85] ^ StateWord1,RoundKeys[86] ^ StateWord2,RoundKeys[87] ^ StateWord3);
    LinearTransform();
    ApplySBox12(RoundKeys[88] ^ StateWord0,RoundKeys[89] ^ StateWord1,RoundKeys[90] ^ StateWord2,RoundKeys[91] ^ StateWord3);
    LinearTransform();
    ApplySBox14(RoundKeys[92] ^ StateWord0,RoundKeys[93] ^ StateWord1,RoundKeys[94] ^ StateWord2,RoundKeys[95] ^ StateWord3);
    LinearTransform();
    // Round 24 uses group 24, words 96 to 99, and starts the last cycle.
    ApplySBox0(RoundKeys[96] ^ StateWord0,RoundKeys[97] ^ StateWord1,RoundKeys[98] ^ StateWord2,RoundKeys[99] ^ StateWord3);
    LinearTransform();
    ApplySBox2(RoundKeys[100] ^ StateWord0,RoundKeys[101] ^ StateWord1,RoundKeys[102] ^ StateWord2,RoundKeys[103] ^ StateWord3);
    LinearTransform();
    ApplySBox4(RoundKeys[104] ^ StateWord0,RoundKeys[105] ^ StateWord1,RoundKeys[106] ^ StateWord2,RoundKeys[107] ^ StateWord3);
    LinearTransform();
    ApplySBox6(RoundKeys[108] ^ StateWord0,RoundKeys[109] ^ StateWord1,RoundKeys[110] ^ StateWord2,RoundKeys[111] ^ StateWord3);
    LinearTransform();
    ApplySBox8(RoundKeys[112] ^ StateWord0,RoundKeys[113] ^ StateWord1,RoundKeys[114] ^ StateWord2,RoundKeys[115] ^ StateWord3);
    LinearTransform();
    ApplySBox10(RoundKeys[116] ^ StateWord0,RoundKeys[117] ^ StateWord1,RoundKeys[118] ^ StateWord2,RoundKeys[119] ^ StateWord3);
    LinearTransform();
    ApplySBox12(RoundKeys[120] ^ StateWord0,RoundKeys[121] ^ StateWord1,RoundKeys[122] ^ StateWord2,RoundKeys[123] ^ StateWord3);
    LinearTransform();
    // Round 31 has no LinearTransform; group 32 (words 128 to 131) is xored in as each word is
    // written out instead.
    ApplySBox14(RoundKeys[124] ^ StateWord0,RoundKeys[125] ^ StateWord1,RoundKeys[126] ^ StateWord2,RoundKeys[127] ^ StateWord3);
    // RoundKeys[131] pairs with StateWord3, written at outOff, mirroring how the input was loaded;
    // each word fills the four bytes starting at its offset.
    ByteConverter2.bujl((uint) (RoundKeys[131] ^ StateWord3),output,outOff);
    ByteConverter2.bujl((uint) (RoundKeys[130] ^ StateWord2),output,outOff + 4);
    ByteConverter2.bujl((uint) (RoundKeys[129] ^ StateWord1),output,outOff + 8);
    ByteConverter2.bujl((uint) (RoundKeys[128] ^ StateWord0),output,outOff + 12);
  }
  /// <summary>
  /// Runs the encryption rounds backwards: group 32 is removed on input, then for r from 31 down to
  /// 0 it applies ApplySBox number 2 × (r mod 8) + 1, xors group r, and applies
  /// InverseLinearTransform between rounds. Group 0 is removed only as the output is written.
  /// </summary>
  internal override void DecryptBlock(byte[] input,int inOff,byte[] output,int outOff)
  {
    // Group 32 is xored in as the words are loaded, cancelling the final xor of EncryptBlock with
    // the same RoundKeys.
    StateWord3 = RoundKeys[131] ^ (int) ByteConverter2.bujm(input,inOff);
    StateWord2 = RoundKeys[130] ^ (int) ByteConverter2.bujm(input,inOff + 4);
    StateWord1 = RoundKeys[129] ^ (int) ByteConverter2.bujm(input,inOff + 8);
    StateWord0 = RoundKeys[128] ^ (int) ByteConverter2.bujm(input,inOff + 12);
    // Round 31: routine 15 stands where encryption round 31 used 14, followed by the group 31
    // words 124 to 127. Here the routine takes the bare state, so the key xor happens after the
    // call rather than inside the argument list.
    ApplySBox15(StateWord0,StateWord1,StateWord2,StateWord3);
    StateWord0 ^= RoundKeys[124];
    StateWord1 ^= RoundKeys[125];
    StateWord2 ^= RoundKeys[126];
    StateWord3 ^= RoundKeys[127];
    // InverseLinearTransform sits between the xor of one group and the routine of the next lower
    // round, the reverse of where LinearTransform sits in EncryptBlock.
    InverseLinearTransform();
    ApplySBox13(StateWord0,StateWord1,StateWord2,StateWord3);
    StateWord0 ^= RoundKeys[120];
    StateWord1 ^= RoundKeys[121];
    StateWord2 ^= RoundKeys[122];
    StateWord3 ^= RoundKeys[123];
    InverseLinearTransform();
    ApplySBox11(StateWord0,StateWord1,StateWord2,StateWord3);
    StateWord0 ^= RoundKeys[116];
    StateWord1 ^= RoundKeys[117];
    StateWord2 ^= RoundKeys[118];
    StateWord3 ^= RoundKeys[119];
    InverseLinearTransform();
    ApplySBox9(StateWord0,StateWord1,StateWord2,StateWord3);
    StateWord0 ^= RoundKeys[112];
    StateWord1 ^= RoundKeys[113];
    StateWord2 ^= RoundKeys[114];
    StateWord3 ^= RoundKeys[115];
    InverseLinearTransform();
    ApplySBox7(StateWord0,StateWord1,StateWord2,StateWord3);
    StateWord0 ^= RoundKeys[108];
    StateWord1 ^= RoundKeys[109];
    StateWord2 ^= RoundKeys[110];
    StateWord3 ^= RoundKeys[111];
    InverseLinearTransform();
    ApplySBox5(StateWord0,StateWord1,StateWord2,StateWord3);
    StateWord0 ^= RoundKeys[104];
    StateWord1 ^= RoundKeys[105];
    StateWord2 ^= RoundKeys[106];
    StateWord3 ^= RoundKeys[107];
    InverseLinearTransform();
    ApplySBox3(StateWord0,StateWord1,StateWord2,StateWord3);
    StateWord0 ^= RoundKeys[100];
    StateWord1 ^= RoundKeys[101];
    StateWord2 ^= RoundKeys[102];
    StateWord3 ^= RoundKeys[103];
    InverseLinearTransform();
    ApplySBox1(StateWord0,StateWord1,StateWord2,StateWord3);
    StateWord0 ^= RoundKeys[96];
    StateWord1 ^= RoundKeys[97];
    StateWord2 ^= RoundKeys[98];
    StateWord3 ^= RoundKeys[99];
    InverseLinearTransform();
    // Round 23 restarts the odd cycle at 15 with group 23, words 92 to 95.
    ApplySBox15(StateWord0,StateWord1,StateWord2,StateWord3);
    StateWord0 ^= RoundKeys[92];
    StateWord1 ^= RoundKeys[93];
    StateWord2 ^= RoundKeys[94];
    StateWord3 ^= RoundKeys[95];
    InverseLinearTransform();
    ApplySBox13(StateWord0,StateWord1,StateWord2,StateWord3);
    StateWord0 ^= RoundKeys[88];
    StateWord1 ^= RoundKeys[89];
    StateWord2 ^= RoundKeys[90];
    StateWord3 ^= RoundKeys[91];
    InverseLinearTransform();
    ApplySBox11(StateWord0,StateWord1,StateWord2,StateWord3);
    StateWord0 ^= RoundKeys[84];
    StateWord1 ^= RoundKeys[85];
    StateWord2 ^= RoundKeys[86];
    StateWord3 ^= RoundKeys[87];
    InverseLinearTransform();
    ApplySBox9(StateWord0,StateWord1,StateWord2,StateWord3);
    StateWord0 ^= RoundKeys[80];
    StateWord1 ^= RoundKeys[81];
    StateWord2 ^= RoundKeys[82];
    StateWord3 ^= RoundKeys[83];
    InverseLinearTransform();
    ApplySBox7(StateWord0,StateWord1,StateWord2,StateWord3);
    StateWord0 ^= RoundKeys[76];
    StateWord1 ^= RoundKeys[77];
    StateWord2 ^= RoundKeys[78];
    StateWord3 ^= RoundKeys[79];
    InverseLinearTransform();
    ApplySBox5(StateWord0,StateWord1,StateWord2,StateWord3);
    StateWord0 ^= RoundKeys[72];
    StateWord1 ^= RoundKeys[73];
    StateWord2 ^= RoundKeys[74];
    StateWord3 ^= RoundKeys[75];
    InverseLinearTransform();
    ApplySBox3(StateWord0,StateWord1,StateWord2,StateWord3);
    StateWord0 ^= RoundKeys[68];
    StateWord1 ^= RoundKeys[69];
    StateWord2 ^= RoundKeys[70];
    StateWord3 ^= RoundKeys[71];
    InverseLinearTransform();
    ApplySBox1(StateWord0,StateWord1,StateWord2,StateWord3);
    StateWord0 ^= RoundKeys[64];
    StateWord1 ^= RoundKeys[65];
    StateWord2 ^= RoundKeys[66];
    StateWord3 ^= RoundKeys[67];
    InverseLinearTransform();
    // Round 15 uses group 15, words 60 to 63.
    ApplySBox15(StateWord0,StateWord1,StateWord2,StateWord3);
    StateWord0 ^= RoundKeys[60];
    StateWord1 ^= RoundKeys[61];
    StateWord2 ^= RoundKeys[62];
    StateWord3 ^= RoundKeys[63];
    InverseLinearTransform();
    ApplySBox13(StateWord0,StateWord1,StateWord2,StateWord3);
    StateWord0 ^= RoundKeys[56];
    StateWord1 ^= RoundKeys[57];
    StateWord2 ^= RoundKeys[58];
    StateWord3 ^= RoundKeys[59];
    InverseLinearTransform();
    ApplySBox11(StateWord0,StateWord1,StateWord2,StateWord3);
    StateWord0 ^= RoundKeys[52];
    StateWord1 ^= RoundKeys[53];
    StateWord2 ^= RoundKeys[54];
    StateWord3 ^= RoundKeys[55];
    InverseLinearTransform();
    ApplySBox9(StateWord0,StateWord1,StateWord2,StateWord3);
    StateWord0 ^= RoundKeys[48];
    StateWord1 ^= RoundKeys[49];
    StateWord2 ^= RoundKeys[50];
    StateWord3 ^= RoundKeys[51];
    InverseLinearTransform();
    ApplySBox7(StateWord0,StateWord1,StateWord2,StateWord3);
    StateWord0 ^= RoundKeys[44];
    StateWord1 ^= RoundKeys[45];
    StateWord2 ^= RoundKeys[46];
    StateWord3 ^= RoundKeys[47];
    InverseLinearTransform();
    ApplySBox5(StateWord0,StateWord1,StateWord2,StateWord3);
    StateWord0 ^= RoundKeys[40];
    StateWord1 ^= RoundKeys[41];
    StateWord2 ^= RoundKeys[42];
    StateWord3 ^= RoundKeys[43];
    InverseLinearTransform();
    ApplySBox3(StateWord0,StateWord1,StateWord2,StateWord3);
    StateWord0 ^= RoundKeys[36];
    StateWord1 ^= RoundKeys[37];
    StateWord2 ^= RoundKeys[38];
    StateWord3 ^= RoundKeys[39];
    InverseLinearTransform();
    ApplySBox1(StateWord0,StateWord1,StateWord2,StateWord3);
    StateWord0 ^= RoundKeys[32];
    StateWord1 ^= RoundKeys[33];
    StateWord2 ^= RoundKeys[34];
    StateWord3 ^= RoundKeys[35];
    InverseLinearTransform();
    // Round 7 uses group 7, words 28 to 31, and opens the last cycle.
    ApplySBox15(StateWord0,StateWord1,StateWord2,StateWord3);
    StateWord0 ^= RoundKeys[28];
    StateWord1 ^= RoundKeys[29];
    StateWord2 ^= RoundKeys[30];
    StateWord3 ^= RoundKeys[31];
    InverseLinearTransform();
    ApplySBox13(StateWord0,StateWord1,StateWord2,StateWord3);
    StateWord0 ^= RoundKeys[24];
    StateWord1 ^= RoundKeys[25];
    StateWord2 ^= RoundKeys[26];
    StateWord3 ^= RoundKeys[27];
    InverseLinearTransform();
    ApplySBox11(StateWord0,StateWord1,StateWord2,StateWord3);
    StateWord0 ^= RoundKeys[20];
    StateWord1 ^= RoundKeys[21];
    StateWord2 ^= RoundKeys[22];
    StateWord3 ^= RoundKeys[23];
    InverseLinearTransform();
    ApplySBox9(StateWord0,StateWord1,StateWord2,StateWord3);
    StateWord0 ^= RoundKeys[16];
    StateWord1 ^= RoundKeys[17];
    StateWord2 ^= RoundKeys[18];
    StateWord3 ^= RoundKeys[19];
    InverseLinearTransform();
    ApplySBox7(StateWord0,StateWord1,StateWord2,StateWord3);
    StateWord0 ^= RoundKeys[12];
    StateWord1 ^= RoundKeys[13];
    StateWord2 ^= RoundKeys[14];
    StateWord3 ^= RoundKeys[15];
    InverseLinearTransform();
    ApplySBox5(StateWord0,StateWord1,StateWord2,StateWord3);
    StateWord0 ^= RoundKeys[8];
    StateWord1 ^= RoundKeys[9];
    StateWord2 ^= RoundKeys[10];
    StateWord3 ^= RoundKeys[11];
    InverseLinearTransform();
    ApplySBox3(StateWord0,StateWord1,StateWord2,StateWord3);
    StateWord0 ^= RoundKeys[4];
    StateWord1 ^= RoundKeys[5];
    StateWord2 ^= RoundKeys[6];
    StateWord3 ^= RoundKeys[7];
    InverseLinearTransform();
    // Round 0 applies routine 1 and ends without InverseLinearTransform.
    ApplySBox1(StateWord0,StateWord1,StateWord2,StateWord3);
    // Group 0 is removed as each word is written, in the same reversed order EncryptBlock reads.
    ByteConverter2.bujl((uint) (StateWord3 ^ RoundKeys[3]),output,outOff);
    ByteConverter2.bujl((uint) (StateWord2 ^ RoundKeys[2]),output,outOff + 4);
    ByteConverter2.bujl((uint) (StateWord1 ^ RoundKeys[1]),output,outOff + 8);
    ByteConverter2.bujl((uint) (StateWord0 ^ RoundKeys[0]),output,outOff + 12);
  }
}
