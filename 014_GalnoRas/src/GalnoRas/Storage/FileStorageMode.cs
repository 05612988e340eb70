namespace Galnoras.Storage
{
#region FileStorageMode

    /// <summary>
    /// File storage modes.
    /// </summary>
    internal enum FileStorageMode
    {
        /// <summary>
        /// File versioning mode will save storage space and add file activity 
        /// information to database by replacing the longer lasting file unique 
        /// content with short textual representation, but there are two 
        /// drawbacks: 1) all current and older file version assets will be 
        /// indistinguishable if compared between version; 2) there will be 
        /// no ability to change file license version settings (license 
        /// to view/download/print/edit other versions files). This mode 
        /// can be expensive on database storage provisioning side for huge files.
        /// </summary>
        Versioning = 0x0000,
        /// <summary>
        /// File overwriting mode will use extra storage space and add file 
        /// activity  information to database by replacing an insignificant 
        /// number of the current file version short textual representation 
        /// versions planned to be withdrawn through a file versions 
        /// certain life cycle a storage task consumer does not notice and has
        /// no benefits from. In that mode a file version date specifies 
        /// until when a particular file version had existence.
        /// </summary>
        Overwriting = 0x0001
    }

#endregion
}
