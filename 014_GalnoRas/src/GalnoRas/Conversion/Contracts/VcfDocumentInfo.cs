/*
 * Records how many vCard contacts were parsed; the contact list itself is not kept.
 */
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Contracts
{
    public class VcfDocumentInfo : DocumentInfo
    {
        private int _contactsCount;

        internal VcfDocumentInfo(List<Aspose.Email.PersonalInfo.VCard.VCardContact> contacts, FileType fileType, long fileSize) : base(fileType, fileSize)
        {
            // The count is taken now, so later changes to the list are not reflected, and an empty
            // list gives 0.
            ContactsCount = contacts.Count;
        }

        public int ContactsCount
        {
            get
            {
                return _contactsCount;
            }

            private set
            {
                _contactsCount = value;
            }
        }
    }
}
