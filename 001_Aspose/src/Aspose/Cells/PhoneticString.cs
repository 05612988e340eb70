/*
 * Rich text that also carries phonetic settings, kept as a raw block, a parsed PhoneticSettings
 * object, or both. PhoneticSettings parses the block on first access, and BiffBlock serializes the
 * parsed object only when no block exists. FontId and Option read the parsed object when it is
 * present, and otherwise read offsets 4 and 6 of the block.
 */
using System;

namespace Aspose.Cells
{
	internal class PhoneticString : RichText
	{
		internal byte[] _Block;

		internal PhoneticSettings _PhoneticSettings;

		internal PhoneticSettings PhoneticSettings
		{
			get
			{
				if(_PhoneticSettings==null)
				{
					_PhoneticSettings = new PhoneticSettings();
					_PhoneticSettings.Load(_Block, Value.Length);
				}
				return _PhoneticSettings;
			}
		}

		internal int FontId
		{
			get
			{
				if(_PhoneticSettings!=null)
				{
					return _PhoneticSettings.FontId;
				}
				return BitConverter.ToInt16(_Block, 4);
			}
		}

		internal byte Option
		{
			get
			{
				if(_PhoneticSettings!=null)
				{
					return _PhoneticSettings.Option;
				}
				return _Block[6];
			}
		}

		/// <summary>
		/// An existing _Block is returned as is, without re-serializing a parsed object that exists
		/// alongside it.
		/// </summary>
		internal byte[] BiffBlock
		{
			get
			{
				if(_Block==null)
				{
					if(_PhoneticSettings==null)
					{
						return null;
					}
					_Block = _PhoneticSettings.To(Value.Length);
				}
				return _Block;
			}
		}



		private PhoneticString()
		{

		}

		internal PhoneticString(string text)
		{
			Value = text;
		}

		/// <summary>
		/// phoneticSettings may be a raw block (byte[]) or a parsed PhoneticSettings; any other
		/// non-null type makes the cast throw.
		/// </summary>
		internal PhoneticString(string text, byte[] formatRuns, object phoneticSettings)
		{
			Value = text;
			if(phoneticSettings is byte[])
			{
				_Block = (byte[]) phoneticSettings;
			}
			else
			{
				_PhoneticSettings =(PhoneticSettings) phoneticSettings;
			}
			this.formatRuns = formatRuns;
		}

		internal override bool IsString
		{
			get
			{
				return false;
			}
		}

		internal override bool IsRichText
		{
			get
			{
				return formatRuns!=null || (CharsList != null && CharsList.Count>0);
			}
		}

		internal override bool IsPhoneticText
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Reading the source's PhoneticSettings forces it to be parsed, so the new settings get a
		/// font index remapped for the destination.
		/// </summary>
		internal override void Copy(Cells sourceCells, RichText sourceRt, int sourceXF, Cells destCells, CopyOptions options) 
		{
			base.Copy (sourceCells, sourceRt, sourceXF, destCells, options);
			this._PhoneticSettings = new PhoneticSettings();
			this._PhoneticSettings.Copy(((PhoneticString)sourceRt).PhoneticSettings, 
											sourceCells, destCells, options);
		}

		internal override RefString GetCopy()
		{
			PhoneticString pstr = new PhoneticString();
			pstr.Copy(this);
			return pstr as RefString;
		}

		/// <summary>
		/// Both representations are copied deeply, so later edits to either string do not affect
		/// the other.
		/// </summary>
		internal override void Copy(RefString source)
		{
			base.Copy (source);
			if (source is PhoneticString)
			{
				PhoneticString s = (PhoneticString) source;
				if(s._Block!=null)
				{
					_Block = new byte[s._Block.Length];
					Array.Copy(s._Block,0, _Block, 0, _Block.Length);
				}
				if(s._PhoneticSettings!=null)
				{
					_PhoneticSettings = s._PhoneticSettings.GetCopy();
				}
			}
		}

		/// <summary>
		/// The comparison goes through the PhoneticSettings property, which parses both blocks if
		/// they are not yet parsed.
		/// </summary>
		internal override bool Equals(RichText b)
		{
			if(!b.IsPhoneticText)
			{
				return false;
			}
			if (!base.Equals(b))
			{
				return false;
			}
				
			return this.PhoneticSettings.Equals(((PhoneticString)b).PhoneticSettings);
		}
	}
}
