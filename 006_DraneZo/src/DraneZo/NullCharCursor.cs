/*
 * Supplies one lazily created shared cursor that reports itself as never empty yet throws on each
 * PeekChar call, while Clone returns a member-wise copy, not that shared instance.
 */
using System;

namespace DraneZo;

internal sealed class NullCharCursor : CharCursor
{
    private static CharCursor instance;

    public static CharCursor GetInstance()
    {
        if (instance == null)
        {
            instance = new NullCharCursor();
        }

        return instance;
    }

    public override bool IsEmpty()
    {
        return false;
    }

    public override char PeekChar()
    {
        throw new Exception(StringDecoder2.DecodeString(1579520969));
    }

    public override object Clone()
    {
        return MemberwiseClone();
    }
}
