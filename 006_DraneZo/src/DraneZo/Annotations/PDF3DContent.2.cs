/*
 * Holds the raw bytes of a 3D model and a format tag, which is one of two looked-up names, so a 3D
 * annotation can embed or export the model. Content can come from three sources: an existing
 * stream object, which is decoded and read to its end; a file whose extension picks the tag; or
 * explicit PRC or U3D loaders taking a path, stream or byte array. Each loader replaces both the
 * tag and the bytes. SaveToFile writes only when the target extension fits the stored tag, and
 * GetAsByteArray hands out the stored array itself.
 */
using System;
using System.IO;

namespace DraneZo.Annotations
{
    public class PDF3DContent
    {
        internal PDF3DStream Stream;
        private ItemWrapper _actData;
        internal byte[] data;
        private string _ext;

        /// <summary>
        /// The bytes come from the wrapped object's decoded stream and the tag from one of its name
        /// entries; the wrapper itself is kept in _actData.
        /// </summary>
        internal PDF3DContent(ItemWrapper actData)
        {
            _actData = actData;
            data = ReadFully(actData.AsStream().GetDecodedStream());
            _ext = actData.Get(StringTable5.Lookup(-845039016)).AsName().GetValue();
        }

        public PDF3DContent(string filename)
        {
            // The extension is upper-cased before comparison, so the case of the file name does
            // not matter; any other extension throws before the file is read.
            string fileExt = Path.GetExtension(filename).ToUpper();
            if (fileExt == StringTable5.Lookup(-844181715))
            {
                _ext = StringTable5.Lookup(-844181561);
            }
            else if (fileExt == StringTable5.Lookup(-844181710))
            {
                _ext = StringTable5.Lookup(-844181555);
            }
            else
            {
                throw new ArgumentException(StringTable5.Lookup(-844181549));
            }

            data = File.ReadAllBytes(filename);
        }

        public string Extension
        {
            get { return _ext; }
        }

        public void Load(string filename)
        {
            // Uses the same selection as the path constructor, but the throw happens before _ext
            // or data is assigned, so a rejected file leaves the previous content in place.
            string fileExt = Path.GetExtension(filename).ToUpper();
            if (fileExt == StringTable5.Lookup(-844181715))
            {
                _ext = StringTable5.Lookup(-844181561);
            }
            else if (fileExt == StringTable5.Lookup(-844181710))
            {
                _ext = StringTable5.Lookup(-844181555);
            }
            else
            {
                throw new ArgumentException(StringTable5.Lookup(-844181515));
            }

            data = File.ReadAllBytes(filename);
        }

        public void LoadAsPRC(string filename)
        {
            // Sets the tag without looking at the file's extension, so a file of any name is taken
            // as this format.
            _ext = StringTable5.Lookup(-844181561);
            data = File.ReadAllBytes(filename);
        }

        public void LoadAsU3D(string filename)
        {
            _ext = StringTable5.Lookup(-844181555);
            data = File.ReadAllBytes(filename);
        }

        /// <summary>
        /// Copies in 16384-byte chunks until Read returns 0, so streams of unknown length work;
        /// reading starts at the stream's current position and the input is not disposed here.
        /// </summary>
        private static byte[] ReadFully(Stream input)
        {
            byte[] buffer = new byte[16384];
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }

                return ms.ToArray();
            }
        }

        public void LoadAsPRC(Stream stream)
        {
            _ext = StringTable5.Lookup(-844181561);
            data = ReadFully(stream);
        }

        public void LoadAsU3D(Stream stream)
        {
            _ext = StringTable5.Lookup(-844181555);
            data = ReadFully(stream);
        }

        /// <summary>
        /// Keeps the caller's array rather than a copy, so later changes to it show up in
        /// GetAsByteArray and SaveToFile.
        /// </summary>
        public void LoadAsPRC(byte[] stream)
        {
            _ext = StringTable5.Lookup(-844181561);
            data = stream;
        }

        public void LoadAsU3D(byte[] stream)
        {
            _ext = StringTable5.Lookup(-844181555);
            data = stream;
        }

        public void SaveToFile(string filename)
        {
            string fileExt = Path.GetExtension(filename);
            // The target extension must equal a looked-up prefix followed by the current tag,
            // compared after upper-casing; otherwise an ArgumentException naming the tag is thrown
            // and nothing is written.
            if (StringTable5.Lookup(-844757322) + _ext == fileExt.ToUpper())
            {
                File.WriteAllBytes(filename, data);
            }
            else
            {
                throw new ArgumentException(StringTable5.Lookup(-844181609) + _ext);
            }
        }

        public Stream GetAsStream()
        {
            // Each call returns a new MemoryStream over the stored bytes positioned at 0, so
            // callers read independently of one another.
            return new MemoryStream(data);
        }

        public byte[] GetAsByteArray()
        {
            return data;
        }
    }
}
