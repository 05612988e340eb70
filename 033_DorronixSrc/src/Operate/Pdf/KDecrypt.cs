/*
 * Removes password protection from a PDF. It opens the file with the given password, decrypts it
 * and saves the result to target_path. Progress reports 0, 30, 60 and 100, with an abort check
 * between steps. Failures in opening, decrypting or saving are not caught here, and the method
 * returns true whenever it reaches the end.
 */
using DraneZo;
using Newtonsoft.Json.Linq;
using Dorronix.Src.Log;
using Dorronix.Src.Protocol.Operate;

namespace Dorronix.Src.Operate.Pdf
{
    //解密
    class KDecrypt : KOperateWorkBase
    {
        public KDecrypt(IDispatcher dispatcher)
            : base(dispatcher)
        {
        }

        protected override bool ProcessImpl(int nTaskId, JObject json, out string strError)
        {
            strError = "";
            KPdfDecryptInput decrypt_input = KPdfDecryptInput.Parse(json);
            if (null == decrypt_input)
            {
                strError = "param is incorrect.";
                return false;
            }

            UpdateProgress(0);
            CheckAbort();

            bool witch_action = false;
            Document doc = new Document(decrypt_input.source_path, decrypt_input.password);

            UpdateProgress(30);
            CheckAbort();

            doc.Decrypt();

            UpdateProgress(60);
            CheckAbort();

            doc.Save(decrypt_input.target_path);

            UpdateProgress(100);
            witch_action = true;

            return witch_action;
        }
    }
}
