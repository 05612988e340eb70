/*
 * Produces a 32-byte key through KeyGeneratorBase and clears fixed bits in it; ClampKeyChecked
 * instead verifies that those bits are already clear and throws otherwise.
 */
using System;

internal sealed class KeyClamper : KeyGeneratorBase {
    public KeyClamper() {
    }

    protected override void InitializeKey(RecordBase3 record) {
        this.bvyj = record.bymx();
        this.bvyk = 32;
    }

    protected override byte[] GetKeyBytes() {
        byte[] array = base.GetKeyBytes();
        KeyClamper.ClampKey(array);
        return array;
    }

    /// <summary>
    /// Masks in place: bytes 3, 7, 11 and 15 keep only their low four bits, and bytes 4, 8 and 12
    /// lose their low two bits, so 0xFF becomes 0x0F or 0xFC. All other bytes are left unchanged.
    /// </summary>
    public static void ClampKey(byte[] key) {
        if (key.Length != 32) {
            throw new ArgumentException(StringTable.xjd(-301806682));
        }
        key[3] &= 15;
        key[7] &= 15;
        key[11] &= 15;
        key[15] &= 15;
        key[4] &= 252;
        key[8] &= 252;
        key[12] &= 252;
    }

    public static void ClampKeyChecked(byte[] key) {
        if (key.Length != 32) {
            throw new ArgumentException(StringTable.xjd(-301806682));
        }
        KeyClamper.CheckMask(key[3], 15);
        KeyClamper.CheckMask(key[7], 15);
        KeyClamper.CheckMask(key[11], 15);
        KeyClamper.CheckMask(key[15], 15);
        KeyClamper.CheckMask(key[4], 252);
        KeyClamper.CheckMask(key[8], 252);
        KeyClamper.CheckMask(key[12], 252);
    }

    /// <summary>
    /// Throws when value has any bit set outside mask; for example, 0x1F against 0x0F fails.
    /// </summary>
    private static void CheckMask(byte value, byte mask) {
        if ((value & ~mask) != 0) {
            throw new ArgumentException(StringTable.xjd(-301806599));
        }
    }
}
