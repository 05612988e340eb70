/*
 * Builds cache descriptions that pair a source file's identity (guid, name, size and last-modified
 * value) with the save options used to convert it, optionally narrowed to one page.
 */
using GalnoRas.Conversion.Options.Save;


namespace GalnoRas.Conversion.Domain
{
    public class CacheFileDescription : FileDescription
    {
        private SaveOptions saveOptions;

        /// <summary>
        /// Copies only the four identity fields; the internal extension value is not carried over.
        /// </summary>
        private static CacheFileDescription Create(FileDescription fileDescription)
        {
            return new CacheFileDescription
                       {
                           Guid = fileDescription.Guid,
                           LastModified = fileDescription.LastModified,
                           Size = fileDescription.Size,
                           Name = fileDescription.Name
                       };
        }

        internal static CacheFileDescription Create(FileDescription fileDescription, SaveOptions saveOptions)
        {
            return Create(fileDescription, saveOptions, -1);
        }

        internal static CacheFileDescription Create(FileDescription fileDescription, SaveOptions saveOptions, int pageNumber)
        {
            var description = Create(fileDescription);
            // The options are cloned, so narrowing the page edits the copy and not the caller's
            // object.
            var saveOptionsClone = (SaveOptions)saveOptions.Clone();
            // Only a positive page narrows the range. Page 3 yields PageNumber 3 with
            // NumPagesToConvert 1, while the -1 default or 0 keeps the cloned range.
            if (pageNumber > 0)
            {
                saveOptionsClone.PageNumber = pageNumber;
                saveOptionsClone.NumPagesToConvert = 1;
            }
            description.SaveOptions = saveOptionsClone;
            return description;
        }

        public SaveOptions SaveOptions
        {
            get
            {
                return saveOptions;
            }
            set
            {
                saveOptions = value;
            }
        }
    }
}
