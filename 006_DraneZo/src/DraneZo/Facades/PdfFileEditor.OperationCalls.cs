/*
 * Nested helper types for PdfFileEditor. Most of them are small call objects: a caller fills the
 * public fields, including Owner, and Run later forwards those fields unchanged to one
 * PdfFileEditor method overload. Run adds no checks or defaults of its own. The remaining types
 * support concatenation: PageBreakComparer orders PageBreak values, ItemPair pairs two content
 * streams with a flag, and ConcatenationState holds the working collections for one source
 * document plus the index passed in for it.
 */
using System.Collections.Generic;
using System.IO;
using System.Web;
using DraneZo.Forms;

namespace DraneZo.Facades
{
    /// <summary>
    /// PdfFileEditor class provides functions to accommodate files operations.
    /// </summary>
    public sealed partial class PdfFileEditor : EditorBase
    {
        private sealed partial class ContextHolder
        {
            /// <summary>
            /// Forwards the holder's Stream, PageIndexes and Response to Owner.Delete, so all three
            /// and Owner must be set before Run is called.
            /// </summary>
            internal void Run()
            {
                Owner.Delete(Stream, PageIndexes, Response);
            }
        }

        /// <summary>
        /// Sorts PageBreak values first by PageNumber ascending, then by Position descending within
        /// the same page.
        /// </summary>
        private sealed class PageBreakComparer : IComparer<PageBreak>
        {
            public int Compare(PageBreak first, PageBreak second)
            {
                // The page number decides first, so breaks on page 2 always come before breaks on
                // page 3, whatever their positions.
                if (first.PageNumber > second.PageNumber)
                    return 1;
                if (first.PageNumber < second.PageNumber)
                    return -1;
                // The position comparison is inverted. On the same page, a break at Position 100
                // compares as smaller than one at Position 50, so an ascending sort puts 100
                // first.
                if (first.Position < second.Position)
                    return 1;
                if (first.Position > second.Position)
                    return -1;
                // Equal page and position compare as equal. The order of such duplicates after
                // sorting then depends on the sort algorithm used.
                return 0;
            }
        }

        /// <summary>
        /// Captures a stream, a column and row count, and an HTTP response for the MakeNUp overload
        /// that writes to a response.
        /// </summary>
        private sealed class NUpStreamCall
        {
            public PdfFileEditor Owner;
            public Stream Stream;
            public int Columns;
            public int Rows;
            public HttpResponse Response;

            internal void Run()
            {
                // Columns and Rows are passed in that order. Swapping the field assignments at the
                // call site would swap the grid dimensions.
                Owner.MakeNUp(Stream, Columns, Rows, Response);
            }
        }

        /// <summary>
        /// Holds two IContentStream2 references keyed together, plus a public Flag that callers may
        /// set freely. Both streams are reachable only through the Get and Set methods.
        /// </summary>
        private sealed class ItemPair
        {
            private IContentStream2 first;
            private IContentStream2 second;
            public bool Flag;

            /// <summary>
            /// Both streams are stored through the setters, so either may be null if a null is
            /// passed.
            /// </summary>
            public ItemPair(IContentStream2 firstStream, IContentStream2 secondStream)
            {
                SetFirst(firstStream);
                SetSecond(secondStream);
            }

            public IContentStream2 GetFirst()
            {
                return first;
            }

            public void SetFirst(IContentStream2 value)
            {
                first = value;
            }

            public IContentStream2 GetSecond()
            {
                return second;
            }

            public void SetSecond(IContentStream2 value)
            {
                second = value;
            }
        }

        /// <summary>
        /// Stores two paths and a layout string for the three-string MakeNUp overload. The string
        /// is forwarded without validation.
        /// </summary>
        private sealed class NUpTextCall
        {
            public PdfFileEditor Owner;
            public string InputPath;
            public string OutputPath;
            public string LayoutOption;

            internal void Run()
            {
                Owner.MakeNUp(InputPath, OutputPath, LayoutOption);
            }
        }

        /// <summary>
        /// Groups a path, page indexes, resize parameters and a response for ResizeContents.
        /// </summary>
        private sealed class ContentsResizePathCall
        {
            public PdfFileEditor Owner;
            public string InputPath;
            public int[] PageIndexes;
            public ContentsResizeParameters Parameters;
            public HttpResponse Response;

            internal void Run()
            {
                // The page index array is passed by reference, so changes made to it before Run is
                // invoked are visible to ResizeContents.
                Owner.ResizeContents(InputPath, PageIndexes, Parameters, Response);
            }
        }

        /// <summary>
        /// Deferred SplitFromFirst that reads a file path and writes to an HTTP response.
        /// </summary>
        private sealed class SplitFromFirstPathCall
        {
            public PdfFileEditor Owner;
            public string InputPath;
            public int PageNumber;
            public HttpResponse Response;

            internal void Run()
            {
                Owner.SplitFromFirst(InputPath, PageNumber, Response);
            }
        }

        /// <summary>
        /// Deferred SplitToEnd that reads a file path and writes to an HTTP response.
        /// </summary>
        private sealed class SplitToEndPathCall
        {
            public PdfFileEditor Owner;
            public string InputPath;
            public int PageNumber;
            public HttpResponse Response;

            internal void Run()
            {
                Owner.SplitToEnd(InputPath, PageNumber, Response);
            }
        }

        /// <summary>
        /// Captures an array of input streams and one output stream for Concatenate. The array
        /// itself is not copied.
        /// </summary>
        private sealed class ConcatenateStreamsCall
        {
            public PdfFileEditor Owner;
            public Stream[] Streams;
            public Stream Output;

            internal void Run()
            {
                Owner.Concatenate(Streams, Output);
            }
        }

        /// <summary>
        /// Forwards a path, a layout string, Columns and Rows to the four-argument MakeNUp
        /// overload.
        /// </summary>
        private sealed class NUpLayoutPathCall
        {
            public PdfFileEditor Owner;
            public string InputPath;
            public string Layout;
            public int Columns;
            public int Rows;

            internal void Run()
            {
                Owner.MakeNUp(InputPath, Layout, Columns, Rows);
            }
        }

        /// <summary>
        /// Insert call over streams: Target receives pages from Source at PageNumber, and the
        /// result goes to Output.
        /// </summary>
        private sealed class InsertStreamCall
        {
            public PdfFileEditor Owner;
            public Stream Target;
            public int PageNumber;
            public Stream Source;
            public int[] PageIndexes;
            public Stream Output;

            internal void Run()
            {
                // Argument order matches the field order, so Target comes before Source.
                Owner.Insert(Target, PageNumber, Source, PageIndexes, Output);
            }
        }

        /// <summary>
        /// SplitToEnd variant that writes to a file path instead of a response.
        /// </summary>
        private sealed class SplitToEndToFileCall
        {
            public PdfFileEditor Owner;
            public string InputPath;
            public int PageNumber;
            public string OutputPath;

            internal void Run()
            {
                Owner.SplitToEnd(InputPath, PageNumber, OutputPath);
            }
        }

        /// <summary>
        /// MakeNUp variant that adds a PageSize and writes to an HTTP response.
        /// </summary>
        private sealed class NUpPageSizeCall
        {
            public PdfFileEditor Owner;
            public string InputPath;
            public int Columns;
            public int Rows;
            public PageSize Size;
            public HttpResponse Response;

            internal void Run()
            {
                Owner.MakeNUp(InputPath, Columns, Rows, Size, Response);
            }
        }

        /// <summary>
        /// Concatenates the files named in InputPaths and writes the result to Response.
        /// </summary>
        private sealed class ConcatenatePathsCall
        {
            public PdfFileEditor Owner;
            public string[] InputPaths;
            public HttpResponse Response;

            internal void Run()
            {
                Owner.Concatenate(InputPaths, Response);
            }
        }

        /// <summary>
        /// Append over file paths: StartPage and EndPage are forwarded together with the source
        /// path array.
        /// </summary>
        private sealed class AppendPathCall
        {
            public PdfFileEditor Owner;
            public string InputPath;
            public string[] SourcePaths;
            public int StartPage;
            public int EndPage;
            public string OutputPath;

            internal void Run()
            {
                Owner.Append(InputPath, SourcePaths, StartPage, EndPage, OutputPath);
            }
        }

        /// <summary>
        /// Path-based Delete that writes the remaining pages to OutputPath.
        /// </summary>
        private sealed class DeletePagesPathCall
        {
            public PdfFileEditor Owner;
            public string InputPath;
            public int[] PageIndexes;
            public string OutputPath;

            internal void Run()
            {
                Owner.Delete(InputPath, PageIndexes, OutputPath);
            }
        }

        /// <summary>
        /// SplitFromFirst variant that writes to a file path.
        /// </summary>
        private sealed class SplitFromFirstToFileCall
        {
            public PdfFileEditor Owner;
            public string InputPath;
            public int PageNumber;
            public string OutputPath;

            internal void Run()
            {
                Owner.SplitFromFirst(InputPath, PageNumber, OutputPath);
            }
        }

        /// <summary>
        /// MakeBooklet from a file path with a page size, written to a response.
        /// </summary>
        private sealed class BookletPageSizeCall
        {
            public PdfFileEditor Owner;
            public string InputPath;
            public PageSize Size;
            public HttpResponse Response;

            internal void Run()
            {
                Owner.MakeBooklet(InputPath, Size, Response);
            }
        }

        /// <summary>
        /// Stream version of Append that writes its result to a stream.
        /// </summary>
        private sealed class AppendStreamsCall
        {
            public PdfFileEditor Owner;
            public Stream Target;
            public Stream[] Sources;
            public int StartPage;
            public int EndPage;
            public Stream Output;

            internal void Run()
            {
                Owner.Append(Target, Sources, StartPage, EndPage, Output);
            }
        }

        /// <summary>
        /// SplitToEnd over streams.
        /// </summary>
        private sealed class SplitToEndStreamCall
        {
            public PdfFileEditor Owner;
            public Stream Input;
            public int PageNumber;
            public Stream Output;

            internal void Run()
            {
                Owner.SplitToEnd(Input, PageNumber, Output);
            }
        }

        /// <summary>
        /// MakeBooklet from an input stream, written to a response.
        /// </summary>
        private sealed class BookletStreamCall
        {
            public PdfFileEditor Owner;
            public Stream Input;
            public PageSize Size;
            public HttpResponse Response;

            internal void Run()
            {
                Owner.MakeBooklet(Input, Size, Response);
            }
        }

        /// <summary>
        /// Working state for one document taking part in a concatenation. It pairs the document's
        /// root node and wrapper with name lookups, destination mapping and content-stream pairs.
        /// </summary>
        private sealed class ConcatenationState
        {
            /// <summary>
            /// Root node taken from the document's inner representation when the state is
            /// constructed.
            /// </summary>
            internal INodeBase Session;
            internal int Index;
            internal DocumentWrapper Wrapper;
            /// <summary>
            /// Starts empty and is filled by the code that processes names during concatenation.
            /// </summary>
            internal Dictionary<string, int> NameIndexes;
            internal DestinationMapper Mapper;
            /// <summary>
            /// A DefaultDictionary of ItemPair keyed by name. It is the only collection that Reset
            /// clears rather than dropping.
            /// </summary>
            internal DefaultDictionary<string, ItemPair> ContentPairs;
            internal HashSet<string> ProcessedNames;
            /// <summary>
            /// Null marks a document with no pages. Otherwise it holds the form type read at
            /// construction.
            /// </summary>
            internal FormType? FormKind;

            public ConcatenationState(Document document, int index, DestinationMapper mapper)
            {
                // Dereferences document and its InnerDocument immediately, so a null document
                // fails here.
                Session = document.InnerDocument.GetRootNode();
                Index = index;
                Wrapper = new DocumentWrapper(document);
                NameIndexes = new Dictionary<string, int>();
                Mapper = mapper;
                ContentPairs = new DefaultDictionary<string, ItemPair>();
                ProcessedNames = new HashSet<string>();
                // The form type is read only when the document has pages. An empty document leaves
                // FormKind null without touching document.Form.
                if (document.Pages.Count == 0)
                    FormKind = null;
                else
                    FormKind = document.Form.Type;
            }

            /// <summary>
            /// Releases the references to the document-derived objects. Index, ProcessedNames and
            /// FormKind keep their values, and ContentPairs stays allocated but empty.
            /// </summary>
            internal void Reset()
            {
                Session = null;
                Wrapper = null;
                NameIndexes = null;
                Mapper = null;
                // The null check lets Reset run after ContentPairs has been set to null elsewhere.
                if (ContentPairs != null)
                {
                    ContentPairs.Clear();
                }
            }
        }

        /// <summary>
        /// Path-based MakeNUp with a grid size, written to a response.
        /// </summary>
        private sealed class NUpPathCall
        {
            public PdfFileEditor Owner;
            public string InputPath;
            public int Columns;
            public int Rows;
            public HttpResponse Response;

            internal void Run()
            {
                Owner.MakeNUp(InputPath, Columns, Rows, Response);
            }
        }

        /// <summary>
        /// Booklet call with explicit page order and right-page arrays, both forwarded as given.
        /// </summary>
        private sealed class BookletSignatureCall
        {
            public PdfFileEditor Owner;
            public string InputPath;
            public PageSize Size;
            public int[] PageOrder;
            public int[] RightPages;
            public HttpResponse Response;

            internal void Run()
            {
                // PageOrder and RightPages are passed in that order after Size.
                Owner.MakeBooklet(InputPath, Size, PageOrder, RightPages, Response);
            }
        }

        /// <summary>
        /// Concatenates an array of streams into an HTTP response.
        /// </summary>
        private sealed class ConcatenateStreamArrayCall
        {
            public PdfFileEditor Owner;
            public Stream[] Streams;
            public HttpResponse Response;

            internal void Run()
            {
                Owner.Concatenate(Streams, Response);
            }
        }

        /// <summary>
        /// Extracts the listed pages from InputPath into OutputPath.
        /// </summary>
        private sealed class ExtractToFileCall
        {
            public PdfFileEditor Owner;
            public string InputPath;
            public int[] PageIndexes;
            public string OutputPath;

            internal void Run()
            {
                Owner.Extract(InputPath, PageIndexes, OutputPath);
            }
        }

        /// <summary>
        /// Stream Append whose result is written to an HTTP response rather than a stream.
        /// </summary>
        private sealed class AppendStreamsToResponseCall
        {
            public PdfFileEditor Owner;
            public Stream Target;
            public Stream[] Sources;
            public int StartPage;
            public int EndPage;
            public HttpResponse Response;

            internal void Run()
            {
                Owner.Append(Target, Sources, StartPage, EndPage, Response);
            }
        }

        /// <summary>
        /// Path-based Extract written to a response.
        /// </summary>
        private sealed class ExtractToResponseCall
        {
            public PdfFileEditor Owner;
            public string InputPath;
            public int[] PageIndexes;
            public HttpResponse Response;

            internal void Run()
            {
                Owner.Extract(InputPath, PageIndexes, Response);
            }
        }

        /// <summary>
        /// Booklet from one path to another. Note that OutputPath precedes Size in the call.
        /// </summary>
        private sealed class BookletToFileCall
        {
            public PdfFileEditor Owner;
            public string InputPath;
            public string OutputPath;
            public PageSize Size;

            internal void Run()
            {
                Owner.MakeBooklet(InputPath, OutputPath, Size);
            }
        }

        /// <summary>
        /// Stream MakeNUp with a grid size and page size.
        /// </summary>
        private sealed class NUpStreamPageSizeCall
        {
            public PdfFileEditor Owner;
            public Stream Input;
            public Stream Output;
            public int Columns;
            public int Rows;
            public PageSize Size;

            internal void Run()
            {
                // Input and Output are passed before the grid dimensions in this overload.
                Owner.MakeNUp(Input, Output, Columns, Rows, Size);
            }
        }

        /// <summary>
        /// Stream MakeNUp with only the grid dimensions.
        /// </summary>
        private sealed class NUpStreamGridCall
        {
            public PdfFileEditor Owner;
            public Stream Input;
            public Stream Output;
            public int Columns;
            public int Rows;

            internal void Run()
            {
                Owner.MakeNUp(Input, Output, Columns, Rows);
            }
        }

        /// <summary>
        /// Resizes the contents of the listed pages of Input to the given Width and Height, writing
        /// to Output.
        /// </summary>
        private sealed class ResizeStreamCall
        {
            public PdfFileEditor Owner;
            public Stream Input;
            public Stream Output;
            public int[] PageIndexes;
            public double Width;
            public double Height;

            internal void Run()
            {
                // Width and Height are forwarded as doubles with no range check here.
                Owner.ResizeContents(Input, Output, PageIndexes, Width, Height);
            }
        }

        /// <summary>
        /// Forwards four streams positionally to the four-stream Concatenate overload.
        /// </summary>
        private sealed class ConcatenateFourStreamsCall
        {
            public PdfFileEditor Owner;
            public Stream First;
            public Stream Second;
            public Stream Third;
            public Stream Fourth;

            internal void Run()
            {
                Owner.Concatenate(First, Second, Third, Fourth);
            }
        }

        /// <summary>
        /// Forwards three paths positionally to the three-string Concatenate overload.
        /// </summary>
        private sealed class ConcatenatePathsThreeCall
        {
            public PdfFileEditor Owner;
            public string First;
            public string Second;
            public string Third;

            internal void Run()
            {
                Owner.Concatenate(First, Second, Third);
            }
        }

        /// <summary>
        /// Path-array MakeNUp. Enabled is forwarded as the third argument unchanged.
        /// </summary>
        private sealed class NUpPathsCall
        {
            public PdfFileEditor Owner;
            public string[] InputPaths;
            public string OutputPath;
            public bool Enabled;

            internal void Run()
            {
                // Resolves to the overload taking a string array, a string and a bool.
                Owner.MakeNUp(InputPaths, OutputPath, Enabled);
            }
        }

        /// <summary>
        /// Path-based Insert: pages listed in PageIndexes from SourcePath go into InputPath at
        /// PageNumber, with the output written to OutputPath.
        /// </summary>
        private sealed class InsertPathCall
        {
            public PdfFileEditor Owner;
            public string InputPath;
            public int PageNumber;
            public string SourcePath;
            public int[] PageIndexes;
            public string OutputPath;

            internal void Run()
            {
                Owner.Insert(InputPath, PageNumber, SourcePath, PageIndexes, OutputPath);
            }
        }

        /// <summary>
        /// Stream-based Extract of the listed pages into Output.
        /// </summary>
        private sealed class ExtractStreamCall
        {
            public PdfFileEditor Owner;
            public Stream Input;
            public int[] PageIndexes;
            public Stream Output;

            internal void Run()
            {
                Owner.Extract(Input, PageIndexes, Output);
            }
        }

        private sealed partial class ResizeRequest
        {
            /// <summary>
            /// Fields for a path-to-path resize: input, output, page indexes and resize parameters.
            /// </summary>
            public PdfFileEditor Owner;
            public string InputPath;
            public string OutputPath;
            public int[] PageIndexes;
            public ContentsResizeParameters Parameters;
        }
    }
}
