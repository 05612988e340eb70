using System;

namespace Aspose.Diagram
{
	/// <summary>
	/// ParaMapperXML class.
	/// </summary>
	internal class ParaMapperXML : ElementMapper
	{
		private Para m_Para;

        /// <summary>
        /// Initializes a new instance of the ParaMapperXML class. 
        /// </summary>
        /// <param name="para">Para.</param>
        /// <param name="xmlHelper">XMLHelper.</param>
        public ParaMapperXML(Para para, XMLHelper xmlHelper) : base(para.Parent, xmlHelper)
		{
            this.m_Para = para;
		}
		    /// <summary>
		    /// Fills key func.
		    /// </summary>
		protected override void FillKeyFunc()
		{
            //IndFirst
			this.FuncSetForWrite(PARA.IND_FIRST,
				new Func(this, nameof(LoadIndFirst)),
				new Func(this, nameof(SaveIndFirst)));

            //IndLeft
            this.FuncSetForWrite(PARA.IND_LEFT,
                new Func(this, nameof(LoadIndLeft)),
                new Func(this, nameof(SaveIndLeft)));

            //IndRight
            this.FuncSetForWrite(PARA.IND_RIGHT,
                new Func(this, nameof(LoadIndRight)),
                new Func(this, nameof(SaveIndRight)));

            //SpLine
            this.FuncSetForWrite(PARA.SP_LINE,
                new Func(this, nameof(LoadSpLine)),
                new Func(this, nameof(SaveSpLine)));

            //SpBefore
            this.FuncSetForWrite(PARA.SP_BEFORE,
                new Func(this, nameof(LoadSpBefore)),
                new Func(this, nameof(SaveSpBefore)));

            //SpAfter
            this.FuncSetForWrite(PARA.SP_AFTER,
                new Func(this, nameof(LoadSpAfter)),
                new Func(this, nameof(SaveSpAfter)));

            //HorzAlign
            this.FuncSetForWrite(PARA.HORZ_ALIGN,
                new Func(this, nameof(LoadHorzAlign)),
                new Func(this, nameof(SaveHorzAlign)));

            //Bullet
            this.FuncSetForWrite(PARA.BULLET,
                new Func(this, nameof(LoadBullet)),
                new Func(this, nameof(SaveBullet)));

            //BulletStr
            this.FuncSetForWrite(PARA.BULLET_STR,
                new Func(this, nameof(LoadBulletStr)),
                new Func(this, nameof(SaveBulletStr)));

            //BulletFont
            this.FuncSetForWrite(PARA.BULLET_FONT,
                new Func(this, nameof(LoadBulletFont)),
                new Func(this, nameof(SaveBulletFont)));

            //LocalizeBulletFont
            this.FuncSetForWrite(PARA.LOCALIZE_BULLET_FONT,
                new Func(this, nameof(LoadLocalizeBulletFont)),
                new Func(this, nameof(SaveLocalizeBulletFont)));

            //BulletFontSize
            this.FuncSetForWrite(PARA.BULLET_FONT_SIZE,
                new Func(this, nameof(LoadBulletFontSize)),
                new Func(this, nameof(SaveBulletFontSize)));

            //TextPosAfterBullet
            this.FuncSetForWrite(PARA.TEXT_POS_AFTER_BULLET,
                new Func(this, nameof(LoadTextPosAfterBullet)),
                new Func(this, nameof(SaveTextPosAfterBullet)));

            //Flags
            this.FuncSetForWrite(PARA.FLAGS,
                new Func(this, nameof(LoadFlags)),
                new Func(this, nameof(SaveFlags)));
		}

		/// <summary>
		/// Reads attributes.
		/// </summary>
		protected override void ReadAttributes()
		{
            // The current value is passed as the default, so a missing IX or Del attribute keeps
            // what the Para already had.
            this.m_Para.IX = this.m_XMLHelper.GetAttribute(BASE.ATTR_IX, this.m_Para.IX);
            this.m_Para.Del = this.m_XMLHelper.GetAttribute(BASE.ATTR_DEL, this.m_Para.Del);
		}

		/// <summary>
		/// Saves attributes.
		/// </summary>
		protected override void SaveAttributes()
		{
			// IX and Del are always written, whether or not they were present on load.
			this.m_XMLHelper.Write(BASE.ATTR_IX,this.m_Para.IX);
            this.m_XMLHelper.Write(BASE.ATTR_DEL, this.m_Para.Del);
		}


        //Load methods.

        /// <summary>
        /// Loads the ind first.
        /// </summary>
        public void LoadIndFirst()
        {
            // Plain cells hand the whole field to SaveFlag. The enum-backed cells below pass only
            // Ufe and set Value separately.
            this.SaveFlag(this.m_Para.IndFirst);
        }

        /// <summary>
        /// Loads the ind left.
        /// </summary>
        public void LoadIndLeft()
        {
            this.SaveFlag(this.m_Para.IndLeft);
        }

        /// <summary>
        /// Loads the ind right.
        /// </summary>
        public void LoadIndRight()
        {
            this.SaveFlag(this.m_Para.IndRight);
        }

        /// <summary>
        /// Loads the sp line.
        /// </summary>
        public void LoadSpLine()
        {
            this.SaveFlag(this.m_Para.SpLine);
        }

        /// <summary>
        /// Loads the sp before.
        /// </summary>
        public void LoadSpBefore()
        {
            this.SaveFlag(this.m_Para.SpBefore);
        }

        /// <summary>
        /// Loads the sp after.
        /// </summary>
        public void LoadSpAfter()
        {
            this.SaveFlag(this.m_Para.SpAfter);
        }

        /// <summary>
        /// Loads the horz align.
        /// </summary>
        public void LoadHorzAlign()
        {
            this.SaveFlag(this.m_Para.HorzAlign.Ufe);
            // The integer from the element is cast to HorzAlignValue without a range check.
            this.m_Para.HorzAlign.Value = (HorzAlignValue)this.m_XMLHelper.IntValue;
        }

        /// <summary>
        /// Loads the bullet.
        /// </summary>
        public void LoadBullet()
        {
            this.SaveFlag(this.m_Para.Bullet.Ufe);
            // The cast to BulletValue is unchecked, so values outside the enum survive a load and
            // save round trip.
            this.m_Para.Bullet.Value = (BulletValue)this.m_XMLHelper.IntValue;
        }

        /// <summary>
        /// Loads the bullet string.
        /// </summary>
        public void LoadBulletStr()
        {
            // BulletStr is handled like the numeric cells, as a whole field given to SaveFlag.
            this.SaveFlag(this.m_Para.BulletStr);
        }

        /// <summary>
        /// Loads the bullet font.
        /// </summary>
        public void LoadBulletFont()
        {
            this.SaveFlag(this.m_Para.BulletFont);
        }

        /// <summary>
        /// Loads the localize bullet font.
        /// </summary>
        public void LoadLocalizeBulletFont()
        {
            this.SaveFlag(this.m_Para.LocalizeBulletFont.Ufe);
            // LocalizeBulletFont follows the enum pattern: Ufe first, then Value from IntValue
            // with an unchecked cast.
            this.m_Para.LocalizeBulletFont.Value = (LocalizeFontValue)this.m_XMLHelper.IntValue;
        }

        /// <summary>
        /// Loads the size of the bullet font.
        /// </summary>
        public void LoadBulletFontSize()
        {
            this.SaveFlag(this.m_Para.BulletFontSize);
        }

        /// <summary>
        /// Loads the text position after bullet.
        /// </summary>
        public void LoadTextPosAfterBullet()
        {
            this.SaveFlag(this.m_Para.TextPosAfterBullet);
        }

        /// <summary>
        /// Loads the flags.
        /// </summary>
        public void LoadFlags()
        {
            this.SaveFlag(this.m_Para.Flags);
        }
        // Save methods.

        /// <summary>
        /// Saves the ind first.
        /// </summary>
        /// <param name="element">String.</param>
        public void SaveIndFirst(String element)
        {
            this.SaveElement(element, this.m_Para.IndFirst);
        }

        /// <summary>
        /// Saves the ind left.
        /// </summary>
        /// <param name="element">String.</param>
        public void SaveIndLeft(String element)
        {
            this.SaveElement(element, this.m_Para.IndLeft);
        }

        /// <summary>
        /// Saves the ind right.
        /// </summary>
        /// <param name="element">String.</param>
        public void SaveIndRight(String element)
        {
            this.SaveElement(element, this.m_Para.IndRight);
        }

        /// <summary>
        /// Saves the sp line.
        /// </summary>
        /// <param name="element">String.</param>
        public void SaveSpLine(String element)
        {
            this.SaveElement(element, this.m_Para.SpLine);
        }

        /// <summary>
        /// Saves the sp before.
        /// </summary>
        /// <param name="element">String.</param>
        public void SaveSpBefore(String element)
        {
            this.SaveElement(element, this.m_Para.SpBefore);
        }

        /// <summary>
        /// Saves the sp after.
        /// </summary>
        /// <param name="element">String.</param>
        public void SaveSpAfter(String element)
        {
            this.SaveElement(element, this.m_Para.SpAfter);
        }

        /// <summary>
        /// Saves the horz align.
        /// </summary>
        /// <param name="element">String.</param>
        public void SaveHorzAlign(String element)
        {
            // Enum cells are written as their integer value together with Ufe, matching the
            // integer read in LoadHorzAlign.
            this.SaveElement(element, this.m_Para.HorzAlign.Ufe, 
                (int)this.m_Para.HorzAlign.Value);
        }

        /// <summary>
        /// Saves the bullet.
        /// </summary>
        /// <param name="element">String.</param>
        public void SaveBullet(String element)
        {
            // The integer written here is the same number read back by LoadBullet, so values not
            // in BulletValue are preserved.
            this.SaveElement(element, this.m_Para.Bullet.Ufe, 
                (int)this.m_Para.Bullet.Value);
        }

        /// <summary>
        /// Saves the bullet string.
        /// </summary>
        /// <param name="element">String.</param>
        public void SaveBulletStr(String element)
        {
            this.SaveElement(element, this.m_Para.BulletStr);
        }

        /// <summary>
        /// Saves the bullet font.
        /// </summary>
        /// <param name="element">String.</param>
        public void SaveBulletFont(String element)
        {
            this.SaveElement(element, this.m_Para.BulletFont);
        }

        /// <summary>
        /// Saves the localize bullet font.
        /// </summary>
        /// <param name="element">String.</param>
        public void SaveLocalizeBulletFont(String element)
        {
            // This writes the integer form of LocalizeBulletFont, mirroring
            // LoadLocalizeBulletFont.
            this.SaveElement(element, this.m_Para.LocalizeBulletFont.Ufe, 
                (int)this.m_Para.LocalizeBulletFont.Value);
        }

        /// <summary>
        /// Saves the size of the bullet font.
        /// </summary>
        /// <param name="element">String.</param>
        public void SaveBulletFontSize(String element)
        {
            this.SaveElement(element, this.m_Para.BulletFontSize);
        }

        /// <summary>
        /// Saves the text position after bullet.
        /// </summary>
        /// <param name="element">String.</param>
        public void SaveTextPosAfterBullet(String element)
        {
            this.SaveElement(element, this.m_Para.TextPosAfterBullet);
        }

        /// <summary>
        /// Saves the flags.
        /// </summary>
        /// <param name="element">String.</param>
        public void SaveFlags(String element)
        {
            this.SaveElement(element, this.m_Para.Flags);
        }
    }
}
