/*
 * Password-protects a PDF with AES-128 and saves it to target_path. Progress reports 0, 30, 60 and
 * 100, with abort checks between steps. Failures are not caught here.
 */
using DraneZo;
using Newtonsoft.Json.Linq;
using Dorronix.Src.Log;
using Dorronix.Src.Protocol.Operate;

namespace Dorronix.Src.Operate.Pdf
{
    //加密
    class KEncrypt : KOperateWorkBase
    {
        public KEncrypt(IDispatcher dispatcher)
            : base(dispatcher)
        {
        }

        protected override bool ProcessImpl(int nTaskId, JObject json, out string strError)
        {
            strError = "";
            KPdfEncryptInput encrypt_input = KPdfEncryptInput.Parse(json);
            if (null == encrypt_input)
            {
                strError = "param is incorrect.";
                return false;
            }

            UpdateProgress(0);
            CheckAbort();

            bool witch_action = false;
            Document doc = new Document(encrypt_input.source_path, encrypt_input.password);

            UpdateProgress(30);
            CheckAbort();

            // The input's single password field opens the source and also serves as both the user
            // and the owner password of the output.
            doc.Encrypt(encrypt_input.password, encrypt_input.password, 0, CryptoAlgorithm.AESx128);

            UpdateProgress(60);
            CheckAbort();

            doc.Save(encrypt_input.target_path);

            UpdateProgress(100);
            witch_action = true;

            return witch_action;
        }
    }
}
