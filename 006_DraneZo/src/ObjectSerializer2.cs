/*
 * Writes and reads objects by handing each one to a per-type writer. That writer comes from the
 * object itself through GetSignerInfo and is cached under the object's runtime type. Before the
 * writer runs, the write paths emit separator bytes, either a space or CR LF, chosen from the
 * object's kind, the output state and the nesting depth. Transfer limits recursion with a
 * per-thread depth counter and passes this instance's enabled flag on to the chosen writer.
 * Objects that are not ISignatureVerifier2, and InvalidCastExceptions raised underneath, both
 * surface as ConversionException2.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

internal sealed class ObjectSerializer2 : IAsyncWriter, IEnableState
{

    public ObjectSerializer2(ConverterBase provider)
    {
        this.converter = provider;
    }

    /// <summary>
    /// The backing field is ThreadStatic, so each thread lazily creates and keeps its own default
    /// instance.
    /// </summary>
    public static IAsyncWriter GetDefaultSerializer()
    {
        IAsyncWriter result;
        if ((result = ObjectSerializer2.defaultSerializer) == null)
        {
            result = (ObjectSerializer2.defaultSerializer = PdfObjectFactory.CreateDefaultFontSet());
        }
        return result;
    }

    public void ResetActive()
    {
        this.active = false;
    }

    public async Task<long> WriteAsync(IByteWriter buffer, IStreamObject obj)
    {
        long result;
        try
        {
            ISignatureVerifier2 doc = obj as ISignatureVerifier2;
            if (doc == null)
            {
                throw new ConversionException2();
            }
            // GetWriter writes any separator into buffer before the writer emits the object's own
            // bytes, so the separator always precedes the object.
            result = await this.GetWriter(buffer, obj, doc).WriteAsync(buffer, obj).ConfigureAwait(false);
            // The attached object is marked unmodified only after the write completes; if the
            // write throws, the flag keeps its value.
            if (obj.HasWav())
            {
                obj.GetWav().SetModified(false);
            }
        }
        catch (InvalidCastException ex)
        {
            throw new ConversionException2(ex.Message);
        }
        return result;
    }

    public long Write(IByteWriter buffer, IStreamObject obj)
    {
        long result;
        try
        {
            ISignatureVerifier2 doc = (obj as ISignatureVerifier2);
            if (doc == null)
            {
                throw new ConversionException2();
            }
            // Runs the same steps as WriteAsync, synchronously.
            result = this.GetWriter(buffer, obj, doc).Write(buffer, obj);
            if (obj.HasWav())
            {
                obj.GetWav().SetModified(false);
            }
        }
        catch (InvalidCastException ex)
        {
            throw new ConversionException2(ex.Message);
        }
        return result;
    }

    private IAsyncWriter GetWriter(IByteWriter buffer, IStreamObject obj, ISignatureVerifier2 doc)
    {
        Type type = obj.GetType();
        IAsyncWriter writer;
        if (!this.writers.TryGetValue(type, out writer))
        {
            writer = obj.GetSignerInfo();
            this.writers.Add(type, writer);
        }
        // The separator choice depends on the depth reported by the buffer state, where 0 means a
        // top-level object.
        int offset = buffer.GetState().GetDepth();
        this.WriteSeparator(doc, buffer, offset);
        return writer;
    }

    public void Transfer(IStreamReader2 path, ref IStreamObject obj)
    {
        // The counter is per thread. Reaching 250 fails before any work is done, so at most 249
        // nested calls can run. The decrement is done by hand here because the finally block below
        // has not been entered yet.
        ObjectSerializer2.depth++;
        if (ObjectSerializer2.depth == 250)
        {
            ObjectSerializer2.depth--;
            throw new ConversionException2();
        }
        try
        {
            if (!(obj is ISignatureVerifier2))
            {
                throw new ConversionException2();
            }
            Type type = obj.GetType();
            IAsyncWriter writer;
            if (!this.writers.TryGetValue(type, out writer))
            {
                IAsyncWriter created = obj.GetSignerInfo();
                this.writers.Add(type, created);
                writer = created;
            }
            IEnableState enableState = writer as IEnableState;
            if (enableState != null)
            {
                // Transfer forwards the enabled flag to the writer; Write and WriteAsync do not
                // touch the writer's state.
                enableState.SetEnabled(this.IsEnabled());
            }
            writer.Transfer(path, ref obj);
        }
        catch (InvalidCastException ex)
        {
            throw new ConversionException2(ex.Message);
        }
        finally
        {
            ObjectSerializer2.depth--;
        }
    }

    private void WriteSeparator(ISignatureVerifier2 doc, IByteWriter output, int offset)
    {
        // When the converter reports that a separator is needed, a space is inserted unless the
        // last byte is already a space or a hex alphabet character.
        if (this.converter.IsSeparatorHandled(doc.GetTimestampToken(), output.GetState().GetCurrentKind(), offset))
        {
            if (!PdfUtility.IsHexAlphabetChar((char)output.GetLastByte()) && output.GetLastByte() != 32)
            {
                output.WriteByte(32);
            }
        }
        // A top-level value of Object kind starts on a new line: CR LF is written unless the last
        // byte is a hex alphabet character. Both checks can apply, giving a space followed by CR
        // LF.
        if (doc.GetTimestampToken() == PdfObjectKind.Object && offset == 0 && !PdfUtility.IsHexAlphabetChar((char)output.GetLastByte()))
        {
            output.WriteByte(13);
            output.WriteByte(10);
        }
    }

    public bool IsEnabled()
    {
        return this.active;
    }

    public void SetEnabled(bool value)
    {
        this.active = value;
    }

    [ThreadStatic]
    private static IAsyncWriter defaultSerializer;

    [ThreadStatic]
    private static int depth;

    private readonly ConverterBase converter;

    /// <summary>
    /// Read by IsEnabled and copied to nested writers in Transfer; ResetActive and
    /// SetEnabled(false) both clear it.
    /// </summary>
    private bool active;

    /// <summary>
    /// A per-instance cache whose entries are never removed, so each type keeps the writer taken
    /// from the first object of that type it saw.
    /// </summary>
    private readonly Dictionary<Type, IAsyncWriter> writers = new Dictionary<Type, IAsyncWriter>();
}
