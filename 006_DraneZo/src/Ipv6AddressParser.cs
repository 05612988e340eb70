/// <summary>
/// Parses the text form of an IPv6 address into eight 16-bit pieces held in a ShortArrayKey,
/// reading a CharCursor3 one code point at a time. Hex groups of up to four digits fill pieces in
/// order, a single '::' records where zero pieces go, and a trailing dotted-decimal part fills two
/// pieces. Each rejection reports a message through the inherited Send and returns an empty Maybe;
/// success returns the filled key after pieces written past '::' are moved to the end.
/// </summary>
internal sealed class Ipv6AddressParser : RequestSenderBase2
{
    internal Maybe<IResourceProvider6> ParseAddress(string a)
    {
        CharCursor3 cursor = new CharCursor3(a);
        cursor.Advance();
        ShortArrayKey address = new ShortArrayKey();
        int pieceIndex = 0;
        int compress = -1;
        // A leading ':' is accepted only as the start of '::'; both colons are consumed and
        // compress and pieceIndex both become 1.
        if (cursor.CurrentCodePoint() == 58)
        {
            if (!cursor.Matches(':'))
            {
                this.Send(StringDecoder2.GetString(1580255162));
                return new Maybe<IResourceProvider6>();
            }
            cursor.Advance();
            cursor.Advance();
            pieceIndex++;
            compress = pieceIndex;
        }
        while (!cursor.AtEnd())
        {
            // Eight pieces are already filled, so any further input is too long.
            if (pieceIndex == 8)
            {
                this.Send(StringDecoder2.GetString(1580254727));
                return new Maybe<IResourceProvider6>();
            }
            // A ':' seen here is the second colon of '::', since the previous group already
            // consumed its own colon; a second '::' fails.
            if (cursor.CurrentCodePoint() == 58)
            {
                if (compress != -1)
                {
                    this.Send(StringDecoder2.GetString(1580255162));
                    return new Maybe<IResourceProvider6>();
                }
                cursor.Advance();
                pieceIndex++;
                compress = pieceIndex;
                continue;
            }
            int value = 0;
            int length = 0;
            // Reads at most four hex digits, e.g. '2a0' gives 2*256 + 10*16 + 0 = 672; a fifth
            // digit is left for the checks below, which reject it.
            while (length < 4 && CharClass.IsHexDigit(cursor.CurrentCodePoint()))
            {
                value = value * 16 + (int)CharClass.HexValue(cursor.CurrentCodePoint());
                length++;
                cursor.Advance();
            }
            // A '.' means the digits just read begin a dotted-decimal part, so the cursor rewinds
            // over them; pieceIndex may be at most 6 because that part fills two pieces.
            if (cursor.CurrentCodePoint() == 46)
            {
                if (length == 0)
                {
                    this.Send(StringDecoder2.GetString(1580255162));
                    return new Maybe<IResourceProvider6>();
                }
                cursor.Back(length);
                if (pieceIndex > 6)
                {
                    this.Send(StringDecoder2.GetString(1580255162));
                    return new Maybe<IResourceProvider6>();
                }
                int numbersSeen = 0;
                while (!cursor.AtEnd())
                {
                    int? ipv4Piece = null;
                    if (numbersSeen > 0)
                    {
                        if (cursor.CurrentCodePoint() == 46 && numbersSeen < 4)
                        {
                            cursor.Advance();
                        }
                        else
                        {
                            this.Send(StringDecoder2.GetString(1580255162));
                            return new Maybe<IResourceProvider6>();
                        }
                    }
                    if (!CharClass.IsDigit(cursor.CurrentCodePoint()))
                    {
                        this.Send(StringDecoder2.GetString(1580255162));
                        return new Maybe<IResourceProvider6>();
                    }
                    // Builds one decimal part: a 0 followed by more digits fails, as does any
                    // value above 255, checked after each digit.
                    while (CharClass.IsDigit(cursor.CurrentCodePoint()))
                    {
                        int number = cursor.CurrentCodePoint() - 48;
                        if (!ipv4Piece.HasValue)
                        {
                            ipv4Piece = number;
                        }
                        else if (ipv4Piece.Value == 0)
                        {
                            this.Send(StringDecoder2.GetString(1580255162));
                            return new Maybe<IResourceProvider6>();
                        }
                        else
                        {
                            ipv4Piece = ipv4Piece.Value * 10 + number;
                        }
                        cursor.Advance();
                        if (ipv4Piece.Value > 255)
                        {
                            this.Send(StringDecoder2.GetString(1580255162));
                            return new Maybe<IResourceProvider6>();
                        }
                    }
                    ushort[] pieces = address.GetValue();
                    // Two parts share one piece, the first shifted up by eight bits, e.g.
                    // '192.168' gives 192*256 + 168 = 49320; pieceIndex moves on after the second
                    // and fourth parts.
                    pieces[pieceIndex] = (ushort)(address.GetValue()[pieceIndex] * 256 + ipv4Piece.GetValueOrDefault());
                    numbersSeen++;
                    if (numbersSeen == 2 || numbersSeen == 4)
                    {
                        pieceIndex++;
                    }
                    // Input ending before four parts fails; a fifth part fails at the '.' check
                    // above because numbersSeen is then 4.
                    if (cursor.AtEnd() && numbersSeen != 4)
                    {
                        this.Send(StringDecoder2.GetString(1580255162));
                        return new Maybe<IResourceProvider6>();
                    }
                }
                break;
            }
            // A group must be followed by ':' or the end, and a ':' that ends the input fails.
            if (cursor.CurrentCodePoint() != 58)
            {
                if (!cursor.AtEnd())
                {
                    this.Send(StringDecoder2.GetString(1580255162));
                    return new Maybe<IResourceProvider6>();
                }
            }
            else
            {
                cursor.Advance();
                if (cursor.AtEnd())
                {
                    this.Send(StringDecoder2.GetString(1580255162));
                    return new Maybe<IResourceProvider6>();
                }
            }
            address.GetValue()[pieceIndex] = (ushort)value;
            pieceIndex++;
        }
        if (compress != -1)
        {
            // Moves the pieces written after the compression point to the end of the array,
            // swapping from the back. For '::1', compress is 1, the 1 sits in piece 1 and
            // pieceIndex is 2, so swaps is 1 and pieces 7 and 1 are exchanged, leaving zeros
            // before the final 1.
            int swaps = pieceIndex - compress;
            pieceIndex = 7;
            while (pieceIndex != 0 && swaps > 0)
            {
                ushort temp = address.GetValue()[pieceIndex];
                address.GetValue()[pieceIndex] = address.GetValue()[compress + swaps - 1];
                address.GetValue()[compress + swaps - 1] = temp;
                pieceIndex--;
                swaps--;
            }
        }
        else if (pieceIndex != 8)
        {
            // Without '::' the input must have filled exactly eight pieces.
            this.Send(StringDecoder2.GetString(1580255162));
            return new Maybe<IResourceProvider6>();
        }
        return new Maybe<IResourceProvider6>(address);
    }
}
