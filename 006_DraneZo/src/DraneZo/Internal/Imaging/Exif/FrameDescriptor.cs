/*
 * Reads a frame's header fields after the base record header: four lengths and a mode byte, each
 * taken in order from BitStream.gbbj, then kept for the getters below. The handler comes from the
 * subclass's CreateHandler during handler initialization.
 */
using DraneZo.Internal.Serialization;

namespace DraneZo.Internal.Imaging.Exif
{
    internal abstract class FrameDescriptor : BinaryRecordBase
    {
        protected int HeaderLength;

        protected int BodyLength;

        protected int TrailerLength;

        protected int ChecksumLength;

        protected byte ModeBits;

        protected FrameMode Mode;

        protected FrameHandler Handler;

        protected override void InitializeHandler()
        {
            base.InitializeHandler();
            // Base initialization runs first, then the result of the subclass's CreateHandler is
            // stored and later returned by GetHandler.
            this.Handler = CreateHandler();
        }

        protected abstract FrameHandler CreateHandler();

        protected override void ReadHeader()
        {
            base.ReadHeader();
            this.HeaderLength = BitStream.gbbj(4);
            this.BodyLength = BitStream.gbbj(4);
            this.TrailerLength = BitStream.gbbj(4);
            this.ChecksumLength = BitStream.gbbj(4);
            this.ModeBits = (byte)BitStream.gbbj(1);
            // Only the low three bits select the mode, so ModeBits 0x0D (binary 1101) gives 0x0D &
            // 7 = 5; the higher bits remain only in ModeBits.
            this.Mode = (FrameMode)(this.ModeBits & 7);
            BitStream.gbbl();
        }

        internal int GetHeaderLength() {
            return this.HeaderLength;
        }

        internal int GetBodyLength() {
            return this.BodyLength;
        }

        internal int GetTrailerLength() {
            return this.TrailerLength;
        }

        internal int GetChecksumLength() {
            return this.ChecksumLength;
        }

        internal FrameHandler GetHandler() {
            return this.Handler;
        }

        internal FrameMode GetMode() {
            return this.Mode;
        }
    }
}
