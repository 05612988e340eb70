/*
 * Loads a license file from the executable's folder, reverses a single-byte XOR over its bytes,
 * and keeps the result as a read-only memory stream that the Word, Cells and Slides license
 * objects read. Initialize must return true before any Active method runs, because those methods
 * seek m_stmLicense, which stays null until DecodeLicense sets it. Each Active method sets its
 * flag before applying the license, so a repeat call is skipped even if the first SetLicense
 * threw.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Dorronix.Src.License
{
    class KLicenseHost
    {
        private const byte LICENSE_XOR_KEY = 0x4E;

        protected Stream m_stmLicense = null;
        protected bool m_bActiveWord = false;
        protected bool m_bActivePdf = false;
        protected bool m_bActiveExcel = false;
        protected bool m_bActivePpt = false;
        protected bool m_bActiveCAD = false;
        protected bool m_bActiveSlides = false;

        public KLicenseHost()
        {
        }

        /// <summary>
        /// Returns false both when the file is missing and when reading or decoding throws, so
        /// callers cannot tell these two cases apart.
        /// </summary>
        public bool Initialize()
        {
            bool bSucceed = false;
            try
            {
                bSucceed = ReadLicense();
            }
            catch (Exception)
            {
                bSucceed = false;
            }

            return bSucceed;
        }

        public void ActiveAll()
        {
            ActiveWord();
            ActiveExcel();
            ActiveSlides();
        }

        public void ActiveWord()
        {
            if(m_bActiveWord) // is active already
            {
                return;
            }

            m_bActiveWord = true;
            ZenbeMex.License license = new ZenbeMex.License();
            // Rewinds the shared stream, since an earlier SetLicense read moves its position and
            // each library must read from byte zero.
            m_stmLicense.Seek(0, SeekOrigin.Begin);
            license.SetLicense(m_stmLicense);
        }

        public void ActiveExcel()
        {
            if(m_bActiveExcel) // is active already
            {
                return;
            }

            m_bActiveExcel = true;
            Aspose.Cells.License license = new Aspose.Cells.License();
            m_stmLicense.Seek(0, SeekOrigin.Begin);
            license.SetLicense(m_stmLicense);
        }

        public void ActiveSlides()
        {
            if (m_bActiveSlides) // is active already
            {
                return;
            }

            m_bActiveSlides = true;
            Aspose.Slides.License license = new Aspose.Slides.License();
            m_stmLicense.Seek(0, SeekOrigin.Begin);
            license.SetLicense(m_stmLicense);
        }

        protected bool ReadLicense()
        {
            string strLicensePath = CalcLicensePath();
            if(!File.Exists(strLicensePath))
            {
                return false;
            }

            DecodeLicense(strLicensePath);

            return true;
        }

        protected string CalcLicensePath()
        {
            // Get current executable path
            string exePath = Process.GetCurrentProcess().MainModule.FileName;
            // Get directory where executable is located
            string exeDir = Path.GetDirectoryName(exePath);
            // The file name is fixed and resolved against the executable's folder, not the working
            // directory.
            string licensePath = Path.Combine(exeDir, "AppCer.config");
            return licensePath;
        }

        protected void DecodeLicense(string strLicensePath)
        {
            // Read all encrypted bytes in one block
            byte[] data = File.ReadAllBytes(strLicensePath);

            // Decrypt each byte using XOR operation
            for(int n = 0; n < data.Length; ++n)
            {
                // XOR is its own inverse, so applying the same key that encoded a byte restores
                // it.
                data[n] = (byte)(data[n] ^ LICENSE_XOR_KEY);
            }

            // Create memory stream from decrypted bytes
            m_stmLicense = new MemoryStream(data, false);
        }
    }
}
