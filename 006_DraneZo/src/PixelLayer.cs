/*
 * Holds one frame's 32-bit pixels in a LargeArray, together with the frame's size, its placement
 * offsets and several flags. The layer is filled by LoadPixels, CopyFromState or CopyFromBuffer.
 * ComposeOver then turns it into a full canvas sized by a DeviceState. The canvas starts from a
 * fill value or from the previous layer's pixels, and this layer is then alpha-blended onto it or
 * copied over it at its offset. After composing, the layer sits at the origin at canvas size, so
 * it can serve as the previous layer for the next frame.
 */
using System;
using System.Collections.Generic;
using System.Runtime;

#nullable disable
internal sealed class PixelLayer : DisposableBase4
{
  private LargeArray pixels;
  private int width;
  private int height;
  private int anchorX;
  private bool hasTransparency;
  private bool isDirty;
  private bool isLocked;
  private int offsetX;
  private int offsetY;

  internal LargeArray GetPixels() => this.pixels;

  private void SetPixels(LargeArray value) => this.pixels = value;

  internal int GetWidth() => this.width;

  private void SetWidth(int value) => this.width = value;

  internal int GetHeight() => this.height;

  private void SetHeight(int value) => this.height = value;

  internal int GetAnchorX() => this.anchorX;

  private void SetAnchorX(int value) => this.anchorX = value;

  internal bool HasTransparency() => this.hasTransparency;

  private void SetHasTransparency(bool value) => this.hasTransparency = value;

  internal bool IsDirty() => this.isDirty;

  internal void SetDirty(bool value) => this.isDirty = value;

  internal bool IsLocked() => this.isLocked;

  internal void SetLocked(bool value) => this.isLocked = value;

  internal int GetOffsetX() => this.offsetX;

  internal void SetOffsetX(int value) => this.offsetX = value;

  internal int GetOffsetY() => this.offsetY;

  internal void SetOffsetY(int value) => this.offsetY = value;

  /// <summary>
  /// Resize allocates a fresh buffer first; then the first columns*rows values of source are copied
  /// in row-major order.
  /// </summary>
  public void LoadPixels(int columns, int rows, int[] source)
  {
    this.Resize(columns, rows);
    LargeArray.CopyTo(source, 0L, (IIndexedValues) this.GetPixels(), 0L, (long) (columns * rows));
  }

  public void Resize(int columns, int rows)
  {
    this.SetWidth(columns);
    this.SetHeight(rows);
    this.SetPixels(new LargeArray(new IntRect(0, 0, this.GetWidth(), this.GetHeight())));
  }

  public void CopyFromState(FrameBuffer2 frame)
  {
    this.SetOffsetX(frame.GetFrameIndex());
    this.SetOffsetY(frame.GetRotation());
    this.SetWidth(frame.GetWidth());
    this.SetHeight(frame.GetHeight());
    this.SetAnchorX(frame.GetFlags());
    // ComposeOver reads IsDirty on a previous layer to skip seeding from it, and reads IsLocked to
    // choose blending over copying.
    this.SetDirty(frame.IsPremultiplied());
    this.SetLocked(frame.IsInterlaced());
    // The buffer is reallocated only when it is missing or its backing rectangle differs in size,
    // so frames of the same size reuse it.
    if (this.GetPixels() == null || this.GetPixels().GetBacking().GetWidth() != this.GetWidth() || this.GetPixels().GetBacking().GetHeight() != this.GetHeight())
      this.Resize(this.GetWidth(), this.GetHeight());
    frame.ReadPixels(this.GetPixels());
    this.SetHasTransparency(frame.HasTransparency());
  }

  public void CopyFromBuffer(FrameHeader4 header)
  {
    this.SetWidth(header.GetWidth());
    this.SetHeight(header.GetHeight());
    this.SetOffsetX(header.GetCodeB());
    this.SetOffsetY(header.GetCodeC());
    this.SetAnchorX(header.GetCodeA());
    this.SetLocked(header.GetEnabled());
    if (this.GetPixels() == null || this.GetPixels().GetBacking().GetWidth() != this.GetWidth() || this.GetPixels().GetBacking().GetHeight() != this.GetHeight())
      this.Resize(header.GetWidth(), header.GetHeight());
    // Transparency starts from IsCompressed. When that is false, the scan marks the layer
    // transparent as soon as any pixel's top byte is not 255; for example 0x80FF0000 has top byte
    // 0x80.
    bool transparent = header.IsCompressed();
    foreach (SegmentInfo3 segment in this.GetPixels().Enumerate(false))
    {
      int[] source = header.pixelBuffer;
      // Once transparent is set, later segments skip the scan.
      if (!transparent)
      {
        for (int index = 0; index < source.Length; ++index)
        {
          if ((byte) (source[index] >> 24) != byte.MaxValue)
          {
            transparent = true;
            break;
          }
        }
      }
      Array.Copy(source, segment.Indices, segment.daen);
    }
    this.SetHasTransparency(transparent);
  }

  public void ComposeOver(PixelLayer previous, DeviceState state)
  {
    if (!state.IsSelected())
      return;
    // The canvas is cleared to 0 only when the state is active and this layer has transparency;
    // otherwise it is filled with state.GetLimit().
    int fill = state.IsActive() && this.HasTransparency() ? 0 : state.GetLimit();
    LargeArray target = new LargeArray(new IntRect(0, 0, state.GetWidth(), state.GetIndex()), fill);
    // Seeding copies target.GetLength() values, so the previous layer must hold at least a full
    // canvas. That holds after its own ComposeOver.
    if (previous != null && !previous.IsDirty())
      LargeArray.CopyTo((IIndexedValues) previous.GetPixels(), 0L, (IIndexedValues) target, 0L, (long) target.GetLength());
    // Blending happens only when there is a previous layer and this one is locked; otherwise
    // CopyInto overwrites the covered rectangle.
    if (previous != null && this.IsLocked())
      this.Blend(target);
    else
      this.CopyInto(target);
    // From here on the layer is canvas-sized at offset 0,0, which is what the seeding step above
    // expects of a previous layer.
    this.SetPixels(target);
    this.SetOffsetX(0);
    this.SetOffsetY(0);
    this.SetWidth(state.GetWidth());
    this.SetHeight(state.GetIndex());
  }

  private void Blend(LargeArray target)
  {
    // With no transparency every pixel is opaque, so blending would give the same result as a
    // plain copy.
    if (!this.HasTransparency())
    {
      this.CopyInto(target);
    }
    else
    {
      IntRect bounds = target.GetBacking();
      int columns = bounds.GetWidth();
      bounds = target.GetBacking();
      int rows = bounds.GetHeight();
      byte[] targetBytes = new byte[4];
      byte[] sourceBytes = new byte[4];
      byte[] result = new byte[4];
      for (int row = 0; row < rows; ++row)
      {
        for (int column = 0; column < columns; ++column)
        {
          // Canvas coordinates are shifted by the layer offset into layer coordinates. Canvas
          // pixels outside the layer keep their existing value.
          int sourceX = column - this.GetOffsetX();
          int sourceY = row - this.GetOffsetY();
          if (sourceX < this.GetWidth() && sourceY < this.GetHeight() && sourceX >= 0 && sourceY >= 0)
          {
            int targetIndex = row * columns + column;
            ByteConversions.WriteInt32BigEndian(targetBytes, target[targetIndex]);
            int sourceIndex = sourceY * this.GetWidth() + sourceX;
            ByteConversions.WriteInt32BigEndian(sourceBytes, this.GetPixels()[sourceIndex]);
            PixelLayer.BlendPixel(sourceBytes, targetBytes, result);
            target[targetIndex] = (int) result[0] << 24 | (int) result[1] << 16 | (int) result[2] << 8 | (int) result[3];
          }
        }
      }
    }
  }

  /// <summary>
  /// Integer "over" compositing with 0 to 255 weights. Worked example: over alpha 128 on under
  /// alpha 255 gives underWeight 255*127/255 = 127, so alpha is 255. A red value of 255 over 0 then
  /// becomes (255*128 + 0*127)/255 = 128.
  /// </summary>
  private static void BlendPixel(byte[] over, byte[] under, byte[] result)
  {
    int underWeight = (int) under[0] * (255 - (int) over[0]) / 255;
    byte alpha = (byte) ((int) over[0] + underWeight);
    // When both pixels are fully transparent the result is all zero, which also avoids dividing by
    // zero.
    if (alpha == (byte) 0)
    {
      Array.Clear((Array) result, 0, 4);
    }
    else
    {
      result[0] = alpha;
      result[1] = (byte) (((int) over[1] * (int) over[0] + (int) under[1] * underWeight) / (int) alpha);
      result[2] = (byte) (((int) over[2] * (int) over[0] + (int) under[2] * underWeight) / (int) alpha);
      result[3] = (byte) (((int) over[3] * (int) over[0] + (int) under[3] * underWeight) / (int) alpha);
    }
  }

  /// <summary>
  /// Writes the layer's rows into target starting at (offsetX, offsetY), reading the source
  /// sequentially. The stride is the target's right edge, which equals its width because canvases
  /// start at 0. Indices are not clipped, so the layer must lie inside the target.
  /// </summary>
  private void CopyInto(LargeArray target)
  {
    IntRect region = new IntRect(this.GetOffsetX(), this.GetOffsetY(), this.GetWidth(), this.GetHeight());
    IntRect targetBounds = target.GetBacking();
    int stride = targetBounds.GetRight();
    LargeArray source = this.GetPixels();
    int sourceIndex = 0;
    for (int row = region.GetTopEdge(); row < region.GetBottom(); ++row)
    {
      int rowStart = row * stride;
      for (int column = region.GetLeftEdge(); column < region.GetRight(); ++column)
      {
        int pixel = source[sourceIndex++];
        target[rowStart + column] = pixel;
      }
    }
  }
}
