/*
 * Records one signing job for a document and a user, with signer data, watermark, host, status,
 * and the Guid and MD5 of the signed result.
 */
namespace Galnoras.Data
{
    using System;
    
    public class SignatureSignDocument
    {
        public string Guid { get; set; }
        public string JobGuid { get; set; }
        public long UserId { get; set; }
        public decimal DocumentId { get; set; }
        /// <summary>
        /// SignersData and WaterMarkImage are raw byte arrays that this type stores without
        /// reading.
        /// </summary>
        public byte[] SignersData { get; set; }
        public string WaterMarkText { get; set; }
        public byte[] WaterMarkImage { get; set; }
        public string SignatureHost { get; set; }
        public short StatusId { get; set; }
        public string SignedDocumentGuid { get; set; }
        public decimal Id { get; set; }
        public string FinalDocumentMD5 { get; set; }
        /// <summary>
        /// FillDateTime is nullable, so a job can exist without a fill time.
        /// </summary>
        public Nullable<System.DateTime> FillDateTime { get; set; }
    
        public virtual Document Document { get; set; }
        public virtual User User { get; set; }
    }
}
