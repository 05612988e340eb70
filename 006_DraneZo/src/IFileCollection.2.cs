/*
 * COM-visible, DOM-tagged sequence of FileEntry items named FileList through ApiName. It can be
 * enumerated and read by integer position through an indexer named item.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomAttribute]
[ApiName("FileList")]
[ComponentVersion(AttributeTarget.All)]
internal interface IFileCollection : IEnumerable<FileEntry>, IEnumerable
{
    [ApiName("item")]
    FileEntry this[int index] { get; }
}
