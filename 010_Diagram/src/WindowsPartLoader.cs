/*
 * Loads window data from a byte record into the diagram's window collection. Execute2 first reads
 * the client width and height from the first four bytes, then walks a table of entries stored
 * backward from the end of the buffer. Each valid entry of type 42 becomes a Window.
 */
using System;
using Aspose.Diagram;

internal sealed class WindowsPartLoader : ExecutableStep {

  private Diagram diagram;

  private WindowCollection windows;

  public WindowsPartLoader(Diagram diagram, RecordNode node) : base(diagram.Windows.agio(), node) {
    this.diagram = diagram;
    windows = diagram.Windows;
  }

  protected override void Execute2() {
    ReadClientSize();
    ReadWindows();
  }

  private void ReadClientSize() {
    byte[] data = this.GetContext().GetReader().oip();
    int offset = 0;
    windows.ClientWidth = BinaryConverter.ReadInt16(data, offset);
    offset += 2;
    windows.ClientHeight = BinaryConverter.ReadInt16(data, offset);
  }

  private void ReadWindows() {
    int start, length, i;
    byte[] data = this.GetContext().GetReader().oip();
    length = data.Length;
    // The last four bytes hold the entry count at length-4 and the end limit of the final chunk at
    // length-2.
    int count = BinaryConverter.ReadInt16(this.GetContext().GetReader().oip(), length - 4);
    int end;
    int limit = BinaryConverter.ReadInt16(this.GetContext().GetReader().oip(), length - 2);
    if (count == 0) {
      return;
    }

    int entryOffset, padding, size;
    byte[] chunk;
    int minLength = 4 + count * 4;
    if (length < minLength) {
      return;
    }

    for (i = 0; i < count; i++) {
      // Each entry's 4-byte descriptor (type, then start) runs backward; with length 100, entry 0
      // is at 92 and entry 1 at 88.
      entryOffset = length - 4 - ((i + 1) * 4);
      int type = BinaryConverter.ReadInt16(data, entryOffset);
      start = BinaryConverter.ReadInt16(data, entryOffset + 2);
      // Start is rounded up to a multiple of 4, so 10 becomes 12.
      padding = start % 4;
      if (padding != 0) {
        start += 4 - padding;
      }

      if (i == (count - 1)) {
        end = limit;
      } else {
        // A chunk ends at the next entry's unrounded start; the last chunk ends at limit.
        int nextOffset = length - 4 - ((i + 2) * 4);
        end = BinaryConverter.ReadInt16(data, nextOffset + 2);
      }

      // Any out-of-range bound stops the whole loop, and chunks already handled stay added.
      if ((start > limit) || (start >= end) || (end > length)) {
        return;
      } else {
        size = end - start;
      }

      chunk = new byte[size];
      Array.Copy(data, start, chunk, 0, size);
      ReadWindow(type, chunk);
    }
  }

  public void ReadWindow(int type, byte[] data) {
    if (type == 42) {
      Window window = new Window(windows.agio());
      // The ID is the count before adding, so windows get IDs 0, 1, 2 and so on, in table order.
      window.ID = windows.Count;
      new WindowRecordReader(diagram, window, data).Execute();
      windows.Add(window);
    }
  }
}
