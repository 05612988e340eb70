/*
 * Reads PDF objects and raw buffers from a stream, either at the current position or at an offset
 * relative to a SeekOrigin, and exposes raw and decoded streams.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal interface IStreamSource : INodeInfo, IDisposable
{
    int GetPosition();
    
    List<IFileCursor> GetCursors();
    
    IDictionaryNode GetEntry();
    
    IPdfObject ReadObject();
    
    /// <summary>
    /// Takes a separate position argument besides the buffer offset and count.
    /// </summary>
    int ReadBuffer(byte[] buffer, int offset, int count, int position);
    
    IPdfObject ReadObject(long offset, SeekOrigin origin);
    
    Stream GetStream();
    
    Stream GetDecodedStream();
}
