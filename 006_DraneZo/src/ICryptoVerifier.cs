using System; internal interface ICryptoVerifier : System.IDisposable { bool Verify(byte[] data, byte[] signature); DraneZo.Security.SignatureAlgorithmType GetAlgorithm(); int GetKeySize(); }
