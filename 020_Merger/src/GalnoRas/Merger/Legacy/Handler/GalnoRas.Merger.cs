/*
 * Exposes document operations (joining, moving, removing, swapping and rotating pages,
 * orientation, trimming, splitting, password handling, previews and document info) through one
 * handler, and also holds the licence entry points and a console logger. Each operation takes a
 * legacy option object or builds one, converts it with OptionsMapper.Map, and hands it to a newly
 * created worker. It then turns the worker's output back into a legacy type with
 * FormatDetector.Convert. Most operations report the output size and then completion to Metered.
 * Any failure is rethrown as the exception returned by GalnoRasMergerException.GetException.
 */
namespace GalnoRas.Merger.Legacy.Handler
{
    [System.Obsolete(@"This class is obsolete and will be available till January 2020 (v20.1)")]
    public class DocumentHandler
    {
        /// <summary>
        /// Holds no state, and every operation creates its own worker, so separate calls on one
        /// instance share nothing beyond the static Metered and helper types.
        /// </summary>
        public DocumentHandler()
        {
        }

        /// <summary>
        /// Merges raw streams without any per-item options; each stream is passed as is, with no
        /// format detection at this level.
        /// </summary>
        public Legacy.Domain.Result.DocumentResult Join(System.Collections.Generic.List<System.IO.Stream> documentStreams)
        {
            try
            {
                // Merge runs first, and FormatDetector.Convert then turns the merged result into
                // the legacy result type, so Metered below sees the converted stream.
                Legacy.Domain.Result.DocumentResult result = FormatDetector.Convert(new DocumentMerger().Merge(documentStreams));
                // Consumption is the size of the output, not of the inputs: merging two files into
                // a 12,288-byte result reports 12288. Both metering calls come after the
                // conversion, so a failed merge reports nothing.
                Metered.ReportConsumption(result.Stream.Length);
                Metered.ReportCompletion();

                return result;
            }
            catch (System.Exception ex)
            {
                // Every failure inside the try leaves as the exception returned by GetException
                // for the caught one. This includes failures in mapping, the worker, conversion or
                // metering.
                throw Exceptions.GalnoRasMergerException.GetException(ex);
            }
        }

        /// <summary>
        /// Join items carry per-document settings, so the whole list goes through OptionsMapper.Map
        /// before it reaches the merger.
        /// </summary>
        public Legacy.Domain.Result.DocumentResult Join(System.Collections.Generic.List<Legacy.Domain.JoinItem> joinItems)
        {
            try
            {
                // Mapping runs before Merge, so a mapping failure for any item aborts the whole
                // join before any document is processed.
                Legacy.Domain.Result.DocumentResult result = FormatDetector.Convert(new DocumentMerger().Merge(OptionsMapper.Map(joinItems)));
                Metered.ReportConsumption(result.Stream.Length);
                Metered.ReportCompletion();

                return result;
            }
            catch (System.Exception ex)
            {
                throw Exceptions.GalnoRasMergerException.GetException(ex);
            }
        }

        /// <summary>
        /// Joins image sources into one image and returns it as an ImageJoinItem, not as a
        /// DocumentResult.
        /// </summary>
        public Legacy.Domain.ImageJoinItem Join(System.Collections.Generic.List<Legacy.Domain.ImageJoinItem> joinItems, Legacy.Domain.Options.ImageJoinOptions imageJoinOptions)
        {
            try
            {
                // The items and the image join options are each mapped on their own before
                // MergeSources combines them.
                Legacy.Domain.ImageJoinItem result = FormatDetector.Convert(new DocumentMerger().MergeSources(OptionsMapper.Map(joinItems), OptionsMapper.Map(imageJoinOptions)));
                // The metered size here is the image stream's length, since this result type has
                // no Stream property.
                Metered.ReportConsumption(result.ImageStream.Length);
                Metered.ReportCompletion();

                return result;
            }
            catch (System.Exception ex)
            {
                throw Exceptions.GalnoRasMergerException.GetException(ex);
            }
        }

        /// <summary>
        /// Uses the same MergeSources path as the overload above but with unmapped streams. It
        /// returns the converted result directly, without any Metered calls.
        /// </summary>
        public Legacy.Domain.ImageJoinItem Join(System.Collections.Generic.List<System.IO.Stream> joinItems, Legacy.Domain.Options.ImageJoinOptions imageJoinOptions)
        {
            try
            {
                return FormatDetector.Convert(new DocumentMerger().MergeSources(joinItems, OptionsMapper.Map(imageJoinOptions)));
            }
            catch (System.Exception ex)
            {
                throw Exceptions.GalnoRasMergerException.GetException(ex);
            }
        }

        /// <summary>
        /// Moves a page using caller-supplied MoveOptions, so the format must already be set in the
        /// options.
        /// </summary>
        public Legacy.Domain.Result.DocumentResult MovePage(System.IO.Stream documentStream, Legacy.Domain.Options.MoveOptions moveOptions)
        {
            try
            {
                Legacy.Domain.Result.DocumentResult result = FormatDetector.Convert(new MovePageProcessor().MovePage(documentStream, OptionsMapper.Map(moveOptions)));
                Metered.ReportConsumption(result.Stream.Length);
                Metered.ReportCompletion();

                return result;
            }
            catch (System.Exception ex)
            {
                throw Exceptions.GalnoRasMergerException.GetException(ex);
            }
        }

        /// <summary>
        /// Convenience overload: detects the format first and then builds MoveOptions from the two
        /// page numbers.
        /// </summary>
        public Legacy.Domain.Result.DocumentResult MovePage(System.IO.Stream documentStream, int pageNumberToMove, int newPageNumber)
        {
            try
            {
                // DetectFormat takes the stream by ref, so it may replace the local
                // documentStream. The MovePage call below uses whatever stream detection leaves in
                // that variable. The second constructor argument is left null.
                Legacy.Domain.Options.MoveOptions options = new Legacy.Domain.Options.MoveOptions(FormatDetector.Convert(StreamHelper.DetectFormat(ref documentStream)), null, pageNumberToMove, newPageNumber);

                Legacy.Domain.Result.DocumentResult result = FormatDetector.Convert(new MovePageProcessor().MovePage(documentStream, OptionsMapper.Map(options)));
                Metered.ReportConsumption(result.Stream.Length);
                Metered.ReportCompletion();

                return result;
            }
            catch (System.Exception ex)
            {
                throw Exceptions.GalnoRasMergerException.GetException(ex);
            }
        }

        /// <summary>
        /// Removes pages as described by caller-supplied options, through PageRemover.LoadDocument.
        /// </summary>
        public Legacy.Domain.Result.DocumentResult RemovePages(System.IO.Stream documentStream, Legacy.Domain.Options.RemovePagesOptions removePagesOptions)
        {
            try
            {
                Legacy.Domain.Result.DocumentResult result = FormatDetector.Convert(new PageRemover().LoadDocument(documentStream, OptionsMapper.Map(removePagesOptions)));
                Metered.ReportConsumption(result.Stream.Length);
                Metered.ReportCompletion();

                return result;
            }
            catch (System.Exception ex)
            {
                throw Exceptions.GalnoRasMergerException.GetException(ex);
            }
        }

        /// <summary>
        /// Removes the listed page numbers after detecting the format from the stream.
        /// </summary>
        public Legacy.Domain.Result.DocumentResult RemovePages(System.IO.Stream documentStream, System.Collections.Generic.List<int> pageNumbers)
        {
            try
            {
                // As in the other detecting overloads, detection runs before the options exist
                // because the options constructor needs the format. The ref stream is then reused.
                Legacy.Domain.Options.RemovePagesOptions options = new Legacy.Domain.Options.RemovePagesOptions(FormatDetector.Convert(StreamHelper.DetectFormat(ref documentStream)), null, pageNumbers);

                Legacy.Domain.Result.DocumentResult result = FormatDetector.Convert(new PageRemover().LoadDocument(documentStream, OptionsMapper.Map(options)));
                Metered.ReportConsumption(result.Stream.Length);
                Metered.ReportCompletion();

                return result;
            }
            catch (System.Exception ex)
            {
                throw Exceptions.GalnoRasMergerException.GetException(ex);
            }
        }

        /// <summary>
        /// Removes a range between startPageNumber and endPageNumber, and the RangeMode is passed
        /// through unchanged. How the range is read is decided by the worker.
        /// </summary>
        public Legacy.Domain.Result.DocumentResult RemovePages(System.IO.Stream documentStream, int startPageNumber, int endPageNumber, Legacy.Domain.Options.RangeMode mode)
        {
            try
            {
                Legacy.Domain.Options.RemovePagesOptions options = new Legacy.Domain.Options.RemovePagesOptions(FormatDetector.Convert(StreamHelper.DetectFormat(ref documentStream)), null, startPageNumber, endPageNumber, mode);

                Legacy.Domain.Result.DocumentResult result = FormatDetector.Convert(new PageRemover().LoadDocument(documentStream, OptionsMapper.Map(options)));
                Metered.ReportConsumption(result.Stream.Length);
                Metered.ReportCompletion();

                return result;
            }
            catch (System.Exception ex)
            {
                throw Exceptions.GalnoRasMergerException.GetException(ex);
            }
        }

        /// <summary>
        /// Adds a password using caller-supplied options. PasswordManager.Execute selects its
        /// behaviour from the type of the mapped options.
        /// </summary>
        public Legacy.Domain.Result.DocumentResult AddPassword(System.IO.Stream documentStream, Legacy.Domain.Security.AddPasswordOptions addPasswordOptions)
        {
            try
            {
                Legacy.Domain.Result.DocumentResult result = FormatDetector.Convert(new PasswordManager().Execute(documentStream, OptionsMapper.Map(addPasswordOptions)));
                Metered.ReportConsumption(result.Stream.Length);
                Metered.ReportCompletion();

                return result;
            }
            catch (System.Exception ex)
            {
                throw Exceptions.GalnoRasMergerException.GetException(ex);
            }
        }

        /// <summary>
        /// Builds AddPasswordOptions from the detected format and the given password before
        /// delegating to the same Execute path.
        /// </summary>
        public Legacy.Domain.Result.DocumentResult AddPassword(System.IO.Stream documentStream, string password)
        {
            try
            {
                Legacy.Domain.Security.AddPasswordOptions options = new Legacy.Domain.Security.AddPasswordOptions(FormatDetector.Convert(StreamHelper.DetectFormat(ref documentStream)), password);

                Legacy.Domain.Result.DocumentResult result = FormatDetector.Convert(new PasswordManager().Execute(documentStream, OptionsMapper.Map(options)));
                Metered.ReportConsumption(result.Stream.Length);
                Metered.ReportCompletion();

                return result;
            }
            catch (System.Exception ex)
            {
                throw Exceptions.GalnoRasMergerException.GetException(ex);
            }
        }

        /// <summary>
        /// Reports whether the document is protected. The caller's format is mapped and passed to
        /// Execute, and that overload returns a bool. No consumption is metered.
        /// </summary>
        public bool IsPasswordSet(System.IO.Stream documentStream, Legacy.Domain.Format.FileFormat fileFormat)
        {
            try
            {
                return new PasswordManager().Execute(documentStream, OptionsMapper.Map(fileFormat));
            }
            catch (System.Exception ex)
            {
                throw Exceptions.GalnoRasMergerException.GetException(ex);
            }
        }

        /// <summary>
        /// Skips the mapping step, because DetectFormat already yields the FileFormat2 value that
        /// Execute accepts.
        /// </summary>
        public bool IsPasswordSet(System.IO.Stream documentStream)
        {
            try
            {
                // The stream may be replaced through ref, and Execute below reads the stream left
                // in the variable.
                FileFormat2 fileFormat = StreamHelper.DetectFormat(ref documentStream);
                return new PasswordManager().Execute(documentStream, fileFormat);
            }
            catch (System.Exception ex)
            {
                throw Exceptions.GalnoRasMergerException.GetException(ex);
            }
        }

        /// <summary>
        /// Removes protection using caller-supplied options, which must carry the current password.
        /// </summary>
        public Legacy.Domain.Result.DocumentResult RemovePassword(System.IO.Stream documentStream, Legacy.Domain.Security.RemovePasswordOptions removePasswordOptions)
        {
            try
            {
                Legacy.Domain.Result.DocumentResult result = FormatDetector.Convert(new PasswordManager().Execute(documentStream, OptionsMapper.Map(removePasswordOptions)));
                Metered.ReportConsumption(result.Stream.Length);
                Metered.ReportCompletion();
                return result;
            }
            catch (System.Exception ex)
            {
                throw Exceptions.GalnoRasMergerException.GetException(ex);
            }
        }

        /// <summary>
        /// Detects the format and then removes the password, passing that password to detection as
        /// well.
        /// </summary>
        public Legacy.Domain.Result.DocumentResult RemovePassword(System.IO.Stream documentStream, string password)
        {
            try
            {
                // The password also goes into DetectFormat, so detection gets the same key that
                // the removal step uses.
                Legacy.Domain.Security.RemovePasswordOptions removePasswordOptions = new Legacy.Domain.Security.RemovePasswordOptions(FormatDetector.Convert(StreamHelper.DetectFormat(ref documentStream, password)), password);

                Legacy.Domain.Result.DocumentResult result = FormatDetector.Convert(new PasswordManager().Execute(documentStream, OptionsMapper.Map(removePasswordOptions)));
                Metered.ReportConsumption(result.Stream.Length);
                Metered.ReportCompletion();
                return result;
            }
            catch (System.Exception ex)
            {
                throw Exceptions.GalnoRasMergerException.GetException(ex);
            }
        }

        /// <summary>
        /// Changes the password using caller-supplied options, which carry both the old and the new
        /// password.
        /// </summary>
        public Legacy.Domain.Result.DocumentResult UpdatePassword(System.IO.Stream documentStream, Legacy.Domain.Security.UpdatePasswordOptions updatePasswordOptions)
        {
            try
            {
                Legacy.Domain.Result.DocumentResult result = FormatDetector.Convert(new PasswordManager().Execute(documentStream, OptionsMapper.Map(updatePasswordOptions)));
                Metered.ReportConsumption(result.Stream.Length);
                Metered.ReportCompletion();
                return result;
            }
            catch (System.Exception ex)
            {
                throw Exceptions.GalnoRasMergerException.GetException(ex);
            }
        }

        /// <summary>
        /// Builds UpdatePasswordOptions from the detected format and both passwords.
        /// </summary>
        public Legacy.Domain.Result.DocumentResult UpdatePassword(System.IO.Stream documentStream, string oldPassword, string newPassword)
        {
            try
            {
                // Only the old password is given to DetectFormat, because it is the one that
                // matches the document as it is now.
                Legacy.Domain.Security.UpdatePasswordOptions updatePasswordOptions = new Legacy.Domain.Security.UpdatePasswordOptions(FormatDetector.Convert(StreamHelper.DetectFormat(ref documentStream, oldPassword)), oldPassword, newPassword);

                Legacy.Domain.Result.DocumentResult result = FormatDetector.Convert(new PasswordManager().Execute(documentStream, OptionsMapper.Map(updatePasswordOptions)));
                Metered.ReportConsumption(result.Stream.Length);
                Metered.ReportCompletion();
                return result;
            }
            catch (System.Exception ex)
            {
                throw Exceptions.GalnoRasMergerException.GetException(ex);
            }
        }

        /// <summary>
        /// Splits by page options, and DocumentLoader2 returns several documents at once.
        /// </summary>
        public Legacy.Domain.Result.MultiDocumentResult Split(System.IO.Stream documentStream, Legacy.Domain.Options.PageSplitOptions splitOptions)
        {
            try
            {
                Legacy.Domain.Result.MultiDocumentResult result = FormatDetector.Convert(new DocumentLoader2().LoadDocument(documentStream, OptionsMapper.Map(splitOptions)));

                // Consumption is the sum of all output parts: parts of 1000, 2500 and 500 bytes
                // report 4000. A result with no documents reports 0, but completion is still
                // reported.
                long totalResultsLength = 0;
                foreach (Legacy.Domain.Result.DocumentResult documentResult in result.Documents)
                {
                    totalResultsLength += documentResult.Stream.Length;
                }
                Metered.ReportConsumption(totalResultsLength);
                Metered.ReportCompletion();
                return result;
            }
            catch (System.Exception ex)
            {
                throw Exceptions.GalnoRasMergerException.GetException(ex);
            }
        }

        /// <summary>
        /// Same flow as the page split, but the options split by text.
        /// </summary>
        public Legacy.Domain.Result.MultiDocumentResult Split(System.IO.Stream documentStream, Legacy.Domain.Options.TextSplitOptions splitOptions)
        {
            try
            {
                // The loop below sums the lengths of all result parts, exactly as in the page
                // split.
                Legacy.Domain.Result.MultiDocumentResult result = FormatDetector.Convert(new DocumentLoader2().LoadDocument(documentStream, OptionsMapper.Map(splitOptions)));

                long totalResultsLength = 0;
                foreach (Legacy.Domain.Result.DocumentResult documentResult in result.Documents)
                {
                    totalResultsLength += documentResult.Stream.Length;
                }
                Metered.ReportConsumption(totalResultsLength);
                Metered.ReportCompletion();
                return result;
            }
            catch (System.Exception ex)
            {
                throw Exceptions.GalnoRasMergerException.GetException(ex);
            }
        }

        /// <summary>
        /// Swaps two pages as described by caller-supplied SwapOptions, through
        /// DocumentReader.ReadDocument.
        /// </summary>
        public Legacy.Domain.Result.DocumentResult SwapPages(System.IO.Stream documentStream, Legacy.Domain.Options.SwapOptions swapOptions)
        {
            try
            {
                Legacy.Domain.Result.DocumentResult result = FormatDetector.Convert(new DocumentReader().ReadDocument(documentStream, OptionsMapper.Map(swapOptions)));
                Metered.ReportConsumption(result.Stream.Length);
                Metered.ReportCompletion();
                return result;
            }
            catch (System.Exception ex)
            {
                throw Exceptions.GalnoRasMergerException.GetException(ex);
            }
        }

        /// <summary>
        /// Convenience overload that detects the format and then builds SwapOptions from the two
        /// page numbers.
        /// </summary>
        public Legacy.Domain.Result.DocumentResult SwapPages(System.IO.Stream documentStream, int firstPageNumber, int secondPageNumber)
        {
            try
            {
                // Detection has to come first because the SwapOptions constructor takes the
                // format. Note that this constructor takes the page numbers before the format.
                Legacy.Domain.Format.FileFormat fileFormat = FormatDetector.Convert(StreamHelper.DetectFormat(ref documentStream));
                Legacy.Domain.Options.SwapOptions options = new Legacy.Domain.Options.SwapOptions(firstPageNumber, secondPageNumber, fileFormat, null);

                Legacy.Domain.Result.DocumentResult result = FormatDetector.Convert(new DocumentReader().ReadDocument(documentStream, OptionsMapper.Map(options)));
                Metered.ReportConsumption(result.Stream.Length);
                Metered.ReportCompletion();
                return result;
            }
            catch (System.Exception ex)
            {
                throw Exceptions.GalnoRasMergerException.GetException(ex);
            }
        }

        /// <summary>
        /// Trims the document through StreamConverter.ConvertStream, using only caller-supplied
        /// options.
        /// </summary>
        public Legacy.Domain.Result.DocumentResult Trim(System.IO.Stream documentStream, Legacy.Domain.Options.TrimOptions trimOptions)
        {
            try
            {
                Legacy.Domain.Result.DocumentResult result = FormatDetector.Convert(new StreamConverter().ConvertStream(documentStream, OptionsMapper.Map(trimOptions)));
                Metered.ReportConsumption(result.Stream.Length);
                Metered.ReportCompletion();
                return result;
            }
            catch (System.Exception ex)
            {
                throw Exceptions.GalnoRasMergerException.GetException(ex);
            }
        }

        /// <summary>
        /// Rotates pages as set in caller-supplied RotateOptions.
        /// </summary>
        public Legacy.Domain.Result.DocumentResult RotatePages(System.IO.Stream documentStream, Legacy.Domain.Options.RotateOptions rotateOptions)
        {
            try
            {
                Legacy.Domain.Result.DocumentResult result = FormatDetector.Convert(new PageRotator().Rotate(documentStream, OptionsMapper.Map(rotateOptions)));
                Metered.ReportConsumption(result.Stream.Length);
                Metered.ReportCompletion();
                return result;
            }
            catch (System.Exception ex)
            {
                throw Exceptions.GalnoRasMergerException.GetException(ex);
            }
        }

        /// <summary>
        /// Detects the format and then rotates using only a RotateMode. No page list is given here,
        /// and the second options argument is null.
        /// </summary>
        public Legacy.Domain.Result.DocumentResult RotatePages(System.IO.Stream documentStream, Legacy.Domain.Options.RotateMode mode)
        {
            try
            {
                Legacy.Domain.Options.RotateOptions options = new Legacy.Domain.Options.RotateOptions(FormatDetector.Convert(StreamHelper.DetectFormat(ref documentStream)), null, mode);

                Legacy.Domain.Result.DocumentResult result = FormatDetector.Convert(new PageRotator().Rotate(documentStream, OptionsMapper.Map(options)));
                Metered.ReportConsumption(result.Stream.Length);
                Metered.ReportCompletion();
                return result;
            }
            catch (System.Exception ex)
            {
                throw Exceptions.GalnoRasMergerException.GetException(ex);
            }
        }

        /// <summary>
        /// Lists every FileFormat value except Undefined, keyed by its lowercased name. This method
        /// has no try/catch, so its errors are not wrapped.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, Legacy.Domain.Format.FileFormat> GetSupportedFormats()
        {
            System.Collections.Generic.Dictionary<string, Legacy.Domain.Format.FileFormat> supportedFormatsDict = new System.Collections.Generic.Dictionary<string, Legacy.Domain.Format.FileFormat>();

            // Enum.GetValues returns each defined value. A member named Docx would become the key
            // "docx".
            foreach (Legacy.Domain.Format.FileFormat format in System.Enum.GetValues(typeof(Legacy.Domain.Format.FileFormat)))
            {
                // Dictionary.Add throws ArgumentException if two values produce the same
                // lowercased key, for example two enum names that differ only in case.
                if (format != Legacy.Domain.Format.FileFormat.Undefined)
                    supportedFormatsDict.Add(format.ToString().ToLower(), format);
            }

            return supportedFormatsDict;
        }

        /// <summary>
        /// Changes page orientation as set in caller-supplied OrientationOptions.
        /// </summary>
        public Legacy.Domain.Result.DocumentResult ChangeOrientation(System.IO.Stream documentStream, Legacy.Domain.Options.OrientationOptions orientationOptions)
        {
            try
            {
                Legacy.Domain.Result.DocumentResult result = FormatDetector.Convert(new OrientationChanger().ChangeOrientation(documentStream, OptionsMapper.Map(orientationOptions)));
                Metered.ReportConsumption(result.Stream.Length);
                Metered.ReportCompletion();
                return result;
            }
            catch (System.Exception ex)
            {
                throw Exceptions.GalnoRasMergerException.GetException(ex);
            }
        }

        /// <summary>
        /// Detects the format and then builds OrientationOptions from the mode and the page numbers
        /// array, which is passed on without checks.
        /// </summary>
        public Legacy.Domain.Result.DocumentResult ChangeOrientation(System.IO.Stream documentStream, Legacy.Domain.Options.OrientationMode mode, int[] pageNumbers)
        {
            try
            {
                Legacy.Domain.Format.FileFormat fileFormat = FormatDetector.Convert(StreamHelper.DetectFormat(ref documentStream));
                Legacy.Domain.Options.OrientationOptions options = new Legacy.Domain.Options.OrientationOptions(mode, fileFormat, null, pageNumbers);

                Legacy.Domain.Result.DocumentResult result = FormatDetector.Convert(new OrientationChanger().ChangeOrientation(documentStream, OptionsMapper.Map(options)));
                Metered.ReportConsumption(result.Stream.Length);
                Metered.ReportCompletion();
                return result;
            }
            catch (System.Exception ex)
            {
                throw Exceptions.GalnoRasMergerException.GetException(ex);
            }
        }

        /// <summary>
        /// Renders page previews. The format is detected from the stream only when the caller left
        /// it as Undefined.
        /// </summary>
        public System.Collections.Generic.List<Legacy.Domain.Image.PageImage> GetPagePreview(System.IO.Stream documentStream, Legacy.Domain.Options.ImageOptions imageOptions)
        {
            try
            {
                // An explicit format skips detection, so the stream is then passed to the
                // previewer untouched.
                if (imageOptions.FileFormat == Legacy.Domain.Format.FileFormat.Undefined)
                {
                    imageOptions.FileFormat = FormatDetector.Convert(StreamHelper.DetectFormat(ref documentStream));
                }
                System.Collections.Generic.List<Legacy.Domain.Image.PageImage> result = FormatDetector.Convert(new PagePreviewer().GetPreview(documentStream, OptionsMapper.Map(imageOptions)));

                // Consumption is the total length of the stream of every page image. Two previews
                // of 800 and 1200 bytes report 2000.
                long totalResultsLength = 0;
                foreach (Legacy.Domain.Image.PageImage documentResult in result)
                {
                    totalResultsLength += documentResult.DocumentStream.Length;
                }
                Metered.ReportConsumption(totalResultsLength);
                Metered.ReportCompletion();
                return result;
            }
            catch (System.Exception ex)
            {
                throw Exceptions.GalnoRasMergerException.GetException(ex);
            }
        }

        /// <summary>
        /// Detects the format and previews the listed pages, with a null third ImageOptions
        /// argument.
        /// </summary>
        public System.Collections.Generic.List<Legacy.Domain.Image.PageImage> GetPagePreview(System.IO.Stream documentStream, System.Collections.Generic.List<int> pageNumbers)
        {
            try
            {
                Legacy.Domain.Format.FileFormat fileFormat = FormatDetector.Convert(StreamHelper.DetectFormat(ref documentStream));
                Legacy.Domain.Options.ImageOptions options = new Legacy.Domain.Options.ImageOptions(pageNumbers, fileFormat, null);

                System.Collections.Generic.List<Legacy.Domain.Image.PageImage> result = FormatDetector.Convert(new PagePreviewer().GetPreview(documentStream, OptionsMapper.Map(options)));

                long totalResultsLength = 0;
                foreach (Legacy.Domain.Image.PageImage documentResult in result)
                {
                    totalResultsLength += documentResult.DocumentStream.Length;
                }
                Metered.ReportConsumption(totalResultsLength);
                Metered.ReportCompletion();
                return result;
            }
            catch (System.Exception ex)
            {
                throw Exceptions.GalnoRasMergerException.GetException(ex);
            }
        }

        /// <summary>
        /// The cast on null picks the string overload. A bare null would be ambiguous between the
        /// string and Options overloads.
        /// </summary>
        public Legacy.Domain.DocumentInfo GetDocumentInfo(System.IO.Stream stream)
        {
            try
            {
                return GetDocumentInfo(stream, (string)null);
            }
            catch (System.Exception ex)
            {
                throw Exceptions.GalnoRasMergerException.GetException(ex);
            }
        }

        /// <summary>
        /// Fills DocumentInfoOptions with the detected format and the password, then defers to the
        /// Options overload.
        /// </summary>
        public Legacy.Domain.DocumentInfo GetDocumentInfo(System.IO.Stream stream, string password)
        {
            try
            {
                // The options are created through the Options contract type, and only FileFormat
                // and Password are set here.
                Legacy.Domain.Options.Contracts.Options opt = new Legacy.Domain.Options.DocumentInfoOptions();
                // The password is passed to DetectFormat so that detection can work on the
                // document it protects. The ref stream is then reused for the info call.
                opt.FileFormat = FormatDetector.Convert(StreamHelper.DetectFormat(ref stream, password));
                opt.Password = password;
                return GetDocumentInfo(stream, opt);
            }
            catch (System.Exception ex)
            {
                throw Exceptions.GalnoRasMergerException.GetException(ex);
            }
        }

        /// <summary>
        /// Final step of the GetDocumentInfo chain: the options are mapped, StreamConverter2
        /// produces the info, and it is converted back. No consumption is metered.
        /// </summary>
        public Legacy.Domain.DocumentInfo GetDocumentInfo(System.IO.Stream stream, Legacy.Domain.Options.Contracts.Options opt)
        {
            try
            {
                return FormatDetector.Convert(new StreamConverter2().Convert(stream, OptionsMapper.Map(opt)));
            }
            catch (System.Exception ex)
            {
                throw Exceptions.GalnoRasMergerException.GetException(ex);
            }
        }
    }
}

namespace GalnoRas.Merger
{
    public sealed partial class License
    {
        /// <summary>
        /// A single static holder is created when the type is initialised and shared by all License
        /// instances. CheckLicense reads from it.
        /// </summary>
        private static readonly LicenseHolder licenseHolder = new LicenseHolder();

        /// <summary>
        /// Only reports what the shared holder answers. Setting the licence goes through
        /// LicenseInvoker, not through this holder directly.
        /// </summary>
        internal static bool CheckLicense()
        {
            return licenseHolder.IsLicensed();
        }

        /// <summary>
        /// Forwards this instance and the stream to LicenseInvoker, naming the target member by a
        /// string key.
        /// </summary>
        public void SetLicense(System.IO.Stream licenseStream)
        {
            LicenseInvoker.GetInstance().Invoke(LicenseInvoker.GetTarget(), "TqJ0TjeP);", new object[] { this, licenseStream });
        }

        /// <summary>
        /// The path overload also passes the calling assembly, captured here inside SetLicense, as
        /// an extra argument.
        /// </summary>
        public void SetLicense(string licensePath)
        {
            LicenseInvoker.GetInstance().Invoke(LicenseInvoker.GetTarget(), "TqJ0Tn\"b'&", new object[] { this, licensePath }, (System.Type[])null, (System.Type[])null, new object[] { System.Reflection.Assembly.GetCallingAssembly() });
        }

        /// <summary>
        /// Asks LicenseInvoker to run its initialisation target with no arguments.
        /// </summary>
        internal static void Initialize()
        {
            LicenseInvoker.GetInstance().Invoke(LicenseInvoker.GetTarget(), "TqJ0TP,(\"5", (object[])null);
        }

        /// <summary>
        /// Resolves a file name against the directory of the given assembly through Path.Combine,
        /// so a rooted fileName is returned as is.
        /// </summary>
        private static string GetLicensePath(string fileName, System.Reflection.Assembly assembly)
        {
            return System.IO.Path.Combine(GetAssemblyDirectory(assembly), fileName);
        }

        /// <summary>
        /// Assembly.CodeBase is a URI string, so it is parsed as a Uri, and LocalPath turns it into
        /// a file-system path. GetDirectoryName then drops the file name.
        /// </summary>
        private static string GetAssemblyDirectory(System.Reflection.Assembly assembly)
        {
            System.Uri uri = new System.Uri(assembly.CodeBase);
            return System.IO.Path.GetDirectoryName(uri.LocalPath);
        }

        private sealed partial class LicenseHolder
        {
            /// <summary>
            /// Each holder owns one validator for its lifetime. Because the holder is static, that
            /// means one validator per process.
            /// </summary>
            private readonly LicenseValidator validator = new LicenseValidator();
        }
    }
}

namespace GalnoRas.Merger.Logging
{
    /// <summary>
    /// ILogger implementation that writes each message to standard output behind a prefix taken
    /// from ResourceStrings.
    /// </summary>
    public class ConsoleLogger : ILogger
    {
        public ConsoleLogger()
        {
        }

        /// <summary>
        /// Rejects a null message before writing, and the parameter name for the exception comes
        /// from ResourceStrings.
        /// </summary>
        public void Trace(string message)
        {
            if (message == null)
            {
                throw new System.ArgumentNullException(ResourceStrings.GetString(-1934672229));
            }

            // The prefix comes from ResourceStrings and the message is appended directly, with no
            // timestamp.
            System.Console.WriteLine(ResourceStrings.GetString(-1934672250) + message);
        }

        /// <summary>
        /// Same null check and single-line output as Trace, with its own resource prefix.
        /// </summary>
        public void Warning(string message)
        {
            if (message == null)
            {
                throw new System.ArgumentNullException(ResourceStrings.GetString(-1934672207));
            }

            System.Console.WriteLine(ResourceStrings.GetString(-1934672196) + message);
        }

        /// <summary>
        /// Requires both a message and an exception, and each null case throws its own
        /// ArgumentNullException.
        /// </summary>
        public void Error(string message, System.Exception exception)
        {
            if (message == null)
            {
                throw new System.ArgumentNullException(ResourceStrings.GetString(-1934672210));
            }

            // The exception is checked after the message, so when both are null the message error
            // is the one raised.
            if (exception == null)
            {
                throw new System.ArgumentNullException(ResourceStrings.GetString(-1934672299));
            }

            // The message and the exception are formatted together through a resource format
            // string, and string.Format renders the exception through its ToString.
            System.Console.WriteLine(string.Format(ResourceStrings.GetString(-1934672320), message, exception));
        }
    }
}
