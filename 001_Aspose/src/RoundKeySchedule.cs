/*
 * Checks that the key is exactly 32 bytes and takes a 24-byte nonce. It loads nonce bytes 8–15
 * into state words 8–9 and runs 20 rounds. It then rewrites eight words from the round output, and
 * finally places nonce bytes 16–23 into words 6–7.
 */
using System;

internal sealed class RoundKeySchedule : BlockCipherBase2
{
	public override string AlgorithmName => StringTable.Get(-301794195);

	protected override int GetNonceSize => 24;

	protected override void SetKeyAndNonce(byte[] key, byte[] nonce)
	{
		if (key == null)
		{
			throw new ArgumentException(AlgorithmName + StringTable.Get(-301794256));
		}
		if (key.Length != 32)
		{
			throw new ArgumentException(AlgorithmName + StringTable.Get(-301794301));
		}
		base.SetKeyAndNonce(key, nonce);
		ByteConverter2.ReadUInt32LittleEndian(nonce, 8, keyState, 8, 2);
		uint[] array = new uint[keyState.Length];
		BlockCipherBase2.ApplyRounds(20, keyState, array);
		// Each rewritten word is the round output at one position minus the starting word at that
		// position. These are positions 0, 5, 10 and 15, then 6 through 9. The subtraction wraps
		// modulo 2^32.
		keyState[1] = array[0] - keyState[0];
		keyState[2] = array[5] - keyState[5];
		keyState[3] = array[10] - keyState[10];
		keyState[4] = array[15] - keyState[15];
		keyState[11] = array[6] - keyState[6];
		keyState[12] = array[7] - keyState[7];
		keyState[13] = array[8] - keyState[8];
		keyState[14] = array[9] - keyState[9];
		ByteConverter2.ReadUInt32LittleEndian(nonce, 16, keyState, 6, 2);
	}
}
