/*
 * Builds conversion sources. The DocumentSource subclasses each hand out fixed, ordered sequences
 * of container items and entry items (one also hands out content items) through lazy iterators.
 * The archive readers open their archive through edz() and turn its contents into ExtractedFile
 * items, each holding a name and a rewound MemoryStream. The bzip2 reader yields one unnamed
 * stream, the cpio reader skips directories, and the LHA reader yields every entry. The PST reader
 * walks folders depth-first and saves each MAPI item in a format chosen by its type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using Aspose.Zip.Bzip2;
using Aspose.Zip.Cpio;
using Aspose.Zip.Lha;
using GalnoRas.Conversion.Exceptions;

/// <summary>
/// Yields four container items in a fixed order. Each jdb() call runs only when enumeration reaches
/// that item, and it runs again on every fresh enumeration.
/// </summary>
internal sealed class ArchiveEntryContainer : DocumentSource {
  private IEnumerable<IContainerItem> GetContainerItems() {
    yield return new NullFirstItem();
    yield return new NullSecondItem();
    yield return new NodeWalker(jdb());
    yield return new FinalItem();
  }

  private IEnumerable<IEntryItem> GetEntryItems() {
    yield return new ReportBan(jdb());
  }
}

internal sealed class Bzip2ArchiveReader : ArchiveReaderBase<Bzip2Archive>, ExtractableSource, IExportable, IReadableSource, IDisposable, DisposableSource {
  /// <summary>
  /// A bzip2 stream carries one compressed payload, so the whole decompressed content becomes a
  /// single entry named string.Empty.
  /// </summary>
  private IEnumerable<ArchiveItem> GetEntries() {
    MemoryStream memoryStream;
    // The archive stream is disposed once its content is copied, so only the in-memory copy
    // outlives this block.
    using (Stream stream = edz().Open()) {
      memoryStream = StreamLengthResolver.hgv(stream);
    }

    // Rewinds so consumers read from the start, wherever StreamLengthResolver.hgv left the
    // position.
    memoryStream.Seek(0L, SeekOrigin.Begin);
    yield return new ExtractedFile(string.Empty, memoryStream);
  }
}

internal sealed class StreamEntryContainer : DocumentSource {
  /// <summary>
  /// Holds the same kinds of items as ArchiveEntryContainer, minus its two null items, but
  /// FinalItem comes before NodeWalker here, so consumers see a different order.
  /// </summary>
  private IEnumerable<IContainerItem> GetContainerItems() {
    yield return new LeafFirstItem();
    yield return new FinalItem();
    yield return new NodeWalker(jdb());
  }

  private IEnumerable<IEntryItem> GetEntryItems() {
    yield return new aei(jdb());
  }
}

internal sealed class CpioArchiveReader : ArchiveReaderBase<CpioArchive>, ExtractableSource, IExportable, IReadableSource, IDisposable, DisposableSource, ConvertibleSource {
  private IEnumerable<ArchiveItem> GetEntries() {
    // Directory entries are skipped, and every file is fully extracted into memory before it is
    // yielded, so memory use grows with the largest entry.
    foreach (CpioEntry entry in edz().Entries) {
      if (!entry.IsDirectory) {
        MemoryStream memoryStream = new MemoryStream();
        entry.Extract(memoryStream);
        memoryStream.Seek(0L, SeekOrigin.Begin);
        yield return new ExtractedFile(entry.Name, memoryStream);
      }
    }
  }
}

/// <summary>
/// yield break gives an empty sequence rather than null, so callers can enumerate it without
/// checks.
/// </summary>
internal sealed class ContainerGroupA : DocumentSource {
  private IEnumerable<IContainerItem> GetContainerItems() {
    yield break;
  }

  private IEnumerable<IEntryItem> GetEntryItems() {
    yield return new ReportBan(jdb());
  }
}

internal sealed class ContainerGroupB : DocumentSource {
  private IEnumerable<IContainerItem> GetContainerItems() {
    yield return new NodeWalker(jdb());
  }

  private IEnumerable<IEntryItem> GetEntryItems() {
    yield return new FieldNode(jdb());
    yield return new DrawingNode(jdb());
  }
}

internal sealed class ContainerGroupC : DocumentSource {
  private IEnumerable<IContainerItem> GetContainerItems() {
    yield break;
  }

  private IEnumerable<IEntryItem> GetEntryItems() {
    yield return new FieldNode(jdb());
    yield return new NodeWalker(jdb());
    yield return new ReportBan(jdb());
  }
}

internal sealed class ContainerGroupD : DocumentSource {
  private IEnumerable<IContainerItem> GetContainerItems() {
    yield return new HeaderBlock();
    yield return new NodeWalker(jdb());
  }

  private IEnumerable<IEntryItem> GetEntryItems() {
    yield break;
  }
}

internal sealed class LhaArchiveReader : ArchiveReaderBase<LhaArchive>, ExtractableSource, IExportable, IReadableSource, IDisposable, DisposableSource, ConvertibleSource {
  private IEnumerable<ArchiveItem> GetEntries() {
    // Unlike the cpio reader, this one has no directory filter, so every LHA entry becomes an
    // ExtractedFile.
    foreach (LhaArchiveEntry entry in edz().Entries) {
      MemoryStream memoryStream = new MemoryStream();
      entry.Extract(memoryStream);
      memoryStream.Seek(0L, SeekOrigin.Begin);
      yield return new ExtractedFile(entry.Name, memoryStream);
    }
  }
}

internal sealed class ContainerGroupE : DocumentSource {
  private IEnumerable<IContainerItem> GetContainerItems() {
    yield return new NodeWalker(jdb());
  }

  private IEnumerable<IEntryItem> GetEntryItems() {
    yield return new ReportBan(jdb());
  }
}

/// <summary>
/// Also supplies a third, ordered sequence of content items alongside the container and entry
/// items.
/// </summary>
internal sealed class ContainerGroupF : DocumentSource {
  private IEnumerable<ContentItem> GetContentItems() {
    yield return new MultiStepFirstItem();
    yield return new DefaultItemFourth();
    yield return new DefaultItemFifth();
    yield return new BookmarkNode(jdb());
    yield return new MultiStepSecondItem();
    yield return new MultiStepThirdItem();
  }

  private IEnumerable<IEntryItem> GetEntryItems() {
    yield return new BanFirstItem(jdb());
    yield return new BanSecondItem(jdb());
  }

  private IEnumerable<IContainerItem> GetContainerItems() {
    yield return new ColumnNode();
    yield return new NodeWalker(jdb());
    yield return new bz();
  }
}

internal sealed class ContainerGroupG : DocumentSource {
  private IEnumerable<IContainerItem> GetContainerItems() {
    yield break;
  }

  private IEnumerable<IEntryItem> GetEntryItems() {
    yield return new LinkNode(jdb());
  }
}

internal sealed class ContainerGroupH : DocumentSource {
  private IEnumerable<IContainerItem> GetContainerItems() {
    yield return new NodeWalker(jdb());
  }

  private IEnumerable<IEntryItem> GetEntryItems() {
    yield return new ImageRun(jdb());
  }
}

internal sealed class ContainerGroupI : DocumentSource {
  private IEnumerable<IContainerItem> GetContainerItems() {
    yield return new HeaderBlock();
    yield return new NodeWalker(jdb());
  }

  private IEnumerable<IEntryItem> GetEntryItems() {
    yield return new ReportBan(jdb());
  }
}

/// <summary>
/// All three sequences are empty, so this source contributes no items of any kind.
/// </summary>
internal sealed class ContainerGroupJ : DocumentSource {
  private IEnumerable<ContentItem> GetContentItems() {
    yield break;
  }

  private IEnumerable<IEntryItem> GetEntryItems() {
    yield break;
  }

  private IEnumerable<IContainerItem> GetContainerItems() {
    yield break;
  }
}

internal sealed class PstArchiveReader : ArchiveReaderBase<PersonalStorage>, ExtractableSource {
  private IEnumerable<ArchiveItem> GetFolderEntries(FolderInfo folder, int depth) {
    // A folder with a ContentCount of zero skips message enumeration but still recurses into its
    // subfolders below.
    if (folder.ContentCount != 0) {
      foreach (MessageInfo item in folder.EnumerateMessages()) {
        MemoryStream memoryStream = new MemoryStream();
        // Each message is extracted and converted to a MAPI item. The first type test that matches
        // decides the save format and the key passed to the resolver.
        IMapiMessageItem mapiMessageItem = edz().ExtractMessage(item).ToMapiMessageItem();
        string text = string.Empty;
        if (mapiMessageItem is MapiContact mapiContact) {
          mapiContact.Save(memoryStream, ContactSaveFormat.VCard);
          text = StringTable.dcf(-1638200737);
        }
        else if (mapiMessageItem is MapiNote mapiNote) {
          mapiNote.Save(memoryStream, NoteSaveFormat.Msg);
          text = StringTable.dcf(-1638200754);
        }
        else if (mapiMessageItem is MapiCalendar mapiCalendar) {
          // Calendar items are saved as MSG but leave text at string.Empty for the resolver, and
          // so do distribution lists.
          mapiCalendar.Save(memoryStream, Aspose.Email.Calendar.AppointmentSaveFormat.Msg);
        }
        else if (mapiMessageItem is MapiTask mapiTask) {
          mapiTask.Save(memoryStream, TaskSaveFormat.Msg);
          text = StringTable.dcf(-1638200707);
        }
        else if (mapiMessageItem is MapiMessage mapiMessage) {
          mapiMessage.Save(memoryStream, Aspose.Email.SaveOptions.DefaultMsgUnicode);
          text = StringTable.dcf(-1638200735);
        }
        else {
          // Any other item type stops the whole enumeration with an exception whose message ends
          // with the item's subject.
          if (!(mapiMessageItem is MapiDistributionList mapiDistributionList)) {
            throw new GalnoRasConversionException(StringTable.dcf(-1638199916) + item.Subject);
          }

          mapiDistributionList.Save(memoryStream);
        }

        // Each save leaves the position at the end of the stream, so it is rewound before the
        // stream is handed out.
        memoryStream.Seek(0L, SeekOrigin.Begin);
        string text2 = item.Subject;
        string text3 = MediaTypeResolver.fnv(text);
        // The suffix is appended only when the subject does not already end with it, ignoring
        // case. With a suffix ".x", the subject "Plan.X" stays unchanged and "Plan" becomes
        // "Plan.x".
        if (!text2.EndsWith(text3, StringComparison.OrdinalIgnoreCase)) {
          text2 += text3;
        }

        yield return new ExtractedFile(text2, memoryStream);
      }
    }

    if (!folder.HasSubFolders) {
      yield break;
    }

    // The incremented depth is passed to every subfolder call at this level.
    int num = depth + 1;
    depth = num;
    // Traversal is depth-first: a folder's own messages come before all entries of its subfolders,
    // and each level adds a nested iterator.
    foreach (FolderInfo subFolder in folder.GetSubFolders()) {
      foreach (ArchiveItem entry in GetFolderEntries(subFolder, depth)) {
        yield return entry;
      }
    }
  }
}

/// <summary>
/// Pairs a NodeWalker container item with a single ReportRecord entry item.
/// </summary>
internal sealed class ContainerGroupK : DocumentSource {
  private IEnumerable<IContainerItem> GetContainerItems() {
    yield return new NodeWalker(jdb());
  }

  private IEnumerable<IEntryItem> GetEntryItems() {
    yield return new ReportRecord(jdb());
  }
}

/// <summary>
/// ReportRecord is yielded before ChildNodeWalker, and consumers receive the entry items in that
/// order.
/// </summary>
internal sealed class ContainerGroupL : DocumentSource {
  private IEnumerable<IContainerItem> GetContainerItems() {
    yield return new ContentBlock();
    yield return new NodeWalker(jdb());
    yield return new FinalItem();
  }

  private IEnumerable<IEntryItem> GetEntryItems() {
    yield return new ReportRecord(jdb());
    yield return new ChildNodeWalker(jdb());
  }
}

/// <summary>
/// Uses the same container items as ContainerGroupD and ContainerGroupI, HeaderBlock then
/// NodeWalker, with DrawingNode as its only entry item.
/// </summary>
internal sealed class ContainerGroupM : DocumentSource {
  private IEnumerable<IContainerItem> GetContainerItems() {
    yield return new HeaderBlock();
    yield return new NodeWalker(jdb());
  }

  private IEnumerable<IEntryItem> GetEntryItems() {
    yield return new DrawingNode(jdb());
  }
}
