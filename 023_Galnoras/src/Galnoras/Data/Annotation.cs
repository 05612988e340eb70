/*
 * Describes one annotation placed on a page: its marker position, optional size, text range, SVG
 * path, font and pen styling, and references to its layer, session, author and replies. Each
 * property reads and writes its own private field with no checks. The class implements IEntity
 * through an explicit Id that forwards to the public Id, so both views share _id. The constructor
 * gives every new instance an empty reply set, so AnnotationReplies is non-null until a caller
 * assigns null.
 */
using System;
using System.Collections.Generic;

namespace Galnoras.Data
{
    public class Annotation : IEntity
    {
        private long _id;
        private long? _userId;
        private string _guid;
        /// <summary>
        /// MarkerLeft and MarkerTop are non-nullable, so an unset position reads 0, 0 rather than
        /// null, unlike the optional AnnotationLeft and AnnotationTop.
        /// </summary>
        private double _markerLeft;
        private double _markerTop;
        private double? _width;
        private double? _height;
        /// <summary>
        /// Type, Access, PenWidth and PenStyle are byte?, which limits each to 0–255 or null; this
        /// class gives no meaning to any value.
        /// </summary>
        private byte? _type;
        private byte? _access;
        private DateTime? _createdOn;
        /// <summary>
        /// TextPosition and TextLength are independent nullables, and nothing here checks that both
        /// are set together.
        /// </summary>
        private int? _textPosition;
        private int? _textLength;
        private string _svgPath;
        private double? _annotationLeft;
        private double? _annotationTop;
        private string _fieldText;
        private string _fontFamily;
        private double? _fontSize;
        /// <summary>
        /// Non-nullable, so an annotation whose font colour was never set reads 0, while PenColor
        /// and BackgroundColor can be null.
        /// </summary>
        private int _fontColor;
        private int? _pageNumber;
        private int? _penColor;
        private byte? _penWidth;
        private byte? _penStyle;
        private int? _backgroundColor;
        /// <summary>
        /// Non-nullable, so every annotation carries a layer id, which is 0 when unset. It is
        /// stored apart from the AnnotationLayer reference, and setting one does not change the
        /// other.
        /// </summary>
        private long _annotationLayerId;
        private AnnotationLayer _annotationLayer;
        private ICollection<AnnotationReply> _annotationReplies;
        private User _user;
        /// <summary>
        /// Stored independently of the session id held by the referenced layer; nothing in this
        /// class checks that the two match.
        /// </summary>
        private long _annotationSessionId;

        public Annotation()
        {
            // The HashSet has no custom comparer, and AnnotationReply does not override Equals, so
            // membership is by reference. Adding the same instance twice keeps one copy, but two
            // distinct objects with the same Id are both kept.
            AnnotationReplies = new HashSet<AnnotationReply>();
        }

        public long Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public long? UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        public string Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        public double MarkerLeft
        {
            get { return _markerLeft; }
            set { _markerLeft = value; }
        }

        public double MarkerTop
        {
            get { return _markerTop; }
            set { _markerTop = value; }
        }

        public double? Width
        {
            get { return _width; }
            set { _width = value; }
        }

        public double? Height
        {
            get { return _height; }
            set { _height = value; }
        }

        public byte? Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public byte? Access
        {
            get { return _access; }
            set { _access = value; }
        }

        public DateTime? CreatedOn
        {
            get { return _createdOn; }
            set { _createdOn = value; }
        }

        public int? TextPosition
        {
            get { return _textPosition; }
            set { _textPosition = value; }
        }

        public int? TextLength
        {
            get { return _textLength; }
            set { _textLength = value; }
        }

        public string SvgPath
        {
            get { return _svgPath; }
            set { _svgPath = value; }
        }

        public double? AnnotationLeft
        {
            get { return _annotationLeft; }
            set { _annotationLeft = value; }
        }

        public double? AnnotationTop
        {
            get { return _annotationTop; }
            set { _annotationTop = value; }
        }

        public string FieldText
        {
            get { return _fieldText; }
            set { _fieldText = value; }
        }

        public string FontFamily
        {
            get { return _fontFamily; }
            set { _fontFamily = value; }
        }

        public double? FontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; }
        }

        public int FontColor
        {
            get { return _fontColor; }
            set { _fontColor = value; }
        }

        public int? PageNumber
        {
            get { return _pageNumber; }
            set { _pageNumber = value; }
        }

        public int? PenColor
        {
            get { return _penColor; }
            set { _penColor = value; }
        }

        public byte? PenWidth
        {
            get { return _penWidth; }
            set { _penWidth = value; }
        }

        public byte? PenStyle
        {
            get { return _penStyle; }
            set { _penStyle = value; }
        }

        public int? BackgroundColor
        {
            get { return _backgroundColor; }
            set { _backgroundColor = value; }
        }

        public long AnnotationLayerId
        {
            get { return _annotationLayerId; }
            set { _annotationLayerId = value; }
        }

        public virtual AnnotationLayer AnnotationLayer
        {
            get { return _annotationLayer; }
            set { _annotationLayer = value; }
        }

        public virtual ICollection<AnnotationReply> AnnotationReplies
        {
            get { return _annotationReplies; }
            set { _annotationReplies = value; }
        }

        public virtual User User
        {
            get { return _user; }
            set { _user = value; }
        }

        /// <summary>
        /// Explicit implementation: code that sees this object as IEntity reads and writes the same
        /// _id as the public Id, with no separate storage.
        /// </summary>
        long IEntity.Id
        {
            get { return Id; }
            set { Id = value; }
        }

        public long AnnotationSessionId
        {
            get { return _annotationSessionId; }
            set { _annotationSessionId = value; }
        }
    }
}
