/*
 * DataSegment that carries an extra integer index, which every copy and clone path below carries
 * over. The two copy helpers differ only in which base copy they use.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class IndexedByteSegment : DataSegment
{
      internal int index;

      public IndexedByteSegment(int index, int offset, int length, byte[] data)
            : base(offset, length, data)
      {
            this.index = index;
      }

      public IndexedByteSegment(int index, int offset, int length, byte[] data, ColorValue8 origin)
            : base(offset, length, data)
      {
            this.index = index;
            SetOrigin(origin);
      }

      public int GetIndex()
      {
            return index;
      }

      public void SetIndex(int value)
      {
            index = value;
      }

      /// <summary>
      /// Uses the base CopyTo, the same copy DeepClone applies.
      /// </summary>
      internal void CopyFieldsTo(IndexedByteSegment target)
      {
            base.CopyTo(target);
            target.index = index;
      }

      /// <summary>
      /// Uses the base CopyFullTo, the same copy Clone applies.
      /// </summary>
      internal void CopyStateTo(IndexedByteSegment target)
      {
            base.CopyFullTo(target);
            target.index = index;
      }

      /// <summary>
      /// Builds a new segment over the same offset, length, data and origin, then adds the base
      /// CopyTo state.
      /// </summary>
      public override LayoutBox5 DeepClone()
      {
            IndexedByteSegment segment = new IndexedByteSegment(index, Offset, Length, Data, Origin);
            base.CopyTo(segment);
            return segment;
      }

      public override object Clone()
      {
            IndexedByteSegment segment = new IndexedByteSegment(index, Offset, Length, Data, Origin);
            base.CopyFullTo(segment);
            return segment;
      }
}
