/*
 * Copies a MasterShortcut's attributes and Icon bytes between the object and the node from
 * connect.xcz(). The constructor keeps the object, FillKeyFunc registers one key with two handler
 * entries bound to this mapper, ReadAttributes and SaveAttributes move nine attributes under
 * matching keys, and LoadIcon and SaveIcon move the Icon byte array.
 */
namespace Aspose.Diagram
{
	/// <summary>
	/// Only information on <see cref="MasterShortcut">MasterShortcut</see> elements is loaded, if any.
	/// </summary>
	internal class MasterShortcutMapperXML : bzj
	{
		/// <summary>
		/// Target object for every read, save and icon step; set only in the constructor.
		/// </summary>
		private MasterShortcut m_MasterShortcut;
		
		public MasterShortcutMapperXML(MasterShortcut connect, asw xmlHelper)
			:base(connect.xcz(), xmlHelper)
		{
			m_MasterShortcut = connect;
		}
		
		protected override void FillKeyFunc()
		{
			amp tree = usc();
			tree.lro(bcd.pjn(197603689), new bbh[] {new bbh(this, bcd.pjn(197603336)), new bbh(this, bcd.pjn(197603450))});
		}
		
		protected override void ReadAttributes()
		{
			// Each read passes the property's current value along with its key and assigns the
			// returned value back to the property.
			m_MasterShortcut.ID = usa().sgb(bcd.pjn(197532375), m_MasterShortcut.ID);
			m_MasterShortcut.Name = usa().sgb(bcd.pjn(197532348), m_MasterShortcut.Name);
			m_MasterShortcut.NameU = usa().sgb(bcd.pjn(197532355), m_MasterShortcut.NameU);
			// Enum attributes travel as int: the current value is cast to int for the call, and
			// the result is cast back to IconSizeValue.
			m_MasterShortcut.IconSize = (IconSizeValue)usa().sgb(bcd.pjn(197603487), (int)m_MasterShortcut.IconSize);
			m_MasterShortcut.PatternFlags = usa().sgb(bcd.pjn(197603502), m_MasterShortcut.PatternFlags);
			m_MasterShortcut.Prompt = usa().sgb(bcd.pjn(197537864), m_MasterShortcut.Prompt);
			m_MasterShortcut.ShortcutURL = usa().sgb(bcd.pjn(197607379), m_MasterShortcut.ShortcutURL);
			m_MasterShortcut.ShortcutHelp = usa().sgb(bcd.pjn(197607393), m_MasterShortcut.ShortcutHelp);
			m_MasterShortcut.AlignName = (AlignNameValue)usa().sgb(bcd.pjn(197603551), (int)m_MasterShortcut.AlignName);
		}

		protected override void SaveAttributes()
		{
			// Uses the same nine keys in the same order as ReadAttributes, so a key added to one
			// method needs a matching line in the other.
			usb().uuh(bcd.pjn(197532375), m_MasterShortcut.ID);
			usb().uuh(bcd.pjn(197532348), m_MasterShortcut.Name);
			usb().uuh(bcd.pjn(197532355), m_MasterShortcut.NameU);
			usb().uuh(bcd.pjn(197603487), (int)m_MasterShortcut.IconSize);
			usb().uuh(bcd.pjn(197603502), m_MasterShortcut.PatternFlags);
			usb().uuh(bcd.pjn(197537864), m_MasterShortcut.Prompt);
			usb().uuh(bcd.pjn(197607379), m_MasterShortcut.ShortcutURL);
			usb().uuh(bcd.pjn(197607393), m_MasterShortcut.ShortcutHelp);
			usb().uuh(bcd.pjn(197603551), (int)m_MasterShortcut.AlignName);
		}


		#region Complex Values Load
		/// <summary>
		/// Load Icon element
		/// </summary>
		private void LoadIcon()
		{
			m_MasterShortcut.Icon = usa().sgl();
		}


		#endregion Complex Values Load

		#region Complex Values Save
		/// <summary>
		/// Saves Icon element
		/// </summary>
		private void SaveIcon(string element)
		{
			byte[] b64 = m_MasterShortcut.Icon;
			usb().uug(element, b64);
		}

		#endregion Complex Values Save
	}
}
