using System;
using System.Collections.Generic;
using Galtarix.AscentCaptureModule;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture
{
    /// <summary>
    /// Batch, folder, document and table field creation of the Capture import wrapper.
    /// </summary>
    public partial class GaltarixCaptureImportWrapper
    {
        /// <summary>
        /// Modes chosen by the command factory before the batch exists; applied to every batch
        /// this wrapper opens and to the batch already open.
        /// </summary>
        private bool _documentLevelProcessing = false;
        private bool _automaticSeparationAndFormID = false;

        public void SetDocumentLevelProcessing(bool enable)
        {
            _documentLevelProcessing = enable;
            if (_batch != null) _batch.SingleDocProcessing = enable;
        }

        public void EnableAutomaticSeparationAndFormID(bool enable)
        {
            _automaticSeparationAndFormID = enable;
            if (_batch != null) _batch.AutomaticSeparationAndFormID = enable;
        }

        /// <summary>
        /// Opens a batch of the batch class, named batchName (empty: the batch class names it).
        /// A batch that is already open is kept; beCreatedNewBatch tells whether a new one was
        /// attempted.
        /// </summary>
        public bool CreateBatch(string batchClassName, string batchName, int priority, ref bool beCreatedNewBatch)
        {
            beCreatedNewBatch = false;
            if (_batch != null && _batchInCreation)
            {
                return true;
            }

            try
            {
                BatchClass batchClass = _application.BatchClasses[batchClassName];
                if (batchClass == null)
                {
                    _logger.Error("Batch class does not exist: " + batchClassName);
                    return false;
                }

                beCreatedNewBatch = true;
                string name = string.IsNullOrEmpty(batchName) ? batchClassName + " " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") : batchName;
                // A priority below 1 (not set) leaves the batch class default.
                _batch = _application.CreateBatch(ref batchClass, name, priority > 0 ? priority : 5);
                _batch.SingleDocProcessing = _documentLevelProcessing;
                _batch.AutomaticSeparationAndFormID = _automaticSeparationAndFormID;
                _batchInCreation = true;
                _totalNumberOfPagesForBatch = 0;
                _docOrFolder.Clear();
                _document = null;
                _folder = null;
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("Cannot create batch of batch class " + batchClassName, ex);
                _batch = null;
                return false;
            }
        }

        public void SetBatchDescription(string description)
        {
            if (_batch != null && !string.IsNullOrEmpty(description))
            {
                _batch.Description = description;
            }
        }

        /// <summary>
        /// Creates a folder of the folder class; with move2Folder it goes into the current folder.
        /// </summary>
        public bool CreateFolder(string folderClassName, bool move2Folder)
        {
            try
            {
                Folder folder = _batch.CreateFolder(move2Folder ? _folder : null, folderClassName);
                _docOrFolder.Add(folder);
                _folder = folder;
                _document = null;
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("Cannot create folder of class " + folderClassName, ex);
                return false;
            }
        }

        /// <summary>
        /// Creates a document of the form type; with move2Folder it goes into the current folder.
        /// </summary>
        public bool CreateDocument(string formTypeName, bool move2Folder)
        {
            try
            {
                Document document = _batch.CreateDocument(move2Folder ? _folder : null, formTypeName);
                _docOrFolder.Add(document);
                _document = document;
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("Cannot create document of form type " + formTypeName, ex);
                return false;
            }
        }

        /// <summary>
        /// Sets a field of row iRow (from 1) of a table of the current document.
        /// </summary>
        public bool SetTableFieldValue(string tableName, int iRow, string fieldName, string value)
        {
            IDictionary<string, IndexField> fields = GetTableIndexFields(tableName, iRow);
            if (fields == null || !fields.ContainsKey(fieldName))
            {
                return false;
            }
            fields[fieldName].Value = value;
            return true;
        }

        /// <summary>
        /// Gives every required batch field that is still empty a value, so the batch can be
        /// handed to quality control, where an operator corrects it.
        /// </summary>
        private void FillMandatoryBatchFields()
        {
            for (int i = 1; i <= _batch.BatchFields.Count; i++)
            {
                BatchField field = _batch.BatchFields[i];
                if (field.Required && string.IsNullOrEmpty(field.Value))
                {
                    field.Value = "-";
                }
            }
        }

        /// <summary>
        /// Sets every required expected total that is not set to the number of imported pages.
        /// </summary>
        private void FillExpectedTotals()
        {
            for (int i = 1; i <= _batch.ExpectedBatchTotals.Count; i++)
            {
                ExpectedBatchTotal total = _batch.ExpectedBatchTotals[i];
                if (total.Required && total.Value <= 0)
                {
                    total.Value = Math.Max(1, _totalNumberOfPagesForBatch);
                }
            }
        }

        private static class OutputMessages
        {
            public const string ExpectedBatchTotalsError = "Expected batch total values must be numbers.";
        }
    }

    /// <summary>
    /// Releases objects of the capture import API that are COM objects; the objects of a managed
    /// import API need no release.
    /// </summary>
    internal static class CaptureObjects
    {
        public static int ReleaseComObject(object o)
        {
            return System.Runtime.InteropServices.Marshal.IsComObject(o) ? System.Runtime.InteropServices.Marshal.ReleaseComObject(o) : 0;
        }

        public static int FinalReleaseComObject(object o)
        {
            return System.Runtime.InteropServices.Marshal.IsComObject(o) ? System.Runtime.InteropServices.Marshal.FinalReleaseComObject(o) : 0;
        }
    }
}
