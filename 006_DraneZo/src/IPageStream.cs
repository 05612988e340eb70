/*
 * Disposable scene node over IStreamBuffer sections, with a count, block reads, seeking by
 * SeekOrigin, and separate read and write Stream views.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal interface IPageStream : ISceneNode, IDisposable
{
    int GetCount();

    List<IStreamBuffer> GetSections();

    IAttributeTable GetCanvas();

    IDictionaryItem GetRange();

    int ReadBlock(byte[] arg0, int arg1, int arg2, int arg3);

    IDictionaryItem SeekTo(long arg0, SeekOrigin arg1);

    Stream OpenReadStream();

    Stream OpenWriteStream();
}
