/*
 * Holds encoder parameters that subclasses set and callers read through GetEncoderParams.
 */
using System.Drawing.Imaging;

class ImageEncoderOptions
{
    protected EncoderParameters EncoderParams;

    public EncoderParameters GetEncoderParams ()
    {
        return this.EncoderParams;
    }
}
