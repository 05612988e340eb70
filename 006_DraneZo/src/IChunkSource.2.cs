/*
 * Stream source that can also return its content as a byte array.
 */
using DraneZo.Text;

internal interface IChunkSource : IStreamSource {
  byte[] GetBytes() ; 
}
