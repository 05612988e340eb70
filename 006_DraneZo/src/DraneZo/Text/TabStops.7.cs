using System;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo.Text
{
	/// <summary>Class which represents collection of <see cref="TabStop"/>s.</summary>
	public class TabStops : ICloneable
	{
		private List<TabStop> _tabs = new List<TabStop>();
		private bool _isReadOnly;
		private double _leftMarginLocation;
		private double _rightMarginLocation;
		private TabAlignmentType _defaultAlignmentType;
		private TabLeaderType _defaultLeaderType;
		private double _distanceBetweenTabs;

		/// <summary>Initializes a new instance of the <see cref="TabStops"/> class.</summary>
		public TabStops()
		{
		}

		internal double GetLeftIndent()
		{
			return _leftMarginLocation;
		}

		internal void SetLeftIndent(double value)
		{
			_leftMarginLocation = value;
		}

		internal double GetRightIndent()
		{
			return _rightMarginLocation;
		}

		internal void SetRightIndent(double value)
		{
			_rightMarginLocation = value;
		}

		internal TabAlignmentType GetDefaultAlignment()
		{
			return _defaultAlignmentType;
		}

		internal void SetDefaultAlignment(TabAlignmentType value)
		{
			_defaultAlignmentType = value;
		}

		internal TabLeaderType GetDefaultLeaderType()
		{
			return _defaultLeaderType;
		}

		internal void SetDefaultLeaderType(TabLeaderType value)
		{
			_defaultLeaderType = value;
		}

		internal double GetHangingIndent()
		{
			return _distanceBetweenTabs;
		}

		internal void SetHangingIndent(double value)
		{
			_distanceBetweenTabs = value;
		}

		/// <summary>Gets a value indicating whether this collection is read only - cannot be changed.</summary>
		public bool IsReadOnly
		{
			get { return _isReadOnly; }
		}

		/// <summary>
		/// Only tabs present at this call get locked, and once the collection is locked further
		/// calls return early, so it can never be unlocked.
		/// </summary>
		internal void SetReadOnly(bool value)
		{
			if (_isReadOnly)
				return;
			_isReadOnly = value;
			foreach (TabStop ts in _tabs)
			{
				ts.SetReadOnly(value);
			}
		}

		/// <summary>Creates new default <see cref="TabStop"/>.</summary>
		/// <returns><see cref="TabStop"/> object.</returns>
		public TabStop Add()
		{
			TabStop tab = new TabStop();
			this._tabs.Add(tab);
			return tab;
		}

		/// <summary>Creates new <see cref="TabStop"/> at given position.</summary>
		/// <param name="position">Position of the tab.</param>
		/// <returns><see cref="TabStop"/> object.</returns>
		public TabStop Add(float position)
		{
			// The new tab keeps the defaults Left alignment and no leader.
			TabStop tab = this.Add();
			tab.Position = position;
			return tab;
		}

		/// <summary>Adds existing tab to collection.</summary>
		/// <param name="tabStop"><see cref="TabStop"/> to add to this <see cref="TabStops"/> collection.</param>
		public void Add(TabStop tabStop)
		{
			// The given instance itself is stored, so later changes to it show in the collection;
			// duplicates are not checked.
			this._tabs.Add(tabStop);
		}

		/// <summary>Gets the number of elements in the collection.</summary>
		public int Count
		{
			get { return this._tabs.Count; }
		}

		/// <summary>Creates new <see cref="TabStop"/> at given position with leader.</summary>
		/// <param name="position">Position of the tab.</param>
		/// <param name="leaderType">Leader type.</param>
		/// <returns><see cref="TabStop"/> object.</returns>
		public TabStop Add(float position, TabLeaderType leaderType)
		{
			TabStop tab = this.Add(position);
			tab.LeaderType = leaderType;
			return tab;
		}

		/// <summary>Removes specified <see cref="TabStop"/> from this collection.</summary>
		/// <param name="item"><see cref="TabStop"/> object to delete.</param>
		private void Remove(TabStop item)
		{
			// TabStop does not override Equals, so this removes the first entry that is the same
			// instance.
			bool removed = this._tabs.Remove(item);

			// no need to check - removed or not:
			// in either way we're just trying to remove existing item
		}

		/// <summary>Supports cloning, which creates a new instance of a class with the same value as an existing instance.</summary>
		/// <returns>Returns review value</returns>
		public object Clone()
		{
			// The copies are new unlocked TabStop objects, so the clone is editable even if this
			// collection is read-only; indents, defaults and hanging indent are not copied and
			// stay at their defaults.
			TabStops tabs = new TabStops();
			foreach (TabStop tab in this._tabs)
			{
                TabStop newTab = (TabStop)tab;

                TabStop tabStop = tabs.Add();
				tabStop.Position = newTab.Position;
				tabStop.LeaderType = newTab.LeaderType;
				tabStop.AlignmentType = newTab.AlignmentType;
			}
			return tabs;
		}

		#region TabStops Members

		/// <summary>Gets or sets element of the collection.</summary>
		/// <param name="index">Index.</param>
		/// <returns>Returns review value</returns>
		public TabStop this[int index]
		{
			get { return this._tabs[index]; }
			set { this._tabs[index] = value; }
		}

		#endregion

		internal void ReadXml(XmlReader reader)
		{
			// Reads consecutive "tab" elements and stops at the first other element, text or end
			// tag, leaving the reader on that node.
			while (reader.Read())
			{
				switch (reader.NodeType)
				{
					case XmlNodeType.Element:
					{
						// A "tab" element must be empty: the end tag of a non-empty one would end
						// the loop.
						if (reader.Name == "tab")
						{
							var tab = new TabStop();
							tab.ReadXml(reader);
							this.Add(tab);
						}
						else
						{
							return;
						}
						break;
					}
					case XmlNodeType.Text:
					case XmlNodeType.EndElement:
						return;
				}
			}
		}
	}
}
