/*
 * Static helpers that strip or add leading zero bytes, and pass a byte array through a
 * BytePairTransform.
 */
using System;

internal sealed class ByteUtil{
  public ByteUtil(){}

  public static byte[]TrimLeadingZeros(byte[]bytes)
  {
    // The scan stops at the last index, so [0,0,5] gives start 2 and returns [5], while [0,0]
    // keeps one zero byte.
    int start=0;do{}while(bytes[start++]==0&&start<bytes.Length);start--;
    if(start>0){byte[]trimmed=new byte[bytes.Length-start];Buffer.BlockCopy(bytes,start,trimmed,0,trimmed.Length);return trimmed;}
    return bytes;
  }

  public static byte[]PadToLength(byte[]bytes,int length)
  {
    byte[]result=new byte[length];
    // Right-aligns the input, so [5] padded to 3 gives [0,0,5]; length must be at least
    // bytes.Length or BlockCopy throws.
    Buffer.BlockCopy(bytes,0,result,result.Length-bytes.Length,bytes.Length);
    return result;
  }

  public static byte[]ApplyTransform(BytePairTransform transform,byte[]bytes)=>transform.Transform(bytes);
}
