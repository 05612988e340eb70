/*
 * Loads an encoded license file that sits beside the entry assembly and applies it to several
 * document libraries. Initialize must run first and return true. It finds AppCer.config through
 * CalcLicensePath, decodes it into the shared read-only stream m_stmLicense, and turns any
 * exception into a logged false. Each Active method then rewinds that one stream and passes it to
 * one library's License.SetLicense. A per-library flag means each license is applied at most once
 * per instance.
 */
using Dorronix.Src.Log;
using System;
using System.IO;

namespace Dorronix.Src.License
{
    class KLicenseHost
    {
        /// <summary>
        /// Holds the decoded license bytes. It stays null until DecodeLicense runs, so calling an
        /// Active method before a successful Initialize throws at Seek.
        /// </summary>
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
        /// Returns false both when the file is absent and when reading or decoding throws. Only the
        /// exception case is written to the log.
        /// </summary>
        public bool Initialize()
        {
            bool bCanUse = false;
            try
            {
                bCanUse = ReadLicense();
            }
            catch (System.Exception ex)
            {
                bCanUse = false;
                KLog.WriteLog("ReadLicense fail, error:" + ex.Message);
            }

            return bCanUse;
        }

        public void ActiveAll()
        {
            ActiveWord();
            ActivePdf();
            ActiveExcel();
            ActiveSlides();
        }

        public void ActiveWord()
        {
            if (m_bActiveWord)
            {
                return;
            }

            // The flag is set before SetLicense runs, so if SetLicense throws, later calls return
            // early and do not retry.
            m_bActiveWord = true;
            ZenbeMex.License license = new ZenbeMex.License();
            // Every library reads the same stream, and an earlier SetLicense can leave its
            // position past the start, so it is rewound before each use.
            m_stmLicense.Seek(0, SeekOrigin.Begin);
            license.SetLicense(m_stmLicense);
        }

        public void ActivePdf()
        {
            if(m_bActivePdf)
            {
                return;
            }
                
            m_bActivePdf = true;
            DraneZo.License license = new DraneZo.License();
            m_stmLicense.Seek(0, SeekOrigin.Begin);
            license.SetLicense(m_stmLicense);
        }

        public void ActiveExcel()
        {
            if(m_bActiveExcel)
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
            if(m_bActiveSlides)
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
            // The entry assembly: under Mono the process's main module is the runtime.
            string strExeFilePath = System.Reflection.Assembly.GetEntryAssembly().Location;
            string strExeDir = System.IO.Path.GetDirectoryName(strExeFilePath);
            string strLicensePath = Path.Combine(strExeDir, "AppCer.config");
            return strLicensePath;
        }

        protected void DecodeLicense(string strLicensePath)
        {
            var bytes = File.ReadAllBytes(strLicensePath);
            for(int x=0; x< bytes.Length; ++x)
            {
                // Each byte is XORed with the same constant. Running the loop a second time would
                // restore the bytes as they are on disk.
                bytes[x] = (byte)(bytes[x] ^ 78);
            }

            // The stream wraps the decoded array directly and is created non-writable.
            m_stmLicense = new MemoryStream(bytes, false);
        }
    }
}
