/*
 * Wraps one document held in memory and changes it in place. A constructor detects the file type,
 * copies the input into a MemoryStream and settles the load options. Join, ExtractPages, the
 * password setters and the page edits each pass the current stream to a processor, then swap in
 * the returned StreamResult and record its page count. Split, GeneratePreview, IsPasswordSet,
 * GetDocumentInfo and Save read the document without replacing it. Each operation method converts
 * failures with GalnoRasMergerException.GetException, logs them and rethrows, and most report
 * consumption to Metered after success.
 */
using GalnoRas.Merger.Domain;
using GalnoRas.Merger.Domain.Common;
using GalnoRas.Merger.Domain.Options;
using GalnoRas.Merger.Domain.Result;
using GalnoRas.Merger.Exceptions;
using GalnoRas.Merger.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace GalnoRas.Merger
{
	public class Merger : System.IDisposable
	{
		/// <summary>
		/// Load options as settled by SetLoadOptions during construction; their Type drives
		/// validation, the join restriction, the save options and the output file extensions.
		/// </summary>
		private GalnoRas.Merger.Domain.Options.ILoadOptions currentLoadOptions;

		private MergerSettings currentSettings;

		/// <summary>
		/// Results keyed by ResultKey; ApplyResult keeps the latest PageCount here and GetResult
		/// reads it.
		/// </summary>
		private System.Collections.Generic.IDictionary<ResultKey, object> results;

		/// <summary>
		/// Starts as an empty MemoryStream and is replaced by the in-memory copy in Initialize.
		/// Each ApplyResult then replaces it with an operation's result stream, and Dispose sets it
		/// to null.
		/// </summary>
		private System.IO.Stream documentStream = new System.IO.MemoryStream();

		/// <summary>
		/// The four lock objects are static and so shared by all Merger instances: a getter on one
		/// instance waits for the same getter running on any other. They guard only the read or
		/// write of the field, not later use of the returned object.
		/// </summary>
		private static readonly object streamLock = new object();

		private static readonly object loadOptionsLock = new object();

		private static readonly object settingsLock = new object();

		private static readonly object resultsLock = new object();

		/// <summary>
		/// Rejects null and the Stream.Null singleton alike with ArgumentNullException; any other
		/// stream, even an empty one, goes on to Initialize.
		/// </summary>
		public Merger(System.IO.Stream document) {
			if (document == null || (object)document == (object)System.IO.Stream.Null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934672282));
			}
			Initialize(document, (GalnoRas.Merger.Domain.Options.ILoadOptions)null, (MergerSettings)null);
		}

		public Merger(System.IO.Stream document, GalnoRas.Merger.Domain.Options.ILoadOptions loadOptions) {
			if (document == null || (object)document == (object)System.IO.Stream.Null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934672275));
			}
			if (loadOptions == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934672360));
			}
			Initialize(document, loadOptions, (MergerSettings)null);
		}

		public Merger(System.IO.Stream document, MergerSettings settings) {
			if (document == null || (object)document == (object)System.IO.Stream.Null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934672377));
			}
			if (settings == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934672334));
			}
			Initialize(document, (GalnoRas.Merger.Domain.Options.ILoadOptions)null, settings);
		}

		public Merger(System.IO.Stream document, GalnoRas.Merger.Domain.Options.ILoadOptions loadOptions, MergerSettings settings) {
			if (document == null || (object)document == (object)System.IO.Stream.Null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934672327));
			}
			if (loadOptions == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934672348));
			}
			if (settings == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934671917));
			}
			Initialize(document, loadOptions, settings);
		}

		/// <summary>
		/// The delegate runs twice during the check and once more for Initialize, so on success it
		/// is called three times and only the last stream is kept; it must return a usable stream
		/// on every call.
		/// </summary>
		public Merger(GalnoRas.Merger.Domain.Common.Func<System.IO.Stream> getFileStream) {
			if (getFileStream == null || getFileStream.Invoke() == null || (object)getFileStream.Invoke() == (object)System.IO.Stream.Null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934671906));
			}
			Initialize(getFileStream.Invoke(), (GalnoRas.Merger.Domain.Options.ILoadOptions)null, (MergerSettings)null);
		}

		public Merger(GalnoRas.Merger.Domain.Common.Func<System.IO.Stream> getFileStream, GalnoRas.Merger.Domain.Options.ILoadOptions loadOptions) {
			if (getFileStream == null || getFileStream.Invoke() == null || (object)getFileStream.Invoke() == (object)System.IO.Stream.Null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934671931));
			}
			if (loadOptions == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934671888));
			}
			Initialize(getFileStream.Invoke(), loadOptions, (MergerSettings)null);
		}

		public Merger(GalnoRas.Merger.Domain.Common.Func<System.IO.Stream> getFileStream, MergerSettings settings) {
			if (getFileStream == null || getFileStream.Invoke() == null || (object)getFileStream.Invoke() == (object)System.IO.Stream.Null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934671873));
			}
			if (settings == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934671894));
			}
			Initialize(getFileStream.Invoke(), (GalnoRas.Merger.Domain.Options.ILoadOptions)null, settings);
		}

		public Merger(GalnoRas.Merger.Domain.Common.Func<System.IO.Stream> getFileStream, GalnoRas.Merger.Domain.Options.ILoadOptions loadOptions, MergerSettings settings) {
			if (getFileStream == null || getFileStream.Invoke() == null || (object)getFileStream.Invoke() == (object)System.IO.Stream.Null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934671983));
			}
			if (loadOptions == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934671972));
			}
			if (settings == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934671989));
			}
			Initialize(getFileStream.Invoke(), loadOptions, settings);
		}

		/// <summary>
		/// An empty path is also rejected with ArgumentNullException, not only a null one.
		/// </summary>
		public Merger(string filePath) {
			if (string.IsNullOrEmpty(filePath)) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934671946));
			}
			Initialize(filePath, (GalnoRas.Merger.Domain.Options.ILoadOptions)null, (MergerSettings)null);
		}

		public Merger(string filePath, GalnoRas.Merger.Domain.Options.ILoadOptions loadOptions) {
			if (string.IsNullOrEmpty(filePath)) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934671939));
			}
			if (loadOptions == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934671960));
			}
			Initialize(filePath, loadOptions, (MergerSettings)null);
		}

		public Merger(string filePath, MergerSettings settings) {
			if (string.IsNullOrEmpty(filePath)) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934672041));
			}
			if (settings == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934672062));
			}
			Initialize(filePath, (GalnoRas.Merger.Domain.Options.ILoadOptions)null, settings);
		}

		public Merger(string filePath, GalnoRas.Merger.Domain.Options.ILoadOptions loadOptions, MergerSettings settings) {
			if (string.IsNullOrEmpty(filePath)) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934672055));
			}
			if (loadOptions == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934672012));
			}
			if (settings == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934672029));
			}
			Initialize(filePath, loadOptions, settings);
		}

		/// <summary>
		/// Returns the live stream itself. Split, GetDocumentInfo and GeneratePreview copy it with
		/// StreamUtilities.ToMemoryStream before reading, so the current stream's position is not
		/// moved.
		/// </summary>
		internal System.IO.Stream GetDocumentStream() {
			object lockObject = streamLock;
			System.Threading.Monitor.Enter(lockObject);
			try {
				return documentStream;
			} finally {
				System.Threading.Monitor.Exit(lockObject);
			}
		}

		private void SetDocumentStream(System.IO.Stream stream) {
			object lockObject = streamLock;
			System.Threading.Monitor.Enter(lockObject);
			try {
				documentStream = stream;
			} finally {
				System.Threading.Monitor.Exit(lockObject);
			}
		}

		internal GalnoRas.Merger.Domain.Options.ILoadOptions GetLoadOptions() {
			object lockObject = loadOptionsLock;
			System.Threading.Monitor.Enter(lockObject);
			try {
				return currentLoadOptions;
			} finally {
				System.Threading.Monitor.Exit(lockObject);
			}
		}

		/// <summary>
		/// Returns the settings chosen by SetSettings, which are never null after Initialize; the
		/// logger and license getters below rely on this.
		/// </summary>
		internal MergerSettings GetSettings() {
			object lockObject = settingsLock;
			System.Threading.Monitor.Enter(lockObject);
			try {
				return currentSettings;
			} finally {
				System.Threading.Monitor.Exit(lockObject);
			}
		}

		internal GalnoRas.Merger.Logging.ILogger GetLogger() {
			return GetSettings().Logger;
		}

		internal License2 GetLicense() {
			return GetSettings().GetLicense();
		}

		/// <summary>
		/// The stream is disposed once and the field nulled, so a second Dispose call only traces;
		/// after disposal the other operations see a null document stream.
		/// </summary>
		public void Dispose() {
			GetLogger().Trace(ResourceStrings.bap(-1934672018));
			if (GetDocumentStream() != null) {
				GetDocumentStream().Dispose();
				SetDocumentStream((System.IO.Stream)null);
			}
		}

		/// <summary>
		/// SetSettings runs first so that the logger used by the Trace and Error calls below
		/// exists. Detection runs on the caller's stream before it is copied, and its result feeds
		/// SetLoadOptions. An Unknown type aborts construction.
		/// </summary>
		private void Initialize(System.IO.Stream document, GalnoRas.Merger.Domain.Options.ILoadOptions loadOptions, MergerSettings settings) {
			SetSettings(settings);
			GetLogger().Trace(ResourceStrings.bap(-1934672124));
			try {
				InitializeResults();
				GalnoRas.Merger.Domain.FileType fileType = DetectFileType(document, loadOptions);
				// Assigned directly rather than through SetDocumentStream, so the stream lock is
				// not taken here.
				documentStream = StreamUtilities.ToMemoryStream(document);
				SetLoadOptions(loadOptions, fileType);
			} catch (System.Exception ex) {
				System.Exception error = GalnoRas.Merger.Exceptions.GalnoRasMergerException.GetException(ex);
				GetLogger().Error(error.Message, error);
				throw error;
			} finally {
				GetLogger().Trace(ResourceStrings.bap(-1934672096));
			}
		}

		/// <summary>
		/// The path is resolved by PathHelper2.csq and opened as an argument, before the stream
		/// overload's try block is entered. A failure to open the file therefore surfaces directly
		/// and is not passed through GetException or logged.
		/// </summary>
		private void Initialize(string filePath, GalnoRas.Merger.Domain.Options.ILoadOptions loadOptions, MergerSettings settings) {
			string fullPath = PathHelper2.csq(filePath);
			Initialize(System.IO.File.OpenRead(fullPath), loadOptions, settings);
		}

		/// <summary>
		/// Seeds ResultKey.None with null so that GetResult has a fallback value for keys no
		/// operation has stored.
		/// </summary>
		private void InitializeResults() {
			results = new System.Collections.Generic.Dictionary<ResultKey, object>();
			results.Add(ResultKey.None, (object)null);
		}

		/// <summary>
		/// A null argument, as passed by the constructors without settings, yields a fresh
		/// MergerSettings with the default logger and license.
		/// </summary>
		private void SetSettings(MergerSettings settings) {
			if (settings == null) {
				currentSettings = new MergerSettings();
			} else {
				currentSettings = settings;
			}
		}

		/// <summary>
		/// Null options give a new LoadOptions with the detected type. Options whose Type is
		/// Unknown are rebuilt with the detected type but keep their Password and Encoding. Options
		/// with any other Type are kept as given, even if that type differs from the detected one.
		/// For example, a detected TXT with caller options of Type Unknown and a password yields
		/// TXT options carrying that password.
		/// </summary>
		private void SetLoadOptions(GalnoRas.Merger.Domain.Options.ILoadOptions loadOptions, GalnoRas.Merger.Domain.FileType fileType) {
			if (loadOptions == null) {
				currentLoadOptions = new GalnoRas.Merger.Domain.Options.LoadOptions(fileType);
			} else if (loadOptions.Type == GalnoRas.Merger.Domain.FileType.Unknown) {
				currentLoadOptions = new GalnoRas.Merger.Domain.Options.LoadOptions(fileType, loadOptions.Password, loadOptions.Encoding);
			} else {
				currentLoadOptions = loadOptions;
			}
		}

		/// <summary>
		/// Makes the operation's output the current document and upserts its page count under
		/// ResultKey.PageCount, replacing any earlier value. It then rewinds the new stream so the
		/// next operation reads it from the start.
		/// </summary>
		private void ApplyResult(StreamResult result) {
			SetDocumentStream(result.GetStream());
			if (!results.ContainsKey(ResultKey.PageCount)) {
				results.Add(ResultKey.PageCount, (object)result.GetPageCount());
			} else {
				results[ResultKey.PageCount] = (object)result.GetPageCount();
			}
			StreamUtilities.ResetStreamPosition(GetDocumentStream());
		}

		/// <summary>
		/// The detector comes from ComponentFactory.Create(); only Unknown is treated as a failure,
		/// any other type is accepted.
		/// </summary>
		private GalnoRas.Merger.Domain.FileType DetectFileType(System.IO.Stream document, GalnoRas.Merger.Domain.Options.ILoadOptions loadOptions) {
			GalnoRas.Merger.Domain.FileType fileType = ComponentFactory.Create().__n255517a53c39998afc152467(document, loadOptions);
			if (fileType == GalnoRas.Merger.Domain.FileType.Unknown) {
				throw new GalnoRas.Merger.Exceptions.GalnoRasMergerException(ResourceStrings.bap(-1934674681));
			}
			return fileType;
		}

		/// <summary>
		/// Missing keys fall back to the ResultKey.None entry, which InitializeResults set to null,
		/// so an absent result reads as null instead of raising KeyNotFoundException.
		/// </summary>
		internal object GetResult(ResultKey key) {
			object lockObject = resultsLock;
			System.Threading.Monitor.Enter(lockObject);
			try {
				if (results.ContainsKey(key)) {
					return results[key];
				}
				return results[ResultKey.None];
			} finally {
				System.Threading.Monitor.Exit(lockObject);
			}
		}

		/// <summary>
		/// Shared body of the Join overloads, and exactly one input is used. A non-empty filePath
		/// is opened and replaces any stream argument; otherwise the stream must be non-null and
		/// not Stream.Null.
		/// </summary>
		private void JoinDocument(string filePath, System.IO.Stream document, GalnoRas.Merger.Domain.Options.IJoinOptions joinOptions) {
			GetLogger().Trace(ResourceStrings.bap(-1934672702));
			try {
				try {
					// Caller-supplied join options are refused when the current document is TXT,
					// TSV or CSV. When none are given a default JoinOptions is used, so plain
					// joins of those types still proceed.
					if (joinOptions != null) {
						if (GetLoadOptions().Type == GalnoRas.Merger.Domain.FileType.TXT || GetLoadOptions().Type == GalnoRas.Merger.Domain.FileType.TSV || GetLoadOptions().Type == GalnoRas.Merger.Domain.FileType.CSV) {
							throw new GalnoRas.Merger.Exceptions.GalnoRasMergerException(string.Format(FormatHelper.cfo().wz, (object)GetLoadOptions().Type.Extension));
						}
					} else {
						joinOptions = new GalnoRas.Merger.Domain.Options.JoinOptions();
					}
					if (string.IsNullOrEmpty(filePath)) {
						if (document == null || (object)document == (object)System.IO.Stream.Null) {
							throw new System.ArgumentNullException(ResourceStrings.bap(-1934672649));
						}
					} else {
						document = System.IO.File.OpenRead(filePath);
					}
					// Both sources are built with the current document's load options, so the
					// incoming document is read with the primary document's type, password and
					// encoding. The current document comes first in the list passed to Merge.
					DocumentSource currentSource = JoinInputFactory.axc(GetDocumentStream(), GetLoadOptions());
					DocumentSource joinedSource = JoinInputFactory.axc(document, GetLoadOptions(), joinOptions);
					System.Collections.Generic.List<DocumentSource> sources = new System.Collections.Generic.List<DocumentSource>() {
						currentSource,
						joinedSource
					};
					// DocumentMerger combines the two sources into one StreamResult, which
					// ApplyResult then installs as the current document.
					StreamResult result = new DocumentMerger().Merge(sources);
					ApplyResult(result);
					// Consumption is the size of the incoming document, not of the merged result,
					// so that stream must support Length.
					Metered.ReportConsumption(document.Length);
					Metered.ReportCompletion();
				} catch (System.Exception ex) {
					System.Exception error = GalnoRas.Merger.Exceptions.GalnoRasMergerException.GetException(ex);
					GetLogger().Error(error.Message, error);
					throw error;
				}
			} finally {
				GetLogger().Trace(ResourceStrings.bap(-1934672670));
			}
		}

		/// <summary>
		/// Only null is checked here; Stream.Null is rejected later inside JoinDocument because
		/// filePath is passed as null.
		/// </summary>
		public void Join(System.IO.Stream document) {
			if (document == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934672747));
			}
			JoinDocument((string)null, document, (GalnoRas.Merger.Domain.Options.IJoinOptions)null);
		}

		public void Join(System.IO.Stream document, GalnoRas.Merger.Domain.Options.IJoinOptions joinOptions) {
			if (document == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934672768));
			}
			if (joinOptions == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934672753));
			}
			JoinDocument((string)null, document, joinOptions);
		}

		public void Join(string filePath) {
			if (string.IsNullOrEmpty(filePath)) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934672710));
			}
			JoinDocument(filePath, (System.IO.Stream)null, (GalnoRas.Merger.Domain.Options.IJoinOptions)null);
		}

		public void Join(string filePath, GalnoRas.Merger.Domain.Options.IJoinOptions joinOptions) {
			if (string.IsNullOrEmpty(filePath)) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934672735));
			}
			if (joinOptions == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934672724));
			}
			JoinDocument(filePath, (System.IO.Stream)null, joinOptions);
		}

		/// <summary>
		/// Leaves the current document unchanged, because a memory copy is split and each part goes
		/// either to a caller stream or to a file. With CreateStream set, part i is copied into
		/// CreateStream(i), and ReleaseStream(i, stream) runs in a finally block even when the copy
		/// fails. Without it, part i is written to GetPathByIndex(i, extension).
		/// </summary>
		public void Split(GalnoRas.Merger.Domain.Options.IPageSplitOptions splitOptions) {
			if (splitOptions == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934672805));
			}
			GetLogger().Trace(ResourceStrings.bap(-1934672826));
			try {
				int index;
				// Sum of the output sizes over all parts; for example, three parts of 10, 20 and
				// 30 KB report 60 KB. In stream mode the destination stream's Length after the
				// copy is what gets added.
				long consumedSize = 0L;
				// Options are validated against the current file type before any work, so invalid
				// options fail before any part is produced.
				splitOptions.Validate(GetLoadOptions().Type);
				MergeOptions spo = RequestFactory.BuildPageSplitRequest(splitOptions, GetLoadOptions());
				EntryCollection sr;
				sr = new DocumentLoader2().LoadDocument(StreamUtilities.ToMemoryStream(GetDocumentStream()), spo);
				if (splitOptions.CreateStream != null) {
					for (index = 0; index < sr.GetEntries().Count; index++) {
						StreamResult document = sr.GetEntries()[index];
						System.IO.Stream stream = splitOptions.CreateStream(index);
						try {
							StreamUtilities.CopyAndReset(document.GetStream(), stream);
							consumedSize += stream.Length;
						} finally {
							if (splitOptions.ReleaseStream != null) {
								splitOptions.ReleaseStream(index, stream);
							}
						}
					}
				} else {
					for (int pathIndex = 0; pathIndex < sr.GetEntries().Count; pathIndex++) {
						StreamResult document2 = sr.GetEntries()[pathIndex];
						WriteFile(splitOptions.GetPathByIndex(pathIndex, GetLoadOptions().Type.Extension), document2.GetStream());
						consumedSize += document2.GetStream().Length;
					}
				}
				Metered.ReportConsumption(consumedSize);
				Metered.ReportCompletion();
			} catch (System.Exception ex) {
				System.Exception object2 = GalnoRas.Merger.Exceptions.GalnoRasMergerException.GetException(ex);
				GetLogger().Error(object2.Message, object2);
				throw object2;
			} finally {
				GetLogger().Trace(ResourceStrings.bap(-1934672776));
			}
		}

		/// <summary>
		/// Same flow as the page split but built from the text split request: parts go to
		/// CreateStream or to GetPathByIndex paths, and their sizes are summed for metering.
		/// </summary>
		public void Split(GalnoRas.Merger.Domain.Options.ITextSplitOptions splitOptions) {
			if (splitOptions == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934672880));
			}
			GetLogger().Trace(ResourceStrings.bap(-1934672826));
			try {
				int index;
				long consumedSize = 0L;
				splitOptions.Validate(GetLoadOptions().Type);
				AdvancedOptions spo = RequestFactory.BuildTextSplitRequest(splitOptions, GetLoadOptions());
				EntryCollection sr;
				sr = new DocumentLoader2().LoadDocument(StreamUtilities.ToMemoryStream(GetDocumentStream()), spo);
				if (splitOptions.CreateStream != null) {
					for (index = 0; index < sr.GetEntries().Count; index++) {
						StreamResult document = sr.GetEntries()[index];
						System.IO.Stream stream = splitOptions.CreateStream(index);
						try {
							StreamUtilities.CopyAndReset(document.GetStream(), stream);
							consumedSize += stream.Length;
						} finally {
							if (splitOptions.ReleaseStream != null) {
								splitOptions.ReleaseStream(index, stream);
							}
						}
					}
				} else {
					for (int pathIndex = 0; pathIndex < sr.GetEntries().Count; pathIndex++) {
						StreamResult document2 = sr.GetEntries()[pathIndex];
						WriteFile(splitOptions.GetPathByIndex(pathIndex, GetLoadOptions().Type.Extension), document2.GetStream());
						consumedSize += document2.GetStream().Length;
					}
				}
				Metered.ReportConsumption(consumedSize);
				Metered.ReportCompletion();
			} catch (System.Exception ex) {
				System.Exception object2 = GalnoRas.Merger.Exceptions.GalnoRasMergerException.GetException(ex);
				GetLogger().Error(object2.Message, object2);
				throw object2;
			} finally {
				GetLogger().Trace(ResourceStrings.bap(-1934672776));
			}
		}

		/// <summary>
		/// The options are cast to IPageOptions to build the request; the result replaces the
		/// current document and its length is what gets reported.
		/// </summary>
		public void ExtractPages(GalnoRas.Merger.Domain.Options.IExtractOptions extractOptions) {
			if (extractOptions == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934672865));
			}
			GetLogger().Trace(ResourceStrings.bap(-1934672886));
			try {
				ExtractParameters spo = RequestFactory.BuildPageRequest((GalnoRas.Merger.Domain.Options.IPageOptions)extractOptions, GetLoadOptions());
				StreamResult result = new DocumentOpener2().Open(GetDocumentStream(), spo);
				ApplyResult(result);
				Metered.ReportConsumption(result.GetStream().Length);
				Metered.ReportCompletion();
			} catch (System.Exception ex) {
				System.Exception object2 = GalnoRas.Merger.Exceptions.GalnoRasMergerException.GetException(ex);
				GetLogger().Error(object2.Message, object2);
				throw object2;
			} finally {
				GetLogger().Trace(ResourceStrings.bap(-1934672857));
			}
		}

		/// <summary>
		/// Builds the request from the options and the current load options, replaces the current
		/// document with the protected output and reports the output's length.
		/// </summary>
		public void AddPassword(GalnoRas.Merger.Domain.Options.IAddPasswordOptions addPasswordOptions) {
			if (addPasswordOptions == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934672442));
			}
			GetLogger().Trace(ResourceStrings.bap(-1934672435));
			try {
				AddPasswordParameters spo = RequestFactory.BuildAddPasswordRequest(addPasswordOptions, GetLoadOptions());
				StreamResult result = new PasswordManager().ajs(GetDocumentStream(), spo);
				ApplyResult(result);
				Metered.ReportConsumption(result.GetStream().Length);
				Metered.ReportCompletion();
			} catch (System.Exception ex) {
				System.Exception object2 = GalnoRas.Merger.Exceptions.GalnoRasMergerException.GetException(ex);
				GetLogger().Error(object2.Message, object2);
				throw object2;
			} finally {
				GetLogger().Trace(ResourceStrings.bap(-1934672407));
			}
		}

		/// <summary>
		/// Only queries the document: the stream is neither replaced nor metered, and the bool
		/// comes from the PasswordManager overload that takes the format parameters.
		/// </summary>
		public bool IsPasswordSet() {
			GetLogger().Trace(ResourceStrings.bap(-1934672501));
			try {
				FileFormat2 spo = PasswordParameterFactory.cua(GetLoadOptions().Type);
				return new PasswordManager().ajs(GetDocumentStream(), spo);
			} catch (System.Exception ex) {
				System.Exception object2 = GalnoRas.Merger.Exceptions.GalnoRasMergerException.GetException(ex);
				GetLogger().Error(object2.Message, object2);
				throw object2;
			} finally {
				GetLogger().Trace(ResourceStrings.bap(-1934672475));
			}
		}

		/// <summary>
		/// Opens the document with the current load options, so the password supplied at
		/// construction is the one used; the output then becomes the current document.
		/// </summary>
		public void RemovePassword() {
			GetLogger().Trace(ResourceStrings.bap(-1934672571));
			try {
				IDecryptOptions spo = RequestFactory.BuildLoadRequest(GetLoadOptions());
				StreamResult result = new PasswordManager().ajs(GetDocumentStream(), spo);
				ApplyResult(result);
				Metered.ReportConsumption(result.GetStream().Length);
				Metered.ReportCompletion();
			} catch (System.Exception ex) {
				System.Exception object2 = GalnoRas.Merger.Exceptions.GalnoRasMergerException.GetException(ex);
				GetLogger().Error(object2.Message, object2);
				throw object2;
			} finally {
				GetLogger().Trace(ResourceStrings.bap(-1934672540));
			}
		}

		/// <summary>
		/// Same replace-and-meter pattern, with the request built from the update options and the
		/// current load options.
		/// </summary>
		public void UpdatePassword(GalnoRas.Merger.Domain.Options.IUpdatePasswordOptions updatePasswordOptions) {
			if (updatePasswordOptions == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934672635));
			}
			GetLogger().Trace(ResourceStrings.bap(-1934672592));
			try {
				LabeledSource spo = RequestFactory.BuildUpdatePasswordRequest(updatePasswordOptions, GetLoadOptions());
				StreamResult result = new PasswordManager().ajs(GetDocumentStream(), spo);
				ApplyResult(result);
				Metered.ReportConsumption(result.GetStream().Length);
				Metered.ReportCompletion();
			} catch (System.Exception ex) {
				System.Exception object2 = GalnoRas.Merger.Exceptions.GalnoRasMergerException.GetException(ex);
				GetLogger().Error(object2.Message, object2);
				throw object2;
			} finally {
				GetLogger().Trace(ResourceStrings.bap(-1934679341));
			}
		}

		/// <summary>
		/// As with the other page edits, the processor output replaces the current document through
		/// ApplyResult, and the reported size is that of the new document.
		/// </summary>
		public void ChangeOrientation(GalnoRas.Merger.Domain.Options.IOrientationOptions orientationOptions) {
			if (orientationOptions == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934679312));
			}
			GetLogger().Trace(ResourceStrings.bap(-1934679297));
			try {
				RangedDocumentSource spo = RequestFactory.BuildOrientationRequest(orientationOptions, GetLoadOptions());
				StreamResult result = new OrientationChanger().apa(GetDocumentStream(), spo);
				ApplyResult(result);
				Metered.ReportConsumption(result.GetStream().Length);
				Metered.ReportCompletion();
			} catch (System.Exception ex) {
				System.Exception object2 = GalnoRas.Merger.Exceptions.GalnoRasMergerException.GetException(ex);
				GetLogger().Error(object2.Message, object2);
				throw object2;
			} finally {
				GetLogger().Trace(ResourceStrings.bap(-1934679395));
			}
		}

		public void MovePage(GalnoRas.Merger.Domain.Options.IMoveOptions moveOptions) {
			if (moveOptions == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934679391));
			}
			GetLogger().Trace(ResourceStrings.bap(-1934679380));
			try {
				RangeOptions spo = RequestFactory.BuildMoveRequest(moveOptions, GetLoadOptions());
				StreamResult result = new MovePageProcessor().aif(GetDocumentStream(), spo);
				ApplyResult(result);
				Metered.ReportConsumption(result.GetStream().Length);
				Metered.ReportCompletion();
			} catch (System.Exception ex) {
				System.Exception object2 = GalnoRas.Merger.Exceptions.GalnoRasMergerException.GetException(ex);
				GetLogger().Error(object2.Message, object2);
				throw object2;
			} finally {
				GetLogger().Trace(ResourceStrings.bap(-1934679483));
			}
		}

		public void RemovePages(GalnoRas.Merger.Domain.Options.IRemoveOptions removeOptions) {
			if (removeOptions == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934679456));
			}
			GetLogger().Trace(ResourceStrings.bap(-1934679441));
			try {
				ClonedSource spo = RequestFactory.BuildRemoveRequest(removeOptions, GetLoadOptions());
				StreamResult result = new PageRemover().LoadDocument(GetDocumentStream(), spo);
				ApplyResult(result);
				Metered.ReportConsumption(result.GetStream().Length);
				Metered.ReportCompletion();
			} catch (System.Exception ex) {
				System.Exception object2 = GalnoRas.Merger.Exceptions.GalnoRasMergerException.GetException(ex);
				GetLogger().Error(object2.Message, object2);
				throw object2;
			} finally {
				GetLogger().Trace(ResourceStrings.bap(-1934679541));
			}
		}

		public void SwapPages(GalnoRas.Merger.Domain.Options.ISwapOptions swapOptions) {
			if (swapOptions == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934679515));
			}
			GetLogger().Trace(ResourceStrings.bap(-1934679088));
			try {
				PageRange spo = RequestFactory.BuildSwapRequest(swapOptions, GetLoadOptions());
				StreamResult result = new DocumentReader().ReadDocument(GetDocumentStream(), spo);
				ApplyResult(result);
				Metered.ReportConsumption(result.GetStream().Length);
				Metered.ReportCompletion();
			} catch (System.Exception ex) {
				System.Exception object2 = GalnoRas.Merger.Exceptions.GalnoRasMergerException.GetException(ex);
				GetLogger().Error(object2.Message, object2);
				throw object2;
			} finally {
				GetLogger().Trace(ResourceStrings.bap(-1934679090));
			}
		}

		/// <summary>
		/// RequestFactory converts the public options into the global IRotateOptions type that
		/// PageRotator takes.
		/// </summary>
		public void RotatePages(GalnoRas.Merger.Domain.Options.IRotateOptions rotateOptions) {
			if (rotateOptions == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934679062));
			}
			GetLogger().Trace(ResourceStrings.bap(-1934679151));
			try {
				global::IRotateOptions spo = RequestFactory.BuildRotateRequest(rotateOptions, GetLoadOptions());
				StreamResult result = new PageRotator().ajh(GetDocumentStream(), spo);
				ApplyResult(result);
				Metered.ReportConsumption(result.GetStream().Length);
				Metered.ReportCompletion();
			} catch (System.Exception ex) {
				System.Exception object2 = GalnoRas.Merger.Exceptions.GalnoRasMergerException.GetException(ex);
				GetLogger().Error(object2.Message, object2);
				throw object2;
			} finally {
				GetLogger().Trace(ResourceStrings.bap(-1934679155));
			}
		}

		/// <summary>
		/// Converts a memory copy so the current stream's position is left alone. The info object
		/// is built from the load options and the converted metadata, and the consumption reported
		/// is the current document's length.
		/// </summary>
		public GalnoRas.Merger.Domain.Result.IDocumentInfo GetDocumentInfo() {
			GetLogger().Trace(ResourceStrings.bap(-1934679121));
			try {
				FileDescriptor spo = RequestFactory.BuildLoadRequest(GetLoadOptions());
				System.IO.Stream document;
				FileMetadata se;
				GalnoRas.Merger.Domain.Result.IDocumentInfo result;
				document = StreamUtilities.ToMemoryStream(GetDocumentStream());
				se = new StreamConverter2().Convert(document, spo);
				result = JoinInputFactory.axc(GetLoadOptions(), se);
				Metered.ReportConsumption(GetDocumentStream().Length);
				Metered.ReportCompletion();
				return result;
			} catch (System.Exception ex) {
				Exception object2 = GalnoRas.Merger.Exceptions.GalnoRasMergerException.GetException(ex);
				GetLogger().Error(object2.Message, object2);
				throw object2;
			} finally {
				GetLogger().Trace(ResourceStrings.bap(-1934679217));
			}
		}

		/// <summary>
		/// Produces one image per page returned by PagePreviewer, keyed by page.GetIdentifier();
		/// that key is passed to CreateStream, ReleaseStream and GetPathByPageNumber. The current
		/// document is not changed.
		/// </summary>
		public void GeneratePreview(GalnoRas.Merger.Domain.Options.IPreviewOptions previewOptions) {
			if (previewOptions == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934679187));
			}
			GetLogger().Trace(ResourceStrings.bap(-1934679272));
			try {
				long consumedSize = 0L;
				previewOptions.Validate(GetLoadOptions().Type);
				// The output type is derived from previewOptions.Mode and is used only for the
				// file extension when writing to paths.
				GalnoRas.Merger.Domain.FileType type = GalnoRas.Merger.Domain.FileType.FromExtension(string.Format(ResourceStrings.bap(-1934679240), (object)previewOptions.Mode));
				System.Collections.Generic.List<PageImage2> pages = new PagePreviewer().ard(StreamUtilities.ToMemoryStream(GetDocumentStream()), RequestFactory.BuildPreviewRequest(previewOptions, GetLoadOptions()));
				if (previewOptions.CreateStream != null) {
					foreach (PageImage2 page in pages) {
						System.IO.Stream stream = previewOptions.CreateStream(page.GetIdentifier());
						try {
							StreamUtilities.CopyAndReset(page.GetStream(), stream);
							consumedSize += stream.Length;
						} finally {
							if (previewOptions.ReleaseStream != null) {
								previewOptions.ReleaseStream(page.GetIdentifier(), stream);
							}
						}
					}
				} else {
					foreach (PageImage2 page2 in pages) {
						WriteFile(previewOptions.GetPathByPageNumber(page2.GetIdentifier(), type.Extension), page2.GetStream());
						consumedSize += page2.GetStream().Length;
					}
				}
				Metered.ReportConsumption(consumedSize);
				Metered.ReportCompletion();
			} catch (System.Exception ex) {
				System.Exception object2 = GalnoRas.Merger.Exceptions.GalnoRasMergerException.GetException(ex);
				GetLogger().Error(object2.Message, object2);
				throw object2;
			} finally {
				GetLogger().Trace(ResourceStrings.bap(-1934679257));
			}
		}

		/// <summary>
		/// Copies the current document's bytes into the caller's stream; the document itself is not
		/// changed and nothing is metered.
		/// </summary>
		public void Save(System.IO.Stream document) {
			if (document == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934679867));
			}
			GetLogger().Trace(ResourceStrings.bap(-1934679824));
			try {
				GalnoRas.Merger.Domain.Options.ISaveOptions saveOptions = new GalnoRas.Merger.Domain.Options.SaveOptions(GetLoadOptions().Type);
				SaveToStream(document, saveOptions);
			} catch (System.Exception ex) {
				System.Exception object2 = GalnoRas.Merger.Exceptions.GalnoRasMergerException.GetException(ex);
				GetLogger().Error(object2.Message, object2);
				throw object2;
			} finally {
				GetLogger().Trace(ResourceStrings.bap(-1934679835));
			}
		}

		/// <summary>
		/// Copies the current stream into the target through CopyAndReset; both arguments must be
		/// non-null.
		/// </summary>
		private void SaveToStream(System.IO.Stream document, GalnoRas.Merger.Domain.Options.ISaveOptions saveOptions) {
			if (document == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934679908));
			}
			if (saveOptions == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934679925));
			}
			StreamUtilities.CopyAndReset(GetDocumentStream(), document);
		}

		/// <summary>
		/// A bare file name, for which GetFileName returns the input unchanged, selects the default
		/// directory. For example, out.pdf goes to PathHelper2.axs(), while docs/out.pdf is written
		/// where given.
		/// </summary>
		public void Save(string filePath) {
			if (string.IsNullOrEmpty(filePath)) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934679882));
			}
			string fileName = System.IO.Path.GetFileName(filePath);
			Save(filePath, filePath == fileName);
		}

		/// <summary>
		/// With useDefaultDirectory true only the file-name part is kept and combined with
		/// PathHelper2.axs(), so any directory in filePath is dropped; with false the path is used
		/// as given.
		/// </summary>
		public void Save(string filePath, bool useDefaultDirectory) {
			if (string.IsNullOrEmpty(filePath)) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934679875));
			}
			GetLogger().Trace(ResourceStrings.bap(-1934679824));
			try {
				string fileName = System.IO.Path.GetFileName(filePath);
				if (useDefaultDirectory) {
					filePath = System.IO.Path.Combine(PathHelper2.axs(), fileName);
				}
				GalnoRas.Merger.Domain.Options.ISaveOptions saveOptions = new GalnoRas.Merger.Domain.Options.SaveOptions(GetLoadOptions().Type);
				SaveToPath(filePath, saveOptions);
			} catch (System.Exception ex) {
				System.Exception object2 = GalnoRas.Merger.Exceptions.GalnoRasMergerException.GetException(ex);
				GetLogger().Error(object2.Message, object2);
				throw object2;
			} finally {
				GetLogger().Trace(ResourceStrings.bap(-1934679835));
			}
		}

		private void SaveToPath(string filePath, GalnoRas.Merger.Domain.Options.ISaveOptions saveOptions) {
			if (string.IsNullOrEmpty(filePath)) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934679896));
			}
			if (saveOptions == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934679977));
			}
			WriteFile(filePath, GetDocumentStream());
		}

		/// <summary>
		/// Final step for every file output (Save and the path modes of Split and GeneratePreview),
		/// which checks both arguments and then calls StreamFileUtil.SaveToFile.
		/// </summary>
		private void WriteFile(string filePath, System.IO.Stream stream) {
			if (string.IsNullOrEmpty(filePath)) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934679998));
			}
			if (stream == null) {
				throw new System.ArgumentNullException(ResourceStrings.bap(-1934679991));
			}
			StreamFileUtil.SaveToFile(filePath, stream);
		}
	}
}
