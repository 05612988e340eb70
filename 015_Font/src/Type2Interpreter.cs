/// <summary>
/// Interprets charstring messages one token at a time. Integers and reals are pushed onto Buffer,
/// and operators are sent to the handler by name, while a null name is logged and skipped. For two
/// particular operator names, when Buffer.mgr() is positive, it takes a count from mgx(), moves the
/// reader forward that many bytes while pushing each byte, then sends one more named operator to
/// the handler. Each message wraps its segment in a CharStringReader built with the stored option.
/// </summary>
internal sealed class Type2Interpreter : MessageProcessorBase
{
  private readonly int option;

  public Type2Interpreter(int option)
  {
    this.option = option;
  }

  protected override void HandleMessage(IndexCursor message)
  {
    var reader = (CharStringReader)message;

    switch (reader.PeekKind())
    {
      case OperandKind.Operator:
        {
          string operatorName = reader.ReadOperatorName();

          if (operatorName == null)
          {
            LogOnce(operatorName);
            break;
          }

          GetHandler().dzg(operatorName, message);

          if ((operatorName == StringDecoder.GetString(1905214799))
            || (operatorName == StringDecoder.GetString(1905214814)))
          {
            if (Buffer.mgr() > 0)
            {
              long count = (long)GetBuffer().mgx();

              if (count != 0)
              {
                for (int i = 0; i < count; i++)
                {
                  reader.MoveNext();
                  Buffer.mgu(reader.PeekByte());
                }
              }

              GetHandler().dzg(StringDecoder.GetString(1905215098), message);
            }
          }
        }

        break;

      case OperandKind.Integer:
        {
          int value = reader.ReadInt();
          Buffer.mgu(value);
        }

        break;

      case OperandKind.Real:
        {
          double value = reader.ReadReal();
          Buffer.mgu(value);
        }

        break;
    }
  }

  protected override IndexCursor CreateMessage(ByteSegment segment)
  {
    return new CharStringReader(
      segment,
      this.option);
  }
}
