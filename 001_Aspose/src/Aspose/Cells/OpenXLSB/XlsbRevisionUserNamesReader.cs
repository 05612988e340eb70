/*
 * Fills a RevisionLogCollection's user list from binary records. Read loops over record ids,
 * creates m_Users on the begin record, and hands each user record to ReadBrtUser, which parses
 * recordData into a new RevisionUser; other records are skipped by their size. The fields id,
 * recordData, length and binaryReader carry the current record between the two methods.
 */
using Aspose.Cells.Revisions;
using System;

namespace Aspose.Cells.OpenXLSB
{
    class XlsbRevisionUserNamesReader
    {
        RevisionLogCollection _logs;

        int id;
        byte[] recordData;
        int length;

        XlsbBinaryReader binaryReader;

        internal XlsbRevisionUserNamesReader(RevisionLogCollection logs)
        {
            this._logs = logs;
        }

        /// <summary>
        /// Reads all user records
        /// </summary>
        internal void Read(XlsbBinaryReader binaryReader)
        {
            this.binaryReader = binaryReader;

            int n = 0;

            // The loop returns only on a begin record with a zero count or on the end record.
            while (true)
            {
                this.id = binaryReader.ReadRecordId();

                switch (this.id)
                {
                    case 0x018F: // BrtBeginUsers				399
                        this.recordData = this.binaryReader.ReadRecordData();
                        // The user count is the first two bytes of the begin record; a count of
                        // zero stops reading at once and leaves m_Users as it was.
                        n = BitConverter.ToInt16(this.recordData, 0);

                        if (n == 0)
                            return;

                        this._logs.m_Users = new RevisionUserCollection();
                        break;

                    case 0x0190: // BrtUser					400
                        ReadBrtUser();
                        break;

                    case 0x0193: // BrtEndUsers				403
                        return;

                    case 0x0191:// BrtBeginUsersRecord        401
                    // Record 401 and any unrecognized id are skipped by reading the size field and
                    // seeking past the body.
                    default:
                        this.length = this.binaryReader.ReadRecordSize();
                        this.binaryReader.Seek(this.length);
                        break;
                }
            }
        }

        void ReadBrtUser()
        {
            this.recordData = this.binaryReader.ReadRecordData();

            RevisionUser user = new RevisionUser();
            // Relies on the begin record having created m_Users first; the user is added before
            // its fields are parsed.
            this._logs.m_Users.Add(user);

            int offset = 0;

            //UserGuid
            user.m_Id = BitConverter.ToInt32(this.recordData, offset);
            offset += 4;

            // Layout: a four-byte id at offset 0, a 16-byte GUID at 4, an eight-byte date-time at
            // 20, and the name string from 28.
            user.m_Guid = new byte[16];
            Array.Copy(this.recordData, offset, user.m_Guid, 0, 16);
            offset += 16;

            //RevisionDateTime
            user.m_DateTime = XlsbRevisionHeaderReader.ReadDateTime(this.recordData, offset);
            offset += 8;

            //StringXLWideString
            user.m_Name = XlsbHelper.ReadString(this.recordData, offset);
        }
    }
}
