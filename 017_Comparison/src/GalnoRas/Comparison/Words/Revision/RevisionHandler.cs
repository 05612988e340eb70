/*
 * Reads a document's tracked revisions into RevisionInfo entries, applies accept or reject
 * decisions to them, and saves the result. A handler is built from a file path, a stream or an
 * already loaded Document. When there is a stream, it is kept in _stream and serves as both the
 * source and the default write target. GetRevisions yields one entry per revision group plus one
 * per ungrouped revision. Callers set each entry's Action and pass the entries back inside
 * ApplyRevisionOptions, and ApplyRevisionChanges then matches revisions to entries by group, acts
 * on them and saves.
 */
using ZenbeMex;
using System.Collections.Generic;
using System.IO;

namespace GalnoRas.Comparison.Words.Revision
{
    /// <summary>
    /// Handles revisions in the document.
    /// </summary>
    public class RevisionHandler : System.IDisposable
    {
        /// <summary>
        /// True only when the file-path constructor opened the stream itself, so Dispose closes
        /// only that stream; a stream passed in by the caller is left open.
        /// </summary>
        private readonly bool _open;
        private Document _document;
        /// <summary>
        /// Source stream of the loaded document; the single-argument ApplyRevisionChanges writes
        /// the result back into it. It stays null for the Document constructor.
        /// </summary>
        private Stream _stream;
        /// <summary>
        /// Tells the stream overload of ApplyRevisionChanges to close the stream it has just saved
        /// to; that overload resets the flag once it does.
        /// </summary>
        private bool _resultMemoryStream;

        /// <summary>
        /// Initializes a new instance of the <see cref="RevisionHandler"/> class.
        /// </summary>
        /// <param name="filePath">Path to document file to be loaded.</param>
        public RevisionHandler(string filePath) : this(GetStreamByFile(filePath), true)
        {
            // Set only after the chained constructor succeeds; if loading throws, the private
            // constructor has already closed the file and no handler exists to dispose.
            _open = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RevisionHandler"/> class.
        /// </summary>
        /// <param name="file">Stream containing document file to be loaded.</param>
		public RevisionHandler(System.IO.Stream file)
        {
            // The caller keeps ownership of file: it is not closed here if Document throws, and
            // Dispose leaves it open too.
            _document = new Document(file);
            _stream = file;
        }

        /// <summary>
        /// ownsFile marks a stream opened by this class, so it is closed when Document fails to
        /// load it and the exception is rethrown unchanged.
        /// </summary>
        private RevisionHandler(System.IO.Stream file, bool ownsFile)
        {
            try
            {
                _document = new Document(file);
            }
            catch
            {
                if (ownsFile)
                {
                    file.Close();
                }
                throw;
            }
            _stream = file;
        }

        /// <summary>
        /// Wraps a document already in memory; no stream is kept, so _stream stays null.
        /// </summary>
        internal RevisionHandler(Document document)
        {
            _document = document;
        }

        /// <summary>
        /// Dispose of this <see cref="RevisionHandler"/>.
        /// </summary>
        public void Dispose()
        {
            // Only a stream opened by the file-path constructor is closed; _stream is cleared
            // either way.
            if (_open)
            {
                _stream.Close();
            }
            _stream = null;
        }

        private static System.IO.Stream GetStreamByFile(string path)
        {
            // A missing file fails here with FileNotFoundException before any stream is opened.
            if (!System.IO.File.Exists(path))
            {
                throw new System.IO.FileNotFoundException();
            }
            // Opened for reading and writing so that ApplyRevisionChanges(changes) can later
            // overwrite the same file in place.
            return new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite);
        }

        /// <summary>
        /// Gets the revisions in the document.
        /// </summary>
        public List<RevisionInfo> GetRevisions()
        {
            List<RevisionInfo> listOfRevisionInfo = new List<RevisionInfo>();
            // Holds the groups already reported; Contains uses the group's Equals, so only the
            // first revision of each group produces an entry.
            List<RevisionGroup> listOfRevisionGroup = new List<RevisionGroup>();
            if (_document != null)
            {
                for (int i = 0; i < _document.Revisions.Count; i++)
                {
                    // Null is never added to the group list, so each ungrouped revision gets its
                    // own entry. For revisions with groups g1, g1, null, null, g2 the result has
                    // four entries: g1, two ungrouped ones, then g2.
                    if (!listOfRevisionGroup.Contains(_document.Revisions[i].Group))
                    {
                        if (_document.Revisions[i].Group != null)
                        {
                            listOfRevisionGroup.Add(_document.Revisions[i].Group);
                            RevisionInfo revisionInfo = new RevisionInfo();
                            // A grouped entry takes its text, author and type from the group, not
                            // from the individual revision.
                            revisionInfo.SetText(_document.Revisions[i].Group.Text);
                            revisionInfo.SetAuthor(_document.Revisions[i].Group.Author);
                            revisionInfo.SetGroup(_document.Revisions[i].Group);
                            // Casting between the library's revision type and this project's
                            // RevisionType relies on the two enums sharing numeric values.
                            revisionInfo.SetType((RevisionType)_document.Revisions[i].Group.RevisionType);
                            revisionInfo.Action = RevisionAction.None;
                            listOfRevisionInfo.Add(revisionInfo);
                        }
                        else
                        {
                            // An ungrouped entry has no text or group and takes author and type
                            // from the revision itself.
                            RevisionInfo revisionInfo = new RevisionInfo();
                            revisionInfo.SetText(null);
                            revisionInfo.SetAuthor(_document.Revisions[i].Author);
                            revisionInfo.SetGroup(null);
                            revisionInfo.SetType((RevisionType)_document.Revisions[i].RevisionType);
                            revisionInfo.Action = RevisionAction.None;
                            listOfRevisionInfo.Add(revisionInfo);
                        }
                    }
                }
            }
            return listOfRevisionInfo;
        }

        /// <summary>
        /// Applies revision changes on input file based on the options passed.
        /// </summary>
        /// <param name="changes">An instance of ApplyRevisionOptions class indicating which revision changes to be accepted or rejected.</param>
        public void ApplyRevisionChanges(ApplyRevisionOptions changes)
        {
            // The result goes back into _stream, where the stream overload saves through a
            // temporary MemoryStream; the flag makes it close that buffer afterwards.
            _resultMemoryStream = true;
            ApplyRevisionChanges(_stream, changes);
        }

        /// <summary>
        /// Applies revision changes on documment saved to file provided by name(path).
        /// </summary>
        /// <param name="filePath">Path of the document file to write to.</param>
        /// <param name="changes">An instance of ApplyRevisionOptions class indicating which revision changes to be accepted or rejected.</param>
        public void ApplyRevisionChanges(string filePath, ApplyRevisionOptions changes)
        {
            // FileMode.Create creates the file, or truncates an existing one, before the result is
            // written.
            System.IO.Stream stream = new System.IO.FileStream(filePath, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
            _resultMemoryStream = true;
            try
            {
                ApplyRevisionChanges(stream, changes);
            }
            finally
            {
                // Reset in finally so that a failure inside the stream overload does not leave the
                // flag set for a later call; calling Close on a stream that is already closed has
                // no effect.
                _resultMemoryStream = false;
                stream.Close();
            }
        }

        /// <summary>
        /// Applies revision changes on documment saved to provided stream.
        /// </summary>
        /// <param name="document">Stream containing updated document.</param>
        /// <param name="changes">An instance of ApplyRevisionOptions class indicating which revision changes to be accepted or rejected.</param>
        public void ApplyRevisionChanges(System.IO.Stream document, ApplyRevisionOptions changes)
        {
            // Set when document is the handler's own source stream and saving has to go through a
            // MemoryStream instead.
            bool tmpStream = false;
            // A CommonHandler other than None overrides the per-revision list and is applied to
            // every revision at once.
            if (changes.CommonHandler == RevisionAction.None)
            {
                if (changes.Changes != null)
                {
                    // i is not advanced after Accept or Reject, so the loop relies on the handled
                    // revision leaving the collection and index i then holding the next one.
                    // Entries whose Action is None, and revisions with no matching entry, advance
                    // i and stay untouched.
                    for (int i = 0; i < _document.Revisions.Count;)
                    {
                        RevisionInfo revInfo = MatchRevByGroupAndType(_document.Revisions[i], changes);
                        if (revInfo != null)
                        {
                            // A moving revision with a decision goes to HandleMoving, which
                            // handles every moving revision of that group together; the loop then
                            // retries the same index.
                            if (_document.Revisions[i].RevisionType == ZenbeMex.RevisionType.Moving && revInfo.Action != RevisionAction.None)
                            {
                                HandleMoving(_document.Revisions, revInfo);
                                continue;
                            }
                            switch (revInfo.Action)
                            {
                                case RevisionAction.Accept:
                                    _document.Revisions[i].Accept();
                                    continue;
                                case RevisionAction.Reject:
                                    _document.Revisions[i].Reject();
                                    continue;
                                default:
                                    i++;
                                    break;
                            }
                        }
                        else
                        {
                            i++;
                        }
                    }
                }
            }
            else
            {
                AcceptOrRejectAll(changes.CommonHandler);
            }

            // Saving into the very stream the document was read from goes through a MemoryStream
            // first. Afterwards _stream is truncated with SetLength(0), both streams are rewound,
            // and the buffer is written into it.
            if (_stream == document)
            {
                tmpStream = true;
                document = new System.IO.MemoryStream();
            }

            // Rewinds so that output starts at the beginning of the target stream.
            document.Position = 0;
            // OriginalLoadFormat keeps the output in the same format the document was loaded from.
            _document.Save(document, _document.OriginalLoadFormat);

            if (tmpStream)
            {
                _stream.SetLength(0);
                document.Position = 0;
                _stream.Position = 0;
                FileFormatHelper.WriteStream(document, _stream);
            }

            // With the flag set, the stream just written is closed: the MemoryStream for the
            // in-place overload, or the file stream for the path overload.
            if (_resultMemoryStream)
            {
                document.Close();
                _resultMemoryStream = false;
            }
        }

        internal void AcceptOrRejectAll(RevisionAction action)
        {
            // Any action other than Accept, None included, rejects every revision.
            if (action == RevisionAction.Accept)
            {
                _document.Revisions.AcceptAll();
            }
            else
            {
                _document.Revisions.RejectAll();
            }
        }

        /// <summary>
        /// Matches on group only and returns the first entry whose group equals the revision's, or
        /// null when none does. Equals treats two null groups as equal, so every ungrouped revision
        /// matches the first ungrouped entry in the options.
        /// </summary>
        private static RevisionInfo MatchRevByGroupAndType(ZenbeMex.Revision revision, ApplyRevisionOptions options)
        {
            foreach (var revInfo in options.Changes)
            {
                if (Equals(revision.Group, revInfo.GetGroup()))
                {
                    return revInfo;
                }
            }
            return null;
        }

        private void HandleMoving(RevisionCollection revisions, RevisionInfo curRevInfo)
        {
            // Walks backwards so that revisions leaving the collection after Accept or Reject do
            // not shift indexes not yet visited. Only moving revisions of the given group are
            // acted on, and revisions is the same collection as _document.Revisions when called
            // from ApplyRevisionChanges.
            for (int i = _document.Revisions.Count - 1; i >= 0;)
            {
                if (_document.Revisions[i].Group != null)
                {
                    if (Equals(_document.Revisions[i].Group, curRevInfo.GetGroup()) && revisions[i].RevisionType == ZenbeMex.RevisionType.Moving)
                    {
                        switch (curRevInfo.Action)
                        {
                            case RevisionAction.Accept:
                                _document.Revisions[i].Accept();
                                i--;
                                continue;
                            case RevisionAction.Reject:
                                _document.Revisions[i].Reject();
                                i--;
                                continue;
                            default:
                                i--;
                                break;
                        }
                    }
                    else
                    {
                        i--;
                    }
                }
                else
                {
                    i--;
                }
            }
        }
    }
}
