using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
namespace DraneZo
{
    public sealed partial class Document : IDisposable, IMemoryReleaser, IContextStore
    {
        /// <code>
        /// // Open document
        /// using (Document document = new Document(dataDir + "Form.pdf"))
        /// {
        ///     // Flatten form
        ///     document.Flatten(new Form.FlattenSettings
        ///     {
        ///         CallEvents = true,
        ///         UpdateAppearances = true,
        ///         HideButtons = true
        ///     });
        /// 
        ///     // Save document as XML
        ///     document.Save(dataDir + "XmlSaveOptions_out.xml", SaveFormat.PdfXml);
        /// }
        /// </code>
        public void Flatten(Forms.Form.FlattenSettings flattenSettings)
        {
            // The EnterOperation/ExitOperation pair is kept in try/finally so that the exit always
            // runs, even when a flattening step throws.
            EnterOperation();
            try
            {
                ThrowIfDisposed();
                if (flattenSettings.CallEvents)
                {
                    // Form JavaScript is collected before widgets are flattened, while the fields
                    // it refers to still exist.
                    CollectAcroFormJavascript();
                }

                if (flattenSettings.UpdateAppearances)
                {
                    FlattenWidgets(Form);
                }

                if (flattenSettings.ApplyRedactions)
                {
                    RedactMarkedAnnotations();
                }

                if (flattenSettings.HideButtons)
                {
                    // Buttons are first gathered into a separate list and only then deleted.
                    // Deleting inside the foreach over Form would change the collection while it
                    // is being enumerated.
                    var buttons = new List<Forms.Field>();
                    foreach (var field in Form)
                    {
                        if (field is Forms.ButtonField)
                        {
                            buttons.Add(field as Forms.Field);
                        }
                    }

                    foreach (var field in buttons)
                    {
                        Form.Delete(field);
                    }
                }

                // Only dynamic XFA is flattened here. Static XFA is left to the AcroForm steps
                // above.
                if (Form.XFA != null && !(Form.XFA.IsStatic()))
                {
                    Form.FlattenXfa(flattenSettings);
                }

                // This must run last. It settles appearances and removes resources left unused by
                // the steps above.
                FinishFlattening();
            }
            finally
            {
                ExitOperation();
            }
        }

        internal void FinishFlattening()
        {
            Page page = null;
            ThrowIfDisposed();
            foreach (var current in GetValidPages())
            {
                page = current;
                if (page == null)
                {
                    continue;
                }

                // Appearances are made sure of before the changed flag is cleared. Clearing the
                // flag first would leave pages marked unchanged while they still lack appearances.
                EnsureAnnotationAppearances(page);
                page.SetAnnotationsChanged(false);
                page.Resources.RemoveUnusedEntries();
            }

            // Fields are removed only after every page has been settled, because the pages above
            // still reference them.
            this.Form.RemoveAfterFlatten();

            if (rawDocument.GetForms().AsDictionary().ContainsKey(MessageLookup.GetString(1580230631)))
            {
                var entry = rawDocument.GetForms().AsDictionary()[MessageLookup.GetString(1580230631)].AsDictionary();

                // AsDictionary can yield null, and in that case nothing is added.
                entry?.AddChild(MessageLookup.GetString(1581156606), (IStreamObject) new JsonArrayNode((DocumentContext) rawDocument.GetForms()));
            }
        }

        private IEnumerable<Page> GetValidPages()
        {
            // Returns the pages, repairing the document if needed. A null page ends the scan,
            // discards the partial list, repairs the document and then returns the live Pages
            // collection rather than a snapshot. An empty document returns an empty list without a
            // repair.
            var pages = new List<Page>();
            var resultEnumeration = (IEnumerable<Page>) pages;
            var enumerationSuccess = true;
            foreach (var page in Pages)
            {
                if (page == null)
                {
                    enumerationSuccess = false;
                    break;
                }

                pages.Add(page);
            }

            if (!enumerationSuccess)
            {
                pages.Clear();

                Repair(null);

                resultEnumeration = Pages;
            }

            return resultEnumeration;
        }

        internal void FlattenFormFields()
        {
            ThrowIfDisposed();
            // Fields are copied to a list first, so that flattening, which may alter Form.Fields,
            // does not modify the collection being enumerated.
            var fieldsToFlatten = new List<Forms.Field>();
            foreach (var field in Form.Fields)
            {
                fieldsToFlatten.Add(field);
            }

            foreach (var field in fieldsToFlatten)
            {
                field.Flatten();
            }
        }

        /// <code>
        /// // Open document
        /// using (Document document = new Document(dataDir + "TransparentAnnotationTemplate.pdf"))
        /// {
        ///     // Flatten transparency
        ///     document.FlattenTransparency();
        /// 
        ///     // Save document
        ///     document.Save(dataDir + "FlattenedTransparencyAnnotation_out.pdf");
        /// }
        /// </code>
        public void FlattenTransparency()
        {
            EnterOperation();
            try
            {
                ThrowIfDisposed();
                var pageCollection = GetValidPages();
                var cache = new HashSet<int>();
                IEnumerable<Page> pages = pageCollection;
                RenderOptions renderOptions = null;
                // One bitmap cache is shared by every page render and is disposed once all pages
                // are done.
                using (var bitmapCache = new BitmapCache())
                {
                    renderOptions = new RenderOptions();
                    renderOptions.SetBitmapCache(bitmapCache);
                    foreach (var page in pages)
                    {
                        var renderer = new PageRenderer10(page, renderOptions);
                        // Each renderer gets a fresh set of ids. The ids are merged into cache so
                        // that the xref cleanup below sees objects from every page.
                        renderer.SetObjectIds(new HashSet<int>());
                        renderer.ApplyChanges();
                        foreach (var resource in renderer.GetObjectIds())
                        {
                            cache.Add(resource);
                        }

                        page.RemoveTransparencyGroup();
                        ApplyNamedResources(page.Resources.AsNodeMap());

                        // Annotation indexes run from 1 to Count. The loop walks downwards so that
                        // flattening an annotation, which may take it out of the collection, does
                        // not shift the indexes still to be visited.
                        for (var i = page.Annotations.Count; i >= 1; i--)
                        {
                            // Opacity within epsilon of 1 counts as opaque and is left alone. Only
                            // annotations that are actually translucent (for example 0.5) are
                            // flattened.
                            if (page.Annotations[i] is Annotations.MarkupAnnotation annotation && !CommonHelpers.IsWithinEpsilon(annotation.Opacity, 1d))
                            {
                                annotation.Flatten();
                            }
                        }
                    }
                }

                // Object ids that the renderers reported across all pages are dropped from the
                // cross-reference table here. This has to wait until every page has been rendered,
                // because a shared object may be reported by more than one page.
                foreach (var xrefObject in this.rawDocument.GetForms().GetXrefTable().GetRecords())
                {
                    if (cache.Contains(xrefObject.GetSequence()))
                    {
                        this.rawDocument.GetForms().GetXrefTable().RemoveRecord(xrefObject);
                    }
                    else
                    {
                        var obj = this.rawDocument.GetForms().GetXrefTable().GetObject(xrefObject);
                        var xrefDOM = obj?.AsDictionary();
                        // Objects that were not dropped are still inspected. A dictionary whose
                        // two entries carry the expected values and which also has a resources
                        // entry gets its resources reset, and one entry removed, in the same way
                        // as page resources.
                        if (xrefDOM != null && xrefDOM.ContainsKey(MessageLookup.GetString(1580725613)) && xrefDOM[MessageLookup.GetString(1580725613)].ToString() == MessageLookup.GetString(1580250535) && xrefDOM.ContainsKey(MessageLookup.GetString(1580230355)) && xrefDOM[MessageLookup.GetString(1580230355)].ToString() == MessageLookup.GetString(1581228805) && xrefDOM.ContainsKey(MessageLookup.GetString(1580206073)))
                        {
                            var resources = xrefDOM[MessageLookup.GetString(1580206073)].AsDictionary();
                            if (resources != null)
                            {
                                ApplyNamedResources(new ResourceCache3(resources));
                                xrefDOM.RemoveChild(MessageLookup.GetString(1581210437));
                            }
                        }
                    }
                }

                return;
            }
            finally
            {
                ExitOperation();
            }
        }

        private static void ApplyNamedResources(IDocumentNodeMap resources)
        {
            // Without a link target there is nothing to reset. Entries that are not dictionaries
            // are skipped.
            if (resources.GetLinkTarget() == null)
            {
                return;
            }

            foreach (string key in resources.GetLinkTarget().Keys())
            {
                var graphicsStates = resources.GetLinkTarget()[key].AsDictionary();
                if (graphicsStates == null)
                {
                    continue;
                }

                new RecordCache(graphicsStates).Reset();
            }
        }

        /// <summary>
        /// Gets crypt algorithm used to encrypt this document.
        /// For not encrypted document is null.
        /// </summary>
        public CryptoAlgorithm? CryptoAlgorithm
        {
            get
            {
                // Null whenever the document is not encrypted.
                CryptoAlgorithm? result = null;
                if (IsEncrypted)
                {
                    result = rawDocument.GetForms().GetSecurity().GetCryptoAlgorithm();
                }

                return result;
            }
        }

        /// <code>
        /// // Open document
        /// using (Document document = new Document(dataDir + "input.pdf"))
        /// {
        ///     var certificateChain = new List<X509Certificate2>();
        ///     foreach (var fileName in Directory.GetFiles(dataDir + "Certificates", "*.cer"))
        ///     {
        ///         certificateChain.Add(new X509Certificate2(fileName));
        ///     }
        /// 
        ///     document.Encrypt(Permissions.ExtractContent | Permissions.FillInForm, CryptoAlgorithm.AESx256, certificateChain);
        ///     document.Save(dataDir + "Encrypt_Permissions_OutputPDF.pdf");
        /// }
        /// </code>
        public void Encrypt(Permissions permissions, CryptoAlgorithm cryptoAlgorithm, IList<X509Certificate2> publicCertificates)
        {
            // usePdf20 is derived from the file version: 2.0 gives true, and 1.7 gives false.
            var usePdf20 = CommonHelpers.IsWithinEpsilon(rawDocument.GetVersion(), 2d);
            ApplyEncryption(null, null, permissions, cryptoAlgorithm, usePdf20, null, publicCertificates);
        }

        /// <summary>Encrypts the document using given user and owner passwords, disabled privileges and custom security handler.</summary>
        /// <param name="userPassword">User password.</param>
        /// <param name="ownerPassword">Owner password.</param>
        /// <param name="privileges">Document privileges.</param>
        /// <param name="customHandler"><see cref="ICustomSecurityHandler"/> custom handler that will be used for encryption and decryption</param>
        public void Encrypt(string userPassword, string ownerPassword, Facades.DocumentPrivilege privileges, Security.ICustomSecurityHandler customHandler)
        {
            // Custom-handler encryption always uses CryptoAlgorithm.Custom with usePdf20 false.
            ApplyEncryption(userPassword, ownerPassword, (Permissions) privileges.ToPermissionFlags(), DraneZo.CryptoAlgorithm.Custom, false, customHandler, null);
        }

        /// <summary>Encrypts the document using given user and owner passwords, disabled privileges and custom security handler.</summary>
        /// <param name="userPassword">User password.</param>
        /// <param name="ownerPassword">Owner password.</param>
        /// <param name="permissions">Document permissions.</param>
        /// <param name="customHandler"><see cref="ICustomSecurityHandler"/> custom handler that will be used for encryption and decryption</param>
        public void Encrypt(string userPassword, string ownerPassword, Permissions permissions, Security.ICustomSecurityHandler customHandler)
        {
            ApplyEncryption(userPassword, ownerPassword, permissions, DraneZo.CryptoAlgorithm.Custom, false, customHandler, null);
        }

        /// <summary>Encrypts the document using given user and owner passwords, disabled privileges and crypt algorithm.</summary>
        /// <param name="userPassword">User password.</param>
        /// <param name="ownerPassword">Owner password.</param>
        /// <param name="privileges">Document privileges.</param>
        /// <param name="cryptoAlgorithm"><see cref="CryptoAlgorithm"/> enumeration value.</param>
        /// <param name="usePdf20">Indicates to use Pdf 2.0 representation for encryption algorithms.</param>
        public void Encrypt(string userPassword, string ownerPassword, Facades.DocumentPrivilege privileges, CryptoAlgorithm cryptoAlgorithm, bool usePdf20)
        {
            ApplyEncryption(userPassword, ownerPassword, (Permissions) privileges.ToPermissionFlags(), cryptoAlgorithm, usePdf20, null, null);
        }

        /// <summary>Encrypts the document using given user and owner passwords, disabled privileges and crypt algorithm.</summary>
        /// <param name="userPassword">User password.</param>
        /// <param name="ownerPassword">Owner password.</param>
        /// <param name="permissions">Document permissions.</param>
        /// <param name="cryptoAlgorithm"><see cref="CryptoAlgorithm"/> enumeration value.</param>
        public void Encrypt(string userPassword, string ownerPassword, Permissions permissions, CryptoAlgorithm cryptoAlgorithm)
        {
            // Like the certificate overload, this one picks the PDF 2.0 representation from the
            // document version, not from the caller.
            var usePdf20 = CommonHelpers.IsWithinEpsilon(rawDocument.GetVersion(), 2d);
            ApplyEncryption(userPassword, ownerPassword, permissions, cryptoAlgorithm, usePdf20, null, null);
        }

        /// <summary>Encrypts the document using given user and owner passwords, disabled privileges and crypt algorithm.</summary>
        /// <param name="userPassword">User password.</param>
        /// <param name="ownerPassword">Owner password.</param>
        /// <param name="permissions">Document permissions.</param>
        /// <param name="cryptoAlgorithm"><see cref="CryptoAlgorithm"/> enumeration value.</param>
        /// <param name="usePdf20">Indicates to use Pdf 2.0 representation for encryption algorithms.</param>
        public void Encrypt(string userPassword, string ownerPassword, Permissions permissions, CryptoAlgorithm cryptoAlgorithm, bool usePdf20)
        {
            ApplyEncryption(userPassword, ownerPassword, permissions, cryptoAlgorithm, usePdf20, null, null);
        }

        private void ApplyEncryption(string userPassword, string ownerPassword, Permissions permissions, CryptoAlgorithm cryptoAlgorithm, bool usePdf20, Security.ICustomSecurityHandler customHandler, IList<X509Certificate2> publicCertificates)
        {
            try
            {
                ThrowIfDisposed();
                EnterOperation();
                // The handler is stored before anything is encrypted. It is null for the password
                // and certificate paths.
                SetCustomSecurityHandler(customHandler);

                DisableAnnotationFlag(rawDocument.GetForms().GetWav());

                // Embedded attachments with a matching extension are opened as documents of their
                // own. They are encrypted with the same settings, saved to memory and swapped back
                // into the embedded-files tree. This happens before the outer document is
                // encrypted.
                foreach (var emFile in EmbeddedFiles)
                {
                    if (Path.GetExtension(emFile.Name) == MessageLookup.GetString(1580280408))
                    {
                        var memStream = new MemoryStream();
                        using var emDoc = new SecuredPdfDocument(emFile.Contents);
                        if (publicCertificates != null)
                        {
                            emDoc.EncryptDocument(null, null, (EncryptionLevel) permissions, cryptoAlgorithm, usePdf20, null, publicCertificates);
                        }
                        else
                        {
                            emDoc.EncryptDocument(userPassword, ownerPassword, (EncryptionLevel) permissions, cryptoAlgorithm, usePdf20, customHandler, null);
                        }

                        emDoc.SaveAs(memStream, new PdfSaveOptions());
                        CommonHelpers.ReplaceEmbeddedStream(rawDocument.GetForms().GetCatalog().GetEmbeddedFilesTree(), emFile.Name, memStream, rawDocument.GetForms());
                    }
                }


                // A non-null certificate list takes precedence: passwords and the custom handler
                // are then ignored. The same rule is applied to the attachments above.
                if (publicCertificates != null)
                {
                    rawDocument.Encrypt(null, null, (EncryptionLevel) permissions, cryptoAlgorithm, usePdf20, null, publicCertificates);
                }
                else
                {
                    rawDocument.Encrypt(userPassword, ownerPassword, (EncryptionLevel) permissions, cryptoAlgorithm, usePdf20, customHandler, null);
                }

                // Every cross-reference object is rewritten once the new security settings are in
                // place. Each object is handled on its own, so a single unreadable object does not
                // stop the rest.
                foreach (var obj in rawDocument.GetForms().GetXrefTable().GetRecords())
                {
                    try
                    {
                        var xrefDom = rawDocument.GetForms().GetXrefTable().GetObject(obj);
                        if (xrefDom != null && (xrefDom.GetAbma() != null || xrefDom.ToString() != null))
                        {
                            rawDocument.GetForms().GetXrefTable().UpdateObject(xrefDom, true);
                        }
                    }
                    catch (ObjectReferenceCorruptedException)
                    {
                    }
                    catch (ConversionException2)
                    {
                    }
                    catch (Exception e)
                    {
                        // Any other failure is rethrown with its stack intact. The one exception
                        // is a wrapped PdfException carrying one specific message, which is
                        // tolerated like the two cases above.
                        if (e.InnerException == null || !(e.InnerException is PdfException))
                        {
                            throw;
                        }

                        if ((e.InnerException as PdfException).Message != MessageLookup.GetString(1581156493))
                        {
                            throw;
                        }
                    }
                }
            }
            finally
            {
                ExitOperation();
            }
        }

        /// <code>
        /// // Open document with user password
        /// Document document = new Document(dataDir + "EncryptionTutorial.pdf", "userpass");
        /// Assert.AreEqual(-1, (int)document.Permissions);
        /// // Change passwords
        /// document.ChangePasswords("ownerpass", "newUserPass", "newOwnerPass");
        /// // Save document with passwords
        /// document.Save(dataDir + "EncryptionChangePasswords.pdf");
        /// document.Dispose();
        /// document = new Document(dataDir + "EncryptionChangePasswords.pdf", "newOwnerPass");
        /// Assert.AreEqual(0, (int)document.Permissions);
        /// </code>
        /// <param name="ownerPassword">Current owner password.</param>
        /// <param name="newUserPassword">New user password.</param>
        /// <param name="newOwnerPassword">New owner password.</param>
        public void ChangePasswords(string ownerPassword, string newUserPassword, string newOwnerPassword)
        {
            ThrowIfDisposed();
            // The current owner password is required. User and owner passwords are both replaced
            // together.
            rawDocument.ChangePasswords(ownerPassword, newUserPassword, newOwnerPassword);
        }

        /// <code>
        /// // Open document form optimized web
        /// Document document = new Document(dataDir + "Linearized_Output.pdf");
        /// // display isLinearized value
        /// Console.WriteLine(document.IsLinearized);
        /// // Change isLinearized falg
        /// document.IsLinearized = false;
        /// </code>
        public bool IsLinearized
        {
            get
            {
                ThrowIfDisposed();
                // The getter reads the raw document state, while the setter below changes the
                // optimized flag.
                return rawDocument.IsEncrypted();
            }
            set
            {
                ThrowIfDisposed();
                rawDocument.SetOptimized(value);
            }
        }

        /// <code>
        /// // Open encryption document
        /// Document document = new Document(dataDir + "Decrypt_SecuredPassword.pdf", "password");
        /// // Decrypt document
        /// document.Decrypt();
        /// // Save document
        /// document.Save(dataDir + "DecryptionRC4x128_out.pdf");
        /// </code>
        public void Decrypt()
        {
            ThrowIfDisposed();
            rawDocument.Optimize();
        }

        /// <summary>Gets the document permissions.</summary>
        public int Permissions
        {
            get
            {
                ThrowIfDisposed();
                if (IsEncrypted)
                {
                    // The permission state is read only for encrypted documents.
                    return (int) rawDocument.GetForms().GetSecurity().GetPermissionState().Resolve();
                }

                // An unencrypted document reports the AllowAll flags.
                return Facades.DocumentPrivilege.AllowAll.ToPermissionFlags();
            }
        }

        /// <summary>Gets a value indicating whether this <see cref="Document" /> is encrypted.</summary>
        /// <value><c>true</c> if encrypted; otherwise, <c>false</c>.</value>
        public bool IsEncrypted
        {
            get
            {
                ThrowIfDisposed();
                // Throws once the document is disposed, and so do CryptoAlgorithm and Permissions,
                // which read this property.
                return rawDocument.GetForms().GetSecurity().IsEncrypted();
            }
        }

        /// <code>
        /// // Open document
        /// Document document = new Document(dataDir + "Optimize_Resources.pdf");
        /// // Invoke Optimize() method
        /// document.Optimize();
        /// // Save output document
        /// document.Save(dataDir + "Linearized_Output.pdf");
        /// </code>
        public void Optimize()
        {
            ThrowIfDisposed();
            // This only marks the raw document as optimized, the same flag the IsLinearized setter
            // changes.
            rawDocument.SetOptimized(true);
        }

        /// <summary>
        /// Save the document.
        /// If document was opened from file then original file will be updated.
        /// </summary>
        public void Save()
        {
            SaveInternal((SaveOptions) null);
        }

        /// <summary>
        /// Save the document using given <paramref name="cancellationToken"/> for cancel save operation.
        /// If document was opened from file then original file will be updated.
        /// </summary>
        /// <param name="cancellationToken">CancellationToken to stop when save canceled.</param>
        /// <returns><see cref="System.Threading.Tasks.Task" /> with result is Document saved with or without exceptions.</returns>
        public async Task SaveAsync(CancellationToken cancellationToken)
        {
            await SaveAsyncInternal((SaveOptions) null, cancellationToken);
        }

        /// <code>
        /// // Open document
        /// using (Document document = new Document(dataDir + "TestPdf_For_TeX.pdf"))
        /// {
        ///     // Save output document
        ///     document.Save(dataDir + "TestPdf_For_TeX_out.tex");
        /// }
        /// </code>
        /// <param name="options">Saving options.</param>
        public void Save(SaveOptions options)
        {
            SaveInternal(options);
        }

        /// <summary>
        /// Save the document using given <paramref name="cancellationToken"/> for cancel save operation.
        /// If document was opened from file then original file will be updated.
        /// </summary>
        /// <param name="options">Saving options.</param>
        /// <param name="cancellationToken">CancellationToken to stop when save canceled.</param>
        /// <returns><see cref="System.Threading.Tasks.Task" /> with result is Document saved with or without exceptions.</returns>
        public Task SaveAsync(SaveOptions options, CancellationToken cancellationToken)
        {
            return SaveAsyncInternal(options, cancellationToken);
        }

        private void SaveInternal(SaveOptions saveOptions)
        {
            ThrowIfDisposed();
            // The signature state is checked before anything is written.
            ValidateSignatureState();
            ResourceLoader7.GetInstance().Invoke(ResourceLoader7.GetContext(), "BPV?uCi+'O", new object[] { Pages, null });
            // Null options are passed straight to the raw document.
            rawDocument.SaveAs(saveOptions);
        }

        private Task SaveAsyncInternal(SaveOptions saveOptions, CancellationToken cancellationToken)
        {
            ThrowIfDisposed();
            ValidateSignatureState();
            ResourceLoader7.GetInstance().Invoke(ResourceLoader7.GetContext(), "BPV?uCi+'O", new object[] { Pages, null });
            return rawDocument.SaveAsAsync(saveOptions, cancellationToken);
        }

        /// <summary>
        /// Save the document into the specified <paramref name="outputFileName"/> with specified <see cref="SaveFormat"/> options
        /// </summary>
        /// <param name="outputFileName">The file name to save the document to.</param>
        /// <param name="format">PDF file save format.</param>
        public void Save(string outputFileName, SaveFormat format)
        {
            SaveInternal(outputFileName, format);
        }

        /// <summary>
        /// Save the document into the specified <paramref name="outputFileName"/> with specified <see cref="SaveFormat"/> options.
        /// </summary>
        /// <param name="outputFileName">The file name to save the document to.</param>
        /// <param name="format">PDF file save format.</param>
        /// <param name="cancellationToken">CancellationToken to stop when save canceled.</param>
        /// <returns><see cref="System.Threading.Tasks.Task" /> with result is Document saved with or without exceptions.</returns>
        public Task SaveAsync(string outputFileName, SaveFormat format, CancellationToken cancellationToken)
        {
            return SaveAsyncInternal(outputFileName, format, cancellationToken);
        }

        private async Task SaveAsyncInternal(string outputFileName, SaveFormat format, CancellationToken cancellationToken)
        {
            ThrowIfDisposed();
            // Html, MobiXml and Markdown are written by exporters that need a file name. Every
            // other format goes through a FileStream, and FileMode.Create overwrites an existing
            // file.
            if (format != SaveFormat.Html && format != SaveFormat.MobiXml && format != SaveFormat.Markdown)
            {
                using (var outputStream = new FileStream(outputFileName, FileMode.Create))
                {
                    await SaveAsync(outputStream, format, cancellationToken);
                    return;
                }
            }

            switch (format)
            {
                case SaveFormat.Html:
                    await SaveAsync(outputFileName, new HtmlSaveOptions(), cancellationToken);
                    break;
                case SaveFormat.Markdown:
                    await SaveAsync(outputFileName, new MarkdownSaveOptions(), cancellationToken);
                    break;
                case SaveFormat.MobiXml:
                    await SaveAsync(outputFileName, new MobiXmlSaveOptions(), cancellationToken);
                    break;
                case SaveFormat.Svg:
                    await SaveAsync(outputFileName, new SvgSaveOptions(), cancellationToken);
                    break;
            }
        }

        private void SaveInternal(string outputFileName, SaveFormat format)
        {
            ThrowIfDisposed();
            // Html, MobiXml and Markdown are written by exporters that need a file name. Every
            // other format goes through a FileStream, and FileMode.Create overwrites an existing
            // file.
            if (format != SaveFormat.Html && format != SaveFormat.MobiXml && format != SaveFormat.Markdown)
            {
                using (var outputStream = new FileStream(outputFileName, FileMode.Create))
                {
                    Save(outputStream, format);
                    return;
                }
            }

            switch (format)
            {
                case SaveFormat.Html:
                    Save(outputFileName, new HtmlSaveOptions());
                    break;
                case SaveFormat.Markdown:
                    Save(outputFileName, new MarkdownSaveOptions());
                    break;
                case SaveFormat.MobiXml:
                    Save(outputFileName, new MobiXmlSaveOptions());
                    break;
                case SaveFormat.Svg:
                    Save(outputFileName, new SvgSaveOptions());
                    break;
            }
        }

        /// <summary>
        /// Save the document into the specified <paramref name="outputStream"/> with specified <see cref="SaveFormat"/> options
        /// </summary>
        /// <param name="outputStream">The stream to save the document to.</param>
        /// <param name="format">PDF file save format.</param>
        public void Save(Stream outputStream, SaveFormat format)
        {
            SaveInternal(outputStream, format);
        }

        /// <summary>
        /// Save the document into the specified <paramref name="outputStream" /> with specified <see cref="SaveFormat" /> options.
        /// </summary>
        /// <param name="outputStream">The stream to save the document to.</param>
        /// <param name="format">PDF file save format.</param>
        /// <param name="cancellationToken">CancellationToken to stop when save canceled.</param>
        /// <returns><see cref="System.Threading.Tasks.Task" /> with result is Document saved with or without exceptions.</returns>
        public Task SaveAsync(Stream outputStream, SaveFormat format, CancellationToken cancellationToken)
        {
            return SaveAsyncInternal(outputStream, format, cancellationToken);
        }

        private void SaveInternal(Stream outputStream, SaveFormat format)
        {
            ThrowIfDisposed();

            var saveOptions = CreateSaveOptions(format);
            SaveInternal2(outputStream, saveOptions);
            // The second pass only applies to Pdf. The result is committed, memory is freed, and
            // the document reloads itself from what it just wrote, with the same password, handler
            // and options. Because of the reload the stream must be seekable and readable. Other
            // formats are written once.
            if (NeedsSecondPass())
            {
                switch (format)
                {
                    case SaveFormat.Pdf:
                        CommitChanges(false);
                        FreeMemory();
                        outputStream.Seek(0, System.IO.SeekOrigin.Begin);
                        ReloadWithSecurity(outputStream, encryptionPassword, CustomSecurityHandler, encryptionOptions);
                        break;
                }
            }
        }

        private bool NeedsSecondPass()
        {
            // True when NeedsPostSaveFix and IsLinearized are both set, or when the document is
            // marked as PDF/A or PDF/UA compliant.
            var result = (NeedsPostSaveFix && IsLinearized) || IsPdfaCompliant || IsPdfUaCompliant;
            return result;
        }

        private async Task SaveAsyncInternal(Stream outputStream, SaveFormat format, CancellationToken cancellationToken)
        {
            ThrowIfDisposed();

            var saveOptions = CreateSaveOptions(format);
            await SaveAsync(outputStream, saveOptions, cancellationToken);
        }

        private SaveOptions CreateSaveOptions(SaveFormat format)
        {
            switch (format)
            {
                case SaveFormat.Pdf:
                    return new PdfSaveOptions();
                case SaveFormat.Doc:
                    return new DocSaveOptions();
                case SaveFormat.DocX:
                {
                    // DocX shares DocSaveOptions and differs only by its Format setting.
                    return new DocSaveOptions
                    {
                        Format = DocSaveOptions.DocFormat.DocX
                    };
                }
                case SaveFormat.Xps:
                    return new XpsSaveOptions();
                case SaveFormat.TeX:
                    return new TeXSaveOptions();
                case SaveFormat.Html:
                    // Html output can only be written to a named file, so choosing it by format
                    // for a stream is rejected.
                    throw new ArgumentException(MessageLookup.GetString(1581156523));
                case SaveFormat.Xml:
                    return new XmlSaveOptions();
                case SaveFormat.Svg:
                    return new SvgSaveOptions();
                case SaveFormat.MobiXml:
                    return new MobiXmlSaveOptions();
                case SaveFormat.Excel:
                    return new ExcelSaveOptions();
                case SaveFormat.Epub:
                    return new EpubSaveOptions();
                case SaveFormat.Pptx:
                    return new PptxSaveOptions();
                case SaveFormat.Garmenix:
                    return new GarmenixSaveOptions();
                case SaveFormat.PdfXml:
                    return new PdfXmlSaveOptions();
                case SaveFormat.Markdown:
                    return new MarkdownSaveOptions();
                default:
                    // Any format value not listed here is rejected.
                    throw new ArgumentOutOfRangeException(MessageLookup.GetString(1581157372));
            }
        }

        /// <summary>
        /// Save the document into the specified <paramref name="outputFileName" /> with specified <see cref="SaveOptions" />.
        /// </summary>
        /// <param name="outputFileName">The file name to save the document to.</param>
        /// <param name="options">The <see cref="SaveOptions" /> which should be used for saving.</param>
        /// <param name="cancellationToken">CancellationToken to stop when save canceled.</param>
        /// <returns><see cref="System.Threading.Tasks.Task" /> with result is Document saved with or without exceptions.</returns>
        public Task SaveAsync(string outputFileName, SaveOptions options, CancellationToken cancellationToken)
        {
            return SaveAsyncInternal(outputFileName, options, cancellationToken);
        }

        /// <summary>
        /// Save the document into the specified <paramref name="outputFileName"/> with specified <see cref="SaveOptions"/>.
        /// </summary>
        /// <param name="outputFileName">The file name to save the document to.</param>
        /// <param name="options">The <see cref="SaveOptions"/> which should be used for saving.</param>
        public void Save(string outputFileName, SaveOptions options)
        {
            SaveInternal(outputFileName, options);
        }

        private void SaveInternal(string outputFileName, SaveOptions options)
        {
            ThrowIfDisposed();

            // Paragraphs are processed before either route, so the streamed output and the
            // exporter output see the same content.
            ProcessParagraphs();
            // options must not be null, since its SaveFormat is read here.
            if (SupportsDirectStream(options))
            {
                using (var outputStream = new FileStream(outputFileName, FileMode.Create))
                {
                    Save(outputStream, options);
                }
            }
            else
            {
                SaveWithFormatExporter(outputFileName, options);
            }
        }

        /// <summary>
        /// Save the document into the specified <paramref name="outputFileName" /> with specified <see cref="SaveOptions" />.
        /// </summary>
        /// <param name="outputFileName">The file name to save the document to.</param>
        /// <param name="options">The <see cref="SaveOptions" /> which should be used for saving.</param>
        /// <param name="cancellationToken">CancellationToken to stop when save canceled.</param>
        /// <returns><see cref="System.Threading.Tasks.Task" /> with result is Document saved with or without exceptions.</returns>
        private async Task SaveAsyncInternal(string outputFileName, SaveOptions options, CancellationToken cancellationToken)
        {
            ThrowIfDisposed();

            // Paragraphs are processed before either route, so the streamed output and the
            // exporter output see the same content.
            ProcessParagraphs();
            if (SupportsDirectStream(options))
            {
                using (var outputStream = new FileStream(outputFileName, FileMode.Create))
                {
                    await SaveAsync(outputStream, options, cancellationToken);
                }
            }
            else
            {
                // The file exporters run synchronously, so the cancellation token is not observed
                // on this route.
                SaveWithFormatExporter(outputFileName, options);
            }
        }

        private void SaveWithFormatExporter(string outputFileName, SaveOptions options)
        {
            // This is reached only when SupportsDirectStream is false, so options is always one of
            // these four formats.
            if (options.SaveFormat == SaveFormat.Html)
            {
                HtmlSaveHelper.SaveDocument(this, outputFileName, null, options as HtmlSaveOptions);
                // Each exporter records the written file's memory and sets the monitor value after
                // the file is complete.
                MemoryMonitor.GetInstance().SetLong(1L);
                MemoryUsageTracker.LogFileMemory(outputFileName);
            }
            else if (options.SaveFormat == SaveFormat.MobiXml)
            {
                MobiXmlWriter.SaveToFile(this, outputFileName, options as MobiXmlSaveOptions);
                MemoryUsageTracker.LogFileMemory(outputFileName);
                MemoryMonitor.GetInstance().SetLong(1L);
            }
            else if (options.SaveFormat == SaveFormat.Markdown)
            {
                MarkdownConverter.SaveToFile(this, outputFileName, options as MarkdownSaveOptions);
                MemoryMonitor.GetInstance().SetLong(1L);
                MemoryUsageTracker.LogFileMemory(outputFileName);
            }
            else if (options.SaveFormat == SaveFormat.Svg)
            {
                SvgExporter.SaveSvg(this, outputFileName, null, options as SvgSaveOptions);
                MemoryUsageTracker.LogFileMemory(outputFileName);
                MemoryMonitor.GetInstance().SetLong(1L);
            }
        }

        /// <summary>
        /// Checks if save actions depend on stream.
        /// </summary>
        /// <param name="options">Save options.</param>
        /// <returns><c>true</c> if save actions depend on stream only, otherwise <c>false</c>.</returns>
        private bool SupportsDirectStream(SaveOptions options)
        {
            // These four formats write to a file name themselves, so they cannot be sent straight
            // to a single stream.
            if (options.SaveFormat == SaveFormat.Html || options.SaveFormat == SaveFormat.MobiXml || options.SaveFormat == SaveFormat.Svg || options.SaveFormat == SaveFormat.Markdown)
            {
                return false;
            }

            return true;
        }

        internal bool HasMandatoryFields()
        {
            // With XFA, only XFA fields that map to an AcroForm field are checked. The scan stops
            // at the first field with signature entries, and an empty form gives false.
            if (Form.HasXfa)
            {
                foreach (var fieldXfa in Form.XFA.FieldNames)
                {
                    var fieldPdf = Form.GetFieldByXfaName(fieldXfa);
                    if (fieldPdf != null)
                    {
                        if (fieldPdf.HasSignatureEntries())
                        {
                            return true;
                        }
                    }
                }
            }
            else
            {
                foreach (Forms.Field field in Form)
                {
                    if (field != null)
                    {
                        if (field.HasSignatureEntries())
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Save the document into the specified <paramref name="outputStream" /> with specified <see cref="SaveOptions" />.
        /// </summary>
        /// <param name="outputStream">The stream to save the document to.</param>
        /// <param name="options">The <see cref="SaveOptions" /> which should be used for saving.</param>
        public void Save(Stream outputStream, SaveOptions options)
        {
            SaveInternal2(outputStream, options);
            // This does the same as the stream-and-format overload: for Pdf output that needs a
            // second pass, the document is reloaded from the stream it wrote, so the stream must
            // allow Seek and Read.
            if (NeedsSecondPass())
            {
                switch (options.SaveFormat)
                {
                    case SaveFormat.Pdf:
                        CommitChanges(false);
                        FreeMemory();
                        outputStream.Seek(0, System.IO.SeekOrigin.Begin);
                        ReloadWithSecurity(outputStream, encryptionPassword, CustomSecurityHandler, encryptionOptions);
                        break;
                }
            }
        }

        /// <summary>
        /// Save the document into the specified <paramref name="outputStream" /> with specified <see cref="SaveOptions" />.
        /// </summary>
        /// <param name="outputStream">The stream to save the document to.</param>
        /// <param name="options">The <see cref="SaveOptions" /> which should be used for saving.</param>
        /// <param name="cancellationToken">CancellationToken to stop when save canceled.</param>
        /// <returns><see cref="System.Threading.Tasks.Task" /> with result is Document saved with or without exceptions.</returns>
        public async Task SaveAsync(Stream outputStream, SaveOptions options, CancellationToken cancellationToken)
        {
            await SaveToStreamAsync(outputStream, options, cancellationToken);
        }

        private void SaveInternal2(Stream outputStream, SaveOptions options)
        {
            ThrowIfDisposed();
            // TeX output learns the target file name only when it is writing to a FileStream.
            // Other streams leave it unset.
            if (options.SaveFormat == SaveFormat.TeX && outputStream is FileStream)
            {
                (options as TeXSaveOptions).SetOutputFileName((outputStream as FileStream).Name);
            }

            // The enum value 0 takes the native save path. Every other format is written by
            // WriteInFormat.
            if (options.SaveFormat == 0)
            {
                SaveInternal(outputStream, options);
            }
            else
            {
                // WriteInFormat may return a different stream, and that stream is the one flushed
                // and reported.
                outputStream = WriteInFormat(outputStream, options);
            }

            FlushAndReport(outputStream, options);
        }
    }
}
