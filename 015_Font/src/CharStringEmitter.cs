/// <summary>
/// Writes rendering option values through the base helpers, each only when it differs from its
/// default, such as a non-empty table, a scale other than 0.039625 or a depth limit other than 7.
/// When font.goc() has segments, it adds a pointer whose value is the dictionary length plus the
/// pointer's own encoded length, and serializes that block right after it. The length is
/// re-estimated until it stops changing and throws after 5 rounds: a 100-byte dictionary gives an
/// estimate of 2, a pointer of 102, and 102 also needs 2, so 102 is written. GetOperandLength uses
/// the 1, 2, 3 or 5 byte integer sizes plus one operator byte.
/// </summary>
internal sealed class CharStringEmitter : NumericBase, FontObject
{
  private RenderingOptions renderingOptions;
  private CffFont2 font;
  private long elapsedFirst;
  private long elapsedSecond;

  public CharStringEmitter(CffFont2 font, BinaryStreamWriter writer)
    : base(writer)
  {
    this.font = font;
    this.renderingOptions = font.gnz();
  }

  public void Emit()
  {
    var converter = renderingOptions;
    long start = gea.GetPosition();

    if (converter == null)
    {
      return;
    }

    if (converter.GetPrimaryTable().Length != 0)
    {
      gee(converter.GetPrimaryTable(), 6, false);
    }

    if (converter.GetSecondaryTable().Length != 0)
    {
      gee(converter.GetSecondaryTable(), 7, false);
    }

    if (converter.GetTertiaryTable().Length != 0)
    {
      gee(converter.GetTertiaryTable(), 8, false);
    }

    if (converter.GetQuaternaryTable().Length != 0)
    {
      gee(converter.GetQuaternaryTable(), 9, false);
    }

    if (converter.GetScaleFactor() != 0.039625)
    {
      gec(converter.GetScaleFactor(), 9, true);
    }

    if (converter.GetDepthLimit() != 7)
    {
      gec(converter.GetDepthLimit(), 10, true);
    }

    if (converter.GetStepSize() != 1)
    {
      gec(converter.GetStepSize(), 11, true);
    }

    if (converter.GetStartIndex() != -1)
    {
      geb(converter.GetStartIndex(), 10, false);
    }

    if (converter.GetEndIndex() != -1)
    {
      geb(converter.GetEndIndex(), 11, false);
    }

    if (converter.GetQuinaryTable().Length != 0)
    {
      gee(converter.GetQuinaryTable(), 12, true);
    }

    if (converter.GetSenaryTable().Length != 0)
    {
      gee(converter.GetSenaryTable(), 13, true);
    }

    if (converter.GetEnabled())
    {
      gef(converter.GetEnabled(), 14, true);
    }

    if (converter.GetMaxCount() != 0)
    {
      geb(converter.GetMaxCount(), 17, true);
    }

    if (converter.GetTolerance() != 0.06)
    {
      gec(converter.GetTolerance(), 18, true);
    }

    if (converter.GetBaseLevel() != 0)
    {
      geb(converter.GetBaseLevel(), 19, true);
    }

    if (converter.GetRetryCount() != 0)
    {
      geb(converter.GetRetryCount(), 20, false);
    }

    if (converter.GetPadding() != 0)
    {
      geb(converter.GetPadding(), 21, false);
    }

    if (font.goc().GetSegmentCount() != 0)
    {
      long dictLength = gea.GetPosition() - start;
      long operandLength = GetOperandLength(dictLength);
      long pointer = dictLength + operandLength;

      long pointerLength = GetOperandLength(pointer);

      int trace = 5;
      while (pointerLength != operandLength)
      {
        operandLength = pointerLength;
        pointer = dictLength + operandLength;
        pointerLength = GetOperandLength(pointer);
        trace--;

        if (trace == 0)
        {
          throw new Aspose.Font.CffExceptions.CffFontException(StringDecoder.GetString(1905214453));
        }
      }

      geb(pointer, 19, false);

      elapsedFirst = gea.GetPosition() - start;
      long blockStart = gea.GetPosition();

      var serializer = new BlockSerializer(gea);
      serializer.doj(font.goc());

      elapsedSecond = gea.GetPosition() - blockStart;
    }
    else
    {
      elapsedFirst = gea.GetPosition() - start;
    }
  }

  public long GetElapsedFirst()
  {
    return this.elapsedFirst;
  }

  public long GetElapsedSecond()
  {
    return this.elapsedSecond;
  }

  private long GetOperandLength(long dictValue)
  {
    long operandSize = 0;
    if ((dictValue > -1132) && (dictValue < -107))
    {
      operandSize = 2;
    }
    else if ((dictValue > -108) && (dictValue < 108))
    {
      operandSize = 1;
    }
    else if ((dictValue > 107) && (dictValue < 1132))
    {
      operandSize = 2;
    }
    else if (((dictValue > -32769) && (dictValue < -1131))
      || ((dictValue > 1131) && (dictValue < 32768)))
    {
      operandSize = 3;
    }
    else
    {
      operandSize = 5;
    }

    // Increment operand length to take operator position is parent writer.
    operandSize++;

    return operandSize;
  }
}
