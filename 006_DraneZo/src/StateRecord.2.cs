/*
 * Record that holds an enabled flag and an optional snapshot, serialized as one flag byte followed
 * by the snapshot when there is one.
 */
using System.IO;

internal sealed class StateRecord : RecordBase
{
   private bool enabled;

   private SnapshotData snapshot;

   internal bool GetEnabled()
   {
      return this.enabled;
   }

   internal void SetEnabled(bool A_0)
   {
      this.enabled = A_0;
   }

   internal SnapshotData GetSnapshot()
   {
      return this.snapshot;
   }

   internal void SetSnapshot(SnapshotData A_0)
   {
      this.snapshot = A_0;
   }

   protected override void ReadState(BinaryReader A_0)
   {
      // Only a byte value of 1 reads as enabled; every other value reads as disabled.
      this.SetEnabled(A_0.ReadByte() == 1);
      // The snapshot is created and read only when ChunkHeader.IsPresent reports its type id in
      // the stream; otherwise the field keeps its current value.
      if (ChunkHeader.IsPresent(SnapshotData.GetTypeId(), A_0))
      {
         this.SetSnapshot(new SnapshotData());
         this.GetSnapshot().Read(A_0);
      }
   }

   protected override void WriteState(BinaryWriter A_0)
   {
      A_0.Write((byte)(this.GetEnabled() ? 1 : 0));
      // A null snapshot writes only the flag byte.
      if (this.GetSnapshot() != null)
      {
         this.GetSnapshot().Write(A_0);
      }
   }
}
