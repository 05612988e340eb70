/*
 * Plain set of option fields; defaults are ReadBufferSize 140, isVisible and isLocked true, and a
 * new GUID string as Identifier for each instance.
 */
using System;

internal sealed class ExportOptions2
{
   internal int ReadBufferSize = 140;

   internal bool isCompressed;

   internal uint Checksum;

   internal bool isVisible = true;

   internal bool isEncrypted;

   internal int Version;

   internal bool isLocked = true;

   internal long Size;

   internal long Offset;

   internal int Count;

   internal long Length;

   internal string Identifier = Guid.NewGuid().ToString();
}
