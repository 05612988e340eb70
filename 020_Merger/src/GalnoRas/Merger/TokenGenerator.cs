using System;

namespace GalnoRas.Merger
{
    static class TokenGenerator {

        static readonly Random rnd = new Random();
        public static string GenerateRandomString()
        {
            return GenerateRandomString(8);
        }
        public static string GenerateRandomString(int Length)
        {
            string valid = ResourceStrings.bap(-1934663946);
            char[] tmp = new char[Length];
            for (int i = 0; i < tmp.Length; i++)
            {
                tmp[i] = valid[rnd.Next(valid.Length)];
            }
            return new string(tmp);
        }
        public static string GenerateToken()
        {
            var uid = Guid.Empty;
            for (; Guid.Empty == uid; uid = Guid.NewGuid()) ;
            return Convert.ToBase64String(uid.ToByteArray()).Replace('+', '_').Replace('/', '_').Replace(ResourceStrings.bap(-1934666841), string.Empty);
        }
    }
}
