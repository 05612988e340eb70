/*
 * Collects drawing calls in a GraphicsRecorder2 and serializes what it recorded when a group ends.
 * Almost every override passes its arguments straight to the recorder, so the recorder holds all
 * pen, brush, scale and path state. When EndGroup runs, WriteOutput hands each recorded item to a
 * ContentWriter6 and writes the result either to a caller-supplied stream or to a scratch stream
 * named after the element's label.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

internal sealed class GraphicsExporter : GraphicsElement2, IRectangleRegistry, IBlockScope
{
   /// <summary>
   /// Receives every drawing call; its item list from GetPoints is what WriteOutput serializes.
   /// </summary>
   private GraphicsRecorder2 recorder;
   /// <summary>
   /// Null after the parameterless constructor, in which case WriteOutput opens a scratch stream
   /// instead.
   /// </summary>
   private Stream outputStream;
   /// <summary>
   /// Returned by GetName; replaced with the label plus ".tmp" once output goes to a scratch
   /// stream.
   /// </summary>
   private string fileName = "temp.pdf";

   public GraphicsExporter()
   {
      recorder = new GraphicsRecorder2();
      // The base class starts on the recorder's segment, so both objects begin on the same
      // segment.
      SetSegment(recorder.GetSegment());
   }

   public GraphicsExporter(Stream outputStream)
      : this()
   {
      this.outputStream = outputStream;
   }

   protected internal GraphicsExporter(GraphicsExporter source)
      : base(source)
   {
      // The copy gets its own recorder built from the source's recorder but shares the same output
      // stream; fileName is not copied and starts again at its initial value.
      recorder = new GraphicsRecorder2(source.recorder);
      outputStream = source.outputStream;
   }

   internal override void Reset()
   {
      recorder.Reset();
   }

   public override int GetStackDepth()
   {
      int depth = recorder.GetStackDepth();
      return depth;
   }

   internal override bool __ndd562beee229c4753caee853()
   {
      return true;
   }

   internal override string GetName()
   {
      string name = fileName;
      return name;
   }

   internal override GraphicsElement2 CreateCopy()
   {
      GraphicsExporter copy = new GraphicsExporter(this);
      // This call is made on this instance's recorder after the copy is built, not on the copy's
      // recorder.
      recorder.__n3803ffce792e1cb7437a6da2();
      GraphicsElement2 result = copy;
      return result;
   }

   internal override void OnAttached()
   {
      recorder.OnAttached();
   }

   internal override void BeginGroup()
   {
      // The container is handed over before BeginGroup so the recorder opens the group with the
      // current container.
      recorder.SetContainer(GetContainer());
      recorder.BeginGroup();
   }

   internal override void EndGroup()
   {
      recorder.EndGroup();
      // Each call to EndGroup runs WriteOutput once the recorder has closed the group.
      WriteOutput();
   }

   internal override void MoveTo(float x, float y)
   {
      recorder.MoveTo(x, y);
   }

   internal override void ClosePath()
   {
      recorder.ClosePath();
   }

   internal override void FinishSubpath(string operation)
   {
      recorder.FinishSubpath(operation);
   }

   internal override void DrawTextBox(RectangleF bounds, Pen pen, string text)
   {
      recorder.DrawTextBox(bounds, pen, text);
   }

   public void DrawTextAt(string text, PointF location)
   {
      recorder.DrawTextAt(text, location);
   }

   public void __naf0beffbc8adfe66c98b5c68(int page, RectangleF rectangle)
   {
      recorder.__naf0beffbc8adfe66c98b5c68(page, rectangle);
   }

   public IDictionary<int, List<RectangleF>> PageRegions()
   {
      IDictionary<int, List<RectangleF>> regions = recorder.PageRegions();
      return regions;
   }

   internal override void ApplyTransform(Matrix matrix)
   {
      recorder.ApplyTransform(matrix);
   }

   internal override void FillPath(GraphicsPath path)
   {
      recorder.FillPath(path);
   }

   internal override Pen GetPen()
   {
      Pen pen = recorder.GetPen();
      return pen;
   }

   internal override void SetPen(Pen pen)
   {
      recorder.SetPen(pen);
   }

   internal override Brush GetBrush()
   {
      Brush brush = recorder.GetBrush();
      return brush;
   }

   internal override void __n275dac99eb97a1536bf3ccac(Brush brush)
   {
      recorder.__n275dac99eb97a1536bf3ccac(brush);
   }

   internal override float GetScaleX()
   {
      float scaleX = recorder.GetScaleX();
      return scaleX;
   }

   internal override void SetScaleX(float scaleX)
   {
      recorder.SetScaleX(scaleX);
   }

   internal override float GetScaleY()
   {
      float scaleY = recorder.GetScaleY();
      return scaleY;
   }

   internal override void SetScaleY(float scaleY)
   {
      recorder.SetScaleY(scaleY);
   }

   internal override void __n8f62fbb96ae1ddc9adaac5d2(string text, float x, float y, List<AffineMatrix3> matrices)
   {
      // The base segment may have changed since construction, so it is copied to the recorder
      // before the text is forwarded.
      recorder.SetSegment(GetSegment());
      recorder.__n8f62fbb96ae1ddc9adaac5d2(text, x, y, matrices);
   }

   internal override void DrawPath(GraphicsPath path)
   {
      // Only DrawPath calls EnsureEvenDashPattern first; fills and clips go to the recorder
      // unchanged.
      EnsureEvenDashPattern();
      recorder.DrawPath(path);
   }

   internal override void ClipToPath(GraphicsPath path)
   {
      recorder.ClipToPath(path);
   }

   internal override void DrawImage(PointF location, SizeF size, byte[] imageData)
   {
      recorder.DrawImage(location, size, imageData);
   }

   internal void DrawImageInRect(PointF location, SizeF size, byte[] imageData, RectangleF sourceRect)
   {
      recorder.__n2b61d9a0de64012dc0cd13d9(location, size, imageData, sourceRect);
   }

   internal override void DrawCachedImage(PointF location, SizeF size, string key, List<SizedItem> items, int index)
   {
      recorder.DrawCachedImage(location, size, key, items, index);
   }

   public void Enter()
   {
      recorder.Enter();
   }

   public void __nadf6e9d49965546363e91cb0()
   {
      recorder.__nadf6e9d49965546363e91cb0();
   }

   private void WriteOutput()
   {
      Stream stream;
      // A caller-supplied stream is used as is; otherwise a scratch stream must be obtainable.
      if (outputStream == null)
      {
         if (GetClipRegion() == null)
         {
            // With neither a stream nor a clip region there is nowhere to write, so this throws
            // before any writer is created.
            throw new IOException("Document must have a scratch file handle factory initialized");
         }
         stream = GetClipRegion().__n8003fc88eb319d50622c99b6(GetLabel() + ".tmp").dqhw();
         fileName = GetLabel() + ".tmp";
      }
      else
      {
         stream = outputStream;
      }
      RecordMetadata metadata = new RecordMetadata();
      metadata.SetCopyright("current instance");
      // Each write is stamped with the local time at which it happens.
      metadata.SetModified(DateTime.Now);
      TrackState state = new TrackState();
      state.SetIsEnabled(false);
      try
      {
      using (ContentWriter6 writer = new ContentWriter6(metadata, state, true))
      {
         // Items are dispatched in the order the recorder returns them, and Flush runs before the
         // writer's context is written to the stream.
         foreach (SizedItem item in recorder.GetPoints())
         {
            writer.Dispatch(item);
         }
         writer.Flush();
         writer.GetContext().__n101fb28ee1131e2b06ae97b7(stream);
      }
      }
      finally
      {
      // Only a scratch stream opened here is disposed, and this happens even if writing throws; a
      // stream passed to the constructor is left open for the caller.
      if (outputStream is null)
      {
         stream.Dispose();
      }
      }
   }
}
