/*
 * Exposes fourteen event actions of an annotation as properties, each tied to its own fixed PDF
 * name key, and no two properties share a key. Every getter passes its key to hcfj, and every
 * setter passes the key and the new action to hcfk; both come from the base class. This class
 * keeps no state of its own.
 */
using DraneZo;
using DraneZo.Annotations;

namespace DraneZo.Annotations
{
	public sealed class AnnotationActionCollection : BaseActionCollection
	{
		public PdfAction OnEnter
		{
			get
			{
				// The key keeps its leading slash, as in PDF name syntax. Changing a key changes
				// which entry is read and written.
				return hcfj("/E");
			}
			set
			{
				hcfk("/E", value);
			}
		}

		public PdfAction OnExit
		{
			get
			{
				return hcfj("/X");
			}
			set
			{
				hcfk("/X", value);
			}
		}

		public PdfAction OnPressMouseBtn
		{
			get
			{
				return hcfj("/D");
			}
			set
			{
				hcfk("/D", value);
			}
		}

		public PdfAction OnReleaseMouseBtn
		{
			get
			{
				return hcfj("/U");
			}
			set
			{
				hcfk("/U", value);
			}
		}

		public PdfAction OnReceiveFocus
		{
			get
			{
				return hcfj("/Fo");
			}
			set
			{
				hcfk("/Fo", value);
			}
		}

		public PdfAction OnOpenPage
		{
			get
			{
				return hcfj("/PO");
			}
			set
			{
				hcfk("/PO", value);
			}
		}

		public PdfAction OnClosePage
		{
			get
			{
				return hcfj("/PC");
			}
			set
			{
				hcfk("/PC", value);
			}
		}

		public PdfAction OnShowPage
		{
			get
			{
				return hcfj("/PV");
			}
			set
			{
				hcfk("/PV", value);
			}
		}

		public PdfAction OnHidePage
		{
			get
			{
				return hcfj("/PI");
			}
			set
			{
				hcfk("/PI", value);
			}
		}

		public PdfAction OnLostFocus
		{
			get
			{
				return hcfj("/Bl");
			}
			set
			{
				hcfk("/Bl", value);
			}
		}

		public PdfAction OnModifyCharacter
		{
			get
			{
				return hcfj("/K");
			}
			set
			{
				hcfk("/K", value);
			}
		}

		/// <summary>
		/// Each getter and setter pair must use the identical key, or an action that was set would
		/// not be read back.
		/// </summary>
		public PdfAction OnValidate
		{
			get
			{
				return hcfj("/V");
			}
			set
			{
				hcfk("/V", value);
			}
		}

		public PdfAction OnFormat
		{
			get
			{
				return hcfj("/F");
			}
			set
			{
				hcfk("/F", value);
			}
		}

		public PdfAction OnCalculate
		{
			get
			{
				return hcfj("/C");
			}
			set
			{
				hcfk("/C", value);
			}
		}
	}
}
