/*
 * Pairs a reference name and a path with an owner and a dictionary of images keyed by arbitrary
 * objects. The string form of the Image type is the key for the default image. ToString joins the
 * name and path between fixed table strings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

    internal sealed class ImageCacheEntry
    {
        /// <summary>
        /// Keying the default image by typeof(Image).ToString() gives GetDefaultImage one shared
        /// key that callers can store under.
        /// </summary>
        public static Object XObject = typeof(Image).ToString();
        public static Object XObjectName = StringTable.cpps(-1037783083);
        private string xRef;
        private string path;
        private lcr owner;
        private Dictionary<Object, Image> images;

        public ImageCacheEntry(string xRef, string path)
        {
            images = new Dictionary<Object, Image>();

            this.xRef = xRef;
            this.path = path;
        }

        public string GetName()
        {
            return xRef;
        }

        public string GetPath()
        {
            return path;
        }

        public lcr GetOwner()
        {
            return owner;
        }

        public void SetOwner(lcr owner)
        {
            this.owner = owner;
        }

        public Dictionary<Object, Image> GetImageCache()
        {
            return images;
        }

        public Image GetDefaultImage()
        {
            // The indexer throws KeyNotFoundException if no image has been stored under XObject
            // yet.
            return images[XObject];
        }

        public override string ToString()
        {
            return GetName() + StringTable.cpps(-1036867520) + GetPath() + StringTable.cpps(-1036710087);
        }
    }
