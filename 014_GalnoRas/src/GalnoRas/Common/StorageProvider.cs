namespace Galnoras.Common
{
#region StorageProvider

    /// <summary>
    /// Available storage providers
    /// </summary>
    internal enum StorageProvider : byte
    {
        /// <summary>
        /// Native local storage really mapped on the local disk using the same path as relative path in GalnoRas database
        /// </summary>
        Local = 0,        
        /// <summary>
        /// GalnoRas storage.
        /// </summary>
        Galnoras = 0,
        /// <summary>
        /// Banckle storage.
        /// </summary>
        Banckle = 1,
        /// <summary>
        /// Amazon S3 storage.
        /// </summary>
        AmazonS3 = 2,
        /// <summary>
        /// Dropbox storage.
        /// </summary>
        Dropbox = 3,
        /// <summary>
        /// Http storage.
        /// </summary>
        Http = 4,
        /// <summary>
        /// Google drive storage.
        /// </summary>
        GoogleDrive = 5,
        /// <summary>
        /// Azure storage
        /// </summary>
        Azure = 6,
        /// <summary>
        /// Box.net storage.
        /// </summary>
        BoxNet = 7,
        /// <summary>
        /// GoogleCloud storage.
        /// </summary>
        GoogleCloud = 8,
        /// <summary>
        /// Local storage mapped with a long path mode.
        /// </summary>
        LongPathLocal = 9,
        /// <summary>
        /// Default storage provider
        /// </summary>
        Default = 0
    }

#endregion
}
