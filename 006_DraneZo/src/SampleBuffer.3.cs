/*
 * Fills a ushort sample array from a SerialReader during ReadFrom and exposes that array along
 * with its length.
 */
using System.Linq;

internal sealed class SampleBuffer : SerialBase {    
    // Fields
    private ushort[] samples;    
    // Methods
    public int SampleCount() => this.GetSamples().Length;
    public ushort[] GetSamples() => this.samples;
    private void SetSamples(ushort[] value)
    {
        this.samples = value;
    }    

    public override void ReadFrom(SerialReader reader)
    {
        reader.gdsq(SerialBase.bthb);
        // ToArray turns the values that were read into an array, and SampleCount then reports that
        // array's length.
        this.SetSamples(SerialBase.bthe<ushort>(reader).ToArray<ushort>());
    }
}
