/*
 * Builds a 1146 record with a 20-byte payload holding the input's first 16 bytes at offset 4.
 */
using System;

internal sealed class DataBarExtensionRecord : RecordBase
   {
   	internal DataBarExtensionRecord(byte[] bPidl)
   	{
   		RecordType2 = 1146;
   		Payload = new byte[20];
   		Array.Copy(bPidl, 0, Payload, 4, 16);
   	}
   }
