/*
 * Holds the settings a ConversionHandler reads when it is built: storage, output, locale and cache
 * locations, cache switches, font directories and optional data handlers. The path getters fill
 * gaps from StoragePath. Any handler left null is replaced by a local default inside the handler,
 * except the cache handler, which is used only when UseCache is true.
 */
using System.Collections.Generic;
using System.IO;
using GalnoRas.Conversion.Handler.Cache;
using GalnoRas.Conversion.Handler.Input;
using GalnoRas.Conversion.Handler.Output;
using GalnoRas.Conversion.Handler.Temp;


namespace GalnoRas.Conversion.Config
{
    public sealed class ConversionConfig
    {
        private string outputPath;
        private string storagePath;
        private string localesPath;
        /// <summary>
        /// Starts empty rather than null, so the CachePath getter falls back to the
        /// StoragePath-based default until a value is set.
        /// </summary>
        private string cachePath = string.Empty;
        private bool useCache;
        private int cacheTimeOut;
        private IInputDataHandler inputDataHandler;
        private IOutputDataHandler outputDataHandler;
        private ICacheDataHandler cacheDataHandler;
        private ITempDataHandler tempDataHandler;
        /// <summary>
        /// Created once and exposed without a setter, so callers add directories to this same list;
        /// ConversionHandler passes it to FontSettings in its constructors.
        /// </summary>
        private readonly List<string> fontDirectories = new List<string>();

        public ConversionConfig()
        {
            StoragePath = "";
            // OutputPath is set empty so that its first read derives a default from StoragePath.
            OutputPath = string.Empty;
            LocalesPath = "";
            CacheTimeOut = 10;
        }

        public string StoragePath
        {
            get
            {
                return storagePath;
            }
            set
            {
                storagePath = value;
            }
        }

        public string OutputPath
        {
            get
            {
                // The derived path is written back to the field, so it is fixed at the first read.
                // With StoragePath "/data" it becomes "/data/output", because Path.Combine adds
                // the platform separator. Later changes to StoragePath do not move it.
                if (string.IsNullOrEmpty(outputPath))
                {
                    outputPath = Path.Combine(StoragePath, "output");
                }
                return outputPath;
            }
            set
            {
                outputPath = value;
            }
        }

        public string LocalesPath
        {
            get
            {
                return localesPath;
            }
            set
            {
                localesPath = value;
            }
        }

        public string CachePath
        {
            get
            {
                if (!string.IsNullOrEmpty(cachePath))
                {
                    return cachePath;
                }
                // Unlike OutputPath, this default is recomputed on every read and joined with no
                // separator: StoragePath "/data/" gives "/data/cache", while "/data" gives
                // "/datacache".
                return string.Format("{0}{1}", StoragePath, "cache");
            }
            set
            {
                cachePath = value;
            }
        }

        public bool UseCache
        {
            get
            {
                return useCache;
            }
            set
            {
                useCache = value;
            }
        }

        public int CacheTimeOut
        {
            get
            {
                return cacheTimeOut;
            }
            set
            {
                cacheTimeOut = value;
            }
        }

        public List<string> FontDirectories
        {
            get
            {
                return fontDirectories;
            }
        }

        public IInputDataHandler InputDataHandler
        {
            get
            {
                return inputDataHandler;
            }
            set
            {
                inputDataHandler = value;
            }
        }

        public IOutputDataHandler OutputDataHandler
        {
            get
            {
                return outputDataHandler;
            }
            set
            {
                outputDataHandler = value;
            }
        }

        public ICacheDataHandler CacheDataHandler
        {
            get
            {
                return cacheDataHandler;
            }
            set
            {
                cacheDataHandler = value;
            }
        }

        public ITempDataHandler TempDataHandler
        {
            get
            {
                return tempDataHandler;
            }
            set
            {
                tempDataHandler = value;
            }
        }
    }
}
