/*
 * Builds a 256-entry table of character flags once, in the static constructor, and answers byte
 * lookups from it. Control bytes below 32 and bytes 127–255 get one group of flags. Printable
 * ASCII gets others by numeric range, such as ASCII digits and letters, or digits with a–f and
 * A–F. SetFlags and ClearFlags then adjust single character sets. Order matters because later
 * calls copy or undo flags set earlier. IsUnreserved tests one flag of the finished table.
 */
using System;

internal static class CharClassifier
{
    private static readonly CharFlag[] flags;

    static CharClassifier()
    {
        flags = new CharFlag[256];
        for (int a = 0; a < 256; a++)
        {
            if (a < 127)
            {
                if (a < 32)
                {
                    flags[a] |= CharFlag.seaw;
                }

                if (a > 32)
                {
                    flags[a] |= CharFlag.sfa;
                }

                // Every byte from 32 to 126 except 61 gets this flag.
                if ((a >= 33 && a <= 60) || (a >= 62 && a <= 126) || a == 32)
                {
                    flags[a] |= CharFlag.sceg;
                }

                if ((a >= 48 && a <= 57) || (a >= 97 && a <= 122) || (a >= 65 && a <= 90))
                {
                    flags[a] |= CharFlag.sggr;
                }

                if ((a >= 48 && a <= 57) || (a >= 97 && a <= 102) || (a >= 65 && a <= 70))
                {
                    flags[a] |= CharFlag.fxb;
                }

                // Each byte below 127 gets seav here, and 127 gets it in the else branch. Bytes
                // 128–255 never do.
                flags[a] |= CharFlag.seav;
            }
            else
            {
                if (a == 127)
                {
                    flags[a] |= CharFlag.seav;
                }
                else
                {
                    flags[a] |= CharFlag.gcpp;
                }

                flags[a] |= CharFlag.seaw;
            }
        }

        flags[9] |= CharFlag.sciq;
        flags[32] |= CharFlag.snz;
        SetFlags(StringDecoder2.GetString(1579484857), CharFlag.sceq, 0, false);
        SetFlags(StringDecoder2.GetString(1579484850), CharFlag.gcpp, 0, false);
        // Passing seaw as whenSet also adds fip to every byte already holding seaw. That is each
        // control byte and each byte from 127 to 255.
        SetFlags(StringDecoder2.GetString(1579483476), CharFlag.fip, CharFlag.seaw, false);
        SetFlags(StringDecoder2.GetString(1579483490), CharFlag.fpn, 0, false);
        // Inverted mode sets hrg on bytes 0–127 and then removes it from the listed characters.
        // Bytes 128–255 stay without it.
        SetFlags(StringDecoder2.GetString(1579483406), CharFlag.hrg, 0, true);
        // Uses the same string as the SetFlags call two lines up, so those characters end up with
        // fpn but without gcpp, even where gcpp was set earlier.
        ClearFlags(StringDecoder2.GetString(1579483490), CharFlag.gcpp);
        ClearFlags(StringDecoder2.GetString(1579483421), CharFlag.scer);
        ClearFlags(StringDecoder2.GetString(1579483434), CharFlag.sfa);
        SetFlags(StringDecoder2.GetString(1579483597), CharFlag.svr, 0, false);
        flags[91] |= CharFlag.fmh;
        flags[93] |= CharFlag.fmh;
    }

    private static void ClearFlags(String chars, CharFlag flag)
    {
        for (int i = 0; i < chars.Length; i++)
        {
            // The byte cast keeps only the low 8 bits of each character before indexing.
            flags[(byte)chars[i]] &= (CharFlag)~flag;
        }
    }

    private static void SetFlags(String chars, CharFlag flag, CharFlag whenSet, bool invert)
    {
        if (invert)
        {
            for (int i = 0; i < 128; i++)
            {
                flags[i] |= flag;
            }

            for (int i = 0; i < chars.Length; i++)
            {
                flags[(int)chars[i]] &= (CharFlag)~flag;
            }
        }
        else
        {
            for (int i = 0; i < chars.Length; i++)
            {
                flags[(int)chars[i]] |= flag;
            }

            // Copying by whenSet runs after the listed characters are flagged, so it reads flags
            // as they stand at that moment.
            if (whenSet != 0)
            {
                for (int i = 0; i < 256; ++i)
                {
                    if ((flags[i] & whenSet) != 0)
                    {
                        flags[i] |= flag;
                    }
                }
            }
        }
    }

    public static bool IsUnreserved(this byte a)
    {
        return (CharClassifier.flags[a] & CharFlag.sceq) != 0;
    }
}
