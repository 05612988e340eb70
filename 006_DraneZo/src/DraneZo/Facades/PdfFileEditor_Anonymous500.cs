/*
 * Wraps PdfFileEditor operations in small objects whose public fields hold every argument of one
 * call and whose parameterless Execute makes that call on the stored Editor. Each job maps to one
 * overload: files or streams in, files, streams or an HttpResponse out. The fields must all be set
 * before Execute runs, because each one is read only at that moment. Alongside the jobs are a
 * comparer that orders page breaks and a write-only stream that counts bytes instead of storing
 * them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;


namespace DraneZo.Facades
{
    public sealed partial class PdfFileEditor : IOwnerHolder
    {
        private sealed partial class BookletResponseJob
        {
            internal void Execute()
            {
                this.hexx.MakeBooklet(this.hexy, this.Layout, this.Response);
            }
        }

        /// <summary>
        /// Holds the arguments of the stream-to-response MakeBooklet overload that takes a page
        /// size plus page and signature arrays.
        /// </summary>
        private sealed class BookletStreamState
        {
            public PdfFileEditor Editor;

            public Stream Input;

            public PageSize Size;

            /// <summary>
            /// Arrays are reference types, so changes made to this array after it is assigned and
            /// before Execute runs are seen by MakeBooklet.
            /// </summary>
            public int[] Pages;

            public int[] Signatures;

            public HttpResponse Response;

            internal void Execute()
            {
                this.Editor.MakeBooklet(this.Input, this.Size, this.Pages, this.Signatures, this.Response);
            }
        }

        /// <summary>
        /// Orders page breaks by ascending PageNumber and, within one page, by descending Position.
        /// For example, (page 2, 100), (page 1, 50) and (page 2, 300) sort to (1, 50), (2, 300),
        /// (2, 100).
        /// </summary>
        private sealed class PageBreakComparer : IComparer<PageBreak>
        {
            public int Compare(PdfFileEditor.PageBreak pageBreak1, PdfFileEditor.PageBreak pageBreak2)
            {
                if (pageBreak1.PageNumber > pageBreak2.PageNumber)
                {
                    return 1;
                }

                if (pageBreak1.PageNumber < pageBreak2.PageNumber)
                {
                    return -1;
                }

                // The test is reversed here: when the first break has the smaller Position it
                // returns 1, so the larger Position comes first within a page.
                if (pageBreak1.Position < pageBreak2.Position)
                {
                    return 1;
                }

                if (pageBreak1.Position > pageBreak2.Position)
                {
                    return -1;
                }

                // Zero only when both PageNumber and Position are equal, so such breaks count as
                // duplicates to the sort.
                return 0;
            }
        }

        /// <summary>
        /// Holds the arguments of the path-based Extract overload, which takes an explicit page
        /// list and an output path.
        /// </summary>
        private sealed class ExtractPagesJob
        {
            public PdfFileEditor Editor;

            public string InputPath;

            public int[] Pages;

            public string OutputPath;

            internal void Execute()
            {
                this.Editor.Extract(this.InputPath, this.Pages, this.OutputPath);
            }
        }

        /// <summary>
        /// Path-to-path booklet job with page and signature arrays but no page size; the argument
        /// order differs from the field order, with OutputPath coming before Pages.
        /// </summary>
        private sealed class BookletFileJob
        {
            public PdfFileEditor Editor;

            public string InputPath;

            public string OutputPath;

            public int[] Pages;

            public int[] Signatures;

            internal void Execute()
            {
                this.Editor.MakeBooklet(this.InputPath, this.OutputPath, this.Pages, this.Signatures);
            }
        }

        /// <summary>
        /// Stores a start and a count instead of a page array; BuildPageRange turns them into the
        /// page list only when Execute runs, and Extract then receives that list.
        /// </summary>
        private sealed class ExtractRangeJob
        {
            public PdfFileEditor Editor;

            public string InputPath;

            public int Start;

            public int Count;

            public string OutputPath;

            internal void Execute()
            {
                // Both the range building and the extraction go through the same Editor instance.
                this.Editor.Extract(this.InputPath, this.Editor.BuildPageRange(this.Start, this.Count), this.OutputPath);
            }
        }

        /// <summary>
        /// Holds the arguments of the stream ResizeContents overload that takes a target width and
        /// height as doubles.
        /// </summary>
        private sealed class ResizeStreamJob2
        {
            public PdfFileEditor Editor;

            public Stream Input;

            public Stream Output;

            public int[] Pages;

            public double Width;

            public double Height;

            internal void Execute()
            {
                this.Editor.ResizeContents(this.Input, this.Output, this.Pages, this.Width, this.Height);
            }
        }

        /// <summary>
        /// Stream counterpart of ExtractPagesJob: the pages are read from Input and the result goes
        /// to Output.
        /// </summary>
        private sealed class ExtractStreamJob2
        {
            public PdfFileEditor Editor;

            public Stream Input;

            public int[] Pages;

            public Stream Output;

            internal void Execute()
            {
                this.Editor.Extract(this.Input, this.Pages, this.Output);
            }
        }

        /// <summary>
        /// Holds the arguments of the path-based MakeNUp overload with a column count, a row count
        /// and a page size.
        /// </summary>
        private sealed class NUpFileJob
        {
            public PdfFileEditor Editor;

            public string InputPath;

            public string OutputPath;

            public int Columns;

            public int Rows;

            public PageSize Size;

            internal void Execute()
            {
                this.Editor.MakeNUp(this.InputPath, this.OutputPath, this.Columns, this.Rows, this.Size);
            }
        }

        /// <summary>
        /// Three-stream MakeNUp job; the third stream, Overflow, is passed in the last argument
        /// position.
        /// </summary>
        private sealed class NUpStreamJob
        {
            public PdfFileEditor Editor;

            public Stream Input;

            public Stream Output;

            public Stream Overflow;

            internal void Execute()
            {
                this.Editor.MakeNUp(this.Input, this.Output, this.Overflow);
            }
        }

        /// <summary>
        /// Holds the arguments of the SplitToEnd overload that reads a stream and writes to an HTTP
        /// response, starting at FirstPage.
        /// </summary>
        private sealed class SplitToEndJob
        {
            public PdfFileEditor Editor;

            public Stream Input;

            public int FirstPage;

            public HttpResponse Response;

            internal void Execute()
            {
                this.Editor.SplitToEnd(this.Input, this.FirstPage, this.Response);
            }
        }

        /// <summary>
        /// Path-based resize job that takes a ContentsResizeParameters object instead of a separate
        /// width and height.
        /// </summary>
        private sealed class ResizeFileParametersJob
        {
            public PdfFileEditor Editor;

            public string InputPath;

            public string OutputPath;

            public int[] Pages;

            public PdfFileEditor.ContentsResizeParameters Parameters;

            internal void Execute()
            {
                this.Editor.ResizeContents(this.InputPath, this.OutputPath, this.Pages, this.Parameters);
            }
        }

        /// <summary>
        /// Path-to-path booklet job that takes only a page size, with no page or signature arrays.
        /// </summary>
        private sealed class BookletFileSizedJob
        {
            public PdfFileEditor Editor;

            public string InputPath;

            public string OutputPath;

            public PageSize Size;

            internal void Execute()
            {
                this.Editor.MakeBooklet(this.InputPath, this.OutputPath, this.Size);
            }
        }

        /// <summary>
        /// The simplest booklet job: one input path and one output path, with nothing else passed.
        /// </summary>
        private sealed class BookletFilePairJob
        {
            public PdfFileEditor Editor;

            public string InputPath;

            public string OutputPath;

            internal void Execute()
            {
                this.Editor.MakeBooklet(this.InputPath, this.OutputPath);
            }
        }

        /// <summary>
        /// Write-only sink that keeps no data and tracks only a byte count in _length. Both
        /// Position and Length report this single counter.
        /// </summary>
        private sealed class BufferStream : Stream
        {
            /// <summary>
            /// The only state: the current position, which Length also reports, so moving the
            /// position changes the reported length.
            /// </summary>
            private long _length;

            /// <summary>
            /// The bytes are dropped; the position advances by the count written.
            /// </summary>
            public override void Write(byte[] buffer, int offset, int count)
            {
                // The buffer is never touched, so offset and buffer contents are ignored. Two
                // writes of 10 and 5 bytes leave Position and Length at 15.
                this._length += count;
            }

            /// <summary>
            /// Reading always throws, which matches CanRead returning false.
            /// </summary>
            public override int Read(byte[] buffer, int offset, int count)
            {
                throw new NotSupportedException();
            }

            public override void SetLength(long value)
            {
                throw new NotSupportedException();
            }

            public override void Flush()
            {
                // nothing to do here
            }

            public override long Position
            {
                get => this._length;
                // Setting Position overwrites _length, so after Position = 4 the Length is also 4.
                set => this._length = value;
            }

            public override long Length => this._length;

            public override bool CanRead => false;

            public override bool CanSeek => false;

            public override bool CanWrite => true;

            /// <summary>
            /// Begin sets the counter to offset and Current adds offset to it. After 15 bytes have
            /// been written, Seek(4, Begin) returns 4, and a following Seek(-2, Current) returns 2.
            /// </summary>
            public override long Seek(long offset, SeekOrigin origin)
            {
                switch (origin)
                {
                    case SeekOrigin.Begin:
                        this._length = offset;
                        break;

                    case SeekOrigin.Current:
                        this._length += offset;
                        break;

                    // Seeking from the end throws NotSupportedException and leaves the counter
                    // unchanged.
                    case SeekOrigin.End:
                        throw new NotSupportedException();
                }

                // Returns the new counter value, which is also the new Length.
                return this._length;
            }
        }

        /// <summary>
        /// The widest path-to-path booklet job: it takes a page size together with page and
        /// signature arrays.
        /// </summary>
        private sealed class BookletFileFullJob
        {
            public PdfFileEditor Editor;

            public string InputPath;

            public string OutputPath;

            public PageSize Size;

            public int[] Pages;

            public int[] Signatures;

            internal void Execute()
            {
                this.Editor.MakeBooklet(this.InputPath, this.OutputPath, this.Size, this.Pages, this.Signatures);
            }
        }

        /// <summary>
        /// Path-based N-up job that sends its result to an HTTP response and takes no page size.
        /// </summary>
        private sealed class NUpFileResponseJob
        {
            public PdfFileEditor Editor;

            public string InputPath;

            public int Columns;

            public int Rows;

            public HttpResponse Response;

            internal void Execute()
            {
                this.Editor.MakeNUp(this.InputPath, this.Columns, this.Rows, this.Response);
            }
        }

        /// <summary>
        /// Stream-to-stream booklet job with no layout arguments.
        /// </summary>
        private sealed class BookletStreamPairJob
        {
            public PdfFileEditor Editor;

            public Stream Input;

            public Stream Output;

            internal void Execute()
            {
                this.Editor.MakeBooklet(this.Input, this.Output);
            }
        }

        /// <summary>
        /// Path-based N-up job that writes to a response and takes a page size as well as columns
        /// and rows.
        /// </summary>
        private sealed class NUpFileFullJob
        {
            public PdfFileEditor Editor;

            public string InputPath;

            public int Columns;

            public int Rows;

            public PageSize Size;

            public HttpResponse Response;

            internal void Execute()
            {
                this.Editor.MakeNUp(this.InputPath, this.Columns, this.Rows, this.Size, this.Response);
            }
        }

        /// <summary>
        /// Stream-to-stream SplitToEnd job that copies pages from FirstPage onward into Output.
        /// </summary>
        private sealed class SplitToEndStreamJob
        {
            public PdfFileEditor Editor;

            public Stream Input;

            public int FirstPage;

            public Stream Output;

            internal void Execute()
            {
                this.Editor.SplitToEnd(this.Input, this.FirstPage, this.Output);
            }
        }

        /// <summary>
        /// Stream-to-stream booklet job with page and signature arrays but no page size.
        /// </summary>
        private sealed class BookletStreamJob
        {
            public PdfFileEditor Editor;

            public Stream Input;

            public Stream Output;

            public int[] Pages;

            public int[] Signatures;

            internal void Execute()
            {
                this.Editor.MakeBooklet(this.Input, this.Output, this.Pages, this.Signatures);
            }
        }

        /// <summary>
        /// Path-to-path SplitToEnd job; its fields map to the arguments in the order input, first
        /// page, output.
        /// </summary>
        private sealed class SplitToEndFileJob
        {
            public PdfFileEditor Editor;

            public string InputPath;

            public int FirstPage;

            public string OutputPath;

            internal void Execute()
            {
                this.Editor.SplitToEnd(this.InputPath, this.FirstPage, this.OutputPath);
            }
        }

        /// <summary>
        /// Path-based resize job that takes a parameters object and writes its result to a
        /// response.
        /// </summary>
        private sealed class ResizeFileJob
        {
            public PdfFileEditor Editor;

            public string InputPath;

            public int[] Pages;

            public PdfFileEditor.ContentsResizeParameters Parameters;

            public HttpResponse Response;

            internal void Execute()
            {
                this.Editor.ResizeContents(this.InputPath, this.Pages, this.Parameters, this.Response);
            }
        }

        /// <summary>
        /// Stream-based Append job: Input and the Others array are passed with the page bounds
        /// FirstPage and LastPage, and the result goes to Response.
        /// </summary>
        private sealed class AppendStreamsJob
        {
            public PdfFileEditor Editor;

            public Stream Input;

            public Stream[] Others;

            public int FirstPage;

            public int LastPage;

            public HttpResponse Response;

            internal void Execute()
            {
                this.Editor.Append(this.Input, this.Others, this.FirstPage, this.LastPage, this.Response);
            }
        }

        /// <summary>
        /// Stream-to-stream N-up job that takes columns, rows and a page size.
        /// </summary>
        private sealed class NUpStreamSizedJob
        {
            public PdfFileEditor Editor;

            public Stream Input;

            public Stream Output;

            public int Columns;

            public int Rows;

            public PageSize Size;

            internal void Execute()
            {
                this.Editor.MakeNUp(this.Input, this.Output, this.Columns, this.Rows, this.Size);
            }
        }

        /// <summary>
        /// Holds the arguments of the Delete overload that reads a stream and writes the remaining
        /// document to a response.
        /// </summary>
        private sealed class DeletePagesStreamJob
        {
            public PdfFileEditor Editor;

            public Stream Input;

            public int[] Pages;

            public HttpResponse Response;

            internal void Execute()
            {
                this.Editor.Delete(this.Input, this.Pages, this.Response);
            }
        }

        /// <summary>
        /// Three-path N-up job; TargetPath is passed as the third argument.
        /// </summary>
        private sealed class NUpFilePairJob
        {
            public PdfFileEditor Editor;

            public string InputPath;

            public string OutputPath;

            public string TargetPath;

            internal void Execute()
            {
                this.Editor.MakeNUp(this.InputPath, this.OutputPath, this.TargetPath);
            }
        }

        /// <summary>
        /// Stream N-up job that writes to a response and takes a page size.
        /// </summary>
        private sealed class NUpStreamFullJob
        {
            public PdfFileEditor Editor;

            public Stream Input;

            public int Columns;

            public int Rows;

            public PageSize Size;

            public HttpResponse Response;

            internal void Execute()
            {
                this.Editor.MakeNUp(this.Input, this.Columns, this.Rows, this.Size, this.Response);
            }
        }

        /// <summary>
        /// Holds the arguments of SplitFromFirst, which reads a file path and takes a page count in
        /// PageCount before writing to Response.
        /// </summary>
        private sealed class SplitFromFirstFileState
        {
            public PdfFileEditor Editor;

            public string InputPath;

            public int PageCount;

            public HttpResponse Response;

            internal void Execute()
            {
                this.Editor.SplitFromFirst(this.InputPath, this.PageCount, this.Response);
            }
        }

        /// <summary>
        /// Path-based counterpart of AppendStreamsJob: Others holds file paths instead of streams.
        /// </summary>
        private sealed class AppendFilesJob
        {
            public PdfFileEditor Editor;

            public string InputPath;

            public string[] Others;

            public int FirstPage;

            public int LastPage;

            public HttpResponse Response;

            internal void Execute()
            {
                this.Editor.Append(this.InputPath, this.Others, this.FirstPage, this.LastPage, this.Response);
            }
        }

        /// <summary>
        /// Stream N-up job that writes to a response and takes no page size.
        /// </summary>
        private sealed class NUpStreamResponseJob
        {
            public PdfFileEditor Editor;

            public Stream Input;

            public int Columns;

            public int Rows;

            public HttpResponse Response;

            internal void Execute()
            {
                this.Editor.MakeNUp(this.Input, this.Columns, this.Rows, this.Response);
            }
        }

        /// <summary>
        /// Stream-to-stream Delete job; the argument order is input, pages, output.
        /// </summary>
        private sealed class DeletePagesStreamsJob
        {
            public PdfFileEditor Editor;

            public Stream Input;

            public int[] Pages;

            public Stream Output;

            internal void Execute()
            {
                this.Editor.Delete(this.Input, this.Pages, this.Output);
            }
        }

        /// <summary>
        /// Concatenates every path in InputPaths into OutputPath through the array overload of
        /// Concatenate.
        /// </summary>
        private sealed class ConcatenateFilesJob
        {
            public PdfFileEditor Editor;

            public string[] InputPaths;

            public string OutputPath;

            internal void Execute()
            {
                this.Editor.Concatenate(this.InputPaths, this.OutputPath);
            }
        }

        /// <summary>
        /// Two-input Concatenate job with an explicit second path and one output path.
        /// </summary>
        private sealed class ConcatenatePairJob
        {
            public PdfFileEditor Editor;

            public string InputPath;

            public string SecondPath;

            public string OutputPath;

            internal void Execute()
            {
                this.Editor.Concatenate(this.InputPath, this.SecondPath, this.OutputPath);
            }
        }

        /// <summary>
        /// Passes three input streams and one output stream to Concatenate, in field order.
        /// </summary>
        private sealed class ConcatenateStreamsJob2
        {
            public PdfFileEditor Editor;

            public Stream Input;

            public Stream SecondInput;

            public Stream ThirdInput;

            public Stream Output;

            internal void Execute()
            {
                this.Editor.Concatenate(this.Input, this.SecondInput, this.ThirdInput, this.Output);
            }
        }

        /// <summary>
        /// Stream-to-stream booklet job with a page size and page and signature arrays.
        /// </summary>
        private sealed class BookletStreamFullJob
        {
            public PdfFileEditor Editor;

            public Stream Input;

            public Stream Output;

            public PageSize Size;

            public int[] Pages;

            public int[] Signatures;

            internal void Execute()
            {
                this.Editor.MakeBooklet(this.Input, this.Output, this.Size, this.Pages, this.Signatures);
            }
        }

        /// <summary>
        /// Path-based Delete job that writes its result to an HTTP response.
        /// </summary>
        private sealed class DeletePagesFileJob
        {
            public PdfFileEditor Editor;

            public string InputPath;

            public int[] Pages;

            public HttpResponse Response;

            internal void Execute()
            {
                this.Editor.Delete(this.InputPath, this.Pages, this.Response);
            }
        }
    }
}
