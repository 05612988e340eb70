/*
 * Presents a CipherEngine5 through the AlgorithmSpec interface, forwarding byte input, reset and
 * output extraction to the engine. Attach accepts either hcw parameters directly or a ByteBuffer9
 * converted through the hcw.hcx builder. Any other parameter type is rejected, and so are
 * parameters whose bgvk() is null, before the engine is initialized.
 */
using System;

internal sealed class ByteStreamWrapper2 : AlgorithmSpec
{
    private readonly CipherEngine5 engine;

    public ByteStreamWrapper2(int c, int e)
    {
        engine = new CipherEngine5(c, e);
    }

    /// <summary>
    /// Builds a new engine from the other wrapper's engine, so the two wrappers do not share one
    /// engine object.
    /// </summary>
    public ByteStreamWrapper2(ByteStreamWrapper2 c)
    {
        engine = new CipherEngine5(c.engine);
    }

    /// <summary>
    /// Sizes are given in bits, as engine bytes × 8. Example: a state of 200 bytes and a block of
    /// 32 bytes read "zip64(1600,256)".
    /// </summary>
    public string AlgorithmName
    {
        get
        {
            return "zip64(" + (engine.GetStateSize() * 8) + "," + (engine.GetBlockLength() * 8) + ")";
        }
    }

    public void Attach(CipherParameters c)
    {
        hcw parameters;
        if (c is hcw given)
        {
            parameters = given;
        }
        else
        {
            if (!(c is ByteBuffer9))
            {
                throw new ArgumentException(
                    "Cannot handle this thing" + StringHelpers.GetTypeName(c));
            }

            parameters = new hcw.hcx().bgvq(((ByteBuffer9)c).pjv()).bgvq();
        }

        // The check runs for both accepted input types, before Initialize touches the engine.
        if (parameters.bgvk() == null)
        {
            throw new ArgumentException(
                "Cannot encode without algorithmIdentifier");
        }

        engine.Initialize(parameters);
    }

    public int Length()
    {
        return engine.GetBlockLength();
    }

    public void Flush()
    {
        engine.Reset();
    }

    public void ProcessByte(byte c)
    {
        engine.Update(c);
    }

    public void ProcessBytes(byte[] c, int e, int g)
    {
        engine.Write(c, e, g);
    }

    /// <summary>
    /// Returns whatever the engine's Squeeze returns for the output written at c[e].
    /// </summary>
    public int DoFinal(byte[] c, int e)
    {
        return engine.Squeeze(c, e);
    }
}
