/*
 * Wraps one named entry of an ODS zip container together with optional encryption settings. On
 * read, the raw entry bytes are returned unchanged when no crypto is set; otherwise they are
 * decrypted and then inflated. On write, the bytes are deflated and then encrypted, and a crypto
 * object must be assigned first. Both paths demand a password whenever encryption is involved.
 */
namespace Aspose.Cells.Ods
{
    using Aspose.Cells.Encryption;
    using Aspose.Cells.Internal.Porting;
    using Aspose.Cells.Zip;

    class ODSFileEntry
    {
        string mName;
        ODSCrypto mCrypto;
        ZipFile mContainter;

        internal ODSFileEntry(string name, ODSCrypto crypto, ZipFile containter)
        {
            mName = name;
            mCrypto = crypto;
            mContainter = containter;
        }

        internal string Name { get { return mName; } }

        internal ODSCrypto Crypto
        {
            get { return mCrypto; }
            set { mCrypto = value; }
        }
        /// <summary>
        /// The order is decrypt first, then inflate, which is the reverse of EncryptData. A null
        /// password throws only when crypto is set.
        /// </summary>
        internal byte[] DecyptData(string password, bool verify)
        {
            byte[] orgMem = ZipHelper.ReadEntryToArray(mContainter, mName, false);

            if (mCrypto == null) return orgMem;
            if (password == null)
            {
                throw new CellsException(ExceptionType.IncorrectPassword, "Please provide password for the Workbook file.");
            }
            byte[] decpData = mCrypto.Decrypt(orgMem, password, verify);

            byte[] data = PalInDeflate.Inflate(decpData);

            return data;
        }

        internal byte[] Raw()
        {
            return ZipHelper.ReadEntryToArray(mContainter, mName, false);
        }

        internal byte[] EncryptData(string password)
        {
            if (password == null)
            {
                throw new CellsException(ExceptionType.IncorrectPassword, "Need a password to encrypt the file.");
            }

            if (mCrypto == null)
            {
                throw new CellsException(ExceptionType.InvalidOperator, "Please set crypto first.");
            }
            byte[] orgMem = ZipHelper.ReadEntryToArray(mContainter, mName, false);

            byte[] comData;
            // An empty entry with this name gets a fixed two-byte payload instead of the deflate
            // output.
            if (mName == "Configurations2/accelerator/current.xml" && orgMem.Length == 0)
            {
                comData = new byte[] { 3, 0 };
            }
            else
            {
                comData = PalInDeflate.Deflate(orgMem);
            }

            byte[] decpData = mCrypto.Encrypt(comData, password);

            return decpData;
        }

    }
}
