using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;
using System;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Audio
{
	/// <summary>
	/// Represents a class that provides ability to read ID3V2_2, ID3V2_3 and ID3V2_4 metadata properties.
	/// Provides convenient access to ID3V2 frames (tag sub-elements).
	/// </summary>
	public sealed partial class ID3V2Tag : ID3Tag
	{
	    /// <summary>
	    /// Kept so the tag can hand back the same store it was built from.
	    /// </summary>
	    private readonly BinaryPair tagStore;

	    internal ID3V2Tag(BinaryPair store, ID3V2TagFrame[] frames) : base(MetadataType.ID3V2)
	    {
	        tagStore = store;
		    // assign stored tag specification based properties
		    SetValue(StringTable.GetTagName(-510283097), store.ToDisplayString());
		    // Records the store's count as TagSize. Per the TagSize doc, this excludes the ID3V2
		    // header.
		    SetValue(StringTable.GetTagName(-510283618), store.GetCount());
		    // add loaded frames
		    foreach (ID3V2TagFrame frame in frames)
		    {
			    // Loaded frames pass false, so frames read from the file skip the equivalence
			    // check in AppendFrame. Repeated ids are therefore always kept.
			    TryAddFrame(frame, false);
		    }
	    }

	    #region Specification Based Properties

	    ///	<summary>
	    /// Gets the tag format version.
	    ///	</summary>
	    public override string Version => GetValue(StringTable.GetTagName(-510283097)).ToClass<string>();

	    ///	<summary>
	    /// Gets the tag content size (this doesn't include the ID3V2 tag header size).
	    ///	</summary>
	    public int TagSize => GetValue(StringTable.GetTagName(-510283618)).ToStruct<int>(0);

	    #endregion


	    #region TFLAT

	    ///	<summary>
	    /// Album/Movie/Show title (ID3V2_3: TALB, ID3V2_4: TALB)
	    ///	</summary>
	    public string Album
	    {
		    get => GetFrame(TFrameTypes.ALB);
		    set => SetTextFrame(TFrameTypes.ALB, value);
	    }

	    ///	<summary>
	    /// Lead performer(s)/Soloist(s) (ID3V2_3: TPE1, ID3V2_4: TPE1)
	    ///	</summary>
	    public string Artist
	    {
		    get => GetFrame(TFrameTypes.PE1);
		    set => SetTextFrame(TFrameTypes.PE1, value);
	    }

	    ///	<summary>
	    /// Band/orchestra/accompaniment (ID3V2_3: TPE2, ID3V2_4: TPE2)
	    ///	</summary>
	    public string Band
	    {
		    get => GetFrame(TFrameTypes.PE2);
		    set => SetTextFrame(TFrameTypes.PE2, value);
	    }

	    ///	<summary>
	    /// Beats per minute (ID3V2_3: TBPM, ID3V2_4: TBPM)
	    ///	</summary>
	    public string BitsPerMinute
	    {
		    get => GetFrame(TFrameTypes.BPM);
		    set => SetTextFrame(TFrameTypes.BPM, value);
	    }

	    ///	<summary>
	    /// Composer(s) (ID3V2_3: TCOM, ID3V2_4: TCOM)
	    ///	</summary>
	    public string Composers
	    {
		    get => GetFrame(TFrameTypes.COM);
		    set => SetTextFrame(TFrameTypes.COM, value);
	    }

	    ///	<summary>
	    /// Content type (ID3V2_3: TCON, ID3V2_4: TCON) the frame contains a content type, expressed either as a
	    /// plain string or as a numerical value using the ID3v1 genre list.
	    ///	</summary>
	    public string ContentType
	    {
		    get => GetFrame(TFrameTypes.CON);
		    set => SetTextFrame(TFrameTypes.CON, value);
	    }

	    ///	<summary>
	    /// Copyright message (ID3V2_3: TCOP, ID3V2_4: TCOP)
	    ///	</summary>
	    public string Copyright
	    {
		    get => GetFrame(TFrameTypes.COP);
		    set => SetTextFrame(TFrameTypes.COP, value);
	    }

	    ///	<summary>
	    /// Recording date, 8 characters, (ID3V2_3: TDAT, ID3V2_4: TDRC) 
	    ///	</summary>
	    public string Date
	    {
		    get => GetFrame(TFrameTypes.DAT);
		    set => SetTextFrame(TFrameTypes.DAT, value);
	    }

	    ///	<summary>
	    /// Encoded by (ID3V2_3: TENC, ID3V2_4: TENC)
	    ///	</summary>
	    public string EncodedBy
	    {
		    get => GetFrame(TFrameTypes.ENC);
		    set => SetTextFrame(TFrameTypes.ENC, value);
	    }

	    ///	<summary>
	    /// Publisher (ID3V2_3: TPUB, ID3V2_4: TPUB)
	    ///	</summary>
	    public string Publisher
	    {
		    get => GetFrame(TFrameTypes.PUB);
		    set => SetTextFrame(TFrameTypes.PUB, value);
	    }

	    ///	<summary>
	    /// Recording time, 4 characters, (ID3V2_3: TIME, ID3V2_4: TDRC) 
	    ///	</summary>
	    public string Time
	    {
		    get => GetFrame(TFrameTypes.TIM);
		    set => SetTextFrame(TFrameTypes.TIM, value);
	    }

	    ///	<summary>
	    /// Title/Songname/Content description (ID3V2_3: TIT2, ID3V2_4: TIT2)
	    ///	</summary>
	    public string Title
	    {
		    get => GetFrame(TFrameTypes.IT2);
		    set => SetTextFrame(TFrameTypes.IT2, value);
	    }


	    #endregion

	    #region TFLEX

	    ///	<summary>
	    /// Subtitle/Description refinement (ID3V2_3: TIT3, ID3V2_4: TIT3)
	    ///	</summary>
	    public string Subtitle
	    {
		    get => GetFrame(TFrameTypes.IT3);
		    set => SetTextFrame(TFrameTypes.IT3, value);
	    }

	    ///	<summary>
	    /// Initial key (ID3V2_3: TKEY, ID3V2_4: TKEY)
	    ///	</summary>
	    public string MusicalKey
	    {
		    get => GetFrame(TFrameTypes.KEY);
		    set => SetTextFrame(TFrameTypes.KEY, value);
	    }

	    ///	<summary>
	    /// Length (ID3V2_3: TLEN, ID3V2_4: TLEN)
	    ///	</summary>
	    public string LengthInMilliseconds
	    {
		    get => GetFrame(TFrameTypes.LEN);
		    set => SetTextFrame(TFrameTypes.LEN, value);
	    }

	    ///	<summary>
	    /// Original album/movie/show title (ID3V2_3: TOAL, ID3V2_4: TOAL)
	    ///	</summary>
	    public string OriginalAlbum
	    {
		    get => GetFrame(TFrameTypes.OAL);
		    set => SetTextFrame(TFrameTypes.OAL, value);
	    }

	    ///	<summary>
	    /// Track number/Position in set (ID3V2_3: TRCK, ID3V2_4: TRCK)
	    ///	</summary>
	    public string TrackNumber
	    {
		    get => GetFrame(TFrameTypes.CK);
		    set => SetTextFrame(TFrameTypes.CK, value);
	    }


	    ///	<summary>
	    /// Size (ID3V2_3: TSIZ, ID3V2_4: TSIZ)
	    ///	</summary>
	    public string SizeInBytes
	    {
		    get => GetFrame(TFrameTypes.SIZ);
		    set => SetTextFrame(TFrameTypes.SIZ, value);
	    }

	    ///	<summary>
	    /// ISRC (international standard recording code) (ID3V2_3: TSRC, ID3V2_4: TSRC)
	    ///	</summary>
	    public string Isrc
	    {
		    get => GetFrame(TFrameTypes.SRC);
		    set => SetTextFrame(TFrameTypes.SRC, value);
	    }

	    ///	<summary>
	    /// Software/Hardware and settings used for encoding (ID3V2_3: TSSE, ID3V2_4: TSSE)
	    ///	</summary>
	    public string SoftwareHardware
	    {
		    get => GetFrame(TFrameTypes.SSE);
		    set => SetTextFrame(TFrameTypes.SSE, value);
	    }

	    ///	<summary>
	    /// Year (ID3V2_3: TYER, ID3V2_4: TYER)
	    ///	</summary>
	    public string Year
	    {
		    get => GetFrame(TFrameTypes.YER);
		    set => SetTextFrame(TFrameTypes.YER, value);
	    }

		#endregion

	    #region Other Fields

		/// <summary>
		/// Sets a value that represents a Comments metadata property.
		/// </summary>
		public ID3V2CommentFrame[] Comments
	    {
	        // Replaces every comment frame. A null array only clears them.
	        set => SetFrames(TFrameTypes.COMM, value);
	    }

	    /// <summary>
	    /// Sets an array of ID3V2_3: APIC, ID3V2_4: APIC frames (attached pictures).
	    /// </summary>
	    public ID3V2AttachedPictureFrame[] AttachedPictures
	    {
	        // Replaces every picture frame. A null array only clears them.
	        set => SetFrames(TFrameTypes.PIC, value);
	    }

	    #endregion

	    #region Frame Manager

		/// <summary>
		/// Converts tag lists to array.
		/// </summary>
		/// <returns>List of IReadOnlyList<ID3V2TagFrame>.</returns>
		public Common.IReadOnlyList<ID3V2TagFrame> ToList()
	    {
	        // A new list is built on every call, so later changes to the tag do not show up in an
	        // earlier result.
	        ReadOnlyList<ID3V2TagFrame> readOnlyList = new ReadOnlyList<ID3V2TagFrame>();

	        foreach (MetadataPackage frame in GetChildPackages())
	        {
	            // Child packages that are not frames are skipped.
	            if (!(frame is ID3V2TagFrame tagFrame)) continue;
	            readOnlyList.AddItem(tagFrame);
	        }

	        return readOnlyList;
	    }

	    #endregion

	    internal BinaryPair GetStore()
	    {
	        return tagStore;
	    }

		/// <summary>
		/// Removes attached picture frames (ID3V2_3: APIC, ID3V2_4: APIC). 
		/// </summary>
		public void RemoveAttachedPictures()
	    {
	        Clear(TFrameTypes.PIC);
	    }

		/// <summary>
		/// Gets array of ID3 frames with specified identifier.
		/// </summary>
		/// <param name="frameId">Frame identifier.</param>
		/// <returns>Array of frames or null.</returns>
		public ID3V2TagFrame[] Get(String frameId)
	    {
	        return FindFrames(frameId);
	    }

		/// <summary>
		/// Sets ID3 frame value. Removes current frames with the same identifier first.
		/// </summary>
		/// <param name="frame">ID3 frame.</param>
		public void Set(ID3V2TagFrame frame)
	    {
	        // A null frame is rejected before anything is removed.
	        ArgumentGuard.ThrowIfNull(frame, StringTable.GetTagName(-510283763));

	        // Clears both the single-frame key and the alias-array key first, so the new frame
	        // becomes the only one with this id.
	        Clear(frame.Id);
	        SetValue(frame.Id, frame);
	    }

		/// <summary>
		/// Clears all frames with the specified id.
		/// </summary>
		/// <param name="frameId">Frame identifier.</param>
		public void Clear(String frameId)
	    {
	        // One id can be stored in two shapes. A lone frame sits under the plain id, and two or
	        // more sit as an array under the alias id. Both are removed so neither shape survives.
	        RemoveValue(GetAliasId(frameId));
	        RemoveValue(frameId);
	    }

		/// <summary>
		/// Adds an ID3 frame.
		/// </summary>
		/// <param name="frame">ID3 frame.</param>
		public void Add(ID3V2TagFrame frame)
	    {
	        // Unlike the constructor, this asks AppendFrame to check equivalence. A refused frame
	        // throws instead of being dropped silently.
	        if (!TryAddFrame(frame, true))
	        {
	            throw new ArgumentException(StringTable.GetTagName(-510283751));
	        }
	    }

		/// <summary>
		/// Removes specified frame. If the manager contains a single frame with the
		/// specified identifier, it will be unset.
		/// </summary>
		/// <param name="frame">ID3 frame.</param>
		public void Remove(ID3V2TagFrame frame)
	    {
	        ArgumentGuard.ThrowIfNull(frame, StringTable.GetTagName(-510283763));

	        String aliasId = GetAliasId(frame.Id);
	        PropertyValue propertyValue = GetValue(aliasId);

	        // When the id is held as an array under the alias, the frame is removed from that
	        // list.
	        if (!propertyValue.IsNullValue())
	        {
	            List<ID3V2TagFrame> list = new List<ID3V2TagFrame>(propertyValue.ToArray<ID3V2TagFrame>());

	            if (list.Remove(frame))
	            {
	                // With one frame left, it stays as a one-element array under the alias and is
	                // not moved back to the plain id. FindFrames still finds it there.
	                if (list.Count > 0)
	                {
	                    SetValue(aliasId, list.ToArray());
	                }
	                else
	                {
	                    RemoveValue(aliasId);
	                }
	            }
	        }
	        else if (GetValue(frame.Id).ToClass<ID3V2TagFrame>() == frame)
	        {
	            RemoveValue(frame.Id);
	        }
	    }

	    internal override MetadataProperty __n9e4696763c2bebe0ffe8493c(String name, PropertyValue value)
	    {
	        // Any single frame or frame array gets a descriptor with Remove access the first time
	        // its name is seen. Later values under the same name keep that first descriptor.
	        if (value.ToArray<ID3V2TagFrame>() != null || value.ToClass<ID3V2TagFrame>() != null)
	        {
	            if (!GetDescriptorMap().ContainsKey(name))
	            {
	                GetDescriptorMap().Add(name, new PropertyDescriptor(name, value.Type, PropertyAccessLevels.Remove, new PropertyTag[0]));
	            }
	        }

	        return base.__n9e4696763c2bebe0ffe8493c(name, value);
	    }

	    private void SetFrames(String propertyName, ID3V2TagFrame[] frames)
		{
			// Clears first, so a null or empty array leaves no frames of this id.
			Clear(propertyName);

			if (frames != null)
			{
				foreach (ID3V2TagFrame frame in frames)
				{
					// Add throws on a refused or null frame. Frames added before the failure stay,
					// and the frames cleared above are not restored.
					Add(frame);
				}
			}
		}

	    private void SetTextFrame(String propertyName, String str)
	    {
	        // Null clears the frame. Any other string, including an empty one, replaces it.
	        if (str != null)
	        {
		        // The frame is always written as ISO8859_1, whatever encoding the file had before.
		        Set(new ID3V2TextFrame(propertyName, ID3V2EncodingType.ISO8859_1, str));
	        }
	        else
	        {
	            Clear(propertyName);
	        }
	    }

	    private TFrame GetFrame<TFrame>(String frameId) where TFrame : ID3V2TagFrame
	    {
	        // Returns null when there is no frame. If the first frame is not a TFrame, this throws
	        // InvalidCastException.
	        return (TFrame)GetFirstFrame(frameId);
	    }

	    private ID3V2TagFrame GetFirstFrame(String frameId)
	    {
	        ID3V2TagFrame[] frames = FindFrames(frameId);
	        // An empty array is treated the same as no frames.
	        return (frames != null && frames.Length > 0) ? frames[0] : null;
	    }

	    private TFrame[] GetFrameArray<TFrame>(String frameId) where TFrame : ID3V2TagFrame
	    {
	        ID3V2TagFrame[] frames = FindFrames(frameId);
	        if (frames != null)
	        {
	            // The caller gets a new array, so replacing its elements does not touch the stored
	            // frames.
	            TFrame[] dest = new TFrame[frames.Length];
	            Array.Copy(frames, dest, frames.Length);
				return dest;
		    }
		    return null;
	    }

	    /// <summary>
	    /// The alias array is checked first. A lone frame under the plain id is wrapped in a
	    /// one-element array, and null means neither key holds a value.
	    /// </summary>
	    private ID3V2TagFrame[] FindFrames(String frameId)
	    {
	        PropertyValue propertyValue = GetValue(GetAliasId(frameId));

	        if (!propertyValue.IsNullValue())
	        {
	            return propertyValue.ToArray<ID3V2TagFrame>();
	        }

	        propertyValue = GetValue(frameId);
	        return !propertyValue.IsNullValue() ? new ID3V2TagFrame[] { propertyValue.ToClass<ID3V2TagFrame>() } : null;
	    }

	    private Boolean TryAddFrame(ID3V2TagFrame frame, Boolean signalize)
		{
			ArgumentGuard.ThrowIfNull(frame, StringTable.GetTagName(-510283763));

			ID3V2TagFrame[] arrFrames = FindFrames(frame.Id);

			if (arrFrames != null)
			{
				// A second frame with the same id moves the group into the alias array. The plain
				// key is removed afterwards so only one shape holds the frames.
				if (AppendFrame(GetAliasId(frame.Id), arrFrames, frame, signalize))
				{
					RemoveValue(frame.Id);

                    return true;
                }
                else
                {
                    return false;
                }
			}
			else
			{
				// The first frame with an id is stored on its own under the plain id.
				SetValue(frame.Id, frame);
                return true;
			}
		}

        private Boolean AppendFrame(String propertyName, ID3V2TagFrame[] arrFrames, ID3V2TagFrame newFrame, Boolean signalize)
		{
            // When checking, the new frame is appended only if IsEquivalentTo returns true for
            // every frame already stored. Otherwise nothing changes.
            if (signalize)
            {
                foreach (ID3V2TagFrame frame in arrFrames)
                {
                    if (!newFrame.IsEquivalentTo(frame))
                    {
                        return false;
                    }
                }
            }

            // Copies into a new array one longer, for example 2 stored frames become 3, with the
            // new frame last.
            ID3V2TagFrame[] arrNewFrames = new ID3V2TagFrame[arrFrames.Length + 1];
            Array.Copy(arrFrames, arrNewFrames, arrFrames.Length);
            arrNewFrames[arrNewFrames.Length - 1] = newFrame;

            SetValue(propertyName, arrNewFrames);

            return true;
		}

        private String GetAliasId(String id)
        {
            // The alias key is the frame id plus a fixed suffix. It holds the array form of
            // repeated frames.
            return id + StringTable.GetTagName(-510281810);
        }

	    #region Nested type: TFrameTypes

	    private class TFrameTypes
	    {
	        #region TFLAG

	        public static String ALB => StringTable.GetTagName(-510283672);
	        public static String PE1 => StringTable.GetTagName(-510283644);
	        public static String PE2 => StringTable.GetTagName(-510283631);
	        public static String BPM => StringTable.GetTagName(-510283659);
	        public static String COM => StringTable.GetTagName(-510283710);
	        public static String CON => StringTable.GetTagName(-510283697);
	        public static String COP => StringTable.GetTagName(-510283494);
	        public static String DAT => StringTable.GetTagName(-510283545);
	        public static String ENC => StringTable.GetTagName(-510283692);
	        public static String PUB => StringTable.GetTagName(-510283527);
	        public static String TIM => StringTable.GetTagName(-510283540);
	        public static String IT2 => StringTable.GetTagName(-510283578);
	        public static String IT3 => StringTable.GetTagName(-510283743);
	        public static String KEY => StringTable.GetTagName(-510283730);
	        public static String LEN => StringTable.GetTagName(-510283717);
	        public static String OAL => StringTable.GetTagName(-510283565);
	        public static String CK => StringTable.GetTagName(-510283776);
	        public static String SIZ => StringTable.GetTagName(-510283560);
	        public static String SRC => StringTable.GetTagName(-510283611);
	        public static String SSE => StringTable.GetTagName(-510283598);
	        public static String YER => StringTable.GetTagName(-510283585);

	        #endregion

	        /// <summary>
	        /// Comments
	        /// </summary>
	        public static String COMM => StringTable.GetTagName(-510283247);

	        /// <summary>
	        /// Attached Picture (ID3V2_3: APIC, ID3V2_4: APIC)
	        /// </summary>
	        public static String PIC => StringTable.GetTagName(-510283119);
	    }

	    #endregion
	}
}
