/*
 * Holds the input sources and save targets for the organizer plugin, and turns them into streams
 * by their DataType. Files are opened here, while stream sources hand back the caller's own
 * stream. GetInputStreams opens the inputs in list order and cleans up the files it opened if one
 * of them fails. GetOutputStream opens the target at a given index. The two close flags default to
 * true, but nothing in this class reads them.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Plugins
{
    public class PdfOrganizerOptions : IPluginOptions, IInputSourceOptions, IOutputTargetOptions
    {
        private List<IDataSource> dataCollection;


        private List<IDataSource> saveTargetsCollection;


        private bool closeInputStreams;


        private bool closeOutputStreams;


        /// <summary>
        /// The constructor is internal, so only this assembly creates these options. Both close
        /// flags start as true.
        /// </summary>
        internal PdfOrganizerOptions()
        {
            dataCollection = new List<IDataSource>();
            saveTargetsCollection = new List<IDataSource>();
            CloseInputStreams = true;
            CloseOutputStreams = true;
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


        /// <summary>
        /// This is stored only; no member of this class reads it.
        /// </summary>
        public bool CloseInputStreams
        {
            get
            {
                return closeInputStreams;
            }
            set
            {
                closeInputStreams = value;
            }
        }


        /// <summary>
        /// Like CloseInputStreams, this is only stored here.
        /// </summary>
        public bool CloseOutputStreams
        {
            get
            {
                return closeOutputStreams;
            }
            set
            {
                closeOutputStreams = value;
            }
        }


        /// <summary>
        /// A file source opens a new read stream that the caller then owns. A stream source returns
        /// the very stream it was given, not a copy. Any other DataType ends in an
        /// ArgumentException with no message.
        /// </summary>
        internal Stream OpenInputStream(IDataSource input)
        {
            DataType dataType = input.DataType;
            switch (dataType)
            {
                case DataType.File:
                    return File.OpenRead((input as FileDataSource).Path);
                case DataType.Stream:
                    return (input as StreamDataSource).Data;
            }


            throw new ArgumentException();
        }


        /// <summary>
        /// Opens every source in order, so index i matches DataCollection[i]; if one throws,
        /// the file streams opened before it are closed.
        /// </summary>
        internal Stream[] GetInputStreams()
        {
            // The array is sized before anything opens, so the catch can walk every slot. Slots
            // that were never reached stay null, which is why ?. is used below.
            Stream[] streams = new Stream[DataCollection.Count];


            try
            {
                for (int i = 0; i < DataCollection.Count; i++)
                {
                    streams[i] = OpenInputStream(DataCollection[i]);
                }
            }
            catch
            {
                for (int j = 0; j < streams.Length; j++)
                {
                    // Only file streams are disposed, because this method created them.
                    // Stream-source streams came from the caller and stay open.
                    if (DataCollection[j].DataType == DataType.File)
                        streams[j]?.Dispose();
                }
                // A bare throw rethrows the first failure with its stack trace intact.
                throw;
            }


            return streams;
        }


        /// <summary>
        /// The index must be valid for SaveTargetsCollection, or the indexer throws. File.Create
        /// makes the file or truncates an existing one, so earlier content at that path is lost.
        /// </summary>
        internal Stream GetOutputStream(int index)
        {
            DataType dataType = SaveTargetsCollection[index].DataType;
            switch (dataType)
            {
                case DataType.File:
                    return File.Create((SaveTargetsCollection[index] as FileDataSource).Path);
                case DataType.Stream:
                    return (SaveTargetsCollection[index] as StreamDataSource).Data;
            }


            throw new ArgumentException();
        }
    }
}
