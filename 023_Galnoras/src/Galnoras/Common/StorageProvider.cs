namespace Galnoras.Common
{
    public enum StorageProvider : byte
    {
        Local = 0,

        /// <summary>
        /// Default and Galnoras alias Local (0), so Banckle is 1 and LongPathLocal is 9.
        /// </summary>
        Default = Local,

        Galnoras = Local,

        Banckle,

        AmazonS3,

        Dropbox,

        Http,

        GoogleDrive,

        Azure,

        BoxNet,

        GoogleCloud,

        LongPathLocal
    }
}
