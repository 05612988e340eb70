/*
 * Shared base for form-plugin options, holding ordered input sources and save targets. Both lists
 * start empty in the protected constructor, so only subclasses create it. The internal helpers
 * look at the inputs, so callers can tell whether the first source, or every source, is a file
 * before they read a path.
 */
using System.Collections.Generic;

namespace DraneZo.Plugins
{
    public class PdfFormOptions : IPluginOptions, IInputSourceOptions, IOutputTargetOptions
    {
        private List<IDataSource> dataCollection;


        private List<IDataSource> saveTargetsCollection;


        protected PdfFormOptions()
        {
            dataCollection = new List<IDataSource>();
            saveTargetsCollection = new List<IDataSource>();
        }


        internal bool IsFirstDataSourceFile()
        {
            // An empty list gives false, so the caller never indexes an empty list.
            if (DataCollection.Count < 1)
            {
                return false;
            }


            return DataCollection[0] is FileDataSource;
        }


        internal bool AreAllDataSourcesFiles()
        {
            // Without this check an empty list would give true, because the loop would never run.
            if (DataCollection.Count < 1)
            {
                return false;
            }


            foreach (IDataSource dataSource in DataCollection)
            {
                if (!(dataSource is FileDataSource))
                {
                    return false;
                }
            }


            return true;
        }


        /// <summary>
        /// Precondition: IsFirstDataSourceFile must be true. With an empty list the indexer throws,
        /// and with a non-file source the cast yields null and reading Path throws.
        /// </summary>
        internal string GetFirstFilePath()
        {
            return (DataCollection[0] as FileDataSource).Path;
        }


        public List<IDataSource> DataCollection
        {
            get
            {
                return dataCollection;
            }
        }


        public void AddDataSource(IDataSource dataSource)
        {
            DataCollection.Add(dataSource);
        }


        public List<IDataSource> SaveTargetsCollection
        {
            get
            {
                return saveTargetsCollection;
            }
        }


        public void AddSaveDataSource(IDataSource saveDataSource)
        {
            SaveTargetsCollection.Add(saveDataSource);
        }
    }
}
