/*
 * A codec that reports the filter kind it was built with and copies input to output unchanged on
 * Transcode. Encode throws NotSupportedException and IsSupported reports false.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Numerics;
using System.Resources;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Windows;
using System.Xml.Serialization;

internal sealed class PassthroughCopier : ICodec2
{
  private FilterKind kind;
  
  public PassthroughCopier(FilterKind kind)
  {
    this.kind = kind;
  }
  
  [System.Runtime.CompilerServices.SpecialName]
  public FilterKind Codec()
  {
    return this.kind;
  }
  
  public void Transcode(Stream input, Stream output, int index, params object[] parameters)
  {
    // The index and parameters play no part in the copy.
    MathHelper.CopyStream(input, output);
  }
  
  public Stream Encode(Stream input, int index, params object[] parameters)
  {
    throw new System.NotSupportedException();
  }
  
  [System.Runtime.CompilerServices.SpecialName]
  public bool IsSupported()
  {
    return false;
  }
}
