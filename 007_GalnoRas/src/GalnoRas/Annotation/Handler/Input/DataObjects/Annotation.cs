/*
 * Annotation is one stored annotation on a document, keyed by Id, Guid and DocumentId, with its
 * position, size, page, text, font and pen settings held as plain numbers, strings and bytes. Most
 * values are nullable, so a missing value shows up as null rather than zero. The explicit
 * IEntity.Id reads and writes the same public Id.
 */
using System;

namespace GalnoRas.Annotation.Handler.Input.DataObjects
{
    /// <summary>
    /// Stores certain document annotation info
    /// </summary>
    public class Annotation
        : IEntity
    {
        public long Id { get; set; }
        public long? UserId { get; set; }
        public string Guid { get; set; }
        public double MarkerLeft { get; set; }
        public double MarkerTop { get; set; }
        public double? Width { get; set; }
        public double? Height { get; set; }
        /// <summary>
        /// Type and Access are raw nullable bytes, not enum types.
        /// </summary>
        public byte? Type { get; set; }
        public byte? Access { get; set; }
        public DateTime? CreatedOn { get; set; }
        public string SvgPath { get; set; }
        public double? AnnotationLeft { get; set; }
        public double? AnnotationTop { get; set; }
        public string FieldText { get; set; }
        public string FontFamily { get; set; }
        public double? FontSize { get; set; }
        public int FontColor { get; set; }
        public int? PageNumber { get; set; }
        public int? PenColor { get; set; }
        public byte? PenWidth { get; set; }
        public byte? PenStyle { get; set; }
        public int? BackgroundColor { get; set; }
        public long DocumentId { get; set; }

        long IEntity.Id
        {
            get { return this.Id; }
            set { this.Id = value; }
        }
    }
}
