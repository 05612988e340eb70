/*
 * Defines an abstract base for save options and its nested value types for borders, margins and
 * per-resource saving data, plus descriptors of signature algorithms. The border and margin
 * containers copy one shared style into four independent per-side objects. The descriptors form a
 * chain: each subclass overrides FillText, calls the base version first, then appends its own
 * labelled field. ToString on any descriptor therefore lists the base fields first and the most
 * derived ones last.
 */
using System;
using System.Text;
using Stream = System.IO.Stream;
namespace DraneZo
{
    public abstract class SaveOptions
    {
        private IWarningCallback warningHandler;
        internal SaveFormat saveFormat;
        internal string Setting1;
        internal string Setting2;
        internal string Setting3;
        internal SaveContext Context;
        internal DocumentInfo2 DocumentInfo;
        internal string OutputFileName;
        /// <summary>
        /// Starts as true unless a caller clears it through CloseResponse.
        /// </summary>
        private bool closeResponse = true;
        
        protected SaveOptions()
        {
            // Sets the same value an auto-property would already have (false), so the default is
            // explicit.
            CacheGlyphs = false;
        }

        public IWarningCallback WarningHandler {
            get => warningHandler;
            set => warningHandler = value;
        }

        /// <summary>
        /// Read-only here; the value comes from the internal saveFormat field, which only code in
        /// this assembly can assign.
        /// </summary>
        public SaveFormat SaveFormat {
            get => saveFormat;
        }

        public bool CloseResponse {
            get => closeResponse;
            set => closeResponse = value;
        }

        public bool CacheGlyphs { get; set; }
        
        public class BorderInfo
        {
            public BorderPartStyle TopStyleIfAny;
            public BorderPartStyle LeftStyleIfAny;
            public BorderPartStyle RightStyleIfAny;
            public BorderPartStyle BottomStyleIfAny;

            /// <summary>
            /// Each side gets its own clone, so later edits to one side leave the other sides and
            /// commonStyle unchanged; a null commonStyle throws on the first Clone call.
            /// </summary>
            public BorderInfo(BorderPartStyle commonStyle)
            {
                TopStyleIfAny = commonStyle.Clone();
                LeftStyleIfAny = commonStyle.Clone();
                RightStyleIfAny = commonStyle.Clone();
                BottomStyleIfAny = commonStyle.Clone();
            }

            /// <summary>
            /// Returns true when at least one side is non-null; because the side fields are public,
            /// a caller can null some sides after construction, and only all four being null gives
            /// false.
            /// </summary>
            internal bool HasAnyStyle()
            {
                return !(TopStyleIfAny == null && LeftStyleIfAny == null && RightStyleIfAny == null && BottomStyleIfAny == null);
            }
        }
        
        public class BorderPartStyle
        {
            public System.Drawing.Color Color = System.Drawing.Color.Black;

            public HtmlBorderLineType LineType = HtmlBorderLineType.Solid;

            /// <summary>
            /// Starts at 1, so the setter's minimum also holds for a style that has never been
            /// assigned a width.
            /// </summary>
            private int widthInPoints = 1;

            public int WidthInPoints {
                get => widthInPoints;
                // Rejects zero and negatives; for example, assigning -2 throws with the message
                // ending "the value was -2;" and leaves the old width in place.
                set { if (value < 1) throw new PdfException("Border width must be 1 or greater, the value was " + value + ";"); widthInPoints = value; }
            }

            internal BorderPartStyle Clone()
            {
                BorderPartStyle result;
                ((result = new BorderPartStyle()).WidthInPoints, result.Color, result.LineType) 
                    = (WidthInPoints, Color, LineType);
                return result;
            }
        }
        
        public enum HtmlBorderLineType
        {
            None = 0,
            Dotted = 1,
            Dashed = 2,
            Solid = 3,
            Double = 4,
            Groove = 5,
            Ridge = 6,
            Inset = 7,
            Outset = 8,
        }
        
        public class MarginInfo
        {
            public MarginPartStyle TopMarginIfAny;
            public MarginPartStyle RightMarginIfAny;
            public MarginPartStyle BottomMarginIfAny;
            public MarginPartStyle LeftMarginIfAny;

            /// <summary>
            /// Each margin side is cloned separately, as in BorderInfo, so the sides can change
            /// independently.
            /// </summary>
            public MarginInfo(MarginPartStyle commonMargin)
            {
                TopMarginIfAny = commonMargin.Clone();
                RightMarginIfAny = commonMargin.Clone();
                BottomMarginIfAny = commonMargin.Clone();
                LeftMarginIfAny = commonMargin.Clone();
            }
        }
        
        public class MarginPartStyle
        {
            /// <summary>
            /// Only code in this assembly can construct one, but outside code can change both
            /// properties afterwards.
            /// </summary>
            internal MarginPartStyle(int valueInPoints, bool isAuto)
            {
                ValueInPoints = valueInPoints;
                IsAuto = isAuto;
            }
            
            public bool IsAuto { get; set; }
            
            public int ValueInPoints { get; set; }

            internal MarginPartStyle Clone() => new MarginPartStyle(ValueInPoints, IsAuto);
        }
        
        public enum NodeLevelResourceType
        {
            Image = 0,
            Font = 1,
        }

        public class ResourceSavingInfo
        {
            private NodeLevelResourceType resourceType;
            
            /// <summary>
            /// The resource type is fixed here and exposed read-only; the public fields below stay
            /// null or false until something assigns them.
            /// </summary>
            internal ResourceSavingInfo(NodeLevelResourceType resourceType)
            {
                this.resourceType = resourceType;
            }
            
            public NodeLevelResourceType ResourceType => resourceType;

            public string SupposedFileName;
            
            public Stream ContentStream;
            
            public bool CustomProcessingCancelled;
        }
    }
    
    namespace Security
    {

        public sealed class EcdsaAlgorithmInfo : KeyedSignatureAlgorithmInfo
        {
            public readonly string EccName;

            internal EcdsaAlgorithmInfo(CryptographicStandard cryptographicStandard, DigestHashAlgorithm digestHashAlgorithm, int keySize, string eccName) : base(cryptographicStandard, digestHashAlgorithm, SignatureAlgorithmType.Ecdsa, keySize)
            {
                EccName = eccName;
            }

            protected override StringBuilder FillText()
            {
                // Adds a last line after the key size, so an ECDSA descriptor prints type,
                // standard, digest, key size and ECC name, in that order.
                return base.FillText().Append(',').AppendLine().Append("ECC name").Append(':').Append(' ').Append(this.EccName);
            }
        }

        public abstract class KeyedSignatureAlgorithmInfo : SignatureAlgorithmInfo
        {
            public readonly int KeySize;

            protected KeyedSignatureAlgorithmInfo(CryptographicStandard cryptographicStandard, DigestHashAlgorithm digestHashAlgorithm, SignatureAlgorithmType algorithmType, int keySize) : base(cryptographicStandard, digestHashAlgorithm, algorithmType)
            {
                KeySize = keySize;
            }

            protected override StringBuilder FillText()
            {
                // Appends after the base fields, so key size comes after the digest hash algorithm
                // line.
                return base.FillText().Append(',').AppendLine().Append("Key size").Append(':').Append(' ').Append(this.KeySize);
            }
        }

        public abstract class SignatureAlgorithmInfo
        {
            /// <summary>
            /// Not set by the constructor; SignatureName returns null until SetSignatureName is
            /// called.
            /// </summary>
            private string signatureName;

            public readonly SignatureAlgorithmType AlgorithmType;

            public readonly CryptographicStandard CryptographicStandard;

            public readonly DigestHashAlgorithm DigestHashAlgorithm;

            protected SignatureAlgorithmInfo(CryptographicStandard cryptographicStandard, DigestHashAlgorithm digestHashAlgorithm, SignatureAlgorithmType algorithmType)
            {
                this.CryptographicStandard = cryptographicStandard;
                this.DigestHashAlgorithm = digestHashAlgorithm;
                this.AlgorithmType = algorithmType;
            }

            public string SignatureName => signatureName;

            internal void SetSignatureName(string fullName)
            {
                signatureName = fullName;
            }

            protected virtual StringBuilder FillText()
            {
                // Starts a new builder each call; every line except the last ends with a comma
                // followed by AppendLine's Environment.NewLine, and the enum values print as their
                // names.
                return new StringBuilder("Type").Append(':').Append(' ').Append(this.AlgorithmType).Append(',').AppendLine().Append("Cryptographic standard").Append(':').Append(' ').Append(this.CryptographicStandard).Append(',').AppendLine().Append("Digest hash algorithm").Append(':').Append(' ').Append(this.DigestHashAlgorithm);
            }

            public override string ToString()
            {
                // Rebuilds the text on every call, running the whole FillText chain of the runtime
                // type.
                return this.FillText().ToString();
            }
        }

        public sealed class TimestampAlgorithmInfo : SignatureAlgorithmInfo
        {
            
            public readonly DigestHashAlgorithm ContentHashAlgorithm;

            /// <summary>
            /// The standard is fixed to Rfc3161 and the type to Timestamp; this class derives
            /// directly from SignatureAlgorithmInfo, so it has no key size.
            /// </summary>
            internal TimestampAlgorithmInfo(DigestHashAlgorithm digestHashAlgorithm, DigestHashAlgorithm contentHashAlgorithm) : base(CryptographicStandard.Rfc3161, digestHashAlgorithm, SignatureAlgorithmType.Timestamp)
            {
                ContentHashAlgorithm = contentHashAlgorithm;
            }

            protected override StringBuilder FillText()
            {
                // The content hash algorithm goes after the digest hash algorithm line, so the two
                // hash algorithms appear as separate lines.
                return base.FillText().Append(',').AppendLine().Append("Content hash algorithm").Append(':').Append(' ').Append(this.ContentHashAlgorithm);
            }
        }
    }
}
