using System;
using System.Xml;

namespace DraneZo.Text
{
	/// <summary>Class which represents separate tab stop.</summary>
	public class TabStop
	{
		/// <summary>
		/// -1 marks a position that was never set; the parameterless constructor and Add() leave it
		/// there.
		/// </summary>
		private float _position = -1;
		private TabLeaderType _leaderType = TabLeaderType.None;
		private bool _isReadOnly;
		private TabAlignmentType _alignmentType;

		/// <summary>Initializes a new instance of the <see cref="TabStop"/> class.</summary>
		public TabStop()
		{
			this._alignmentType = TabAlignmentType.Left;
			this._leaderType = TabLeaderType.None;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TabStop"/>
		/// class with specified <see cref="Position"/>.
		/// </summary>
		/// <param name="position"><see cref="TabStop.Position"/> of the tab.</param>
		public TabStop(float position)
		{
			this._position = position;
		}

		/// <summary>Gets or sets tab <see cref="Position"/>.</summary>
		public float Position
		{
			get { return _position; }
			// While read-only, writes are silently ignored rather than rejected with an exception.
			set { if (!_isReadOnly) _position = value; }
		}

		/// <summary>Gets or sets tab <see cref="TabLeaderType"/> to be inserted in space before current tab.</summary>
		public TabLeaderType LeaderType
		{
			get { return _leaderType; }
			set { if (!_isReadOnly) _leaderType = value; }
		}

		/// <summary>
		/// Gets or sets tab <see cref="AlignmentType"/> - the way the text should be aligned in relation to the <see cref="Position"/>.
		/// </summary>
		public TabAlignmentType AlignmentType
		{
			get { return _alignmentType; }
			set { if (!_isReadOnly) _alignmentType = value; }
		}

		/// <summary>Gets value indicating whether current object is read-only (cannot be changed).</summary>
		public bool IsReadOnly
		{
			get { return _isReadOnly; }
		}

		internal void SetReadOnly(bool value)
		{
			// The OR makes locking one-way: passing false never clears an existing lock.
			_isReadOnly |= value;
		}

		internal void ReadXml(XmlReader reader)
		{
			// Unknown attributes are skipped, and the reader is left positioned on the last
			// attribute.
			for (int ind = 0, iCount = reader.AttributeCount; ind < iCount; ind++)
			{
				reader.MoveToAttribute(ind);
				//The attribute names comes from DraneZo to xml conversion
				//so we can drop checking their correctness for speed reason
				switch (reader.Name)
				{
					case "alignment":
						// Enum.Parse throws on names that are not members of the enum.
						this.AlignmentType = (TabAlignmentType)Enum.Parse(this.AlignmentType.GetType(), reader.Value);
						break;

					case "leader":
						this.LeaderType = (TabLeaderType)Enum.Parse(this.LeaderType.GetType(), reader.Value);
						break;

					case "position":
						// The value is parsed as an integer, so text such as "12.5" throws a
						// FormatException.
						this.Position = Convert.ToInt32(reader.Value);
						break;
				}
			}
		}
	}
}
