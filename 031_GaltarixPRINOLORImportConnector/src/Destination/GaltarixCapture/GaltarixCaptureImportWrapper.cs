using System;
using System.Runtime.InteropServices;
using Marshal = Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.CaptureObjects;
using Galtarix.AscentCaptureModule;
using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using System.Collections.Generic;
using System.IO;
using Galtarix.PRINOLOR.ImportConnector.Messages.Locking;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture
{
    public partial class GaltarixCaptureImportWrapper
    {
        private Logger _logger = Logger.GetLoggerInstance(typeof(GaltarixCaptureImportWrapper));

        private ImportLogin _importLogin;
        private Application _application;
        private Batch _batch;
        private Document _document;
        private Folder _folder;
        /// <summary>
        /// Documents and folders are held here as plain objects; Rollback tells them apart by their
        /// exact interop type and deletes them in reverse order.
        /// </summary>
        private List<Object> _docOrFolder;
        private int _id;
        private bool _loggedIn;
        private String _userName = String.Empty;
        private GaltarixSecureString _password;
        private DateTime _loginTime = DateTime.MinValue;
        private List<string> _batchClassesList;
        /// <summary>
        /// IsDocumentLevelProcessing uses this flag to decide the mode when the batch cannot report
        /// SingleDocProcessing itself.
        /// </summary>
        private bool _batchInCreation = false;  // true when a new batch is open
        /// <summary>
        /// This counts pages for the whole instance and is never reset by closing, deleting or
        /// rejecting a batch.
        /// </summary>
        private int _totalNumberOfPagesForBatch = 0;

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="id">Instance Id</param>
        public GaltarixCaptureImportWrapper(int id)
        {
            this._id = id;
            _docOrFolder = new List<object>();
        }

        /// <summary>
        /// Get Instance Id
        /// </summary>
        /// <returns>Instance Id</returns>
        public int GetId()
        {
            return _id;
        }

        #region Login

        /// <summary>
        /// Checks if the instance is logged in
        /// </summary>
        /// <returns>True if the instance is logged in</returns>
        public bool IsLoggedIn()
        {
            return _loggedIn;
        }

        /// <summary>
        /// Calls the login method using internal credentials
        /// </summary>
        /// <returns>True if the instance is logged in</returns>
        public bool Login()
        {
            _loggedIn = Login(_userName, _password);
            return _loggedIn;
        }

        /// <summary>
        /// Check if login is required
        /// </summary>
        /// <returns>True if login is required</returns>
        public bool RequiresLogin()
        {
            if (_importLogin == null)
            {
                _importLogin = new ImportLoginClass();
            }
            return _importLogin.RequiresLogin;
        }

        /// <summary>
        /// Call the login method using the specified credentials
        /// </summary>
        /// <param name="userName">User name</param>
        /// <param name="password">Password</param>
        /// <returns>True if login was successful</returns>
        public bool Login(String userName, GaltarixSecureString password)
        {
            try
            {
                LoginInternal(userName, password);
                return _loggedIn;
            }
            catch (Exception ex)
            {
                //If the login fails we will retry. The reason of this is that certain occasions (ACIS-12272)
                //KC API returns an error at first that it can not get the userprofiles and recovers at the second attempt.

                _logger.Error("Error logging on to Galtarix Capture." + ex.ToString());
                _logger.Info("Retrying ....");
                _loggedIn = false;

                // The COM objects from the failed attempt are released before retrying, because
                // LoginInternal overwrites the fields with null and the old references would
                // otherwise be left for the finalizer.
                if (_application != null)
                {
                    Marshal.ReleaseComObject(_application);
                    _application = null;
                }

                if (_importLogin != null)
                {
                    Marshal.ReleaseComObject(_importLogin);
                    _importLogin = null;
                }

                // Garbage collect objects we don't need anymore
                GC.Collect();
                GC.WaitForPendingFinalizers();

                try
                {
                    // The retry goes through LoginInternal again, which creates a fresh
                    // ImportLoginClass, so each attempt starts from a new COM login object rather
                    // than the one that just failed.
                    RetryHelper.Do(() => { LoginInternal(userName, password); }, TimeSpan.FromMilliseconds(2000), 5);
                }
                catch (Exception loginException)
                {
                    _logger.Error("Galtarix Capture API still returns exception after 5 retries." + loginException.ToString());
                    // log out from the old instance (if any) and release COM objects
                    this.Logout();
                    _loggedIn = false;
                }

                // The result of the retry is reported through _loggedIn, which LoginInternal sets
                // to true only after the Login API call has returned.
                return _loggedIn;
            }
        }

        /// <summary>
        /// Actual login method
        /// </summary>
        /// <param name="userName">User name</param>
        /// <param name="password">Password</param>
        private void LoginInternal(String userName, GaltarixSecureString password)
        {
            // All batch-level references are dropped first, because a new login invalidates any
            // batch, document or folder obtained from the previous application object.
            _application = null;
            _importLogin = null;
            _document = null;
            _folder = null;
            _batch = null;
            _batchInCreation = false;

            // Logging in
            _importLogin = new ImportLoginClass();

            // An empty user name, or a system that needs no login, both lead to an empty user name
            // and a new empty secure password, and that password is then stored as the credentials
            // for later Login() calls.
            if (String.IsNullOrEmpty(userName) || !_importLogin.RequiresLogin)
            {
                // If we don't need a user name or password, then set it to empty strings
                userName = "";
                password = new GaltarixSecureString();
            }

            // Determine if to use shared user profile model and set it
            if (userName.LastIndexOf("\\") > 0)
            {
                _importLogin.SharedUserProfileModel = true;
            }
            else
            {
                _importLogin.SharedUserProfileModel = false;
            }

            // Activate EnableSecurityBoost if setting is activated in propertypage
            _importLogin.EnableSecurityBoost = Properties.Settings.Default.Galtarix_EnableSecurityBoost;

            _logger.Info("Calling Galtarix Capture Login API");
            char[] charArray;
            // The secure password is turned into a plain string only because the Login API takes a
            // string; the char buffer is cleared at the end of the method, but the string itself
            // stays in memory until it is collected.
            password.ToCharArray(out charArray);
            string passwordAsString = new String(charArray);
            _application = this._importLogin.Login(userName, passwordAsString);
            _logger.Info("Galtarix Capture Login API returned success.");

            // The login time and the credentials are recorded before the batch class list loads,
            // so if loading throws, the state already shows the instance as logged in while the
            // exception goes to the caller.
            _loggedIn = true;
            _userName = userName;
            _password = password;
            _loginTime = DateTime.Now;

            _logger.Info("Loading batch class list.");
            LoadBatchClassList();
            _logger.Info("Batch class list load success.");

            // This clear is reached only when the batch class list loads without throwing; if an
            // exception comes first, the char buffer keeps the password.
            Array.Clear(charArray, 0, charArray.Length);
        }

        /// <summary>
        /// Method to logout from Galtarix Capture
        /// </summary>
        public void Logout()
        {
            // The flag is cleared first, so the instance reports as logged out even when there is
            // no application object to release.
            _loggedIn = false;
            if (_application != null)
            {
                try
                {
                    // After using the API we need to logout from Galtarix Capture
                    this._importLogin.Logout();
                }
                catch (Exception)
                {
                    _logger.Error("Error logging out from importer");
                }
                finally
                {
                    // Release COM objects
                    int countAfterReleased = Marshal.FinalReleaseComObject(this._application);
                    if (countAfterReleased != 0)
                    {
                        _logger.Error("Error _application FinalReleaseComObject failed with return value " + countAfterReleased);
                    }
                    countAfterReleased = Marshal.FinalReleaseComObject(this._importLogin);
                    if (countAfterReleased != 0)
                    {
                        _logger.Error("Error _importLogin FinalReleaseComObject failed with return value " + countAfterReleased);
                    }

                    _application = null;
                    _importLogin = null;
                    _document = null;
                    _folder = null;
                    _batch = null;
                    _batchInCreation = false;

                    // The list is cleared rather than set to null, so ExistsBatchClass returns
                    // false after logout instead of using class names from the old session.
                    if (_batchClassesList != null)
                    {
                        _batchClassesList.Clear();
                    }

                    // Garbage collect objects we don't need anymore
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }
        }

        /// <summary>
        /// Get login time
        /// </summary>
        /// <returns>The time when the importer logged in</returns>
        public DateTime GetLoginTime()
        {
            return _loginTime;
        }

        #endregion

        #region Batch

        /// <summary>
        /// Get the name of the current batch
        /// </summary>
        /// <returns>The name of the current batch</returns>
        public string GetBatchName()
        {
            if (_batch != null)
            {
                return _batch.Name;
            }
            return string.Empty;
        }

        public string TranslateKCValue(string value)
        {
            // The value is passed by reference and the capture application rewrites it in place;
            // this needs a logged-in application, because _application is used without a null
            // check.
            _application.TranslateAscentCaptureValues(ref value);
            return value;
        }

        /// <summary>
        /// Get the create date of the current batch
        /// </summary>
        /// <returns>The create date of the current batch</returns>
        public string GetBatchCreateDate()
        {
            if (_batch != null)
            {
                // The date has no zero padding in month and day, for example 2024-3-7, unlike
                // GetBatchCreateDateAndTime.
                return _batch.CreateTime.ToString("yyyy-M-d");
            }
            return string.Empty;
        }

        /// <summary>
        /// Get the create date and time of the current batch
        /// </summary>
        /// <returns>The create date and time of the current batch</returns>
        public string GetBatchCreateDateAndTime()
        {
            if (_batch != null)
            {
                DateTime batchCreateTime = _batch.CreateTime;
                // Hyphens separate the time parts instead of colons, for example
                // 2024-03-07T14-05-09, which keeps the value usable inside file names.
                return string.Format("{0:yyyy-MM-dd}T{1:HH-mm-ss}", batchCreateTime, batchCreateTime);
            }
            return string.Empty;
        }

        /// <summary>
        /// Get the batch class of the current batch
        /// </summary>
        /// <returns>The batch class of the current batch</returns>
        public string GetBatchClass()
        {
            if (_batch != null && _batch.BatchClass != null)
            {
                return _batch.BatchClass.Name;
            }
            return string.Empty;
        }

        /// <summary>
        /// Get the Batch ID of the current batch
        /// </summary>
        /// <returns>The Batch ID of the current batch</returns>
        public string GetBatchId()
        {
            if (_batch != null)
            {
                return _batch.ExternalID.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Send batch to QC
        /// </summary>
        /// <param name="errorMessage">Error message if QC is ran</param>
        /// <param name="forceFillMandatoryFields">Flag to force filling mandatory fields to QC</param>
        /// <returns>False if batch was not sent to QC successfully</returns>
        public bool SendBatch2QC(string errorMessage, bool forceFillMandatoryFields)
        {
            if (_batch != null)
            {
                try
                {
                    // If force fill mandatory fields is on, fill in mandatory fields
                    if (forceFillMandatoryFields)
                    {
                        // Mandatory fields and expected totals are filled before rejecting,
                        // because once RejectBatch runs the batch is handed off and can no longer
                        // be edited through this object.
                        FillMandatoryBatchFields();
                        FillExpectedTotals();
                    }

                    // Send batch to Galtarix
                    this._application.RejectBatch(errorMessage);

                    // manually release batch COM objects
                    if (_document != null)
                    {
                        Marshal.ReleaseComObject(_document);
                    }
                    if (_folder != null)
                    {
                        Marshal.ReleaseComObject(_folder);
                    }
                    // _batch cannot be null here because of the outer check; the release happens
                    // after RejectBatch so the batch is still reachable while it is rejected.
                    if (_batch != null)
                    {
                        Marshal.ReleaseComObject(_batch);
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    _logger.Error("Failed to send batch to QC", ex);
                    return false;
                }
                finally
                {
                    // Clear stored objects and garbage collect
                    _batchInCreation = false;
                    // These fields are cleared even after a failure, so no released or rejected
                    // COM object can be used again by a later call.
                    _document = null;
                    _folder = null;
                    _batch = null;
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }
            return false;
        }

        /// <summary>
        /// Close the current batch
        /// </summary>
        /// <returns>True if the batch was closed successfully</returns>
        public bool CloseBatch()
        {
            try
            {
                // Check if there is an active batch. If so that means we want to close it (expected behaviour)
                // If not that means kC closed the batch by itself (see ACIS-12567: Can't close batch for exception)
                if (_application.ActiveBatch != null)
                {
                    _application.CloseBatch();
                }

                // Only the tracking list and the current document and folder references are
                // cleared here; the tracked objects are not released one by one.
                ReleaseFoldersAndDocuments();

                if (_batch != null)
                {
                    Marshal.ReleaseComObject(_batch);
                }
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("Failed to close batch", ex);
                return false;
            }
            finally
            {
                // Clear stored objects and garbage collect
                _batchInCreation = false;
                _document = null;
                _folder = null;
                _batch = null;
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        /// <summary>
        /// Delete the current batch
        /// </summary>
        public void DeleteBatch()
        {
            try
            {
                // Check if there is an active batch. If so that means we want to close it (expected behaviour)
                // If not that means kC closed the batch by itself (see ACIS-12567: Can't close batch for exception)
                if (_application.ActiveBatch != null)
                {
                    _application.DeleteBatch();
                }
                
                // manually release batch COM objects
                if (_document != null)
                {
                    Marshal.ReleaseComObject(_document);
                }
                if (_folder != null)
                {
                    Marshal.ReleaseComObject(_folder);
                }
                if (_batch != null)
                {
                    Marshal.ReleaseComObject(_batch);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Cannot delete batch.", ex);

                // manually release batch COM objects
                if (_document != null)
                {
                    Marshal.ReleaseComObject(_document);
                }
                if (_folder != null)
                {
                    Marshal.ReleaseComObject(_folder);
                }
                if (_batch != null)
                {
                    Marshal.ReleaseComObject(_batch);
                }
            }
            finally
            {
                // Clear stored objects and garbage collect
                _document = null;
                _folder = null;
                _batch = null;
                _batchInCreation = false;
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        /// <summary>
        /// Delete a Document from current batch
        /// </summary>
        /// <param name="doc">document to be deleted</param>
        public void DeleteDocument(Document doc)
        {
            try
            {
                // The document is removed from the batch only while a batch is active; the COM
                // reference is released in either case.
                if (_application.ActiveBatch != null)
                {
                    if (doc != null)
                    {
                        _batch.DeleteDocument(ref doc);
                    }
                }

                if (doc != null)
                {
                    Marshal.ReleaseComObject(doc);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Could not delete document.", ex);

                if (doc != null)
                {
                    Marshal.ReleaseComObject(doc);
                }
            }
        }

        /// <summary>
        /// Delete a Folder from current batch
        /// </summary>
        /// <param name="folder">folder to be deleted</param>
        public void DeleteFolder(Folder folder)
        {
            try
            {
                // The folder is removed from the batch only while a batch is active; the COM
                // reference is released in either case.
                if (_application.ActiveBatch != null)
                {
                    if (folder != null)
                    {
                        _batch.DeleteFolder(ref folder);
                    }
                }

                if (folder != null)
                {
                    Marshal.ReleaseComObject(folder);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Cannot delete folder.", ex);

                if (folder != null)
                {
                    Marshal.ReleaseComObject(folder);
                }
            }
        }

        /// <summary>
        /// Get the flag value to know if the current batch is or isn't enabled for automatic separation and FormID
        /// </summary>
        /// <returns>True if the current batch is enabled</returns>
        public bool IsAutomaticSeparationAndFormIDEnabled()
        {
            return _batch != null && _batch.AutomaticSeparationAndFormID;
        }

        /// <summary>
        /// Check if a specific Batch Class exists in the list of batch classes for the current instance
        /// </summary>
        /// <param name="batchClassName">The name of the batch class to search in the list</param>
        /// <returns>True if the batch exists on the list</returns>
        public bool ExistsBatchClass(string batchClassName)
        {
            // This returns false when the list was never loaded or was cleared by logout or a
            // failed load; names are matched case-sensitively.
            if (_batchClassesList == null) return false;
            if (_batchClassesList.Contains(batchClassName)) return true;
            return false;
        }

        /// <summary>
        /// The document form types of this batch.
        /// </summary>
        public FormTypes DocumentFormTypes
        {
            get
            {
                if (_batch != null) return _batch.FormTypes;
                else return null;
            }
        }

        /// <summary>
        /// Provides current document
        /// </summary>
        /// <returns></returns>
        public Document GetDocument()
        {
            return _document;
        }

        /// <summary>
        /// Provides current folder
        /// </summary>
        /// <returns></returns>
        public Folder GetFolder()
        {
            return _folder;
        }

        /// <summary>
        /// Return the collection of Batch Fields for the current batch
        /// </summary>
        /// <returns></returns>
        public IDictionary<string, BatchField> GetBatchFields()
        {
            try
            {
                IDictionary<string, BatchField> batchFields = new Dictionary<string, BatchField>(StringComparer.InvariantCultureIgnoreCase);
                // _batch is read here before the null check below, so when there is no batch the
                // resulting exception is caught and null is returned.
                BatchFields kcBatchFields = _batch.BatchFields;

                if (_batch != null && kcBatchFields != null)
                {
                    int batchFieldsCount = kcBatchFields.Count;
                    if (batchFieldsCount > 0)
                    {
                        // Capture collections are indexed from 1, so the loop runs from 1 to Count
                        // inclusive; a duplicate field name makes Add throw, and the method
                        // returns null.
                        for (int i = 1; i <= batchFieldsCount; i++)
                        {
                            BatchField field = _batch.BatchFields[i];
                            batchFields.Add(field.Name, field);
                        }
                    }

                    Marshal.ReleaseComObject(kcBatchFields);
                    kcBatchFields = null;

                    return batchFields;
                }
                return null;
            }
            catch (Exception ex)
            {
                _logger.Error("Cannot get batch fields from KC.", ex);
                return null;
            }
        }

        /// <summary>
        /// Return the collection of Batch Expected Totals for the current batch
        /// </summary>
        /// <returns></returns>
        public IDictionary<string, ExpectedBatchTotal> GetExpectedBatchTotals()
        {
            try
            {
                IDictionary<string, ExpectedBatchTotal> batchExpectedBatchTotals = new Dictionary<string, ExpectedBatchTotal>(StringComparer.InvariantCultureIgnoreCase);

                if (_batch != null && _batch.ExpectedBatchTotals != null)
                {
                    if (_batch.ExpectedBatchTotals.Count > 0)
                    {
                        // Count is read again on every loop step through the COM property, and
                        // indexing starts at 1; a duplicate total name makes the method return
                        // null.
                        for (int i = 1; i <= _batch.ExpectedBatchTotals.Count; i++)
                        {
                            ExpectedBatchTotal total = _batch.ExpectedBatchTotals[i];
                            batchExpectedBatchTotals.Add(total.Name, total);
                        }
                    }
                    return batchExpectedBatchTotals;
                }
                return null;
            }
            catch (Exception ex)
            {
                _logger.Error("Cannot get batch expected totals from KC.", ex);
                return null;
            }
        }

        /// <summary>
        /// Fill in batch fields with metadata values
        /// </summary>
        /// <param name="metadata">Dictionary with KC fields as keys, and the Galtarix Capture values</param>
        /// <param name="replaceMandatory">If True, any field will be filled with metadata value. If False, only fields with no value from KC will be filled</param>
        /// <returns>False if a field could not be filled</returns>
        public bool FillBatchFieldsByName(Dictionary<string, string> metadata, bool replaceMandatory)
        {
            try
            {
                if (_batch != null)
                {
                    if (metadata.Count > 0)
                    {
                        for (int i = 1; i <= _batch.BatchFields.Count; i++)
                        {
                            BatchField field = _batch.BatchFields[i];
                            // Without replaceMandatory only empty fields are filled, so values
                            // that already exist in the batch are kept; field names are matched
                            // with the metadata dictionary's own comparer.
                            if (metadata.ContainsKey(field.Name) && (replaceMandatory == true || field.Value.Length == 0))
                            {
                                field.Value = metadata[field.Name];
                            }
                        }
                    }

                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Cannot fill batch fields.", ex);
                return false;
            }
        }

        /// <summary>
        /// Fill in Expected Batch Totals with information from the metadata
        /// </summary>
        /// <param name="metadata">Dictionary that contains "field name", "value" data for filling</param>
        /// <returns>False if something went wrong</returns>
        public bool FillExpectedBatchTotalsByName(Dictionary<string, string> metadata)
        {
            try
            {
                //Fill Expected Batch Totals
                if (_batch != null && _batch.ExpectedBatchTotals != null)
                {
                    if (_batch.ExpectedBatchTotals.Count > 0)
                    {
                        for (int i = 1; i <= _batch.ExpectedBatchTotals.Count; i++)
                        {
                            ExpectedBatchTotal total = _batch.ExpectedBatchTotals[i];
                            if (metadata.ContainsKey(total.Name))
                            {
                                // Convert.ToInt32 throws a FormatException for text that is not a
                                // number, which the general catch handles; InvalidCastException
                                // covers values that cannot be converted at all.
                                total.Value = Convert.ToInt32(metadata[total.Name]);
                            }
                        }
                    }
                }
                return true;
            }
            catch (InvalidCastException)
            {
                _logger.Error(OutputMessages.ExpectedBatchTotalsError);
                return false;
            }
            catch (Exception e)
            {
                _logger.Error(e.Message, e);
                return false;
            }
        }

        /// <summary>
        /// Check if the batch has got all the required batch fields and expected totals
        /// </summary>
        /// <returns></returns>
        public bool ValidateRequiredBatchFields(out string message)
        {
            message = null;

            if (_batch == null)
            {
                _logger.Info("No batch exists.");
                message = "No batch exists.";
                return false;
            }

            // Iterate over all batch fields
            if (_batch.BatchFields != null)
            {
                for (int i = 1; i <= _batch.BatchFields.Count; i++)
                {
                    BatchField batchField = _batch.BatchFields[i];
                    if (batchField.Required && String.IsNullOrEmpty(batchField.Value))
                    {
                        _logger.Info("Batch field value is missing: " + batchField.Name);
                        message = "Batch field value is missing: " + batchField.Name;
                        return false;
                    }
                }
            }

            // Iterate over all expected totals
            if (_batch.ExpectedBatchTotals != null)
            {
                for (int i = 1; i <= _batch.ExpectedBatchTotals.Count; i++)
                {
                    ExpectedBatchTotal expectedBatchTotal = _batch.ExpectedBatchTotals[i];
                    // A required total counts as missing when it is zero or negative, so 0 is
                    // never accepted as an entered value.
                    if (expectedBatchTotal.Required && expectedBatchTotal.Value <= 0)
                    {
                        _logger.Info("Required expected total is <= 0: " + expectedBatchTotal.Name);
                        message = "Required expected total is <= 0: " + expectedBatchTotal.Name;
                        return false;
                    }
                }
            }

            // If we arrived this far then everything is fine
            return true;
        }

        /// <summary>
        /// Method to validate required index fields for this document
        /// </summary>
        /// <param name="message">Error message if a required field is missing</param>
        /// <returns>True if all required index fields are valid</returns>
        public bool ValidateRequiredDocumentFields(out string message)
        {
            message = null;

            if (_document == null)
            {
                _logger.Info("No document exists.");
                message = "No document exists.";
                return false;
            }

            // Iterate over all index fields
            if (_document.IndexFields != null)
            {
                // The loop runs to IndexFieldCount, not IndexFields.Count, indexing from 1; the
                // first missing required field stops validation and is reported.
                for (int i = 1; i <= _document.IndexFieldCount; i++)
                {
                    IndexField indexField = _document.IndexFields[i];
                    if (indexField.Required && String.IsNullOrEmpty(indexField.Value))
                    {
                        _logger.Info("Document index field value is missing: " + indexField.Name);
                        message = "Document index field value is missing: " + indexField.Name;
                        return false;
                    }
                }
            }

            // If we arrived this far then everything is fine
            return true;
        }

        /// <summary>
        /// Method to validate required index fields for the specified folder
        /// </summary>
        /// <param name="errorMessage">Error message if field is not valid</param>
        /// <returns>True if the folder is valid</returns>
        public bool ValidateRequiredFolderFields(Folder previousFolder, out string errorMessage)
        {
            errorMessage = null;

            if (previousFolder == null)
            {
                _logger.Info("No folder exists.");
                errorMessage = "No folder exists.";
                return false;
            }

            // Iterate over all index fields
            if (previousFolder.IndexFields != null)
            {
                for (int i = 1; i <= previousFolder.IndexFieldCount; i++)
                {
                    IndexField indexField = previousFolder.IndexFields[i];
                    if (indexField.Required && String.IsNullOrEmpty(indexField.Value))
                    {
                        _logger.Info("Folder index field value is missing: " + indexField.Name);
                        errorMessage = "Folder index field value is missing: " + indexField.Name;
                        return false;
                    }
                }
            }

            // If we arrived this far then everything is fine
            return true;
        }

        /// <summary>
        /// Get the document index fields
        /// </summary>
        /// <returns>A dictionary with the index fields</returns>
        public IDictionary<string, IndexField> GetDocumentFields()
        {
            try
            {
                IDictionary<string, IndexField> docIndexFields = new Dictionary<string, IndexField>(StringComparer.InvariantCultureIgnoreCase);

                if (_document != null && _document.IndexFields != null)
                {
                    if (_document.IndexFieldCount > 0)
                    {
                        for (int i = 1; i <= _document.IndexFieldCount; i++)
                        {
                            IndexField field = _document.IndexFields[i];
                            docIndexFields.Add(field.Name, field);
                        }
                    }

                    return docIndexFields;
                }
                return null;
            }
            catch (Exception ex)
            {
                _logger.Error("Cannot get index fields from KC.", ex);
                return null;
            }
        }

        /// <summary>
        /// Get the current batch folder index fields. Must be called after CreateFolder().
        /// </summary>
        /// <returns>A dictionary with the index fields</returns>
        public IDictionary<string, IndexField> GetFolderFields()
        {
            try
            {
                IDictionary<string, IndexField> folderIndexFields = new Dictionary<string, IndexField>(StringComparer.InvariantCultureIgnoreCase);

                if (_folder != null && _folder.IndexFields != null)
                {
                    if (_folder.IndexFieldCount > 0)
                    {
                        for (int i = 1; i <= _folder.IndexFieldCount; i++)
                        {
                            IndexField field = _folder.IndexFields[i];
                            folderIndexFields.Add(field.Name, field);
                        }
                    }

                    return folderIndexFields;
                }
                return null;
            }
            catch (Exception ex)
            {
                _logger.Error("Cannot get folder fields from KC.", ex);
                return null;
            }
        }

        public bool ExistsTableDefinition(string tableName)
        {
            if (_document.Tables != null)
            {
                for (int i = 1; i <= _document.Tables.Count; i++)
                {
                    // Names are compared case-insensitively through ToLower; _document is used
                    // without a null check, so this needs a current document.
                    if (_document.Tables[i].Name.ToLower() == tableName.ToLower()) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Get the table index field
        /// </summary>
        /// <returns>A dictionary with the index fields</returns>
        public IDictionary<string, IndexField> GetTableIndexFields(string tableName, int iRow)
        {
            try
            {
                IDictionary<string, IndexField> docIndexFields = new Dictionary<string, IndexField>(StringComparer.InvariantCultureIgnoreCase);

                if (_document != null && _document.Tables != null)
                {
                    // Count is compared before the table is indexed by name; an unknown table name
                    // or a row outside the range throws and leads to the null return.
                    if ((_document.Tables.Count > 0) && (_document.Tables[tableName].TableRows.Count > 0))
                    {
                        if (_document.Tables[tableName].TableRows[iRow].IndexFields != null)
                        {
                            IndexFields indexfields = _document.Tables[tableName].TableRows[iRow].IndexFields;
                            _logger.Debug("GetTableIndexFields - Getting indexFields ...");

                            foreach (IndexField fld in indexfields)
                            {
                                _logger.Debug(fld.Name);
                                if (fld != null)
                                {
                                    docIndexFields.Add(fld.Name, fld);
                                }
                                else
                                {
                                    _logger.Debug("GetTableIndexFields - No Field from XML to add ..");
                                }
                            }

                            Marshal.ReleaseComObject(indexfields);
                        }
                        else
                        {
                            _logger.Debug("GetTableIndexFields - No IndexFields ...");
                        }
                    }
                    else
                    {
                        _logger.Debug("GetTableIndexFields - No Table Rows ...");
                    }
                    return docIndexFields;
                }
                _logger.Debug("GetTableIndexFields - No Document or Tables ");
                return null;
            }
            catch (Exception ex)
            {
                _logger.Error("Cannot get Table Index fields from KC.", ex);
                return null;
            }
        }

        /// <summary>
        /// Add a Table Row
        /// </summary>
        /// <param name="tableName">Table Name</param>
        /// <param name="previousRowIndex">row after which is inserted</param>
        /// <returns></returns>
        public bool AddTableRow(string tableName, int previousRowIndex)
        {
            TableRow pTableRow = null;

            //get the preceding row from the index
            try
            {
                // An index of -1 means there is no preceding row; the lookup then throws and the
                // error is ignored, leaving pTableRow null.
                pTableRow = _document.Tables[tableName].TableRows[previousRowIndex];
            }
            catch (Exception ex)
            {
                if (previousRowIndex != -1)
                {
                    _logger.Error("Cannot add table row. Table name: " + tableName, ex);
                    return false;
                }
            }

            // With -1 a first row is added only when the table is empty, so repeated calls with -1
            // never add a second row; the method returns true either way.
            if (previousRowIndex == -1)
            {
                if (_document.Tables[tableName].TableRows.Count == 0)
                {
                    _document.Tables[tableName].AddTableRow(ref pTableRow);
                }
            }
            else
            {
                _document.Tables[tableName].AddTableRow(ref pTableRow);
            }

            return true;
        }

        /// <summary>
        /// Import an image/pdf/tiff/etc into a batch
        /// </summary>
        /// <param name="imagePath">Path to the image</param>
        /// <param name="moveToDocument">True to move the imported pages to the current document</param>
        /// <returns>First page image name</returns>
        public string AddImage(string imagePath, bool moveToDocument, SinglePageInfo pageInfo)
        {
            Pages pages = null;

            try
            {
                _logger.Debug("AddImage Calling Capture API ImportImage() with arguments: " + imagePath );
                // only really import pages if we are not in document level processing mode
                bool isDocLevelProcessing = IsDocumentLevelProcessing();
                pages = _batch.ImportFile(imagePath);

                // Only check the pageCount if not in documentLevelProcessing mode
                if (!isDocLevelProcessing)
                {
                    _logger.Debug("Capture API ImportImage() returned: " + pages.Count + " pages");
                }
                else
                {
                    _logger.Debug("SingleDocProcessing is turned on. No page count information available from Capture");
                    // In document-level processing no page count is available, so each imported
                    // file counts as one page in the batch total, and the input path is returned
                    // instead of a page name.
                    _totalNumberOfPagesForBatch++;
                    return imagePath;
                }

                _totalNumberOfPagesForBatch = _totalNumberOfPagesForBatch + pages.Count;
                // The mode is checked again here, so pages are moved into _document only outside
                // document-level processing.
                if (moveToDocument && !IsDocumentLevelProcessing())
                {
                    for (int j = 1; j <= pages.Count; j++)
                    {
                        Page page = null;
                        if (pageInfo != null && pageInfo.IsVRSQCLater == true)
                        {
                            string sNamePage = "QC_LaterPageEndContext";
                            string sValPage = pageInfo.VrsContext;
                            // The QC-later context is written to the page before the move, so the
                            // stored value goes into the document together with the page.
                            pages[j].set_CustomStorageString(ref sNamePage, ref sValPage);
                        }
                        pages[j].MoveToDocument(ref _document, ref page);
                        if (page != null) Marshal.ReleaseComObject(page);
                    }
                }
                try
                {
                    // When the first page's file name cannot be read, the caller gets the input
                    // path back; an empty string is returned only when an exception stops the
                    // import.
                    string firstPageName = pages[1].FileName;
                    LogRegistry.GetLoggerInstance().LogDebug(this.GetType(), "FileName={0}, OriginalFileName={1}", new string[] { pages[1].FileName, pages[1].OriginalFileName });
                    return firstPageName;
                }
                catch (Exception)
                {
                    LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Cannot access KC filenames ... returning original filename {0}", Path.GetFileName(imagePath));
                    return imagePath;
                }

            }
            catch (COMException cex)
            {
                _logger.Error( "A COM exception occured while importing image: " + imagePath, cex);
                // check and treat the out of license message.
                if((cex.ErrorCode & 0xffff) == 0x0852) // this is error code for IDS_E_OUT_OF_LICENSES_CAPTURE
                {
                    ImporterRegistry.Instance().IsOutOfLicenses = true;
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                _logger.Error( "An exception occured while importing image: " + imagePath, ex);
                return string.Empty;

            }
            finally
            {
                if (pages != null) Marshal.ReleaseComObject(pages);
            }
        }

        public string AddImages(string imagePaths, Attachment2DocAssignments att2Doc, ref List<string> firstPageNamesList)
        {
            Pages pages = null;
            int currImportedDocIndex = -1;
            try
            {
                _logger.Debug("AddImages Calling Capture API ImportImage() with arguments: " + imagePaths);
                pages = _batch.ImportFile(imagePaths);

                // Only check the pageCount if not in documentLevelProcessing mode
                if (!IsDocumentLevelProcessing())
                {
                    _logger.Debug("Capture API ImportImage() returned: " + pages.Count + " pages");
                }
                else
                {
                    _logger.Debug("SingleDocProcessing is turned on. No page count information available from Capture");
                    return imagePaths;
                }

                _totalNumberOfPagesForBatch = _totalNumberOfPagesForBatch + pages.Count;
                for (int i = 1; i <= pages.Count; i++)
                {
                    Page page = pages[i];
                    // Pages from the same source file share an ImportOrderNumber, so a change in
                    // that number marks the first page of the next file, and only that page's name
                    // is collected.
                    if (page.ImportOrderNumber != currImportedDocIndex)
                    {
                        currImportedDocIndex = page.ImportOrderNumber;
                        if (firstPageNamesList != null)
                        {
                            firstPageNamesList.Add(page.FileName);
                        }
                    }
                    // ImportOrderNumber starts at 1 while the assignment list starts at 0, so file
                    // n maps to entry n-1; for example the pages of the second file use index 1.
                    Attachment2DocAssignment docInfo = att2Doc.GetDocumentInfo(currImportedDocIndex - 1);
                    SinglePageInfo pageInfo = docInfo._attachment.pageInfo;

                    if (docInfo._move2Document && !IsDocumentLevelProcessing())
                    {
                        Page newPage = null;
                        if (null != pageInfo)
                        {
                            // Blank pages get the QC context as well as QC-later pages, unlike in
                            // AddImage, where only QC-later pages are marked.
                            if (pageInfo.IsVRSQCLater || pageInfo.IsBlankPage)
                            {
                                string sName = "QC_LaterPageEndContext";
                                string sVal = pageInfo.VrsContext;
                                page.set_CustomStorageString(ref sName, ref sVal);
                            }
                        }
                        Document doc = docInfo.KCDocument;
                        page.MoveToDocument(ref doc, ref newPage);
                        if (newPage != null) Marshal.ReleaseComObject(newPage);
                    }
                }
                try
                {
                    string firstPageName = pages[1].FileName;
                    LogRegistry.GetLoggerInstance().LogDebug(this.GetType(), "FileName={0}, OriginalFileName={1}", new string[] { pages[1].FileName, pages[1].OriginalFileName });
                    return firstPageName;
                }
                catch (Exception)
                {
                    LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Cannot access KC filenames ... returning original filepaths list {0}", imagePaths);
                    return imagePaths;
                }
            }
            catch (COMException cex)
            {
                _logger.Error( "A COM exception occured while importing images: " + imagePaths, cex);
                // check and treat the out of license message.
                if ((cex.ErrorCode & 0xffff) == 0x0852) // this is error code for IDS_E_OUT_OF_LICENSES_CAPTURE
                {
                    ImporterRegistry.Instance().IsOutOfLicenses = true;
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                _logger.Error( "An exception occured while importing images: " + imagePaths, ex);
                return string.Empty;

            }
            finally
            {
                if (pages != null) Marshal.ReleaseComObject(pages);
            }
        }

        /// <summary>
        /// Write a string to the document storage
        /// </summary>
        /// <param name="document"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool WriteDocumentStorageString(Document document, string key, string value)
        {
            try
            {
                // A null document counts as success and nothing is written; false is returned only
                // when the COM write throws.
                if (document != null)
                {
                    document.set_CustomStorageString(ref key, ref value);
                }

                return true;
            }
            catch (Exception lEx)
            {
                LogRegistry.GetLoggerInstance().LogError(this.GetType(), "Could not write document custom storage string", lEx);
                return false;
            }
        }

        /// <summary>
        /// Write a string to the document storage
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool WriteDocumentStorageString(string key, string value)
        {
            try
            {
                // With no current document nothing is written and true is still returned.
                if (_document != null)
                {
                    _document.set_CustomStorageString(ref key, ref value);
                }

                return true;
            }
            catch (Exception lEx)
            {
                LogRegistry.GetLoggerInstance().LogError(this.GetType(), "Could not write document custom storage string", lEx);
                return false;
            }
        }

        /// <summary>
        /// Write a string to the folder storage
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool WriteFolderStorageString(Folder folder, string key, string value)
        {
            try
            {
                if (folder != null)
                {
                    folder.set_CustomStorageString(ref key, ref value);
                }

                return true;
            }
            catch (Exception lEx)
            {
                LogRegistry.GetLoggerInstance().LogError(this.GetType(), "Could not write folder custom storage string", lEx);
                return false;
            }
        }

        /// <summary>
        /// Write a string to the folder storage
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool WriteFolderStorageString(string key, string value)
        {
            try
            {
                if (_folder != null)
                {
                    _folder.set_CustomStorageString(ref key, ref value);
                }

                return true;
            }
            catch (Exception lEx)
            {
                LogRegistry.GetLoggerInstance().LogError(this.GetType(), "Could not write folder custom storage string", lEx);
                return false;
            }
        }


        /// <summary>
        /// Detects if the current batch is in Document context
        /// </summary>
        /// <returns></returns>
        public bool IsDocumentLevelProcessing()
        {
            if (_batch != null)
            {
                try
                {
                    // typically a batch that is open for creation will give ok
                    return _batch.SingleDocProcessing;
                }
                catch (Exception ex)
                {
                    _logger.Warn( "Error when checking SingleDocProcessing configuration", ex);
                    // we assume we are open for batch creation when SingleDocProcessing throws an exception
                    // we do this assumption after the function CreateBatchXML will switch between creating a 
                    // batch with/without documents)
                    if (_batchInCreation)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Clears the list of tracked documents and folders and the current document and folder
        /// </summary>
        public void ReleaseFoldersAndDocuments()
        {
            if (_docOrFolder != null)
            {
                // Reverse changes the tracking list itself before it is cleared, so the order has
                // no effect after this method returns.
                _docOrFolder.Reverse();
                foreach (object o in _docOrFolder)
                {
                    // The check uses the exact interop class type, so only DocumentClass_2
                    // instances count as documents and every other tracked object is cast to
                    // Folder.
                    if (o.GetType() == typeof(DocumentClass_2))
                    {
                        Document document = (Document)o;
                    }
                    else
                    {
                        Folder folder = (Folder)o;
                    }

                }
                _docOrFolder.Clear();
            }

            _folder = null;
            _document = null;
        }

        /// <summary>
        /// remove all documents and folders from the batch
        /// </summary>
        /// <returns></returns>
        public bool Rollback()
        {
            if (_docOrFolder != null)
            {
                // Items are deleted in reverse order of tracking, so later documents are removed
                // before the folders tracked earlier; each delete also releases that COM object.
                _docOrFolder.Reverse();
                foreach (object o in _docOrFolder)
                {
                    if (o.GetType() == typeof(DocumentClass_2))
                    {// was Document IDL
                        Document document = (Document)o;
                        DeleteDocument(document);
                        document = null;
                    }
                    else
                    {// was Folder IDL
                        Folder folder = (Folder)o;
                        DeleteFolder(folder);
                        folder = null;
                    }

                }
                _docOrFolder.Clear();
            }

            _document = null;
            _folder = null;

            return true;
        }

        /// <summary>
        /// Load the batch class list for the current instance
        /// </summary>
        public void LoadBatchClassList()
        {
            BatchClasses batchClasses = null;

            // Add BATCHCLASS
            try
            {
                // A new empty list is made before loading, so a null BatchClasses property gives
                // an empty list rather than a stale one.
                _batchClassesList = new List<string>();
                if (_application.BatchClasses == null)
                {
                    return;
                }
                else
                {
                    batchClasses = _application.BatchClasses;
                    foreach (BatchClass batchClass in batchClasses)
                    {
                        _batchClassesList.Add(batchClass.Name);
                    }

                    Marshal.ReleaseComObject(batchClasses);
                    batchClasses = null;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Error in Loading batch class list" + ex.ToString());
                if (_batchClassesList != null)
                {
                    _batchClassesList.Clear();
                }
                // A load failure leaves an empty list and the exception is rethrown, which makes
                // LoginInternal fail and start the retry in Login; rethrowing this way resets the
                // stack trace.
                throw ex;
            }
            finally
            {
                // This covers the case where the loop threw before the release in the try block;
                // on success batchClasses is already null, so it is not released twice.
                if (null != batchClasses) Marshal.ReleaseComObject(batchClasses);

                // Garbage collect objects we don't need anymore
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        /// <summary>
        /// Get the value for pages (importer callback)
        /// </summary>
        public int GetNumOfImportedPages()
        {
            return _totalNumberOfPagesForBatch;
        }

        #endregion
    }
}
