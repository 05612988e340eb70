/*
 * Defines a hook for replacing a font: callers pass a read-only description of the requested font,
 * and a subclass override decides whether to supply a replacement Font.
 */
using DraneZo.Text;
using System.Xml.Serialization;

namespace DraneZo.Text;

public class CustomFontSubstitutionBase : FontSubstitution
{
	public sealed class OriginalFontSpecification
	{
		private string _originalFontName;

		private bool _isEmbedded;

		private bool _isSubstitutionUnavoidable;

		public string OriginalFontName
		{
			get
			{
				return this._originalFontName;
			}
		}

		public bool IsEmbedded
		{
			get
			{
				return this._isEmbedded;
			}
		}

		public bool IsSubstitutionUnavoidable
		{
			get
			{
				return this._isSubstitutionUnavoidable;
			}
		}

		internal OriginalFontSpecification(string originalFontName, bool isEmbedded, bool isSubstitutionUnavoidable)
		{
			this._originalFontName = originalFontName;
			this._isEmbedded = isEmbedded;
			this._isSubstitutionUnavoidable = isSubstitutionUnavoidable;
		}
	}

	/// <summary>
	/// The base version declines every request by setting the out font to null and returning false,
	/// so only an override can supply a substitute.
	/// </summary>
	public virtual bool TrySubstitute(OriginalFontSpecification originalFontSpecification, out Font substitutionFont)
	{
		substitutionFont = null;
		return false;
	}
}
