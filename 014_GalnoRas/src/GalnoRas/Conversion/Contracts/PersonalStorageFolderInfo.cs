/*
 * Describes one folder of a personal storage as a value object. It holds a name, an item list
 * whose count is fixed at construction, and a subfolder list that grows through AddSubFolder while
 * the tree is built.
 */
using System.Collections.Generic;

namespace GalnoRas.Conversion.Contracts
{
    public sealed partial class PersonalStorageFolderInfo : ValueObject
    {
        private readonly string folderName;

        private readonly int itemCount;

        private readonly List<PersonalStorageFolderInfo> subFolderList = new List<PersonalStorageFolderInfo>();

        private readonly IList<PersonalStorageItemInfo> itemList;

        internal PersonalStorageFolderInfo(string folderName, IList<PersonalStorageItemInfo> folderItems)
        {
            this.folderName = folderName;
            // The count is taken once but the list reference is kept, so later changes to
            // folderItems would not change ItemsCount.
            itemCount = folderItems.Count;
            itemList = folderItems;
        }

        public string Name
        {
            get
            {
                return folderName;
            }
        }

        public int ItemsCount
        {
            get
            {
                return itemCount;
            }
        }

        public IList<PersonalStorageFolderInfo> SubFolders
        {
            get
            {
                return subFolderList;
            }
        }

        public IList<PersonalStorageItemInfo> Items
        {
            get
            {
                return itemList;
            }
        }

        public override string ToString()
        {
            return $"FolderName: {Name}, ItemsCount: {ItemsCount}";
        }

        /// <summary>
        /// Both lists are yielded as objects, and List&lt;T&gt; keeps reference equality. Two
        /// folders therefore match only when they share the very same list instances, and adding a
        /// subfolder does not change the hash.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return folderName;
            yield return itemCount;
            yield return subFolderList;
            yield return itemList;
        }

        internal void AddSubFolder(PersonalStorageFolderInfo folder)
        {
            subFolderList.Add(folder);
        }
    }
}
