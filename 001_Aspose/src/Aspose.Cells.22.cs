    /// <summary>
    /// Collects vector path drawing calls into a ShapeGroup of figures. Consecutive points of one
    /// segment kind are buffered and become a single segment item when the kind changes, an arc is
    /// added, a new figure starts or the geometry is read. ArcToBeziers separately converts an
    /// elliptical arc into cubic Bezier control points, using at most 90 degrees per curve.
    /// BlockCipherBase2 is a Salsa20-style stream cipher: Init loads key and nonce into a 16-word
    /// state, and each 64 bytes of key stream come from a keyed permutation of that state while a
    /// block counter and a byte counter advance. The remaining types adapt an EnumeratorBase to
    /// IEnumerator, fill a fixed 12-byte tagged record, define an exception and map short error
    /// codes to display names.
    /// </summary>
    internal sealed class PathBuilder
    {
        #region Fields

        /// <summary>
        /// Figure that receives segments and the closed state; it is null until StartFigure runs,
        /// so the Add calls and CloseFigure need a started figure first.
        /// </summary>
        private PolygonBuilder currentFigure;
        /// <summary>
        /// Mirrors the closed flag last sent to currentFigure, so SetClosed can skip calls that
        /// would not change it.
        /// </summary>
        private bool isClosed;
        /// <summary>
        /// Group created by the first StartFigure that holds every figure; Reset drops it, so
        /// GetGeometry returns null until another figure starts.
        /// </summary>
        private ShapeGroup geometry;
        /// <summary>
        /// Segment collection of the current figure, created on the first flush or arc and attached
        /// with SetBuilder; StartFigure clears it so each figure gets its own collection.
        /// </summary>
        private ElementCollection2 segments;
        /// <summary>
        /// Kind of the points in pendingPoints, or Arc after an arc; it is None after a flush or a
        /// new figure, so the next Add call never merges with earlier points.
        /// </summary>
        private SegmentType currentType;
        /// <summary>
        /// Points gathered for the batch not yet turned into a segment item; null when nothing is
        /// pending.
        /// </summary>
        private System.Collections.Generic.List<System.Drawing.PointF> pendingPoints;

        #endregion

        #region Constructors

        public PathBuilder()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Flushes first so that points added since the last kind change are part of the returned
        /// geometry.
        /// </summary>
        internal ShapeGroup GetGeometry()
        {
            this.FlushSegment();
            return geometry;
        }

        internal PolygonBuilder GetCurrentFigure()
        {
            return currentFigure;
        }

        /// <summary>
        /// Drops the geometry, segment collection and pending points without flushing, so unflushed
        /// points are lost; currentFigure and currentType keep their values.
        /// </summary>
        public void Reset()
        {
            isClosed = false;
            geometry = null;
            segments = null;
            pendingPoints = null;
        }

        public void CloseFigure()
        {
            this.SetClosed(true);
        }

        internal void SetClosed(bool closed)
        {
            if (closed != isClosed)
            {
                // Only a change is forwarded; for example, calling CloseFigure twice sends closed
                // to the figure once.
                currentFigure.SetClosed(closed);
                isClosed = closed;
            }
        }

        /// <summary>
        /// The previous figure's pending points are flushed before segments is cleared; the new
        /// figure joins the group at once and starts open with the given origin, visibility and
        /// lock state.
        /// </summary>
        public void StartFigure(System.Drawing.PointF origin, bool locked, bool visible)
        {
            if (geometry == null)
            {
                geometry = new ShapeGroup();
            }

            // Must run while segments still refers to the old figure's collection, so that
            // figure's last batch lands there.
            this.FlushSegment();
            segments = null;
            currentFigure = new PolygonBuilder();
            isClosed = false;
            currentFigure.SetOrigin(origin);
            currentFigure.SetClosed(false);
            currentFigure.SetVisible(visible);
            currentFigure.SetLocked(locked);
            geometry.Add(currentFigure);
            // Resetting the kind makes the first Add call on the new figure start a fresh batch.
            currentType = SegmentType.None;
        }

        /// <summary>
        /// Consecutive AddLine calls join one batch: AddLine(a) then AddLine(b) flush as one
        /// PolyLineSegment of [a, b], while a single AddLine flushes as a PointLabel.
        /// </summary>
        public void AddLine(System.Drawing.PointF point)
        {
            this.BeginSegment(1, SegmentType.Line);
            pendingPoints.Add(point);
        }

        /// <summary>
        /// Two points per call; one call alone flushes as a MoveSegment, and two or more
        /// consecutive calls flush together as one PolygonGeometry.
        /// </summary>
        public void AddQuadratic(System.Drawing.PointF point1, System.Drawing.PointF point2)
        {
            this.BeginSegment(2, SegmentType.Quadratic);
            pendingPoints.Add(point1);
            pendingPoints.Add(point2);
        }

        /// <summary>
        /// Three points per call; one call alone flushes as a PointTriplet, while two consecutive
        /// calls give six points and one CurveSegment.
        /// </summary>
        public void AddBezier(System.Drawing.PointF point1, System.Drawing.PointF point2, System.Drawing.PointF point3)
        {
            this.BeginSegment(3, SegmentType.Bezier);
            pendingPoints.Add(point1);
            pendingPoints.Add(point2);
            pendingPoints.Add(point3);
        }

        /// <summary>
        /// The array joins any pending line points, so a one-element array behaves like AddLine; an
        /// empty array on its own leaves an empty batch that flushes as an empty PolyLineSegment.
        /// </summary>
        public void AddPolyLine(System.Drawing.PointF[] points)
        {
            this.AddPoints(points, SegmentType.Line);
        }

        public void AddPolyQuadratic(System.Drawing.PointF[] points)
        {
            this.AddPoints(points, SegmentType.Quadratic);
        }

        public void AddPolyBezier(System.Drawing.PointF[] points)
        {
            this.AddPoints(points, SegmentType.Bezier);
        }

        /// <summary>
        /// Arcs are not batched: pending points are flushed first to keep the drawing order, then
        /// one ArcSegment is added directly to the collection.
        /// </summary>
        public void AddArc(System.Drawing.PointF point1, System.Drawing.PointF point2, System.Drawing.SizeF size, float startAngle, float sweepAngle)
        {
            this.FlushSegment();
            if (segments == null)
            {
                segments = new ElementCollection2();
                currentFigure.SetBuilder(segments);
            }

            ArcSegment arc = new ArcSegment();
            arc.cbav(point1);
            arc.cbaw(point2);
            arc.cbav(size);
            arc.cbav(startAngle);
            arc.cbaw(sweepAngle);
            segments.AddItem(arc);
            // Setting Arc makes the next Add call start a new batch; pendingPoints is already null
            // here, so that later flush adds nothing.
            currentType = SegmentType.Arc;
        }

        /// <summary>
        /// Splits the arc into equal pieces of at most 90 degrees and returns three points per
        /// piece (two control points, then the end point), without the start point. Angles are in
        /// degrees and y grows downward, so a point at angle a lies at center + (cos a * rx, -sin a
        /// * ry).
        /// </summary>
        internal static System.Drawing.PointF[] ArcToBeziers(System.Drawing.SizeF radius, float startAngle, float sweepAngle, System.Drawing.PointF startPoint)
        {
            System.Collections.Generic.List<System.Drawing.PointF> result = new System.Collections.Generic.List<System.Drawing.PointF>();
            // A zero sweep yields an empty array; sweeps beyond a full turn in either direction
            // are clamped to 360 or -360.
            if (sweepAngle == 0f)
            {
                return new System.Drawing.PointF[0];
            }
            else if (sweepAngle > 360f)
            {
                sweepAngle = 360f;
            }
            else if (sweepAngle < -360f)
            {
                sweepAngle = -360f;
            }

            float radiusX = radius.Width;
            float radiusY = radius.Height;
            float endAngle;
            float endRadians;
            float controlFactor;
            float startRadians;
            float startSin;
            float startCos;
            int index;
            float endSin;
            float endCos;
            // For example, a sweep of 135 gives ceil(1.5) = 2 pieces of 67.5 degrees, and a sweep
            // of 360 gives 4 pieces of 90.
            float segmentCount = (float)System.Math.Ceiling(System.Math.Abs(sweepAngle / 90f));
            startRadians = startAngle * (float)System.Math.PI / 180f;
            float segmentSweep = sweepAngle / segmentCount;
            endAngle = startAngle + segmentSweep;
            endRadians = endAngle * (float)System.Math.PI / 180f;
            startSin = (float)System.Math.Sin(startRadians);
            startCos = (float)System.Math.Cos(startRadians);
            // 4/3 * tan(θ/4) is the usual factor for placing cubic control points on a circular
            // arc of angle θ; for 90 degrees it is about 0.5523. All pieces share one sweep, so it
            // is computed once.
            controlFactor = (4f / 3f) * (float)System.Math.Tan((endRadians - startRadians) / 4f);

            System.Drawing.PointF current = startPoint;
            System.Drawing.PointF next;
            // The center is recovered from the start point and start angle; for example, start
            // (1,0), angle 0 and radii 1 give center (0,0).
            System.Drawing.PointF center = new System.Drawing.PointF(current.X - startCos * radiusX, current.Y + startSin * radiusY);

            for (index = 0; index < segmentCount; index++)
            {
                // The first control point steps from the current point along the tangent at the
                // start angle; for start 0, sweep 90, radii 1 and start (1,0) it is (1, -0.5523).
                result.Add(new System.Drawing.PointF(current.X - startSin * radiusX * controlFactor, current.Y - startCos * radiusY * controlFactor));
                endSin = (float)System.Math.Sin(endRadians);
                endCos = (float)System.Math.Cos(endRadians);
                // In that trace the end point is (0, -1), and the second control point added next
                // is (0.5523, -1).
                next = new System.Drawing.PointF(center.X + endCos * radiusX, center.Y - endSin * radiusY);
                result.Add(new System.Drawing.PointF(next.X + endSin * radiusX * controlFactor, next.Y + endCos * radiusY * controlFactor));
                result.Add(next);
                current = next;
                startSin = endSin;
                startCos = endCos;
                // The end angle advances by one piece each pass, while the start sine and cosine
                // reuse the previous end values.
                endAngle += segmentSweep;
                endRadians = endAngle * (float)System.Math.PI / 180f;
            }

            return ShapeGeometry5.ToArray(result);
        }

        private void AddPoints(System.Drawing.PointF[] points, SegmentType type)
        {
            int count = points.Length;
            this.BeginSegment(count, type);
            for (int i = 0; i < count; i++)
            {
                pendingPoints.Add(points[i]);
            }
        }

        /// <summary>
        /// A kind change flushes the existing batch first, so AddLine, AddBezier, AddLine in that
        /// order produce three separate items.
        /// </summary>
        private void BeginSegment(int count, SegmentType type)
        {
            if (currentType != type)
            {
                this.FlushSegment();
                currentType = type;
            }

            if (pendingPoints == null)
            {
                pendingPoints = new System.Collections.Generic.List<System.Drawing.PointF>();
            }
        }

        /// <summary>
        /// Turns the pending batch into one item chosen by kind and point count, adds it to the
        /// figure's collection, then clears the batch and the kind. With no pending points it does
        /// nothing, so repeated calls add no items.
        /// </summary>
        private void FlushSegment()
        {
            if (pendingPoints != null)
            {
                int count = pendingPoints.Count;
                // The collection is created here on first need and attached with SetBuilder, so a
                // figure that never receives segments gets no collection.
                if (segments == null)
                {
                    segments = new ElementCollection2();
                    currentFigure.SetBuilder(segments);
                }

                SegmentItem item = null;
                switch (currentType)
                {
                    case SegmentType.Line:
                        // Exactly one point comes from a single AddLine or a one-element polyline.
                        if (count == 1)
                        {
                            PointLabel label = new PointLabel();
                            label.SetLocation(pendingPoints[0]);
                            item = label;
                        }
                        else
                        {
                            PolyLineSegment polyLine = new PolyLineSegment();
                            polyLine.SetPoints(ShapeGeometry5.ToArray(pendingPoints));
                            item = polyLine;
                        }

                        break;
                    case SegmentType.Bezier:
                        // The single-call sizes (three points for Bezier, two for quadratic) get
                        // dedicated item types; any other count, including the multiples produced
                        // by merged calls, uses an array-based type.
                        if (count == 3)
                        {
                            PointTriplet triplet = new PointTriplet();
                            triplet.FirstPoint(pendingPoints[0]);
                            triplet.SecondPoint(pendingPoints[1]);
                            triplet.ThirdPoint(pendingPoints[2]);
                            item = triplet;
                        }
                        else
                        {
                            CurveSegment curve = new CurveSegment();
                            curve.snq(ShapeGeometry5.ToArray(pendingPoints));
                            item = curve;
                        }

                        break;
                    case SegmentType.Quadratic:
                        if (count == 2)
                        {
                            MoveSegment move = new MoveSegment();
                            move.FirstPoint(pendingPoints[0]);
                            move.SecondPoint(pendingPoints[1]);
                            item = move;
                        }
                        else
                        {
                            PolygonGeometry polygon = new PolygonGeometry();
                            polygon.SetPoints(ShapeGeometry5.ToArray(pendingPoints));
                            item = polygon;
                        }

                        break;
                    default:
                        item = null;
                        break;
                }

                segments.AddItem(item);
                pendingPoints = null;
                currentType = SegmentType.None;
            }
        }

        #endregion
    }


    /// <summary>
    /// The output is the input XORed with key stream, so encrypting and decrypting are the same
    /// operation.
    /// </summary>
    internal class BlockCipherBase2 : CipherBase3
    {
        #region Fields

        /// <summary>
        /// Number of rounds; it must be positive and even because ApplyRounds performs two rounds
        /// per loop pass.
        /// </summary>
        protected int rounds;

        /// <summary>
        /// Position 0 to 63 in keyStream of the next byte to use; 0 means a new 64-byte block must
        /// be generated first.
        /// </summary>
        internal int keyStreamIndex;
        /// <summary>
        /// The three words count processed bytes: counterLow carries into counterMid, which carries
        /// into counterHigh.
        /// </summary>
        private uint counterLow;
        private uint counterMid;
        private uint counterHigh;
        /// <summary>
        /// 16-word cipher state: constants at 0, 5, 10 and 15, key words at 1 to 4 and 11 to 14,
        /// nonce at 6 and 7, and the 64-bit block counter at 8 and 9.
        /// </summary>
        internal uint[] keyState = new uint[16];
        /// <summary>
        /// Set by Init; ProcessBytes refuses to run before it, and Init allows a nonce-only change
        /// only after it.
        /// </summary>
        internal bool isInitialized;
        internal uint[] outputState = new uint[16];
        internal byte[] keyStream = new byte[64];

        #endregion

        #region Constructors

        public BlockCipherBase2()
            : this(DefaultRounds)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Rejects zero, negative and odd counts; for example, 12 and 20 pass and 7 throws.
        /// </summary>
        public BlockCipherBase2(int rounds)
        {
            if (rounds <= 0 || (rounds & 1) != 0)
            {
                throw new System.ArgumentException(StringTable.xjd(-301794655));
            }

            this.rounds = rounds;
        }


        /// <summary>
        /// Writes four constant words to state[0..3]; keySize 16 selects sigmaConstants[0..3] and
        /// keySize 32 selects [4..7].
        /// </summary>
        internal static void LoadConstants(int keySize, uint[] state)
        {
            int index = keySize / 4 - 4;
            state[0] = sigmaConstants[index];
            state[1] = sigmaConstants[index + 1];
            state[2] = sigmaConstants[index + 2];
            state[3] = sigmaConstants[index + 3];
        }

        /// <summary>
        /// Initialise the Salsa20 engine.
        /// </summary>
        /// <param name="forEncryption">Whether or not we are for encryption.</param>
        /// <param name="parameters">The necessary parameters for the underlying cipher to be initialised.</param>
        public virtual void Init(bool forEncryption, CipherParameters parameters)
        {
            CipherKeyParameters keyParams = parameters as CipherKeyParameters;
            if (!(parameters is CipherKeyParameters))
            {
                throw new System.ArgumentException(AlgorithmName() + StringTable.xjd(-301794613), StringTable.xjd(-301794768));
            }

            byte[] nonce = keyParams.ttr();
            if (nonce == null || nonce.Length != GetNonceSize())
            {
                throw new System.ArgumentException(AlgorithmName() + StringTable.xjd(-301821934) + GetNonceSize().ToString() + StringTable.xjd(-301821831));
            }

            // A null key keeps the key already loaded and replaces only the nonce, which is
            // allowed only after an earlier successful Init.
            CipherParameters keyParameter = keyParams.ttt();
            if (keyParameter == null)
            {
                if (!isInitialized)
                {
                    throw new System.InvalidOperationException(AlgorithmName() + StringTable.xjd(-301794771));
                }

                SetKeyAndNonce(null, nonce);
            }
            else
            {
                ByteBuffer9 keyBuffer = keyParameter as ByteBuffer9;
                if (keyBuffer != null)
                {
                    SetKeyAndNonce(keyBuffer.pjv(), nonce);
                }
                else
                {
                    throw new System.ArgumentException(AlgorithmName() + StringTable.xjd(-301794712));
                }
            }

            // Flush runs after the new key and nonce are in place, so the first output byte starts
            // a fresh block with zeroed counters.
            Flush();
            isInitialized = true;
        }

        /// <summary>
        /// Returns the nonce length required.
        /// </summary>
        protected virtual int GetNonceSize()
        {
            // Eight bytes fill the two nonce words keyState[6] and keyState[7].
            return 8;
        }

        /// <summary>
        /// Return the name of the algorithm the cipher implements.
        /// </summary>
        public virtual string AlgorithmName()
        {
            string name = StringTable.xjd(-301794393);
            // With the default round count the base name is returned alone; otherwise a suffix and
            // the count are appended.
            if (rounds != DefaultRounds)
            {
                name += StringTable.xjd(-301357307) + rounds.ToString();
            }

            return name;
        }

        /// <summary>
        /// Encrypt/decrypt a single byte returning the result.
        /// </summary>
        /// <param name="input">the byte to be processed.</param>
        /// <returns>the result of processing the input byte.</returns>
        public virtual byte ProcessByte(byte input)
        {
            // The byte counter is advanced before use; it reports the limit only when a carry
            // reaches counterHigh and sets bit 5, which happens after 32 wraps of the 64-bit low
            // and mid pair.
            if (IncrementCounter())
            {
                throw new CacheException(StringTable.xjd(-301794415));
            }

            if (keyStreamIndex == 0)
            {
                // Each new block is made from the current block counter, which is then advanced so
                // the next block differs.
                GenerateKeyStream(keyStream);
                AdvanceCounter();
            }

            byte output = (byte)(keyStream[keyStreamIndex] ^ input);
            // Masking with 63 wraps 63 to 0, which triggers a new block on the following byte.
            keyStreamIndex = (keyStreamIndex + 1) & 63;
            return output;
        }

        /// <summary>
        /// keyState[8] is the low word; for example, 0xFFFFFFFF wraps to 0 and carries 1 into
        /// keyState[9].
        /// </summary>
        protected virtual void AdvanceCounter()
        {
            keyState[8]++;
            if (keyState[8] == 0)
            {
                keyState[9]++;
            }
        }

        /// <summary>
        /// Encrypt/decrypt data.
        /// </summary>
        /// <param name="inBuf">the input byte array.</param>
        /// <param name="inOff">the offset at which to start processing the input data.</param>
        /// <param name="len">the number of bytes to process.</param>
        /// <param name="outBuf">the array the processed bytes are copied into.</param>
        /// <param name="outOff">the offset in outBuf at which to start copying the output data.</param>
        public virtual void ProcessBytes(byte[] inBuf, int inOff, int len, byte[] outBuf, int outOff)
        {
            if (!isInitialized)
            {
                throw new System.InvalidOperationException(AlgorithmName() + StringTable.xjd(-301820386));
            }

            ArgumentChecks.bmux(inBuf, inOff, len, StringTable.xjd(-301825750));
            ArgumentChecks.bmuy(outBuf, outOff, len, StringTable.xjd(-301823028));
            // The whole length is counted before any byte is written, so a request that passes the
            // limit throws with outBuf untouched.
            if (this.AddToCounter((uint)len))
            {
                throw new CacheException(StringTable.xjd(-301794327));
            }

            for (int i = 0; i < len; i++)
            {
                if (keyStreamIndex == 0)
                {
                    GenerateKeyStream(keyStream);
                    AdvanceCounter();
                }

                outBuf[i + outOff] = (byte)(keyStream[keyStreamIndex] ^ inBuf[i + inOff]);
                keyStreamIndex = (keyStreamIndex + 1) & 63;
            }
        }

        /// <summary>
        /// Reset the cipher to the same state as it was after the last init (if there was one).
        /// </summary>
        public virtual void Flush()
        {
            // Setting the index to 0 discards the rest of the current block, so the next byte
            // regenerates the block for counter 0.
            keyStreamIndex = 0;
            ResetCounters();
            ResetCounter();
        }

        /// <summary>
        /// Resets the block counter.
        /// </summary>
        protected virtual void ResetCounter()
        {
            keyState[8] = keyState[9] = 0;
        }

        protected virtual void SetKeyAndNonce(byte[] key, byte[] nonce)
        {
            // With a null key only the nonce words change; the constants and key words from the
            // previous call stay.
            if (key != null)
            {
                if (key.Length != 16 && key.Length != 32)
                {
                    throw new System.ArgumentException(AlgorithmName() + StringTable.xjd(-301820112));
                }

                // A 16-byte key gives index 0 and a 32-byte key gives index 4, picking the
                // constant words for that key size.
                int index = (key.Length - 16) / 4;
                keyState[0] = sigmaConstants[index];
                keyState[5] = sigmaConstants[index + 1];
                keyState[10] = sigmaConstants[index + 2];
                keyState[15] = sigmaConstants[index + 3];
                // The first 16 key bytes fill words 1 to 4 and the last 16 fill words 11 to 14;
                // for a 16-byte key both halves come from the same bytes.
                ByteConverter2.bujl(key, 0, keyState, 1, 4);
                ByteConverter2.bujl(key, key.Length - 16, keyState, 11, 4);
            }

            ByteConverter2.bujl(nonce, 0, keyState, 6, 2);
        }

        /// <summary>
        /// keyState is only read here; callers advance the block counter afterwards. The 16 result
        /// words serialize to exactly 64 bytes.
        /// </summary>
        protected virtual void GenerateKeyStream(byte[] output)
        {
            ApplyRounds(rounds, keyState, outputState);
            ByteConverter2.bujl(outputState, output, 0);
        }

        /// <summary>
        /// Round count for which AlgorithmName returns the base name without a suffix.
        /// </summary>
        public static readonly int DefaultRounds = 20;
        /// <summary>
        /// Constant words read from a string table entry; the key-size indexing elsewhere uses
        /// positions 0 to 7.
        /// </summary>
        private static readonly uint[] sigmaConstants = ByteConverter2.bujm(TextCodec2.ncm(StringTable.xjd(-301794574)), 0, 8);


        /// <summary>
        /// Copies 16 words, applies rounds / 2 double rounds and adds the original input words
        /// back. Both arrays need at least 16 words, and rounds must be even.
        /// </summary>
        internal static void ApplyRounds(int rounds, uint[] input, uint[] output)
        {
            if (input.Length < 16)
            {
                throw new System.ArgumentException(StringTable.xjd(-301794505), StringTable.xjd(-301794537));
            }

            if (output.Length < 16)
            {
                throw new System.ArgumentException(StringTable.xjd(-301794505), StringTable.xjd(-301794548));
            }

            if (rounds % 2 != 0)
            {
                throw new System.ArgumentException(StringTable.xjd(-301794439), StringTable.xjd(-301794467));
            }

            int i;
            uint x00 = input[0];
            uint x01 = input[1];
            uint x02 = input[2];
            uint x03 = input[3];
            uint x04 = input[4];
            uint x05 = input[5];
            uint x06 = input[6];
            uint x07 = input[7];
            uint x08 = input[8];
            uint x09 = input[9];
            uint x10 = input[10];
            uint x11 = input[11];
            uint x12 = input[12];
            uint x13 = input[13];
            uint x14 = input[14];
            uint x15 = input[15];

            // Each pass runs four quarter rounds down the columns, then four along the rows, which
            // makes two rounds.
            for (i = rounds; i > 0; i -= 2)
            {
                QuarterRound(ref x00, ref x04, ref x08, ref x12);
                QuarterRound(ref x05, ref x09, ref x13, ref x01);
                QuarterRound(ref x10, ref x14, ref x02, ref x06);
                QuarterRound(ref x15, ref x03, ref x07, ref x11);
                QuarterRound(ref x00, ref x01, ref x02, ref x03);
                QuarterRound(ref x05, ref x06, ref x07, ref x04);
                QuarterRound(ref x10, ref x11, ref x08, ref x09);
                QuarterRound(ref x15, ref x12, ref x13, ref x14);
            }

            // Feed-forward: each output word is the mixed word plus the original input word,
            // wrapping modulo 2^32.
            output[0] = x00 + input[0];
            output[1] = x01 + input[1];
            output[2] = x02 + input[2];
            output[3] = x03 + input[3];
            output[4] = x04 + input[4];
            output[5] = x05 + input[5];
            output[6] = x06 + input[6];
            output[7] = x07 + input[7];
            output[8] = x08 + input[8];
            output[9] = x09 + input[9];
            output[10] = x10 + input[10];
            output[11] = x11 + input[11];
            output[12] = x12 + input[12];
            output[13] = x13 + input[13];
            output[14] = x14 + input[14];
            output[15] = x15 + input[15];
        }

        /// <summary>
        /// Clears only the byte counters; the block counter in keyState is cleared by ResetCounter.
        /// </summary>
        internal void ResetCounters()
        {
            counterLow = counterMid = counterHigh = 0;
        }

        /// <summary>
        /// Counts one byte and returns true once the limit is reached; most calls only increment
        /// counterLow and return false.
        /// </summary>
        internal bool IncrementCounter()
        {
            if (++counterLow == 0)
            {
                if (++counterMid == 0)
                {
                    return (++counterHigh & 32) != 0;
                }
            }

            return false;
        }

        /// <summary>
        /// A wrap is detected when the sum is smaller than before; for example, 0xFFFFFFF0 + 0x20
        /// gives 0x10 and carries into counterMid. One carry is enough because count fits in a
        /// uint.
        /// </summary>
        internal bool AddToCounter(uint count)
        {
            uint previous = counterLow;
            counterLow += count;
            if (counterLow < previous)
            {
                if (++counterMid == 0)
                {
                    return (++counterHigh & 32) != 0;
                }
            }

            return false;
        }

        /// <summary>
        /// Salsa20 quarter round: each step adds two words, rotates the sum left by 7, 9, 13 or 18
        /// bits and XORs the result into a third word.
        /// </summary>
        private static void QuarterRound(ref uint a, ref uint b, ref uint c, ref uint d)
        {
            b ^= BitOperations.RotateLeft(a + d, 7);
            c ^= BitOperations.RotateLeft(b + a, 9);
            d ^= BitOperations.RotateLeft(c + b, 13);
            a ^= BitOperations.RotateLeft(d + c, 18);
        }

        #endregion
    }


    /// <summary>
    /// Forwards each IEnumerator member to the wrapped EnumeratorBase, so it can be used where a
    /// non-generic IEnumerator is expected.
    /// </summary>
    internal sealed class WrappedEnumerator : global::System.Collections.IEnumerator
    {
        #region Fields

        /// <summary>
        /// Hides the wrapped enumerator from debugger variable windows.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly EnumeratorBase inner;

        #endregion

        #region Constructors

        public WrappedEnumerator(EnumeratorBase inner)
        {
            this.inner = inner;
        }

        #endregion

        #region Methods

        /// <summary>
        /// MoveNext, Current and Reset map to syd, sye and syf in that order.
        /// </summary>
        public bool MoveNext()
        {
            return inner.syd();
        }

        public object Current
        {
            get { return inner.sye(); }
        }

        public void Reset()
        {
            inner.syf();
        }

        #endregion
    }

    /// <summary>
    /// Tagged block with tag 0x853 whose setters each rebuild a 12-byte payload.
    /// </summary>
    internal sealed class EndRecord : TaggedBlock
    {
        #region Constructors

        internal EndRecord()
        {
            SetTag(0x853);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Each setter allocates a new Data array, so a later call discards values written by an
        /// earlier one; SetBounds followed by SetFlag keeps only the flag.
        /// </summary>
        internal void SetBounds(int left, int top, int right, int bottom)
        {
            SetSize(12);
            Data = new byte[GetSize()];
            // Bytes 0 and 1 repeat the tag 0x0853, low byte first; bytes 2 and 3 stay zero.
            Data[0] = 0x53;
            Data[1] = 0x8;
            // Each value is cut to 16 bits (for example, 70000 becomes 4464), and BitConverter
            // writes it in the machine's byte order.
            System.Array.Copy(System.BitConverter.GetBytes((ushort)left), 0, Data, 4, 2);
            System.Array.Copy(System.BitConverter.GetBytes((ushort)top), 0, Data, 6, 2);
            System.Array.Copy(System.BitConverter.GetBytes((ushort)right), 0, Data, 8, 2);
            System.Array.Copy(System.BitConverter.GetBytes((ushort)bottom), 0, Data, 10, 2);
        }

        internal void SetFlag(int flag)
        {
            SetSize(12);
            Data = new byte[GetSize()];
            Data[0] = 0x53;
            Data[1] = 0x8;
            // Only the low 8 bits are kept, so 258 stores 2; bytes 5 to 11 stay zero.
            Data[4] = (byte)flag;
        }

        internal void SetMode(int mode)
        {
            SetSize(12);
            Data = new byte[GetSize()];
            Data[0] = 0x53;
            Data[1] = 0x8;
            // Writes the same layout as SetFlag, with the value byte at offset 4.
            Data[4] = (byte)mode;
        }

        #endregion
    }

    #region Exceptions

    /// <summary>
    /// Exception raised with no message or with a given message; it adds no state beyond
    /// BaseException.
    /// </summary>
    internal sealed class CryptoException3 : BaseException
    {
        #region Constructors

        public CryptoException3()
        {
        }

        public CryptoException3(string message) : base(message)
        {
        }

        #endregion
    }

    #endregion

    /// <summary>
    /// Offers only static lookups; the protected constructor stops it from being created directly.
    /// </summary>
    internal abstract class ErrorNames
    {
        #region Constructors

        protected ErrorNames()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Codes 1 to 6, 20 and 64 to 68 each get their own string; any other code, including 0 and
        /// negatives, gets the shared default string.
        /// </summary>
        public static string NameOf(short code)
        {
            switch (code)
            {
                case 1:
                    return StringTable.xjd(-301608903);
                case 2:
                    return StringTable.xjd(-301608918);
                case 3:
                    return StringTable.xjd(-301608933);
                case 4:
                    return StringTable.xjd(-301608952);
                case 5:
                    return StringTable.xjd(-301608835);
                case 6:
                    return StringTable.xjd(-301608867);
                case 20:
                    return StringTable.xjd(-301608515);
                case 64:
                    return StringTable.xjd(-301608551);
                case 65:
                    return StringTable.xjd(-301608568);
                case 66:
                    return StringTable.xjd(-301608461);
                case 67:
                    return StringTable.xjd(-301608476);
                case 68:
                    return StringTable.xjd(-301608503);
                default:
                    return StringTable.xjd(-301438206);
            }
        }

        public static string DescribeCode(short code)
        {
            // Places the numeric code between two fixed text pieces after the name, so unknown
            // codes still show their number.
            return NameOf(code) + StringTable.xjd(-301355190) + code.ToString() + StringTable.xjd(-301355198);
        }

        #endregion
    }
