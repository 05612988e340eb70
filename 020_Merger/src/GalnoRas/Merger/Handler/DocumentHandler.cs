using System;
using System.Collections.Generic;
using System.IO;
using GalnoRas.Merger.Domain;
using GalnoRas.Merger.Domain.Format;
using GalnoRas.Merger.Domain.Image;
using GalnoRas.Merger.Domain.Options;
using GalnoRas.Merger.Domain.Result;
using GalnoRas.Merger.Domain.Security;
using GalnoRas.Merger.Exceptions;

namespace GalnoRas.Merger.Handler
{
    /// <summary>
    /// It's a public class of library which hold all implemented operations related to documents which user can perform:
    ///  split documents
    ///  join several documents together
    ///  move, rotate or remove pages
    ///  work with document passwords
    ///  etc
    /// </summary>
    public class DocumentHandler
    {
        /// <summary>
        /// Joins several documents into one (as specified by order of input stream list). 
        /// Joined document will contain pages of all documents combined together, side by side.
        /// </summary>
        /// <param name="documentStreams">List of input document streams.</param>
        /// <returns>Document result (contains output buffer and document format).</returns>
        public DocumentResult Join(List<Stream> documentStreams)
        {
            // Every public operation wraps its body in this try so that any failure reaches the
            // caller converted through GalnoRasMergerException.GetException rather than as a raw
            // library exception.
            try
            {
                var documentResult = new DocumentJoiner().Join(documentStreams);
                // Usage is metered only after the join succeeds, by the byte length of the output
                // stream; a failed join records nothing because the exception skips these calls.
                Metered.Space(documentResult.Stream.Length);
                // Each successful operation also counts as one call, after its size has been
                // recorded.
                Metered.Count();
                return documentResult;
            }
            catch (Exception exception)
            {
                // The wrapped exception is thrown here, so the original stack trace survives only
                // if GetException keeps the inner exception.
                throw GalnoRasMergerException.GetException(exception);
            }
        }

        /// <summary>
        /// Joins several documents into one.
        /// </summary>
        /// <param name="joinItems">List of input items with mentioned order to join.</param>
        /// <returns>Document result (contains output buffer and document format).</returns>
        public DocumentResult Join(List<JoinItem> joinItems)
        {
            try
            {
                // Same metering as the stream overload: the result size first, then one call
                // count.
                var documentResult = new DocumentJoiner().Join(joinItems);
                Metered.Space(documentResult.Stream.Length);
                Metered.Count();
                return documentResult;
            }
            catch (Exception exception)
            {
                throw GalnoRasMergerException.GetException(exception);
            }
        }

        /// <summary>
        /// Joins several images into one rectangle image.
        /// </summary>
        /// <param name="joinItems">List of image join items defining sizes, location and stream content of each image.</param>
        /// <param name="imageJoinOptions">Image join options defining output image size and format.</param>
        /// <returns>Image join item with output image stream.</returns>
        public ImageJoinItem Join(List<ImageJoinItem> joinItems, ImageJoinOptions imageJoinOptions)
        {
            try
            {
                // Image joins are metered by the length of the single joined image stream.
                var imageJoinItem = new DocumentJoiner().Join(joinItems, imageJoinOptions);
                Metered.Space(imageJoinItem.ImageStream.Length);
                Metered.Count();
                return imageJoinItem;
            }
            catch (Exception exception)
            {
                throw GalnoRasMergerException.GetException(exception);
            }
        }

        /// <summary>
        /// Joins several images into one rectangle image.
        /// </summary>
        /// <param name="joinItems">List of images streams with mentioned order to join.</param>
        /// <param name="imageJoinOptions">Image join options defining output image size and format.</param>
        /// <returns>Image stream with joined image.</returns>
        public ImageJoinItem Join(List<Stream> joinItems, ImageJoinOptions imageJoinOptions)
        {
            try
            {
                // This overload returns the joined image without calling Metered.Space or
                // Metered.Count, unlike the other join overloads.
                return new DocumentJoiner().Join(joinItems, imageJoinOptions);
            }
            catch (Exception exception)
            {
                throw GalnoRasMergerException.GetException(exception);
            }
        }

        /// <summary>
        /// Moves any page of document from old location to new location. Please note that new page will have new number. All other pages numbers will be shifted correspondly to new page number.
        /// </summary>
        /// <param name="documentStream">File input stream.</param>
        /// <param name="moveOptions">Move options.</param>
        /// <returns>Document result (contains output buffer and document format).</returns>
        public DocumentResult MovePage(Stream documentStream, MoveOptions moveOptions)
        {
            try
            {
                // The caller's MoveOptions must already carry the file format, because no
                // detection happens in this overload.
                var documentResult = new PageMover().Move(documentStream, moveOptions);
                Metered.Space(documentResult.Stream.Length);
                Metered.Count();
                return documentResult;
            }
            catch (System.Exception exception)
            {
                throw GalnoRasMergerException.GetException(exception);
            }
        }

        /// <summary>
        /// Moves any page of document from old location to new location. Please note that new page will have new number. All other pages numbers will be shifted correspondly to new page number.
        /// </summary>
        /// <param name="documentStream">File input stream.</param>
        /// <param name="pageNumberToMove">Page number that you would like to move.</param>
        /// <param name="newPageNumber">Page number that you would like to set for moved page.</param>
        /// <returns>Document result (contains output buffer and document format).</returns>
        public DocumentResult MovePage(Stream documentStream, int pageNumberToMove, int newPageNumber)
        {
            try
            {
                // GetFormat takes the stream by ref and may replace it, so the later Move call
                // must use the variable after detection, not a copy taken before.
                var moveOptions = new MoveOptions(FormatDetector.GetFormat(ref documentStream), pageNumber: pageNumberToMove, newPageNumber: newPageNumber);
                var documentResult = new PageMover().Move(documentStream, moveOptions);
                Metered.Space(documentResult.Stream.Length);
                Metered.Count();
                return documentResult;
            }
            catch (System.Exception exception)
            {
                throw GalnoRasMergerException.GetException(exception);
            }
        }

        /// <summary>
        /// Removes one page or several pages of document.
        /// </summary>
        /// <param name="documentStream">File input stream.</param>
        /// <param name="removePagesOptions">Remove page options.</param>
        /// <returns>Document result (contains output buffer and document format).</returns>
        public DocumentResult RemovePages(Stream documentStream, RemovePagesOptions removePagesOptions)
        {
            try
            {
                // Page numbers and format come entirely from the options; nothing is checked or
                // detected here.
                var documentResult = new PageRemover().Remove(documentStream, removePagesOptions);
                Metered.Space(documentResult.Stream.Length);
                Metered.Count();
                return documentResult;
            }
            catch (System.Exception exception)
            {
                throw GalnoRasMergerException.GetException(exception);
            }
        }

        /// <summary>
        /// Removes several pages of document by their page numbers.
        /// </summary>
        /// <param name="documentStream">File input stream.</param>
        /// <param name="pageNumbers">List of page numbers to remove.</param>
        /// <returns>Document result (contains output buffer and document format).</returns>
        public DocumentResult RemovePages(Stream documentStream, List<int> pageNumbers)
        {
            try
            {
                // Format detection runs first because RemovePagesOptions needs the format at
                // construction, and the stream may be swapped by the ref call.
                var pagesOptions = new RemovePagesOptions(FormatDetector.GetFormat(ref documentStream), pageNumbers: pageNumbers);
                var documentResult = new PageRemover().Remove(documentStream, pagesOptions);
                Metered.Space(documentResult.Stream.Length);
                Metered.Count();
                return documentResult;
            }
            catch (System.Exception exception)
            {
                throw GalnoRasMergerException.GetException(exception);
            }
        }

        /// <summary>
        /// Removes a range of pages of document by their page numbers.
        /// </summary>
        /// <param name="documentStream">File input stream.</param>
        /// <param name="startPageNumber">Start page number to remove.</param>
        /// <param name="endPageNumber">End page number to remove.</param>
        /// <param name="mode">Range mode.</param>
        /// <returns>Document result (contains output buffer and document format).</returns>
        public DocumentResult RemovePages(Stream documentStream, int startPageNumber, int endPageNumber, RangeMode mode)
        {
            try
            {
                // The start and end numbers are passed through unchanged; how the range and mode
                // are read is left to RemovePagesOptions and PageRemover.
                var pagesOptions = new RemovePagesOptions(FormatDetector.GetFormat(ref documentStream), startPageNumber: startPageNumber, endPageNumber: endPageNumber, mode: mode);
                var documentResult = new PageRemover().Remove(documentStream, pagesOptions);
                Metered.Space(documentResult.Stream.Length);
                Metered.Count();
                return documentResult;
            }
            catch (System.Exception exception)
            {
                throw GalnoRasMergerException.GetException(exception);
            }
        }

        /// <summary>
        /// Protects input document with password.
        /// </summary>
        /// <param name="documentStream">File input stream.</param>
        /// <param name="addPasswordOptions">Operation options to securing document with password.</param>
        /// <returns>Document result (contains output buffer and document format).</returns>
        public DocumentResult AddPassword(Stream documentStream, AddPasswordOptions addPasswordOptions)
        {
            try
            {
                // The output size is measured after the password is applied, so the metered length
                // is that of the protected document.
                var documentResult = new PasswordProcessor().AddPassword(documentStream, addPasswordOptions);
                Metered.Space(documentResult.Stream.Length);
                Metered.Count();
                return documentResult;
            }
            catch (System.Exception exception)
            {
                throw GalnoRasMergerException.GetException(exception);
            }
        }

        /// <summary>
        /// Protects input document with password.
        /// </summary>
        /// <param name="documentStream">File input stream.</param>
        /// <param name="password">New document password.</param>
        /// <returns>Document result (contains output buffer and document format).</returns>
        public DocumentResult AddPassword(Stream documentStream, string password)
        {
            try
            {
                // Detection runs without a password because the input is expected to be
                // unprotected before a password is added.
                var openOptions = new AddPasswordOptions(FormatDetector.GetFormat(ref documentStream), password);
                var documentResult = new PasswordProcessor().AddPassword(documentStream, openOptions);
                Metered.Space(documentResult.Stream.Length);
                Metered.Count();
                return documentResult;
            }
            catch (System.Exception exception)
            {
                throw GalnoRasMergerException.GetException(exception);
            }
        }

        /// <summary>
        /// Checks if document is password protected.
        /// </summary>
        /// <param name="documentStream">File input stream.</param>
        /// <param name="fileFormat">Document file format extension.</param>
        /// <returns>Password presence flag.</returns>
        public bool IsPasswordSet(Stream documentStream, FileFormat fileFormat)
        {
            try
            {
                // Checking for a password produces no output document, so neither IsPasswordSet
                // overload meters anything.
                return new PasswordProcessor().IsPasswordSet(documentStream, fileFormat);
            }
            catch (System.Exception exception)
            {
                throw GalnoRasMergerException.GetException(exception);
            }
        }

        /// <summary>
        /// Checks if document is password protected.
        /// </summary>
        /// <param name="documentStream">File input stream.</param>
        /// <returns>Password presence flag.</returns>
        public bool IsPasswordSet(Stream documentStream)
        {
            try
            {
                // Detection may replace the stream, so the password check must read the reassigned
                // variable.
                var format = FormatDetector.GetFormat(ref documentStream);
                return new PasswordProcessor().IsPasswordSet(documentStream, format);
            }
            catch (System.Exception exception)
            {
                throw GalnoRasMergerException.GetException(exception);
            }
        }

        /// <summary>
        /// Removes protection of password from document.
        /// </summary>
        /// <param name="documentStream">File input stream.</param>
        /// <param name="removePasswordOptions">Operation options to removing password from document.</param>
        /// <returns>Document result (contains output buffer and document format).</returns>
        public DocumentResult RemovePassword(Stream documentStream, RemovePasswordOptions removePasswordOptions)
        {
            try
            {
                // The options must already carry a format that can open the protected document.
                var documentResult = new PasswordProcessor().RemovePassword(documentStream, removePasswordOptions);
                Metered.Space(documentResult.Stream.Length);
                Metered.Count();
                return documentResult;
            }
            catch (System.Exception exception)
            {
                throw GalnoRasMergerException.GetException(exception);
            }
        }

        /// <summary>
        /// Removes protection of password from document.
        /// </summary>
        /// <param name="documentStream">File input stream.</param>
        /// <param name="password">Current password.</param>
        /// <returns>Document result (contains output buffer and document format).</returns>
        public DocumentResult RemovePassword(Stream documentStream, string password)
        {
            try
            {
                // The current password is passed to format detection as well, since a protected
                // file may not be readable without it.
                var removePasswordOptions = new RemovePasswordOptions(FormatDetector.GetFormat(ref documentStream, password), password);
                var documentResult = new PasswordProcessor().RemovePassword(documentStream, removePasswordOptions);
                Metered.Space(documentResult.Stream.Length);
                Metered.Count();
                return documentResult;
            }
            catch (System.Exception exception)
            {
                throw GalnoRasMergerException.GetException(exception);
            }
        }

        /// <summary>
        /// Updates protection password of authorized document.
        /// </summary>
        /// <param name="documentStream">File input stream.</param>
        /// <param name="updatePasswordOptions">Operation options to updating protection password of document.</param>
        /// <returns>Document result (contains output buffer and document format).</returns>
        public DocumentResult UpdatePassword(Stream documentStream, UpdatePasswordOptions updatePasswordOptions)
        {
            try
            {
                // Metering covers the re-protected output, not the input document.
                var documentResult = new PasswordProcessor().UpdatePassword(documentStream, updatePasswordOptions);
                Metered.Space(documentResult.Stream.Length);
                Metered.Count();
                return documentResult;
            }
            catch (System.Exception exception)
            {
                throw GalnoRasMergerException.GetException(exception);
            }
        }

        /// <summary>
        /// Updates protection password of authorized document.
        /// </summary>
        /// <param name="documentStream">File input stream.</param>
        /// <param name="oldPassword">Old password.</param>
        /// <param name="newPassword">New password.</param>
        /// <returns>Document result (contains output buffer and document format).</returns>
        public DocumentResult UpdatePassword(Stream documentStream, string oldPassword, string newPassword)
        {
            try
            {
                // The old password is the one given to detection, because the document is still
                // protected with it at this point.
                var openOptions = new UpdatePasswordOptions(FormatDetector.GetFormat(ref documentStream, oldPassword), oldPassword, newPassword);
                var documentResult = new PasswordProcessor().UpdatePassword(documentStream, openOptions);
                Metered.Space(documentResult.Stream.Length);
                Metered.Count();
                return documentResult;
            }
            catch (System.Exception exception)
            {
                throw GalnoRasMergerException.GetException(exception);
            }
        }

        /// <summary>
        /// Splits document by specified page split options.
        /// </summary>
        /// <param name="documentStream">File input stream.</param>
        /// <param name="splitOptions">Document split options detailing the fashion of splitting a document.</param>
        /// <returns>Array of document result streams.</returns>
        public MultiDocumentResult Split(Stream documentStream, PageSplitOptions splitOptions)
        {
            try
            {
                // A split can produce many documents, so metering sums every part's length and
                // still records only one call.
                var documentResult = new DocumentSplitter().Split(documentStream, splitOptions);
                // A long accumulator is used so that many large parts can be summed without
                // overflowing an int.
                long totalStreamLenth = 0;
                foreach (var docs in documentResult.Documents)
                {
                    totalStreamLenth += docs.Stream.Length;
                }

                // An empty result adds a space of zero but is still counted as one call.
                Metered.Space(totalStreamLenth);
                Metered.Count();
                return documentResult;

            }
            catch (System.Exception exception)
            {
                throw GalnoRasMergerException.GetException(exception);
            }
        }

        /// <summary>
        /// Splits document by specified text split options.
        /// </summary>
        /// <param name="documentStream">File input stream.</param>
        /// <param name="splitOptions">Document split options detailing the fashion of splitting a document.</param>
        /// <returns>Array of document result streams.</returns>
        public MultiDocumentResult Split(Stream documentStream, TextSplitOptions splitOptions)
        {
            try
            {
                // Text-based splitting is metered in the same way as page splitting: the total of
                // all parts, then one call.
                var documentResult = new DocumentSplitter().Split(documentStream, splitOptions);
                long totalStreamLenth = 0;
                foreach (var docs in documentResult.Documents)
                {
                    totalStreamLenth += docs.Stream.Length;
                }

                Metered.Space(totalStreamLenth);
                Metered.Count();
                return documentResult;

            }
            catch (System.Exception exception)
            {
                throw GalnoRasMergerException.GetException(exception);
            }
        }

        /// <summary>
        /// Swaps any two pages of the same document to each other.
        /// </summary>
        /// <param name="documentStream">File input stream.</param>
        /// <param name="swapOptions">Operation details defining page positions to swap.</param>
        /// <returns>Document result (contains output buffer and document format).</returns>
        public DocumentResult SwapPages(Stream documentStream, SwapOptions swapOptions)
        {
            try
            {
                // The swap positions and format both come from the caller's options.
                var documentResult = new PageSwapper().SwapPages(documentStream, swapOptions);
                Metered.Space(documentResult.Stream.Length);
                Metered.Count();
                return documentResult;
            }
            catch (System.Exception exception)
            {
                throw GalnoRasMergerException.GetException(exception);
            }
        }

        /// <summary>
        /// Swaps any two pages of the same document to each other.
        /// </summary>
        /// <param name="documentStream">File input stream.</param>
        /// <param name="firstPageNumber">First page number which position should be swapped with second page.</param>
        /// <param name="secondPageNumber">Second page number which position should be swapped with first page.</param>
        /// <returns>Document result (contains output buffer and document format).</returns>
        public DocumentResult SwapPages(Stream documentStream, int firstPageNumber, int secondPageNumber)
        {
            try
            {
                // The format is detected before SwapOptions is built; note that this constructor
                // takes the page numbers before the format.
                var format = FormatDetector.GetFormat(ref documentStream);
                var swapOptions = new SwapOptions(firstPageNumber, secondPageNumber, format);
                var documentResult = new PageSwapper().SwapPages(documentStream, swapOptions);
                Metered.Space(documentResult.Stream.Length);
                Metered.Count();
                return documentResult;
            }
            catch (System.Exception exception)
            {
                throw GalnoRasMergerException.GetException(exception);
            }
        }

        /// <summary>
        /// Trims document by leaving pages from start page number count until end page number.
        /// </summary>
        /// <param name="documentStream">File input stream.</param>
        /// <param name="trimOptions">Options detailing how many pages should be leaved in result document.</param>
        /// <returns>Document result (contains output buffer and document format).</returns>
        public DocumentResult Trim(Stream documentStream, TrimOptions trimOptions)
        {
            try
            {
                // Trim has only an options overload, so the options must already carry the format.
                var documentResult = new DocumentTrimmer().Trim(documentStream, trimOptions);
                Metered.Space(documentResult.Stream.Length);
                Metered.Count();
                return documentResult;
            }
            catch (System.Exception exception)
            {
                throw GalnoRasMergerException.GetException(exception);
            }
        }

        /// <summary>
        /// Rotates pages of document.
        /// </summary>
        /// <param name="documentStream">File input stream.</param>
        /// <param name="rotateOptions">Rotate options.</param>
        /// <returns>Document result (contains output buffer and document format).</returns>
        public DocumentResult RotatePages(Stream documentStream, RotateOptions rotateOptions)
        {
            try
            {
                // Rotation is metered by the size of the rotated output.
                var documentResult = new PageRotator().Rotate(documentStream, rotateOptions);
                Metered.Space(documentResult.Stream.Length);
                Metered.Count();
                return documentResult;
            }
            catch (System.Exception exception)
            {
                throw GalnoRasMergerException.GetException(exception);
            }
        }

        /// <summary>
        /// Rotates pages of document.
        /// </summary>
        /// <param name="documentStream">File input stream.</param>
        /// <param name="mode">Rotate mode.</param>
        /// <returns>Document result (contains output buffer and document format).</returns>
        public DocumentResult RotatePages(Stream documentStream, RotateMode mode)
        {
            try
            {
                // With only a mode given, RotateOptions is built from the detected format and that
                // mode alone; which pages it covers is left to RotateOptions.
                var rotateOptions = new RotateOptions(FormatDetector.GetFormat(ref documentStream), mode: mode);
                var documentResult = new PageRotator().Rotate(documentStream, rotateOptions);
                Metered.Space(documentResult.Stream.Length);
                Metered.Count();
                return documentResult;
            }
            catch (System.Exception exception)
            {
                throw GalnoRasMergerException.GetException(exception);
            }
        }

        /// <summary>
        /// Provides the list of supported formats.
        /// </summary>
        /// <returns>
        /// The dictionary of supported formats: the pair of extension-format enum to FileFormat enum.
        /// </returns>
        public Dictionary<string, FileFormat> GetSupportedFormats()
        {
            var dictionary = new Dictionary<string, FileFormat>();
            // The list is built from the FileFormat enum itself, so adding an enum member makes it
            // appear here with no other change.
            var formats = Enum.GetValues(typeof(FileFormat));
            foreach (FileFormat format in formats)
            {
                // Undefined is skipped so that it is never offered as a usable format.
                if (format != FileFormat.Undefined)
                {
                    // Keys are lower-cased enum names such as "docx"; Dictionary.Add would throw
                    // on a duplicate, but enum names are unique, so it cannot here.
                    dictionary.Add(format.ToString().ToLower(), format);
                }
            }

            return dictionary;
        }

        /// <summary>
        /// Change document orientation.
        /// </summary>
        /// <param name="documentStream">File input stream.</param>
        /// <param name="orientationOptions">Orientation options.</param>
        /// <returns>Operation result.</returns>
        public DocumentResult ChangeOrientation(Stream documentStream, OrientationOptions orientationOptions)
        {
            try
            {
                // The orientation mode, format and pages all come from the options.
                var documentResult = new OrientationChanger().ChangeOrientation(documentStream, orientationOptions);
                Metered.Space(documentResult.Stream.Length);
                Metered.Count();
                return documentResult;
            }
            catch (System.Exception exception)
            {
                throw GalnoRasMergerException.GetException(exception);
            }
        }

        /// <summary>
        /// Change document orientation.
        /// </summary>
        /// <param name="documentStream">File input stream.</param>
        /// <param name="mode">Orientation mode.</param>
        /// <param name="pageNumbers">Page numbers where need to change orientation.</param>
        /// <returns>Operation result.</returns>
        public DocumentResult ChangeOrientation(Stream documentStream, OrientationMode mode, int[] pageNumbers)
        {
            try
            {
                // Detection must come first because OrientationOptions needs the format, and the
                // ref call may replace the stream.
                var format = FormatDetector.GetFormat(ref documentStream);
                var orientationOptions = new OrientationOptions(mode, format, pageNumbers: pageNumbers);
                var documentResult = new OrientationChanger().ChangeOrientation(documentStream, orientationOptions);
                Metered.Space(documentResult.Stream.Length);
                Metered.Count();
                return documentResult;
            }
            catch (System.Exception exception)
            {
                throw GalnoRasMergerException.GetException(exception);
            }
        }
        /// <summary>
        /// Get actual document page images by requested pages numbers.
        /// </summary>
        /// <param name="documentStream">File input stream.</param>
        /// <param name="imageOptions">Page image preview rendering options including pages and resolution</param>
        /// <returns>List of page images in specified resolution, by specified numbers.</returns>
        public List<PageImage> GetPagePreview(Stream documentStream, ImageOptions imageOptions)
        {
            try
            {
                // A format is detected only when the caller left it Undefined; a format the caller
                // set is kept even if it does not match the stream.
                if (imageOptions.FileFormat == Domain.Format.FileFormat.Undefined)
                {
                    // This writes back into the caller's ImageOptions object, so after the call it
                    // holds the detected format.
                    imageOptions.FileFormat = FormatDetector.GetFormat(ref documentStream);
                }
                var pageImages = new PagePreviewer().GetPagePreview(documentStream, imageOptions);
                // Previews are metered by the total size of all rendered page images.
                long totalStreamLenth = 0;
                foreach (var docs in pageImages)
                {
                    totalStreamLenth += docs.DocumentStream.Length;
                }

                Metered.Space(totalStreamLenth);
                Metered.Count();
                return pageImages;
            }
            catch (System.Exception exception)
            {
                throw GalnoRasMergerException.GetException(exception);
            }
        }

        /// <summary>
        /// Get actual document page images by requested page numbers with default page resolution and auto detected format.
        /// </summary>
        /// <param name="documentStream">File input stream.</param>
        /// <param name="pageNumbers">List of numbers of actual document pages to render images.</param>
        /// <returns>List of page images in default resolution.</returns>
        public List<PageImage> GetPagePreview(Stream documentStream, List<int> pageNumbers)
        {
            try
            {
                var format = FormatDetector.GetFormat(ref documentStream);
                // This overload always detects the format and uses the default resolution of
                // ImageOptions.
                var imageOptions = new ImageOptions(pageNumbers, format);
                var pageImages = new PagePreviewer().GetPagePreview(documentStream, imageOptions);
                long totalStreamLenth = 0;
                foreach (var docs in pageImages)
                {
                    totalStreamLenth += docs.DocumentStream.Length;
                }

                Metered.Space(totalStreamLenth);
                Metered.Count();
                return pageImages;
            }
            catch (System.Exception exception)
            {
                throw GalnoRasMergerException.GetException(exception);
            }
        }

        /// <summary>
        /// Gets information of document page by page.
        /// </summary>
        /// <param name="stream">File input stream.</param>
        /// <returns>Document Info</returns>
        public DocumentInfo GetDocumentInfo(Stream stream)
        {
            try
            {
                // Passing a null password sends the call through the detection path of the
                // password overload.
                return GetDocumentInfo(stream, password: null);
            }
            catch (System.Exception exception)
            {
                throw GalnoRasMergerException.GetException(exception);
            }
        }

        /// <summary>
        /// Gets information of document page by page.
        /// </summary>
        /// <param name="stream">File input stream.</param>
        /// <param name="password">Document password</param>
        /// <returns>Document Info</returns>
        public DocumentInfo GetDocumentInfo(Stream stream, string password)
        {
            try
            {
                Domain.Options.Options option = new DocumentInfoOptions();
                // The password is given to detection and also stored on the options, so the reader
                // can open a protected document.
                option.FileFormat = FormatDetector.GetFormat(ref stream, password);
                option.Password = password;
                return GetDocumentInfo(stream, option);
            }
            catch (System.Exception exception)
            {
                throw GalnoRasMergerException.GetException(exception);
            }
        }

        /// <summary>
        /// Gets information of document page by page.
        /// </summary>
        /// <param name="stream">File input stream.</param>
        /// <param name="opt">Document Info Options</param>
        /// <returns>Document Info</returns>
        public DocumentInfo GetDocumentInfo(Stream stream, Domain.Options.Options opt)
        {
            try
            {
                // The options are passed through unchanged, and reading information is never
                // metered.
                return new DocumentInfoReader().GetDocumentPageInfo(stream, opt);
            }
            catch (System.Exception exception)
            {
                throw GalnoRasMergerException.GetException(exception);
            }
        }

    }
}
