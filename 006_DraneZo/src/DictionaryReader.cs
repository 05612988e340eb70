/// <summary>
/// Decodes a byte string of operands and operators into a map from operator code to the operands
/// that came before it. Parse calls ParserCommand until the cursor reaches the end. Numbers
/// accumulate in _currentList, and each operator byte moves that list into _subrs under its code.
/// CharacterReader handles the nibble-packed real numbers. ReadByte is the only place the shared
/// cursor advances.
/// </summary>
internal sealed class DictionaryReader
{
    /// <summary>
    /// Holds the raw encoded input. _currenIndex is the read position into it and only moves
    /// forward.
    /// </summary>
    private readonly byte[] _operators;

    private int _currenIndex;

    /// <summary>
    /// Maps each operator code to its operand list. A two-byte operator is keyed as 1200 plus its
    /// second byte.
    /// </summary>
    private readonly System.Collections.Generic.IDictionary<int, System.Collections.Generic.IList<double>> _subrs;

    /// <summary>
    /// Collects operands seen since the last operator. Once an operator stores it in the map, it is
    /// replaced.
    /// </summary>
    private System.Collections.Generic.List<double> _currentList = new System.Collections.Generic.List<double>();

    internal DictionaryReader(byte[] operators)
    {
        _operators = operators;
        _subrs = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.IList<double>>();
    }

    internal System.Collections.Generic.IDictionary<int, System.Collections.Generic.IList<double>> Parse()
    {
        // Operands that follow the final operator are collected but never stored. A second call
        // returns the same map without reading anything.
        while (_currenIndex < _operators.Length)
            ParserCommand();

        return _subrs;
    }

    private void ParserCommand()
    {
        byte[] buffer = new byte[5];
        buffer[0] = ReadByte();
        // Lead bytes 0–21 are operators and 30 starts a real number. Bytes 32–246 are small
        // integers equal to b−139, so 139 gives 0, 32 gives −107 and 246 gives 107.
        if (buffer[0] >= 0 && buffer[0] <= 21)
        {
            // Byte 12 is an escape that takes the next byte as part of the operator, so 12
            // followed by 7 is stored under 1207. A repeated operator key makes Dictionary.Add
            // throw ArgumentException.
            if (buffer[0] == 12)
                _subrs.Add(1200 + ReadByte(), _currentList);
            else
                _subrs.Add(buffer[0], _currentList);

            // A new list is needed here, because the previous one now belongs to the map entry.
            _currentList = new System.Collections.Generic.List<double>();
        }
        else if (buffer[0] == 30)
            _currentList.Add(CharacterReader());
        else if (buffer[0] >= 32 && buffer[0] <= 246)
            _currentList.Add(buffer[0] - 139);
        else
        {
            buffer[1] = ReadByte();
            // These two ranges use one extra byte. For 247–250 the value is (b0−247)*256+b1+108,
            // so 247,0 gives 108 and 250,255 gives 1131. For 251–254 it is the mirror image: 251,0
            // gives −108 and 254,255 gives −1131.
            if (buffer[0] >= 247 && buffer[0] <= 250)
                _currentList.Add((buffer[0] - 247) * 256 + buffer[1] + 108);
            else if (buffer[0] >= 251 && buffer[0] <= 254)
                _currentList.Add(-1 * (buffer[0] - 251) * 256 - buffer[1] - 108);
            else
            {
                buffer[2] = ReadByte();
                // Lead byte 28 is a big-endian 16-bit signed integer, so 28,0xFF,0xFE gives −2
                // through the short cast.
                if (buffer[0] == 28)
                {
                    _currentList.Add((short)(buffer[1] << 8 | buffer[2]));
                }
                else
                {
                    buffer[3] = ReadByte();
                    buffer[4] = ReadByte();
                    // Lead byte 29 is a big-endian 32-bit integer made from four bytes. Any other
                    // lead byte, such as 22–27, 31 or 255, consumes four more bytes before it
                    // throws.
                    if (buffer[0] == 29)
                        _currentList.Add(buffer[1] << 24 |
                                         buffer[2] << 16 |
                                         buffer[3] << 8 |
                                         buffer[4]);
                    else
                        throw new System.ArgumentException(StringDecoder2.GetString(1580365174));
                }
            }
        }
    }

    /// <summary>
    /// Each byte holds two nibbles, high nibble first. Nibbles 0–9 are digits, 10 is '.', 11 is
    /// 'E', 14 is '-', 13 throws and 15 ends the number once the current byte is finished. For
    /// example, bytes 0x1A 0x5F give "1.5", which becomes 1.5.
    /// </summary>
    private double CharacterReader()
    {
        System.Text.StringBuilder stringBuilder;
        int i;
        int[] nibbles;
        bool done = false;

        stringBuilder = StringBuilderPool.Rent();
        while (done == false)
        {
            var value = (int)ReadByte();

            nibbles = new int[2];
            nibbles[0] = (value & 0xF0) >> 4;
            nibbles[1] = value & 0x0F;

            for (i = 0; i < 2; i++)
            {
                if (nibbles[i] >= 0 && nibbles[i] <= 9)
                {
                    stringBuilder.Append(ValueConverter6.ToInvariantText(nibbles[i]));
                }
                else
                {
                    switch (nibbles[i])
                    {
                        case 10:
                            stringBuilder.Append('.');
                            break;
                        case 11:
                            stringBuilder.Append('E');
                            break;
                        case 12:
                            stringBuilder.Append(StringDecoder2.GetString(1580572204));
                            break;
                        case 13:
                            throw new System.ArgumentException(StringDecoder2.GetString(1580365105));
                        case 14:
                            stringBuilder.Append('-');
                            break;
                        case 15:
                            done = true;
                            break;
                    }
                }
            }
        }

        string text = stringBuilder.ToString();
        StringBuilderPool.Return(stringBuilder);

        return ValueConverter6.ParseDoubleOrZero(text);
    }

    private byte ReadByte()
    {
        // Reading past the end of the array throws IndexOutOfRangeException, which is how
        // truncated input shows up.
        return _operators[_currenIndex++];
    }
}
