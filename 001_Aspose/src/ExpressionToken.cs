/*
 * Value holder whose ParseToken payload code decides how the stored amsn object is read or
 * written. Binary treats it as a byte array wrapped in ByteSequence2, Integer treats it as a long,
 * and any other code throws DataType.
 */
using Aspose.Cells;

internal sealed class ExpressionToken : CellValueBase
{
    internal ExpressionToken()
    {
        // Starts as an Integer token, so amsn must hold a boxed long before GetValue or SetValue
        // run; a boxed int would make the (long) unboxing throw InvalidCastException.
        this.amsm = new ParseToken(0, FormatCode.Integer);
    }

    internal override int GetValue()
    {
        int result;
        if (this.amsm.Payload == FormatCode.Binary)
        {
            result = NumberCodec.bgts(this.amsm.Kind, ByteSequence2.Wrap((byte[])this.amsn));
        }
        else if (this.amsm.Payload == FormatCode.Integer)
        {
            result = NumberCodec.bgtt(this.amsm.Kind, (long)this.amsn);
        }
        else
        {
            throw new CellsException(ExceptionType.DataType, "Unsupported data type.");
        }
        return result;
    }

    internal override void SetValue(NumberCodec writer)
    {
        if (this.amsm.Payload == FormatCode.Binary)
        {
            writer.trp(this.amsm.Kind, (string)null, ByteSequence2.Wrap((byte[])this.amsn));
        }
        else if (this.amsm.Payload == FormatCode.Integer)
        {
            writer.trp(this.amsm.Kind, (string)null, (long)this.amsn);
        }
        else
        {
            throw new CellsException(ExceptionType.DataType, "Unsupported data type.");
        }
    }
}
