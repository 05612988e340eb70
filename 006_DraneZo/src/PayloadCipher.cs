/*
 * Verifies a payload's tag before transforming input. Each method calls bdky().Initialize(),
 * copies 8 bytes from the payload as a nonce, and passes the key, nonce, associated data and
 * bdky() to ufc.fjoh. The verify methods compare that output with ufc.fjod. The transform methods
 * run only after verification passes, feed the output to otj.efip, and store the result through
 * fhlk.
 */
using System;

internal sealed class PayloadCipher : tvp
{
    protected override bool VerifyTag(byte[] key, byte[] payload)
    {
        this.bdky().Initialize();
        byte[] nonce = new byte[8];
        // The tag nonce comes from fhlm(payload), while the transform nonce comes from
        // fhln(payload). Each must supply at least 8 bytes, or Array.Copy throws.
        Array.Copy(this.fhlm(payload), nonce, nonce.Length);
        byte[] tag = ufc.fjoh(key, nonce, new byte[0], this.bdky());
        return ufc.fjod(this.bdla(), payload, tag);
    }

    protected override bool TryDecrypt(byte[] key, byte[] payload, byte[] input, byte[] target, out byte[] result)
    {
        // When the check fails, result stays null and otj.efip and fhlk are never called.
        result = null;
        bool flag = !this.VerifyTag(key, payload);
        bool success;
        if (flag)
        {
            success = false;
        }
        else
        {
            this.bdky().Initialize();
            byte[] nonce = new byte[8];
            Array.Copy(this.fhln(payload), nonce, nonce.Length);
            byte[] derived = ufc.fjoh(key, nonce, Array.Empty<byte>(), this.bdky());
            result = otj.efip(input, null, derived, false);
            this.fhlk(target, result);
            success = true;
        }
        return success;
    }

    protected override bool TryEncrypt(byte[] key, byte[] associatedData, byte[] payload, byte[] input, byte[] target, out byte[] result)
    {
        result = null;
        bool flag = !this.VerifyTagWithIv(key, associatedData, payload);
        bool success;
        if (flag)
        {
            success = false;
        }
        else
        {
            this.bdky().Initialize();
            byte[] nonce = new byte[8];
            Array.Copy(this.fhln(payload), nonce, nonce.Length);
            byte[] derived = ufc.fjoh(key, nonce, associatedData, this.bdky());
            result = otj.efip(input, null, derived, false);
            this.fhlk(target, result);
            success = true;
        }
        return success;
    }

    protected override bool VerifyTagWithIv(byte[] key, byte[] associatedData, byte[] payload)
    {
        this.bdky().Initialize();
        byte[] nonce = new byte[8];
        Array.Copy(this.fhlm(payload), nonce, nonce.Length);
        byte[] tag = ufc.fjoh(key, nonce, associatedData, this.bdky());
        return ufc.fjod(this.bdla(), payload, tag);
    }
}
