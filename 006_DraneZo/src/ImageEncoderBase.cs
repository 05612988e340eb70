/*
 * Script-visible base that encodes an rki image to bytes at an integer quality.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[ComPolicy(CompatibilityMode.Extended)]
internal abstract class ImageEncoderBase {
  public abstract byte[] Encode(rki image, int quality);
}
