using System;
using System.Linq;
using System.Text;
namespace Aspose.Cells.FormulaModel
{
	/// <summary>
	/// Formula tree node holding unary operator.
	/// </summary>
	/// <remarks>
	/// <para>Unary operator tokens are composed of one data byte.
	/// The data part represents the unary operator token as an Ptg.uplus,
	/// Ptg.uminus or a Ptg.percent operand.
	/// </para>
	/// </remarks>
	internal abstract class FormulaTreeNodeOperatorUnary : AbstractFormulaTreeNode
	{
		/// <summary>
		/// The operand node.
		/// </summary>
		protected IFormulaTreeNode _child;
		/// <summary>
		/// Attached attrspace used for  optimized formula.
		/// </summary>
		internal int _attrSpaceValue = 0;
		#region Factory methods
		/// <summary>
		/// Creates a parenthesis node.
		/// </summary>
		/// <returns>Returns a new <see cref="FormulaTreeNodeOperatorUnary"/> object.</returns>
		/// [Ref] Ptg.Paren
		public static FormulaTreeNodeOperatorUnary CreateInstanceParen()
		{
			return new FormulaTreeNodeOperatorParen();
		}

		/// <summary>
		/// Creates a percent node.
		/// </summary>
		/// <returns>Returns a new <see cref="FormulaTreeNodeOperatorUnary"/> object.</returns>
		/// [Ref] Ptg.Percent
		public static FormulaTreeNodeOperatorUnary CreateInstancePercent()
		{
			return new FormulaTreeNodeOperatorPercent();
		}

		/// <summary>
		/// Creates a unary minus node.
		/// </summary>
		/// <returns>
		/// Returns a new <see cref="FormulaTreeNodeOperatorUnary"/> object.
		/// </returns>
		/// [Ref] Ptg.Uminus
		public static FormulaTreeNodeOperatorUnary CreateInstanceUminus()
		{
			return new FormulaTreeNodeOperatorUminus();
		}

		/// <summary>
		/// Creates a unary plus node.
		/// </summary>
		/// <returns>
		/// Returns a new <see cref="FormulaTreeNodeOperatorUnary"/> object.
		/// </returns>
		/// [Ref] Ptg.Uplus
		public static FormulaTreeNodeOperatorUnary CreateInstanceUplus()
		{
			return new FormulaTreeNodeOperatorUplus();
		}
		#endregion


		/// <summary>
		/// Returns an unary operator character.
		/// </summary>
		public abstract string Sign { get; }
		/// <summary>
		/// Creates a new instance of <see cref="FormulaCalcNodeOperatorUnary"/>.
		/// </summary>
		/// <returns>
		/// Returns a new <see cref="FormulaCalcNodeOperatorUnary"/> object.
		/// </returns>
		protected abstract FormulaCalcNodeOperatorUnary CreateCalcNodeInstance();

		#region Implementation of TreeNode
		/// <summary>
		/// Children size &lt; child capacity.
		/// </summary>
		public override bool IsClosed
		{
			// A unary node takes exactly one operand, so it is closed as soon as one is attached.
			get { return _child != null; }
		}

		/// <summary>
		/// there's no ref info, its result is always value.
		/// </summary>
		public override RefMode RetMode
		{
			// A unary operator always yields a value, never a reference.
			get { return RefMode.Value; }
		}

		/// <summary>
		/// Attach child node.
		/// </summary>
		/// <param name="child">Node to attach.</param>
		public override bool AttachChild(IFormulaTreeNode child, FormulaParseRelInfo relInfo)
		{
			// This always accepts the node and replaces any operand attached earlier.
			_child = child;
			return true;
		}
		#endregion

		#region AttrSpace's Operations
		/// <summary>
		/// Returns an attribute space value attached to this node.
		/// </summary>
		/// <seealso cref="FormulaTreeNodeConstant"/>
		/// <seealso cref="FormulaAttrSpace"/>
		public override int AttrSpaceValue
		{
			get
			{
				return _attrSpaceValue;
			}
		}

		/// <summary>
		/// Combine attr space with the attached attr space
		/// </summary>
		/// <seealso cref="FormulaTreeNodeConstant"/>
		/// <seealso cref="FormulaAttrSpace"/>
		public override IFormulaTreeNode CombineAttrSpace(int attrSpaceValue)
		{
			// Zero means no attr space, so it leaves the stored value unchanged. This is returned
			// so callers can assign the result.
			if (attrSpaceValue != 0)
				_attrSpaceValue = FormulaAttrSpace.Combine(_attrSpaceValue, attrSpaceValue);
			return this;
		}

		/// <summary>
		/// Evaluates the formula.
		/// </summary>
		/// <returns>Return value formula calc tree node.</returns>
		/// <remarks>
		/// <para>Child Value formula calc tree node that,
		/// corresponds to the child node will be calculated firstly,
		/// and uses its result as the operand of unary operator,
		/// then returns the corresponding value formula calc tree node.
		/// </para>
		/// </remarks>
		public override IFormulaCalcNode ToFormulaCalcNode(char[] cs, FormulaParseRelInfo relInfo)
		{
			// A null result from the operand propagates as null, and no calc node is created.
			IFormulaCalcNode vn = _child.ToFormulaCalcNode(cs, relInfo);
			if (vn == null)
				return null;

			FormulaCalcNodeOperatorUnary result = this.CreateCalcNodeInstance();
			result.Child = vn;

			return result;
		}

		/// <summary>
		/// Removes the attached attr space.
		/// </summary>
		/// <returns>
		/// Returns the node itself.(which simplifies the usage of this method)
		/// </returns>
		public override IFormulaTreeNode RemoveAttrSpace()
		{
			// This returns the node itself so the call can be used in an assignment or chained.
			_attrSpaceValue = 0;
			return this;
		}
		#endregion

		#region ChildNode Operations
		/// <summary>
		/// Gets or sets the operand node.
		/// </summary>
		public IFormulaTreeNode Child
		{
			get { return _child; }
			set { _child = value; }
		}

		/// <summary>
		/// Processes child nodes referenced by this node. 
		/// </summary>
		/// <remarks>
		/// <para>This method is used to optimize formula tree.</para>
		/// </remarks>
		/// <seealso cref="FormulaTreeNodeOperatorInfix"/>
		public override void ProcessChildren(FormulaTreeNodeHandler visitor)
		{
			// The visitor may return a different node, and that node replaces the operand.
			this._child = this._child.Process(visitor);
		}
		#endregion

		#region Serialization/Deserialization
		/// <summary>
		/// Parse the specified string and build a formula tree.
		/// </summary>
		/// <param name="cs">The string being parsed.</param>
		/// <returns>Returns this node if parsing successful, otherwise returns null.</returns>
		public override IFormulaTreeNode Parse(char[] cs, FormulaParseRelInfo relInfo)
		{
			// Parse replaces the operand with its parse result. A null result leaves _child null,
			// so IsClosed then reports false.
			_child = _child.Parse(cs, relInfo);
			if (_child == null)
				return null;

			return this;
		}

		/// <summary>
		/// Calculates formula byte size into binary buffer..
		/// </summary>
		/// <param name="buffer">The byte buffer receiving byte count</param>
		public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
		{
			_child = _child.ToSize(cs, relInfo, buffer);
			if (_child == null)
				return null;

			if (_attrSpaceValue != 0)
			{
				FormulaAttrSpace.ToSize(_attrSpaceValue, buffer);
			}
			// This must count exactly the bytes ToBinary writes: the child's bytes, the optional
			// attr space, then one byte for TokenId.
			buffer.DataSize++;

			return this;
		}

		/// <summary>
		/// Serializes this node into binary buffer.
		/// </summary>
		public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
		{
			// The operand is serialized in value mode unless the current mode is Array. The saved
			// mode is put back once the child is written, so later siblings see the caller's mode.
			RefMode curMode = relInfo.RefMode;

			if (curMode != RefMode.Array)
				relInfo.RefMode = RefMode.Value;

			// The child's tokens are written first, so the operator token follows its operand: the
			// operand's bytes, then any attr space, then the one-byte operator token.
			_child = _child.ToBinary(cs, relInfo, buffer);
			if (_child == null)
				return null;

			relInfo.RefMode = curMode;

			if (_attrSpaceValue != 0)
			{
				FormulaAttrSpace.ToBinary(_attrSpaceValue, buffer, 0);
			}

			// This is the single byte counted by DataSize++ in ToSize.
			buffer.Buffer[buffer.DataSize++] = TokenId;

			return this;
		}
		#endregion

		#region ToString
		/// <summary>
		/// Writes formula string corresponding to this node.
		/// </summary>
		/// <remarks>
		/// <para>The original excel formula can't be totally restored,
		/// the white spaces won't be restored, sheet name won't be restore
		/// either, but the formula restored also expresses the original's
		/// printed syntax.The printable syntax is very helpful to developers
		/// because this information allow you to understand the formula.</para>
		/// <para>Deriverd classes should override this metod to output appropriate
		/// formula string that is based on the specific meaning of the formula element.
		/// For example, output a sign corresponding to a unary operator.</para>
		/// </remarks>
		public override void ToString(char[] cs, FormulaParseRelInfo relInfo, System.Text.StringBuilder res)
		{
			if (_attrSpaceValue != 0)
				FormulaAttrSpace.ToString(_attrSpaceValue, res);

			// The sign is written after any attr space text and before the operand's text.
			res.Append(this.Sign);

			// A null operand is skipped, so a partly built node can still be printed.
			if (_child != null)
				_child.ToString(cs, relInfo, res);
		}

		public override void ToString(System.Text.StringBuilder res)
		{
			if (_attrSpaceValue != 0)
				FormulaAttrSpace.ToString(_attrSpaceValue, res);

			res.Append(this.Sign);

			if (_child != null)
				_child.ToString(res);
		}

		/// <summary>
		/// Returns formula string corresponding to this node.
		/// </summary>
		public override string ToString()
		{
			System.Text.StringBuilder buffer = new System.Text.StringBuilder();
			// The debug char sequence and rel info are used because no parse text is available
			// here.
			ToString(FormulaParseRelInfo.DEBUG_CHARSEQUENCE, FormulaParseRelInfo.DEBUG_RELINFO, buffer);
			return buffer.ToString();
		}
		#endregion

		#region Inner class
		private class FormulaTreeNodeOperatorPercent : FormulaTreeNodeOperatorUnary
		{
			public override byte TokenId
			{
				// Percent token byte, written after its operand.
				get { return 0x14; }
			}

			protected override FormulaCalcNodeOperatorUnary CreateCalcNodeInstance()
			{
				return FormulaCalcNodeOperatorUnary.CreateInstancePercent();
			}

			/// <see cref="FormulaTreeNodeOperatorUnary.Sign"/>
			public override string Sign
			{
				get { return "%"; }
			}

			public override void ToString(char[] cs, FormulaParseRelInfo relInfo, System.Text.StringBuilder res)
			{
				if (_child != null)
					_child.ToString(cs, relInfo, res);

				if (_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToString(_attrSpaceValue, res);
				}

				// Unlike the base ToString, the '%' sign goes after the operand.
				res.Append('%');
			}

			public override void ToString(System.Text.StringBuilder res)
			{
				if (_child != null)
					_child.ToString(res);

				if (_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToString(_attrSpaceValue, res);
				}

				res.Append('%');
			}
		}

		private class FormulaTreeNodeOperatorUplus : FormulaTreeNodeOperatorUnary
		{
			public override byte TokenId
			{
				// Unary plus token byte, written after its operand.
				get { return 0x12; }
			}

			protected override FormulaCalcNodeOperatorUnary CreateCalcNodeInstance()
			{
				return FormulaCalcNodeOperatorUnary.CreateInstanceUplus();
			}

			/// <see cref="FormulaTreeNodeOperatorUnary.Sign"/>
			public override string Sign
			{
				get { return "+"; }
			}
		}

		private class FormulaTreeNodeOperatorUminus : FormulaTreeNodeOperatorUnary
		{
			public override byte TokenId
			{
				// Unary minus token byte, written after its operand.
				get { return 0x13; }
			}
			protected override FormulaCalcNodeOperatorUnary CreateCalcNodeInstance()
			{
				return FormulaCalcNodeOperatorUnary.CreateInstanceUminus();
			}

			/// <see cref="FormulaTreeNodeOperatorUnary.Sign"/>
			public override string Sign
			{
				get { return "-"; }
			}
		}
		#endregion
	}

    /// <summary>
    /// Abstract base class of string values.
    /// </summary>
    /// <seealso cref="IFormulaInputNode"/>
    /// <seealso cref="IFormulaOutputNode"/>
    internal abstract class FormulaTreeNodeString : AbstractFormulaTreeNode
    {
        /// <summary>
        /// Attached attr space value. 
        /// </summary>
        internal int _attrSpaceValue = 0;
        #region Factory methods

        /// [Ref] Ptg.StrX
        public static FormulaTreeNodeString CreateInstance(int start, int count)
        {
            // A zero count yields the empty node. Raw nodes from this factory therefore always
            // have a count above zero, and their mCount == 0 branches are never reached through
            // it.
            if (count == 0)
                return new FormulaTreeNodeEmptyString();
            return new FormulaTreeNodeRawString(start, count);
        }

        /// [Ref] Ptg.StrX
        public static FormulaTreeNodeString CreateInstance(string content)
        {
            // A null content throws NullReferenceException here. Empty content yields the shared
            // empty-string form.
            if (content.Length == 0)
                return new FormulaTreeNodeEmptyString();
            return new FormulaTreeNodeEscapedString(content);
        }

        /// <summary>
        /// This returns a new array laid out as headSize zero bytes, a two-byte character count,
        /// then (2003 only) a one-byte flag, the data, and tailSize zero bytes. For "abc" stored
        /// one byte per character in 2003 mode, with headSize 1 and tailSize 0, the array is 1 + 3
        /// + 3 = 7 bytes.
        /// </summary>
        internal static byte[] WriteAdditionalString(string content, bool is2003, int headSize, int tailSize)
        {
            byte[] buffer;

            if (is2003)
            {
                byte[] data = BiffStringHelper.GetStringData(content);
                buffer = new byte[headSize + 3 + data.Length + tailSize];

                if (data.Length != content.Length)
                {
                    // The flag is set when the data is not one byte per character, and stays 0
                    // otherwise.
                    buffer[headSize + 2] = 1;
                }

                System.Array.Copy(data, 0, buffer, headSize + 3, data.Length);
            }
            else
            {
                byte[] data = System.Text.Encoding.Unicode.GetBytes(content);
                buffer = new byte[headSize + 2 + data.Length + tailSize];

                System.Array.Copy(data, 0, buffer, headSize + 2, data.Length);
            }
            // The count is written last, at headSize, after the data is placed. The cast keeps
            // only the low 16 bits of the length.
            Aspose.Cells.Internal.Porting.PalConvertUtil.ToBytes(buffer, headSize, (short)content.Length);

            return buffer;
        }

        /// <summary>
        /// This writes into the caller's buffer at offset and returns the offset just past the
        /// data. The caller must supply 3 + data bytes in 2003 mode, or 2 + data bytes otherwise.
        /// </summary>
        internal static int WriteAdditionalString(string content, bool is2003, byte[] buffer, int offset)
        {
            if (is2003)
            {
                byte[] data = BiffStringHelper.GetStringData(content);
                Aspose.Cells.Internal.Porting.PalConvertUtil.ToBytes(buffer, offset, (short)content.Length);
                offset += 2;

                if (data.Length != content.Length)
                {
                    buffer[offset] = 1;
                }
                // The flag byte is always stepped over, even when it is left unwritten.
                offset++;

                System.Array.Copy(data, 0, buffer, offset, data.Length);
                offset += data.Length;
            }
            else
            {
                byte[] data = System.Text.Encoding.Unicode.GetBytes(content);
                Aspose.Cells.Internal.Porting.PalConvertUtil.ToBytes(buffer, offset, (short)content.Length);
                offset += 2;

                System.Array.Copy(data, 0, buffer, offset, data.Length);
                offset += data.Length;
            }

            return offset;
        }
        #endregion

        /// <summary>
        /// <see cref="FormulaTreeNode.TokenId"/>
        /// </summary>
        public override byte TokenId { get { return 0x17; } }

        /// <summary>
        /// there's no ref info, its result is always value.
        /// </summary>
        public override RefMode RetMode
        {
            // A string literal always yields a value, never a reference.
            get { return RefMode.Value; }
        }

        #region AttrSpace's Operations
        /// <summary>
        /// Returns an attribute space value attached to this node.
        /// </summary>
        /// <seealso cref="FormulaAttrSpace"/>
        public override int AttrSpaceValue
        {
            get
            {
                return _attrSpaceValue;
            }
        }

        /// <summary>
        /// Attaches an attribute space value.
        /// </summary>
        /// <seealso cref="FormulaAttrSpace"/>
        public override IFormulaTreeNode CombineAttrSpace(int attrSpaceValue)
        {
            // Zero leaves the stored attr space unchanged; this node is returned for assignment by
            // the caller.
            if (attrSpaceValue != 0)
                _attrSpaceValue = FormulaAttrSpace.Combine(_attrSpaceValue, attrSpaceValue);
            return this;
        }

        /// <summary>
        /// Evaluates the formula.
        /// </summary>
        /// <returns>Return value formula calc tree node.</returns>
        /// <remarks>
        /// <para>This method will be called by its parent node.</para>
        /// </remarks>
        public override IFormulaCalcNode ToFormulaCalcNode(char[] cs, FormulaParseRelInfo relInfo)
        {
            return new FormulaCalcNodeString(this.GetContent(cs, relInfo));
        }

        /// <summary>
        /// Removes the attached attr space.
        /// </summary>
        public override IFormulaTreeNode RemoveAttrSpace()
        {
            // This returns the node itself so it can be assigned in place.
            _attrSpaceValue = 0;
            return this;
        }
        #endregion
        /// <summary>
        /// Returns length of content string.
        /// </summary>
        public abstract int StringLength { get; }
        #region Content Operations
        /// <summary>
        /// Returns text content of this node.
        /// </summary>
        public abstract string GetContent(char[] cs, FormulaParseRelInfo relInfo);

        private class FormulaTreeNodeRawString : FormulaTreeNodeString
        {
            /// <summary>
            /// These are indices into the parse text passed as cs, not a copy of the characters.
            /// </summary>
            private readonly int mStart;
            private readonly int mCount;
            internal FormulaTreeNodeRawString(int start, int count)
            {
                this.mStart = start;
                this.mCount = count;
            }
            public override int StringLength
            {
                get { return mCount; }
            }

            public override string GetContent(char[] cs, FormulaParseRelInfo relInfo)
            {
                // cs must be the same character array the node was created from. start and count
                // must lie within it, or the string constructor throws
                // ArgumentOutOfRangeException.
                return new string(cs, mStart, mCount);
            }


            /// <summary>
            /// Calculates formula byte size into binary buffer..
            /// </summary>
            /// <param name="buffer">The byte buffer receiving byte count</param>
            public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                if (mCount == 0)
                {
                    if (_attrSpaceValue != 0)
                    {
                        FormulaAttrSpace.ToSize(_attrSpaceValue, buffer);
                    }
                    // Three bytes, the same count ToBinary advances for an empty string.
                    buffer.DataSize += 3;
                    return this;
                }
                else
                {
                    // The encoding follows relInfo.Is2003. ToSize and ToBinary each encode the
                    // characters again.
                    FormulaTreeNodeBinaryString formulaTreeNodeStringBinary =
                        new FormulaTreeNodeBinaryString(
                        mCount,
                        (relInfo.Is2003 ?
                            BiffStringHelper.GetStringData(cs, mStart, mCount) :
                            System.Text.Encoding.Unicode.GetBytes(cs, mStart, mCount)),
                        _attrSpaceValue);
                    // The parent stores the returned node in place of this one, as the unary node
                    // does with _child, so later passes work on the encoded bytes held by the
                    // binary node.
                    return formulaTreeNodeStringBinary.ToSize(cs, relInfo, buffer);
                }
            }

            /// <summary>
            /// Serializes this node into binary buffer.
            /// </summary>
            public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                if (mCount == 0)
                {
                    if (_attrSpaceValue != 0)
                    {
                        FormulaAttrSpace.ToBinary(_attrSpaceValue, buffer, 0);
                    }

                    // Only the token byte is written; the next two bytes are skipped. Three bytes
                    // is the size of a string token with no characters in either encoding: token,
                    // count byte and flag byte in 2003 mode, or token and a two-byte count
                    // otherwise.
                    buffer.Buffer[buffer.DataSize] = TokenId;
                    buffer.DataSize += 3;
                    return this;
                }
                else
                {
                    FormulaTreeNodeString.FormulaTreeNodeBinaryString formulaTreeNodeStringBinary =
                        new FormulaTreeNodeString.FormulaTreeNodeBinaryString(
                        mCount,
                        (relInfo.Is2003 ?
                            BiffStringHelper.GetStringData(cs, mStart, mCount) :
                            System.Text.Encoding.Unicode.GetBytes(cs, mStart, mCount)),
                        _attrSpaceValue);
                    return formulaTreeNodeStringBinary.ToBinary(cs, relInfo, buffer);
                }
            }

            /// <summary>
            /// Writes formula string corresponding to this node.
            /// </summary>
            /// <remarks>
            /// <para>The original excel formula can't be totally restored,
            /// the white spaces won't be restored, sheet name won't be restore
            /// either, but the formula restored also expresses the original's
            /// printed syntax.The printable syntax is very helpful to developers
            /// because this information allow you to understand the formula.</para>
            /// <para>Deriverd classes should override this metod to output appropriate
            /// formula string that is based on the specific meaning of the formula element.
            /// For example, output a sign corresponding to a unary operator.</para>
            /// </remarks>
            public override void ToString(char[] cs, FormulaParseRelInfo relInfo, System.Text.StringBuilder res)
            {
                // The attr space text precedes the quoted string, matching its position before the
                // token in binary form.
                if (_attrSpaceValue != 0)
                    FormulaAttrSpace.ToString(_attrSpaceValue, res);
                res.Append('"');
                res.Append(cs, mStart, mCount);
                res.Append('"');
            }

            public override void ToString(System.Text.StringBuilder res)
            {
                if (this._attrSpaceValue != 0)
                    FormulaAttrSpace.ToString(this._attrSpaceValue, res);

                // Without cs only the index range can be shown. For start 5 and count 3 this
                // prints "...[5-8]...", with the quotes included.
                res.Append("\"...[");
                res.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(mStart));
                res.Append('-');
                res.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(mStart + mCount));

                res.Append("]...\"");
            }

            public override string ToString()
            {
                System.Text.StringBuilder buffer = new System.Text.StringBuilder();
                // This prints against the debug char sequence, so mStart and mCount index into it
                // rather than the original parse text.
                ToString(FormulaParseRelInfo.DEBUG_CHARSEQUENCE, FormulaParseRelInfo.DEBUG_RELINFO, buffer);
                return buffer.ToString();
            }
        }

        private class FormulaTreeNodeEscapedString : FormulaTreeNodeString
        {
            private readonly string mContent;
            internal FormulaTreeNodeEscapedString(string content)
            {
                this.mContent = content;
            }
            public override int StringLength
            {
                get
                {
                    return mContent.Length;
                }
            }

            public override string GetContent(char[] cs, FormulaParseRelInfo relInfo)
            {
                return this.mContent;
            }



            /// <summary>
            /// Calculates formula byte size into binary buffer..
            /// </summary>
            /// <param name="buffer">The byte buffer receiving byte count</param>
            public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                FormulaTreeNodeString.FormulaTreeNodeBinaryString formulaTreeNodeStringBinary =
                        new FormulaTreeNodeString.FormulaTreeNodeBinaryString(
                        this.mContent.Length,
                        (relInfo.Is2003 ?
                            BiffStringHelper.GetStringData(this.mContent) :
                            System.Text.Encoding.Unicode.GetBytes(this.mContent)),
                        _attrSpaceValue);
                return formulaTreeNodeStringBinary.ToSize(cs, relInfo, buffer);
            }

            /// <summary>
            /// Serializes this node into binary buffer.
            /// </summary>
            public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                FormulaTreeNodeString.FormulaTreeNodeBinaryString formulaTreeNodeStringBinary =
                        new FormulaTreeNodeString.FormulaTreeNodeBinaryString(
                        this.mContent.Length,
                        (relInfo.Is2003 ?
                            BiffStringHelper.GetStringData(this.mContent) :
                            System.Text.Encoding.Unicode.GetBytes(this.mContent)),
                        _attrSpaceValue);

                return formulaTreeNodeStringBinary.ToBinary(cs, relInfo, buffer);
            }

            /// <summary>
            /// Writes formula string corresponding to this node.
            /// </summary>
            /// <remarks>
            /// <para>The original excel formula can't be totally restored,
            /// the white spaces won't be restored, sheet name won't be restore
            /// either, but the formula restored also expresses the original's
            /// printed syntax.The printable syntax is very helpful to developers
            /// because this information allow you to understand the formula.</para>
            /// <para>Deriverd classes should override this metod to output appropriate
            /// formula string that is based on the specific meaning of the formula element.
            /// For example, output a sign corresponding to a unary operator.</para>
            /// </remarks>
            public override void ToString(char[] cs, FormulaParseRelInfo relInfo, System.Text.StringBuilder res)
            {
                ToString(res);
            }

            public override void ToString(System.Text.StringBuilder res)
            {
                if (_attrSpaceValue != 0)
                    FormulaAttrSpace.ToString(this._attrSpaceValue, res); res.Append(this.mContent);
            }

            public override string ToString()
            {
                if (_attrSpaceValue != 0)
                {
                    System.Text.StringBuilder buffer = new System.Text.StringBuilder();
                    FormulaAttrSpace.ToString(this._attrSpaceValue, buffer);
                    buffer.Append(this.mContent);
                    return buffer.ToString();
                }
                return this.mContent;
            }
        }

        private class FormulaTreeNodeBinaryString : FormulaTreeNodeString
        {
            /// <summary>
            /// mCount is the character count; mData's length is the encoded byte count and may
            /// differ.
            /// </summary>
            private int mCount;
            private byte[] mData;

            internal FormulaTreeNodeBinaryString(int count, byte[] data, int attrSpaceValue)
            {
                this.mCount = count;
                this.mData = data;
                // The attr space is carried over so it is still emitted after this node replaces
                // the raw or escaped node.
                this._attrSpaceValue = attrSpaceValue;
            }

            public override int StringLength
            {
                get { return mCount; }
            }


            public override string GetContent(char[] cs, FormulaParseRelInfo relInfo)
            {
                // Equal lengths mean one byte per character, which is decoded as ASCII. Otherwise
                // the data is decoded as UTF-16. Non-2003 data is UTF-16, so for non-empty content
                // it always takes the UTF-16 branch.
                return (mData.Length != mCount ? System.Text.Encoding.Unicode.GetString(mData) : System.Text.Encoding.ASCII.GetString(mData));
            }



            /// <summary>
            /// Calculates formula byte size into binary buffer..
            /// </summary>
            /// <param name="buffer">The byte buffer receiving byte count</param>
            public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                if (_attrSpaceValue != 0)
                {
                    FormulaAttrSpace.ToSize(_attrSpaceValue, buffer);
                }

                // The token, the count field and the data. For "ab": UTF-16 data is 4 bytes, so 3
                // + 4 = 7; in 2003 mode with one byte per character, 3 + 2 = 5.
                buffer.DataSize += 3 + mData.Length;
                return this;
            }

            /// <summary>
            /// Serializes this node into binary buffer.
            /// </summary>
            public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                if (_attrSpaceValue != 0)
                {
                    FormulaAttrSpace.ToBinary(_attrSpaceValue, buffer, 0);
                }

                buffer.Buffer[buffer.DataSize++] = TokenId;

                if (relInfo.Is2003)
                {
                    // In 2003 mode the in-token count is a single byte, and the cast keeps only
                    // its low 8 bits. WriteAdditionalString uses a two-byte count instead.
                    buffer.Buffer[buffer.DataSize++] = (byte)mCount;

                    // The flag is 1 whenever the byte count differs from the character count, that
                    // is, when the data is not one byte per character. Otherwise the byte is
                    // skipped, not written.
                    if (mData.Length != mCount)
                    {
                        buffer.Buffer[buffer.DataSize] = 1;
                    }

                    buffer.DataSize++;
                }
                else
                {
                    // ToBytes returns the number of bytes it wrote, which moves DataSize past the
                    // two-byte count.
                    buffer.DataSize += Aspose.Cells.Internal.Porting.PalConvertUtil.ToBytes(buffer.Buffer, buffer.DataSize, (short)mCount);
                }

                System.Array.Copy(mData, 0, buffer.Buffer, buffer.DataSize, mData.Length);
                buffer.DataSize += mData.Length;
                return this;
            }

            /// <summary>
            /// Writes formula string corresponding to this node.
            /// </summary>
            /// <remarks>
            /// <para>The original excel formula can't be totally restored,
            /// the white spaces won't be restored, sheet name won't be restore
            /// either, but the formula restored also expresses the original's
            /// printed syntax.The printable syntax is very helpful to developers
            /// because this information allow you to understand the formula.</para>
            /// <para>Deriverd classes should override this metod to output appropriate
            /// formula string that is based on the specific meaning of the formula element.
            /// For example, output a sign corresponding to a unary operator.</para>
            /// </remarks>
            public override void ToString(char[] cs, FormulaParseRelInfo relInfo, System.Text.StringBuilder res)
            {
                ToString(res);
            }

            public override void ToString(System.Text.StringBuilder res)
            {
                if (_attrSpaceValue != 0)
                    FormulaAttrSpace.ToString(_attrSpaceValue, res);
                // Decoding follows the same rule as GetContent: ASCII when byte and character
                // counts match, UTF-16 otherwise.
                res.Append(mData.Length != mCount ? System.Text.Encoding.Unicode.GetString(mData) : System.Text.Encoding.ASCII.GetString(mData));
            }

            public override string ToString()
            {
                if (_attrSpaceValue != 0)
                {
                    System.Text.StringBuilder buffer = new System.Text.StringBuilder();
                    FormulaAttrSpace.ToString(this._attrSpaceValue, buffer);
                    buffer.Append(mData.Length != mCount ? System.Text.Encoding.Unicode.GetString(mData) : System.Text.Encoding.ASCII.GetString(mData));
                    return buffer.ToString();
                }
                return (mData.Length != mCount ? System.Text.Encoding.Unicode.GetString(mData) : System.Text.Encoding.ASCII.GetString(mData));
            }
        }



        private class FormulaTreeNodeEmptyString : FormulaTreeNodeString
        {
            #region Implementation of IFormulaInputNode
            /// <summary>
            /// Returns length of content string.
            /// </summary>
            public override int StringLength
            {
                get { return 0; }
            }


            public override string GetContent(char[] cs, FormulaParseRelInfo relInfo)
            {
                return "";
            }
            /// <summary>
            /// Evaluates the formula.
            /// </summary>
            /// <returns>Returns value formula calc tree node.</returns>
            public override IFormulaCalcNode ToFormulaCalcNode(char[] cs, FormulaParseRelInfo relInfo)
            {
                // The shared empty-string calc node is returned instead of allocating a new one.
                return FormulaCalcNodeString.VALUENODE_EMPTY;
            }
            #endregion

            #region Binary data Operations
            /// <summary>
            /// Calculates formula byte size into binary buffer..
            /// </summary>
            /// <param name="buffer">The byte buffer receiving byte count</param>
            public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                if (_attrSpaceValue != 0)
                {
                    FormulaAttrSpace.ToSize(_attrSpaceValue, buffer);
                }

                // Token plus the two count bytes, or the count and flag bytes in 2003 mode, with
                // no character data.
                buffer.DataSize += 3;
                return this;
            }
            /// <summary>
            /// Serializes this node into binary buffer.
            /// </summary>
            public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                if (_attrSpaceValue != 0)
                {
                    FormulaAttrSpace.ToBinary(_attrSpaceValue, buffer, 0);
                }

                // The token is written and the following two bytes are skipped, matching the three
                // bytes counted in ToSize.
                buffer.Buffer[buffer.DataSize] = TokenId;
                buffer.DataSize += 3;
                return this;
            }
            #endregion

            #region Debugging information
            /// <summary>
            /// Writes formula string corresponding to this node.
            /// </summary>
            /// <remarks>
            /// <para>The original excel formula can't be totally restored,
            /// the white spaces won't be restored, sheet name won't be restore
            /// either, but the formula restored also expresses the original's
            /// printed syntax.The printable syntax is very helpful to developers
            /// because this information allow you to understand the formula.</para>
            /// <para>Deriverd classes should override this metod to output appropriate
            /// formula string that is based on the specific meaning of the formula element.
            /// For example, output a sign corresponding to a unary operator.</para>
            /// </remarks>
            public override void ToString(char[] cs, FormulaParseRelInfo relInfo, System.Text.StringBuilder res)
            {
                if (_attrSpaceValue != 0)
                    FormulaAttrSpace.ToString(_attrSpaceValue, res);
                res.Append("\"\"");
            }

            public override void ToString(System.Text.StringBuilder res)
            {
                if (this._attrSpaceValue != 0)
                    FormulaAttrSpace.ToString(this._attrSpaceValue, res);
                res.Append("\"\"");
            }

            public override string ToString()
            {
                if (_attrSpaceValue != 0)
                {
                    System.Text.StringBuilder buffer = new System.Text.StringBuilder();
                    FormulaAttrSpace.ToString(this._attrSpaceValue, buffer);
                    buffer.Append("\"\"");
                    return buffer.ToString();
                }
                return "\"\"";
            }
            #endregion
        }
        #endregion


    }
}
