/// <summary>
/// Reads Type 2 charstring tokens at index, where bytes up to 31 are operators and all others start
/// numbers. ReadNumber maps 32 to 246 to v minus 139 (139 gives 0). It maps 247 to 250 with a next
/// byte to (v-247)*256+next+108 (247,0 gives 108), and 251 to 254 to the negative form (251,0 gives
/// -108). For 255 it joins four following bytes big-endian into an int. It moves index onto the
/// last byte it read and returns 0 when the needed bytes run past the end. ReadReal always returns
/// 0. ReadOperatorName maps an operator byte to a name, reads one more byte after the escape 12,
/// and returns a fallback name for unknown codes. A byte of the wrong kind throws
/// CharStringException.
/// </summary>
internal sealed class CharStringTokenReader : OperandReaderBase
{
  public override OperandKind ReadKind()
  {
    ByteSegment data = this.source;
    if (data[this.index] <= 31)
    {
      return OperandKind.Operator;
    }

    return OperandKind.Integer;
  }

  public override int ReadNumber()
  {
    byte v = source[index];
    if (v <= 31)
    {
      throw new CharStringException(StringDecoder.GetString(1905215208));
    }

    if (v <= 246)
    {
      return v - 139;
    }

    if (v <= 250)
    {
      if (index + 1 < source.ltj())
      {
        ByteSegment data = source;
        int nextByte = data[++index];
        return ((v - 247) * 256) + nextByte + 108;
      }
    }
    else if (v <= 254)
    {
      if (index + 1 < source.ltj())
      {
        ByteSegment data = source;
        int nextByte = data[++index];
        return (-(v - 251) * 256) - nextByte - 108;
      }
    }
    else
    {
      if (index + 4 < source.ltj())
      {
        ByteSegment data1 = source;
        byte b0 = data1[++index];
        ByteSegment data2 = source;
        byte b1 = data2[++index];
        ByteSegment data3 = source;
        byte b2 = data3[++index];
        ByteSegment data4 = source;
        byte b3 = data4[++index];
        return (b0 << 24) | (b1 << 16) | (b2 << 8) | b3;
      }
    }

    return 0;
  }

  public override double ReadReal()
  {
    return 0;
  }

  public override string ReadOperatorName()
  {
    byte operand = source[index];
    if (operand > 31)
    {
      throw new CharStringException(
        StringDecoder.GetString(1905215208));
    }

    switch (operand)
    {
      case 0x01:
        return StringDecoder.GetString(1905214502);

      case 0x03:
        return StringDecoder.GetString(1905214526);

      case 0x04:
        return StringDecoder.GetString(1905214562);

      case 0x05:
        return StringDecoder.GetString(1905214600);

      case 0x06:
        return StringDecoder.GetString(1905214628);

      case 0x07:
        return StringDecoder.GetString(1905214572);

      case 0x08:
        return StringDecoder.GetString(1905214684);

      case 0x09:
        return StringDecoder.GetString(1905183367);

      case 0x0A:
        return StringDecoder.GetString(1905214780);

      case 0x0B:
        return StringDecoder.GetString(1905214825);

      case 0x0D:
        return StringDecoder.GetString(1905183405);

      case 0x0E:
        return StringDecoder.GetString(1905214674);

      case 0x15:
        return StringDecoder.GetString(1905214618);

      case 0x16:
        return StringDecoder.GetString(1905214656);

      case 0x1E:
        return StringDecoder.GetString(1905214716);

      case 0x1F:
        return StringDecoder.GetString(1905214748);

      case 12:
        if (index + 1 < source.ltj())
        {
          operand = source[++index];

          switch (operand)
          {
            case 0x0:
              return StringDecoder.GetString(1905183431);

            case 0x1:
              return StringDecoder.GetString(1905183383);

            case 0x2:
              return StringDecoder.GetString(1905183392);

            case 0x6:
              return StringDecoder.GetString(1905183416);

            case 0x7:
              return StringDecoder.GetString(1905183444);

            case 0xC:
              return StringDecoder.GetString(1905214981);

            case 0x10:
              return StringDecoder.GetString(1905183464);

            case 0x11:
              return StringDecoder.GetString(1905183458);

            case 0x21:
              return StringDecoder.GetString(1905183484);

            default:
              return StringDecoder.GetString(1905215259);
          }
        }
        else
        {
          return StringDecoder.GetString(1905215259);
        }

      default:
        return StringDecoder.GetString(1905215259);
    }
  }
}
