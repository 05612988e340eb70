/*
 * Settings for encryption: owner and user passwords, the document privileges granted, and the
 * crypto algorithm, which is CryptoAlgorithm.AESx256 unless the caller passes another.
 */
namespace DraneZo.LowCode
{
    public class EncryptionOptions : OrganizerBaseOptions
    {
        /// <summary>
        /// All four values are stored as given, without checks, and each can be reassigned later.
        /// </summary>
        public EncryptionOptions(
			string ownerPassword,
			string userPassword,
			DraneZo.Facades.DocumentPrivilege documentPrivilege,
			CryptoAlgorithm cryptoAlgorithm = CryptoAlgorithm.AESx256)
        {
            OwnerPassword = ownerPassword;
            UserPassword = userPassword;
            DocumentPrivilege = documentPrivilege;
            CryptoAlgorithm = cryptoAlgorithm;
        }

        public string OwnerPassword { get; set; }

        public string UserPassword { get; set; }

        public DraneZo.Facades.DocumentPrivilege DocumentPrivilege { get; set; }

        public CryptoAlgorithm CryptoAlgorithm { get; set; }
    }
}
