/*
 * Wraps one shared published-metadata object, created from XML, behind static lookups for users,
 * batch classes, document and folder classes, index fields and field types. Every lookup goes
 * through the Metadata property. That property reads the server path from the registry and calls
 * RefreshData on each access, using the flag set by SetForceRefresh, so retry, timeout and refresh
 * settings must be applied before the lookups they should affect. Name matches ignore case and
 * return the first hit. Several results fall back to empty arrays or null instead of nulls or
 * thrown errors.
 */
using Galtarix.ACFaxShare.ACPublishedMetadata;
using Galtarix.ACFaxShare.AscentCaptureData;
using Microsoft.Win32;
using System;
using System.ServiceProcess;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    public sealed class ACMetadataWrapper
    {
        /// <summary>
        /// The text "1" counts as enabled for the user-profile setting, as does "true" in any
        /// casing.
        /// </summary>
        const string cm_strTrue = "1";
        const string cm_strFalse = "0";
        const int cm_nFixedPagedMethod = 2;
        const int cm_nPatchCodeSeparationMethod = 3;
        const int cm_nBarCodeSeparationMethod = 6;
        const int cm_nGaltarixSeparationMethod = 4;

        /// <summary>
        /// Created once when the type initializes and reused afterwards; SetRetries configures this
        /// instance, so its settings carry into every later refresh.
        /// </summary>
        static readonly IPublishedMetadata m_oMeta = IPublishedMetadataFactory.GetIPublishedMetadataViaXML();

        /// <summary>
        /// Returns strDefault when the key is missing or the value resolves to null; a stored value
        /// that is not a string makes the cast throw.
        /// </summary>
        internal static string ReadACRegValue(string strName, string strDefault)
        {
            string value = null;

            using (RegistryKey key = Registry.LocalMachine
              .OpenSubKey(@"SOFTWARE\Galtarix Image Products\Ascent Capture\3.0"))
            {
                if (key != null)
                {
                    value = (string)key.GetValue(strName, strDefault);
                }
            }

            return (value != null)
              ? value
              : strDefault;
        }

        /// <summary>
        /// Each access rereads ServerPath, which is null if the registry lacks it, and refreshes
        /// before returning, so every wrapper call pays for a RefreshData call.
        /// </summary>
        private static IPublishedMetadata Metadata
        {
            get
            {
                string ServerPath = ReadACRegValue("ServerPath", null);

                m_oMeta.RefreshData(ServerPath, string.Empty, bForceRefresh);

                return m_oMeta;
            }
        }
        /// <summary>
        /// Stays in effect for all later Metadata accesses until SetForceRefresh changes it again.
        /// </summary>
        static bool bForceRefresh = false;

        /// <summary>
        /// The casts throw InvalidCastException if the metadata object does not implement
        /// ILoadRetryParams.
        /// </summary>
        public static void SetRetries(int retryCount, int milliSeconds)
        {
            ((ILoadRetryParams)m_oMeta).SetRetries(retryCount);
            ((ILoadRetryParams)m_oMeta).SetTimeout(milliSeconds);
        }

        //DE13167 - specify if metadata needs to be refereshed
        public static void SetForceRefresh(bool bForceRefreshflag)
        {
            bForceRefresh = bForceRefreshflag;
        }

        public static bool UserProfileEnabled
        {
            get
            {
                string strVal = Metadata.GetKGlobal().EnableUserProfiles;
                // Normalizes to "True" or "False" before parsing: "1" or "TRUE" gives true, while
                // null, empty, "0" or "yes" gives false.
                strVal = (!string.IsNullOrEmpty(strVal) && (strVal == cm_strTrue || strVal.ToLower() == true.ToString().ToLower())) ? Boolean.TrueString : Boolean.FalseString;
                bool bVal = false;
                Boolean.TryParse(strVal, out bVal);

                return bVal;
            }
        }

        public static User[] GetAllUsers()
        {
            return Metadata.GetAllUsers();
        }

        public static bool IsUserNetworkUser(string strDomainAndUserIn)
        {
            foreach (User oUser in Metadata.GetAllUsers())
            {
                if (((oUser.DomainID + @"\" + oUser.UserID) == strDomainAndUserIn) && (oUser.DomainID != string.Empty))
                {
                    return true;
                }
            }

            return false;
        }

        public static bool IsValidUserPwd(string strUserID, GaltarixSecureString securePassword)
        {
            return Metadata.ValidateUser(strUserID, securePassword.ToStringAndClear());
        }

        public static BatchClassItem[] GetAllBatchClasses()
        {
            BatchClassItem[] batches = Metadata.GetAllPublishedBatchClasses();

            // A null result becomes an empty array so callers can iterate without checking.
            return (batches != null ? batches : new BatchClassItem[0]);
        }

        public static BatchClass GetBatchClass(string strBatchName)
        {
            try
            {
                // Any failure becomes null, including a missing setup or a setup whose
                // BatchClasses array is empty.
                return Metadata.GetPublishedBatchClassSetupByName(strBatchName).BatchClasses[0];
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        public static BatchClassSetup GetBatchClassSetup(string strBatchName)
        {
            try
            {
                return Metadata.GetPublishedBatchClassSetupByName(strBatchName);
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        public static BatchClassItem[] GetAllBatchClassesByUserID(string strUserID)
        {
            BatchClassItem[] batches = Metadata.GetAllPublishedBatchClassesAssignedToUser(strUserID);

            return (batches != null ? batches : new BatchClassItem[0]);
        }

        public static BatchFieldDefinition[] GetBatchFieldDefinitions(BatchClass oBatch)
        {
            if (oBatch != null && oBatch.BatchFieldDefinitions != null)
            {
                // Sorts the BatchClass's own array in place and returns that same instance, so the
                // new order stays on the object.
                System.Array.Sort(oBatch.BatchFieldDefinitions, new BatchFieldComparer());
                return oBatch.BatchFieldDefinitions;
            }

            return new BatchFieldDefinition[0];
        }

        public static DocumentClass[] GetAllDocumentClasses(string strBatchName)
        {
            // Errors from the lookup are not caught here, unlike in GetBatchClassSetup, and the
            // array is returned as stored.
            return Metadata.GetPublishedBatchClassSetupByName(strBatchName).DocumentClasses;
        }

        public static FolderClass[] GetAllFolderClassesByBatchClass(string strBatchClassName)
        {
            return Metadata.GetPublishedBatchClassSetupByName(strBatchClassName).FolderClasses;
        }

        public static DocumentClass GetDocumentClass(string strBatchName, string strDocumentName)
        {
            foreach (DocumentClass oDocument in ACMetadataWrapper.GetAllDocumentClasses(strBatchName))
            {
                // Comparison ignores case; if two classes differ only in case, the first in array
                // order wins.
                if (String.Compare(oDocument.Name, strDocumentName, true) == 0)
                {
                    return oDocument;
                }
            }

            return null;
        }

        public static FolderClass GetFolderClass(string strBatchName, string strFolderName)
        {
            FolderClass[] folderClasses = ACMetadataWrapper.GetAllFolderClassesByBatchClass(strBatchName);

            if (folderClasses != null)
            {
                foreach (FolderClass oFolderClass in folderClasses)
                {
                    if (String.Compare(oFolderClass.Name, strFolderName, true) == 0)
                    {
                        return oFolderClass;
                    }
                }
            }
            return null;
        }

        public static IndexFieldDefinition[] GetAllIndexFieldDefinitions(DocumentClass oDoc)
        {
            // oDoc is dereferenced directly, so it must not be null; as with batch fields, the
            // sort reorders the document's own array.
            if (oDoc.IndexFieldDefinitions != null)
            {
                System.Array.Sort(oDoc.IndexFieldDefinitions, new IndexFieldComparer());
                return oDoc.IndexFieldDefinitions;
            }
            return new IndexFieldDefinition[0];
        }

        public static IndexFieldDefinition[] GetAllFolderFieldDefinitions(FolderClass folder)
        {
            if (folder.IndexFieldDefinitions != null)
            {
                System.Array.Sort(folder.IndexFieldDefinitions, new IndexFieldComparer());
                return folder.IndexFieldDefinitions;
            }
            return new IndexFieldDefinition[0];
        }

        public static FormType[] GetAllFormTypes(DocumentClass oDoc)
        {
            return oDoc.FormTypes;
        }

        public static FieldType GetFieldType(string strFieldTypeName, string strBatchName)
        {
            // Each call fetches the setup again through Metadata, which triggers another refresh.
            FieldType[] fieldTypes = Metadata.GetPublishedBatchClassSetupByName(strBatchName).FieldTypes;

            if (fieldTypes != null)
            {
                foreach (FieldType oFieldType in fieldTypes)
                {
                    if (String.Compare(oFieldType.Name, strFieldTypeName, true) == 0)
                    {
                        return oFieldType;
                    }
                }
            }

            return null;
        }

        public static FieldType GetFieldType(IndexFieldDefinition oIndexField, string strBatchName)
        {
            return GetFieldType(oIndexField.FieldTypeName, strBatchName);
        }

        public static int GetMaxFieldWidth(FieldType oFieldType, bool bContainsFraction)
        {
            int nFieldWidth = 0;
            // A Width that is not numeric leaves the width at 0.
            Int32.TryParse(oFieldType.Width, out nFieldWidth);

            SQLTypeEnum sqlType;
            try
            {
                int nSqlType = 0;
                // A SqlType that cannot be parsed becomes 0 and goes through the switch like any
                // other code.
                Int32.TryParse(oFieldType.SqlType, out nSqlType);

                sqlType = (SQLTypeEnum)nSqlType;
            }
            catch
            {
                return Int32.MaxValue;
            }

            switch (sqlType)
            {
                case SQLTypeEnum.Char:
                case SQLTypeEnum.Integer:
                case SQLTypeEnum.SmallInt:
                case SQLTypeEnum.VarChar:
                    return nFieldWidth;
                case SQLTypeEnum.Numeric:
                case SQLTypeEnum.Decimal:
                case SQLTypeEnum.Float:
                case SQLTypeEnum.Real:
                case SQLTypeEnum.Double:
                    // For fractional numeric types, one character is added: a Decimal of width 10
                    // with bContainsFraction gives 11, and without it gives 10.
                    if (bContainsFraction)
                    {
                        return nFieldWidth + 1;
                    }
                    else
                    {
                        return nFieldWidth;
                    }
                default:
                    // SQL types not listed here get no width limit.
                    return Int32.MaxValue;
            }
        }
    }
}
