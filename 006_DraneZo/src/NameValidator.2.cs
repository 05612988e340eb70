/*
 * Validates plain and qualified names. Both IsValidName overloads test the first character with
 * IsNameStartChar and each later one with IsNameChar, which accepts everything the start test
 * accepts and more. IsValidQualifiedName splits at the first colon and checks each side through
 * the ranged overload.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

internal static class NameValidator
{
    private static bool IsNameStartChar(char c)
    {
        // Accepts ':', '_', char.IsLetter and char.IsNumber, plus any mpx.dncc call given a
        // code-unit pair such as 192 and 214.
        return c == ':' || char.IsLetter(c) || c == '_' || (mpx.dncc(c, 192, 214) || mpx.dncc(c, 216, 246) || mpx.dncc(c, 248, 767) || mpx.dncc(c, 880, 893) || mpx.dncc(c, 895, 8191) || mpx.dncc(c, 8204, 8205) || mpx.dncc(c, 8304, 8591) || mpx.dncc(c, 11264, 12271) || mpx.dncc(c, 12289, 55295) || mpx.dncc(c, 63744, 64975) || mpx.dncc(c, 65008, 65533) || mpx.dncc(c, 65536, 983039) || char.IsNumber(c));
    }

    private static bool IsNameChar(char c)
    {
        return IsNameStartChar(c) || c == '-' || c == '.' || char.IsDigit(c) || c == '·' || mpx.dncc(c, 768, 879) || mpx.dncc(c, 8255, 8256) || c == '"';
    }

    public static bool IsValidName(string name)
    {
        bool result;
        // Rejecting null and empty here guarantees that the ranged overload's read of name[start]
        // has a character to read.
        if (!string.IsNullOrEmpty(name))
        {
            result = NameValidator.IsValidName(name, 0, name.Length);
        }
        else
        {
            result = false;
        }
        return result;
    }

    private static bool IsValidName(string name, int start, int length)
    {
        int end = start + length;
        if (!NameValidator.IsNameStartChar(name[start]))
        {
            return false;
        }
        for (int i = start + 1; i < end; i++)
        {
            if (!NameValidator.IsNameChar(name[i]))
            {
                return false;
            }
        }
        return true;
    }

    public static bool IsValidQualifiedName(string name)
    {
        // name must not be null, because IndexOf runs before any check. Example: "a:b" splits at
        // 1, "a" passes, the local part starts at 2, and "b" passes. "a:" fails because nothing
        // follows the colon, and "a::b" fails on the second colon.
        int num = name.IndexOf(':');
        bool result;
        if (num == -1)
        {
            result = NameValidator.IsValidName(name);
        }
        else
        {
            if (!NameValidator.IsValidName(name, 0, num))
            {
                result = false;
            }
            else
            {
                num++;
                if (num >= name.Length)
                {
                    result = false;
                }
                else if (name[num] == ':')
                {
                    result = false;
                }
                else
                {
                    if (!NameValidator.IsValidName(name, num, name.Length - num))
                    {
                        result = false;
                    }
                    else
                    {
                        result = true;
                    }
                }
            }
        }
        return result;
    }
}
