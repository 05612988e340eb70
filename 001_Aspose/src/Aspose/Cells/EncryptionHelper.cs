/*
 * Opens and writes password-protected workbooks. The version bytes at the start of a compound
 * file's EncryptionInfo stream decide whether Encrypter, Excel2010Decryptor or BIFF12Encrypter
 * checks the password and decrypts the EncryptedPackage stream. When no password is given, or the
 * given one fails, decryption retries with the fixed password "VelvetSweatshop". Encrypt2007
 * builds a new compound file holding EncryptionInfo and EncryptedPackage streams. EncryptODS
 * rewrites an ODS zip with each file encrypted and a regenerated manifest.
 */
using System;
using System.Collections;
using System.IO;
using Aspose.Cells.Encryption;
using Aspose.Cells.Ods;
using Aspose.Cells.Ods.DataInfo;
using Aspose.Cells.Xls;
using Aspose.Cells.Zip;
using Aspose.Ss;
namespace Aspose.Cells
{
    internal class EncryptionHelper
    {
        /// <summary>
        /// Parses EncryptionInfo after its version header: a header size at offset 8 and header
        /// fields from offset 12, then a size-prefixed block with an encrypted key and a verifier
        /// of equal length, four skipped bytes, and an encrypted verifier running to the end.
        /// Returns null when a size points outside the record and throws IncorrectPassword when no
        /// password verifies.
        /// </summary>
        private static System.IO.Stream InternalDecrypt2007(Aspose.Ss.FileSystem fileSystem, byte[] recordData, string pd)
        {
            int start = 8;
            int hashSize = System.BitConverter.ToInt32(recordData, start);
            // The value at offset 20 is passed to BIFF12Encrypter as its third argument.
            uint sckey = System.BitConverter.ToUInt32(recordData, start + 12);
            uint salh_atype = System.BitConverter.ToUInt32(recordData, start + 16);
            uint ehash_type = System.BitConverter.ToUInt32(recordData, start + 20);
            uint bkey_asize = System.BitConverter.ToUInt32(recordData, start + 24);
            // The header starts at offset 12, so adding its size jumps to the next block; e.g. a
            // 140-byte header moves start to 152.
            start = 12 + hashSize;
            if ((start < 0) || (start > recordData.Length))
            {
                return null;
            }
            hashSize = System.BitConverter.ToInt32(recordData, start);
            start += 4;
            // The long cast keeps a huge size from overflowing past the check; both arrays of
            // hashSize bytes must fit inside the record.
            if ((hashSize < 0) || (start + ((long)hashSize * 2) > recordData.Length))
            {
                return null;
            }
            byte[] encryptedKey = new byte[hashSize];
            byte[] verifier = new byte[hashSize];
            System.Array.Copy(recordData, start, encryptedKey, 0, hashSize);
            start += hashSize;
            System.Array.Copy(recordData, start, verifier, 0, hashSize);
            start += hashSize;
            // Four bytes between the verifier and the encrypted verifier are skipped, and
            // everything after them becomes the encrypted verifier.
            start += 4;
            byte[] encryptedVerifier = new byte[recordData.Length - start];
            System.Array.Copy(recordData, start, encryptedVerifier, 0, encryptedVerifier.Length);
            start += hashSize;
            // A null or empty password is replaced by the fixed one; recursive records this only
            // to pick the error message.
            bool recursive = string.IsNullOrEmpty(pd);
            try
            {
                Aspose.Cells.Encryption.BIFF12Encrypter biff12Encrypter = null;
                if (recursive)
                {
                    pd = "VelvetSweatshop";
                }
                biff12Encrypter = new Aspose.Cells.Encryption.BIFF12Encrypter(pd, encryptedKey, (int)sckey);
                if (biff12Encrypter.VerifyPassword(verifier, encryptedVerifier))
                {
                    return biff12Encrypter.DecryptStream(fileSystem.Root.GetStream("EncryptedPackage"));
                }
                else if (pd != "VelvetSweatshop")
                {
                    // A wrong user password is retried with the fixed password, so files protected
                    // only by it still open.
                    biff12Encrypter = new Aspose.Cells.Encryption.BIFF12Encrypter("VelvetSweatshop", encryptedKey, (int)sckey);
                    if (biff12Encrypter.VerifyPassword(verifier, encryptedVerifier))
                    {
                        return biff12Encrypter.DecryptStream(fileSystem.Root.GetStream("EncryptedPackage"));
                    }
                }
                throw new CellsException(ExceptionType.IncorrectPassword, recursive ? "Please provide password for the Workbook file." : "Invalid password.");
            }
            catch
            {
                // Any failure inside the try, including the IncorrectPassword thrown above or a
                // decryption error, is replaced by a new IncorrectPassword whose message depends
                // on whether a password was supplied.
                if (recursive) throw new CellsException(ExceptionType.IncorrectPassword, "Please provide password for the Workbook file.");
                throw new CellsException(ExceptionType.IncorrectPassword, "Invalid password.");
            }
        }
        /// <summary>
        /// Reports whether psw verifies, using the same three layouts as Decrypt2007 but without
        /// the fixed-password retry; a missing EncryptionInfo stream or any exception gives false.
        /// </summary>
        internal static bool ValidatePassword(Aspose.Ss.FileSystem fileSystem, string psw)
        {
            System.IO.MemoryStream encryptionInfo = fileSystem.Root.GetStream("EncryptionInfo");
            if (encryptionInfo == null)
                return false;
            byte[] recordData = new byte[(int)encryptionInfo.Length];
            encryptionInfo.Position = 0;
            encryptionInfo.Read(recordData, 0, recordData.Length);

            try
            {
                // Version bytes at offsets 0 and 2 pick the format: 1 and 1 means three 16-byte
                // arrays at offsets 4, 20 and 36 checked by Encrypter; 4 and 4 means
                // Excel2010Decryptor with the password as UTF-16LE bytes; anything else uses the
                // header layout parsed as in InternalDecrypt2007.
                if (recordData[0] == (byte)1 && recordData[2] == (byte)1)
                {
                    byte[] encryptedKey = new byte[16];
                    System.Array.Copy(recordData, 4, encryptedKey, 0, 16);
                    byte[] keyData = new byte[16];
                    System.Array.Copy(recordData, 20, keyData, 0, 16);
                    byte[] verif = new byte[16];
                    System.Array.Copy(recordData, 36, verif, 0, 16);
                    Encrypter encryptor = new Encrypter((ushort)512);
                    return encryptor.InitAndCheck(psw, encryptedKey, keyData, verif);
                }
                else  if (recordData[0] == (byte)4 && recordData[2] == (byte)4)
                {
                    Aspose.Cells.Encryption.Excel2010Decryptor decryptor = new Aspose.Cells.Encryption.Excel2010Decryptor(fileSystem, recordData, System.Text.Encoding.Unicode.GetBytes(psw));
                    return decryptor.JudgePassword();
                }
                else
                {
                    int start = 8;
                    int hashSize = System.BitConverter.ToInt32(recordData, start);
                    uint sckey = System.BitConverter.ToUInt32(recordData, start + 12);
                    uint Salt_atype = System.BitConverter.ToUInt32(recordData, start + 16);
                    uint ehash_type = System.BitConverter.ToUInt32(recordData, start + 20);
                    uint bkey_asize = System.BitConverter.ToUInt32(recordData, start + 24);
                    start = 12 + hashSize;
                    if ((start < 0) || (start > recordData.Length))
                    {
                        return false;
                    }
                    hashSize = System.BitConverter.ToInt32(recordData, start);
                    start += 4;
                    if ((hashSize < 0) || (start + ((long)hashSize * 2) > recordData.Length))
                    {
                        return false;
                    }
                    byte[] encryptedKey = new byte[hashSize];
                    byte[] verifier = new byte[hashSize];
                    System.Array.Copy(recordData, start, encryptedKey, 0, hashSize);
                    start += hashSize;
                    System.Array.Copy(recordData, start, verifier, 0, hashSize);
                    start += hashSize;
                    start += 4;
                    byte[] encryptedVerifier = new byte[recordData.Length - start];
                    System.Array.Copy(recordData, start, encryptedVerifier, 0, encryptedVerifier.Length);
                    start += hashSize;

                    Aspose.Cells.Encryption.BIFF12Encrypter biff12Encrypter = null;
                    biff12Encrypter = new Aspose.Cells.Encryption.BIFF12Encrypter(psw, encryptedKey, (int)sckey);
                    return biff12Encrypter.VerifyPassword(verifier, encryptedVerifier);
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the decrypted package as a stream positioned at 0, throwing IO when
        /// EncryptionInfo is absent and IncorrectPassword when neither the given password nor the
        /// fixed one verifies.
        /// </summary>
        internal static System.IO.Stream Decrypt2007(Aspose.Ss.FileSystem fileSystem, string pwd)
        {
            System.IO.MemoryStream encryptionInfo = fileSystem.Root.GetStream("EncryptionInfo");


            if (encryptionInfo == null)
            {
                throw new CellsException(ExceptionType.IO, "File is corrupted");
            }

            // ToArray takes the whole stream whatever its current Position.
            byte[] recordData = encryptionInfo.ToArray();

            if (recordData[0] == (byte)1 && recordData[2] == (byte)1)
            {
                string p = "VelvetSweatshop";
                // A null or empty pwd falls back to the fixed password.
                if (!string.IsNullOrEmpty(pwd))
                {
                    p = pwd;
                }
                byte[] encryptedKey = new byte[16];
                System.Array.Copy(recordData, 4, encryptedKey, 0, 16);
                byte[] keyData = new byte[16];
                System.Array.Copy(recordData, 20, keyData, 0, 16);
                byte[] verif = new byte[16];
                System.Array.Copy(recordData, 36, verif, 0, 16);
                Encrypter encryptor = new Encrypter((ushort)512);
                if (!encryptor.InitAndCheck(p, encryptedKey, keyData, verif))
                {
                    bool throwException = true;
                    // The fixed password is tried only when the first attempt used a user
                    // password; encryptor is replaced so the block loop below uses the instance
                    // whose check succeeded.
                    if (p != "VelvetSweatshop")
                    {
                        encryptor = new Encrypter((ushort)512);
                        if (encryptor.InitAndCheck("VelvetSweatshop", encryptedKey, keyData, verif))
                        {
                            throwException = false;
                        }
                    }
                    if (throwException)
                    {
                        throw new CellsException(ExceptionType.IncorrectPassword, "Invalid password.");
                    }
                }

                System.IO.MemoryStream package = fileSystem.Root.GetStream("EncryptedPackage");
                // The first 8 bytes of EncryptedPackage are skipped, and the rest is processed in
                // 16-byte blocks, each passed its byte offset within the data.
                byte[] srcBytes = new byte[16];
                package.Position = 8;
                System.IO.MemoryStream destStream = new System.IO.MemoryStream();
                // The block count rounds up: a 40-byte package has 32 data bytes and gives 2
                // blocks, while 41 bytes give 3.
                for (int i = 0; i < (package.Length - 8 + 15) / 16; i++)
                {
                    int len = package.Read(srcBytes, 0, srcBytes.Length);
                    byte[] temp = encryptor.Encrypt(srcBytes, 0, 16, (uint)(i * 16));

                    // Only len bytes of the transformed block are written, so a short final read
                    // shortens the output to the package's real length.
                    destStream.Write(temp, 0, len);
                }
                destStream.Position = 0;
                return destStream;
            }
            else if (recordData[0] == (byte)4 && recordData[2] == (byte)4)
            {
                string p = "VelvetSweatshop";
                if (!String.IsNullOrEmpty(pwd))
                {
                    p = pwd;
                }
                try
                {
                    // The password is passed as UTF-16LE bytes; when it verifies,
                    // InternalDecrypt2010's stream is returned directly.
                    Aspose.Cells.Encryption.Excel2010Decryptor decryptor = new Aspose.Cells.Encryption.Excel2010Decryptor(fileSystem, recordData, System.Text.Encoding.Unicode.GetBytes(p));

                    if (decryptor.JudgePassword())
                        return decryptor.InternalDecrypt2010();
                    // Same fixed-password retry as in the first branch.
                    if (p != "VelvetSweatshop")
                    {
                        decryptor = new Aspose.Cells.Encryption.Excel2010Decryptor(fileSystem, recordData, System.Text.Encoding.Unicode.GetBytes("VelvetSweatshop"));
                        if (decryptor.JudgePassword())
                            return decryptor.InternalDecrypt2010();
                    }
                }
                catch
                {
                    // Any exception from building the decryptor or decrypting is reported as an
                    // incorrect password.
                    throw new CellsException(ExceptionType.IncorrectPassword, "Invalid password.");
                }
                throw new CellsException(ExceptionType.IncorrectPassword, "Invalid password.");
            }

            // Other versions go through InternalDecrypt2007, which handles an empty password
            // itself; both encryption streams are then removed from the passed file system, and a
            // null result from bad sizes is returned as is.
            System.IO.Stream stream = InternalDecrypt2007(fileSystem, recordData, pwd);
            fileSystem.Root.Remove("EncryptionInfo");
            fileSystem.Root.Remove("EncryptedPackage");
            return stream;
        }

        internal static System.IO.Stream Decrypt2007(System.IO.Stream stream, string password)
	    {
     	    // Wraps the raw stream as a compound file and delegates to the overload above.
     	    FileSystem fileSystem = new FileSystem(stream);
            return Decrypt2007(fileSystem, password);
	    }

        /// <summary>
        /// Encrypts dataStream with password and length into a new compound file written to stream,
        /// copying the data spaces storage from the workbook's own compound file when one exists.
        /// </summary>
        internal static void Encrypt2007(System.IO.Stream stream, System.IO.MemoryStream dataStream, string password, int length, WorksheetCollection wss, SaveOptions saveOptions)
        {
            dataStream.Seek(0, System.IO.SeekOrigin.Begin);
            Aspose.Cells.Encryption.BIFF12Encrypter biff12Encrypter = new Aspose.Cells.Encryption.BIFF12Encrypter(password, length);
            System.IO.MemoryStream encryptionStream = biff12Encrypter.GetEncryptionInfoStream();
            // dataStream now refers to the encrypted package; the plain data was read from
            // position 0, set by the Seek above.
            dataStream = biff12Encrypter.GetEncryptedPackageStream(dataStream);

            Aspose.Ss.FileSystem fs = new FileSystem(System.Guid.Empty);
            fs.Root.Add("EncryptionInfo", encryptionStream);
            fs.Root.Add("EncryptedPackage", dataStream);
            Aspose.Ss.FileSystem aux = wss == null ? null : wss.CompoundFile;
            if (aux != null)
            {
                foreach (string name in aux.Root.Keys)
                {
                    // Only the entry with this name is copied; other entries of the workbook's
                    // compound file are left out.
                    if (name == "\x0006DataSpaces")
                    {
                        fs.Root.Add(name, aux.Root[name]);
                    }
                }
            }
            // 设置计算时不要影响到原始的 Excel 对象.
            if (!saveOptions._EncryptDocumentProperties && wss != null)
            {
                // When document properties are not to be encrypted, CompoundFile is pointed at fs
                // so WriteDocumentProperties targets the new file beside the encrypted package,
                // then restored to aux so the workbook keeps its own file.
                wss.CompoundFile = fs;
                XlsWorkbookWriter.WriteDocumentProperties(wss, null);
                wss.CompoundFile = aux;
            }

            // Saved last so the property streams added above are included.
            fs.Save(stream);
        }

        /// <summary>
        /// Reads the ODS zip from sourceStream, drops thumbnails, marks every entry that is not a
        /// directory for encryption, and writes a new zip to destStream with those entries
        /// encrypted and stored uncompressed, followed by a regenerated manifest.
        /// </summary>
        internal static void EncryptODS(System.IO.Stream destStream, System.IO.MemoryStream sourceStream, string password)
        {
            ArrayList encryptPath = new ArrayList();
            sourceStream.Seek(0, System.IO.SeekOrigin.Begin);
            using (ZipFile zf = ZipFile.Read(sourceStream))
            {
                //获取File信息
                ODSManifestReader reader = new ODSManifestReader();
                reader.Read(zf);
                ArrayList manifests = reader.Manifests;
                Hashtable fileEntries = reader.FileEntries;
                //设置文件加密
                for (int i = manifests.Count - 1; i >= 0; i--)
                {
                    // Walking backwards lets RemoveAt drop thumbnail manifests without shifting
                    // entries not yet visited.
                    ODSManifest m = (ODSManifest)manifests[i];
                    // Existing crypto data and size are cleared first, so directory entries keep
                    // no encryption settings.
                    m.Crypto = null;
                    m.Size = -1;
                    ODSFileEntry fe = (ODSFileEntry)fileEntries[m.FullPath];
                    fe.Crypto = null;
                    if (m.FullPath.StartsWith("Thumbnails"))
                    {
                        manifests.RemoveAt(i);
                        fileEntries[m.FullPath] = null;
                    }
                    else if (!m.FullPath.EndsWith("/"))
                    {
                        // Each file gets its own ODSCrypto with these settings, and the manifest
                        // records the unencrypted raw size.
                        ODSCrypto c = ODSCrypto.From("SHA1/1K", "Blowfish CFB", "PBKDF2", 16, 1024, "SHA1", 20);
                        m.Crypto = c;
                        m.Size = fe.Raw().Length;
                        fe.Crypto = c;
                        encryptPath.Add(m.FullPath);
                    }
                }
                //写文件
                ZipOutputStream zos = new ZipOutputStream(destStream);
                zos.CompressionLevel = CompressionLevel.Level2;
                zos.EnableZip64 = Zip64Option.Default;
                foreach (ZipEntry e in zf)
                {
                    // The old manifest is skipped because a new one is written after the loop;
                    // entries not in encryptPath are copied unchanged.
                    if (e.Name.StartsWith("Thumbnails") || e.Name == "META-INF/manifest.xml")
                    {
                        continue;
                    }
                    else if (!encryptPath.Contains(e.Name))
                    {
                        ZipEntry ze = zos.PutNextEntry(e.Name);
                        ze.DateTime = System.DateTime.Now;
                        ZipHelper.ReadEntryToStream(zf, e, zos);
                    }
                    else
                    {
                        ODSFileEntry fe = (ODSFileEntry)fileEntries[e.Name];
                        // The entry's data is encrypted with the password and written as is, with
                        // compression switched off.
                        byte[] b = fe.EncryptData(password);
                        ZipEntry ze = zos.PutNextEntry(e.Name);
                        ze.DateTime = System.DateTime.Now;
                        ze.CompressionMethod = ZipEntryCompressionMethod.None;
                        zos.Write(b, 0, b.Length);
                    }
                    zos.CloseEntry();
                }
                // The new manifest reuses the namespace and version read from the source and lists
                // only the kept entries, with their new crypto settings.
                ODSManifestWriter w = new ODSManifestWriter(reader.Xmlns, reader.Version);
                w.Manifests = manifests;
                w.Write(zos);
                zos.Finish();
            }
        }
    }
}
