/*
 * An operator that limits the allowed types to NumericValue3. When processed, it sizes the five
 * parallel arrays of the current table from a count taken off the execution context.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class TypeBinder : ByteReaderBase {
    private bool initialized = false;

    public TypeBinder()
    {
        if (!this.initialized) {
            this.InitializeTypes();
            this.initialized = true;
        }
    }

    public TypeBinder(SerializationInfo info, StreamingContext context)
    {
    }

    private void InitializeTypes()
    {
        this.allowedTypes = new Type[] { typeof(NumericValue3) };
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580232792);
    }

    /// <summary>
    /// Each array is replaced with a fresh zero-filled one of length count, so count 3 gives five
    /// 3-element arrays and any earlier contents are discarded. A negative count makes the array
    /// allocation throw.
    /// </summary>
    public override bool Process(ExecutionContext pdfVisitor)
    {
        int count = pdfVisitor.PeekSsp().GetValue();
        ByteReaderBase.Current.Tables[ByteReaderBase.TableIndex].StartIndex = new int[count];
        ByteReaderBase.Current.Tables[ByteReaderBase.TableIndex].EndIndex = new int[count];
        ByteReaderBase.Current.Tables[ByteReaderBase.TableIndex].Kinds = new int[count];
        ByteReaderBase.Current.Tables[ByteReaderBase.TableIndex].Counts = new int[count];
        ByteReaderBase.Current.Tables[ByteReaderBase.TableIndex].Values = new object[count];
        return true;
    }
}
