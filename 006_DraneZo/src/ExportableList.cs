/*
 * Writes each ResizableBox in index order through one DrawingVisitor into a file that File.Create
 * makes or overwrites, flushing before the stream closes.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class ExportableList : List<ResizableBox> {
    public void SaveToFile(string path) {
        using (Stream fs = File.Create(path)) {
            var fda = new PdfSaveOptions2();
            var w = new DrawingVisitor(fs, fda);
            for (int j = 0; j < this.Count; j++) {
                w.Accept(this[j]);
            }
            w.Flush();
        }
    }
}
