namespace Aspose.Diagram
{
	/// <summary>
	/// Only information on <see cref="Shape.Misc">Misc</see> Cell elements is loaded, if any.
	/// Access the <see cref="Shape.Misc">Misc</see> element from the loaded ShapeSheet
	/// object instance.
	/// </summary>
	internal class MiscMapperXML : ir
	{
		/// <summary>
		/// The Misc model object that every cell handler in this mapper reads into and writes from.
		/// </summary>
		private Misc m_Misc;
		
		public MiscMapperXML(Misc misc, asw xmlHelper)
			:base(misc.xeg(), xmlHelper)
		{
			m_Misc = misc;
		}
		
		protected override void FillKeyFunc()
		{
			amp tree = usc();
			// Each row maps one element name to its load handler and its save handler.
			tree.lro(bcd.pjn(197551976), new bbh[] {new bbh(this, bcd.pjn(197605800)), new bbh(this, bcd.pjn(197605450))});
			tree.lro(bcd.pjn(197551751), new bbh[] {new bbh(this, bcd.pjn(197605827)), new bbh(this, bcd.pjn(197605477))});
			tree.lro(bcd.pjn(197551765), new bbh[] {new bbh(this, bcd.pjn(197605853)), new bbh(this, bcd.pjn(197605503))});
			tree.lro(bcd.pjn(197551776), new bbh[] {new bbh(this, bcd.pjn(197605876)), new bbh(this, bcd.pjn(197601174))});
			tree.lro(bcd.pjn(197551793), new bbh[] {new bbh(this, bcd.pjn(197605633)), new bbh(this, bcd.pjn(197601187))});
			tree.lro(bcd.pjn(197551818), new bbh[] {new bbh(this, bcd.pjn(197605670)), new bbh(this, bcd.pjn(197601208))});
			tree.lro(bcd.pjn(197551852), new bbh[] {new bbh(this, bcd.pjn(197605685)), new bbh(this, bcd.pjn(197601239))});
			tree.lro(bcd.pjn(197551837), new bbh[] {new bbh(this, bcd.pjn(197605711)), new bbh(this, bcd.pjn(197601249))});
			tree.lro(bcd.pjn(197551866), new bbh[] {new bbh(this, bcd.pjn(197605722)), new bbh(this, bcd.pjn(197601276))});
			tree.lro(bcd.pjn(197551639), new bbh[] {new bbh(this, bcd.pjn(197605747)), new bbh(this, bcd.pjn(197601045))});
			tree.lro(bcd.pjn(197551652), new bbh[] {new bbh(this, bcd.pjn(197605516)), new bbh(this, bcd.pjn(197601070))});
			tree.lro(bcd.pjn(197551669), new bbh[] {new bbh(this, bcd.pjn(197605529)), new bbh(this, bcd.pjn(197601083))});
			// This row and the ones using 197541793 and 197527134 take their handler names from
			// other ranges. Check those names if you rename a method.
			tree.lro(bcd.pjn(197527072), new bbh[] {new bbh(this, bcd.pjn(197527090)), new bbh(this, bcd.pjn(197527104))});
			tree.lro(bcd.pjn(197551687), new bbh[] {new bbh(this, bcd.pjn(197605559)), new bbh(this, bcd.pjn(197601097))});
			tree.lro(bcd.pjn(197551698), new bbh[] {new bbh(this, bcd.pjn(197605582)), new bbh(this, bcd.pjn(197601120))});
			tree.lro(bcd.pjn(197551727), new bbh[] {new bbh(this, bcd.pjn(197605607)), new bbh(this, bcd.pjn(197601145))});
			tree.lro(bcd.pjn(197541793), new bbh[] {new bbh(this, bcd.pjn(197557869)), new bbh(this, bcd.pjn(197557880))});
			tree.lro(bcd.pjn(197527134), new bbh[] {new bbh(this, bcd.pjn(197527139)), new bbh(this, bcd.pjn(197527152))});
			tree.lro(bcd.pjn(197551739), new bbh[] {new bbh(this, bcd.pjn(197605631)), new bbh(this, bcd.pjn(197600913))});
			// An element name left out of this table is neither loaded nor saved.
			tree.lro(bcd.pjn(197551511), new bbh[] {new bbh(this, bcd.pjn(197605399)), new bbh(this, bcd.pjn(197600937))});
		}
		
		protected override void ReadAttributes()
		{
			// The current Del value is the fallback when the attribute is missing.
			m_Misc.Del = usa().sgb(bcd.pjn(197532380), m_Misc.Del);
		}

		protected override void SaveAttributes()
		{
			usb().uuh(bcd.pjn(197532380), m_Misc.Del);
		}

		#region Scalar Values Load
		/// <summary>
		/// Loads NoObjHandles element
		/// </summary>
		public void LoadNoObjHandles()
		{
			LoadSRC(m_Misc.NoObjHandles);
		}
		/// <summary>
		/// Loads NonPrinting element
		/// </summary>
		public void LoadNonPrinting()
		{
			LoadSRC(m_Misc.NonPrinting);
		}
		/// <summary>
		/// Loads NoCtlHandles element
		/// </summary>
		public void LoadNoCtlHandles()
		{
			LoadSRC(m_Misc.NoCtlHandles);
		}
		/// <summary>
		/// Loads NoAlignBox element
		/// </summary>
		public void LoadNoAlignBox()
		{
			LoadSRC(m_Misc.NoAlignBox);
		}
		/// <summary>
		/// Loads UpdateAlignBox element
		/// </summary>
		public void LoadUpdateAlignBox()
		{
			LoadSRC(m_Misc.UpdateAlignBox);
		}
		/// <summary>
		/// Loads HideText element
		/// </summary>
		public void LoadHideText()
		{
			LoadSRC(m_Misc.HideText);
		}
		/// <summary>
		/// Loads DynFeedback element
		/// </summary>
		public void LoadDynFeedback()
		{
			// The shared cell fields are loaded first, then the integer read is cast to
			// DynFeedbackValue.
			LoadSRC(m_Misc.DynFeedback.Ufe);
			// The cast is not range-checked, so an unknown integer stays as an unnamed enum value.
			m_Misc.DynFeedback.Value = (DynFeedbackValue)usa().sgi();
		}
		/// <summary>
		/// Loads GlueType element
		/// </summary>
		public void LoadGlueType()
		{
			LoadSRC(m_Misc.GlueType.Ufe);
			// Same pattern as DynFeedback: the cell fields are loaded first, then the value is
			// cast to GlueTypeValue.
			m_Misc.GlueType.Value = (GlueTypeValue)usa().sgi();
		}
		/// <summary>
		/// Loads WalkPreference element
		/// </summary>
		public void LoadWalkPreference()
		{
			LoadSRC(m_Misc.WalkPreference.Ufe);
			// The integer is cast to WalkPreferenceValue without validation.
			m_Misc.WalkPreference.Value = (WalkPreferenceValue)usa().sgi();
		}
		/// <summary>
		/// Loads BegTrigger element
		/// </summary>
		public void LoadBegTrigger()
		{
			LoadSRC(m_Misc.BegTrigger);
		}
		/// <summary>
		/// Loads EndTrigger element
		/// </summary>
		public void LoadEndTrigger()
		{
			LoadSRC(m_Misc.EndTrigger);
		}
		/// <summary>
		/// Loads ObjType element
		/// </summary>
		public void LoadObjType()
		{
			LoadSRC(m_Misc.ObjType.Ufe);
			// The integer is cast to ObjTypeValue without validation.
			m_Misc.ObjType.Value = (ObjTypeValue)usa().sgi();
		}
		/// <summary>
		/// Loads Comment element
		/// </summary>
		public void LoadComment()
		{
			LoadSRC(m_Misc.Comment);
		}
		/// <summary>
		/// Loads IsDropSource element
		/// </summary>
		public void LoadIsDropSource()
		{
			LoadSRC(m_Misc.IsDropSource);
		}
		/// <summary>
		/// Loads NoLiveDynamics element
		/// </summary>
		public void LoadNoLiveDynamics()
		{
			LoadSRC(m_Misc.NoLiveDynamics);
		}
		/// <summary>
		/// Loads LocalizeMerge element
		/// </summary>
		public void LoadLocalizeMerge()
		{
			LoadSRC(m_Misc.LocalizeMerge);
		}
		/// <summary>
		/// Loads Calendar element
		/// </summary>
		public void LoadCalendar()
		{
			LoadSRC(m_Misc.Calendar.Ufe);
			// The integer is cast to CalendarValue without validation.
			m_Misc.Calendar.Value = (CalendarValue)usa().sgi();
		}
		/// <summary>
		/// Loads LangID element
		/// </summary>
		public void LoadLangID()
		{
			LoadSRC(m_Misc.LangID);
		}
		/// <summary>
		/// Loads ShapeKeywords element
		/// </summary>
		public void LoadShapeKeywords()
		{
			LoadSRC(m_Misc.ShapeKeywords);
		}
		/// <summary>
		/// Loads DropOnPageScale element
		/// </summary>
		public void LoadDropOnPageScale()
		{
			LoadSRC(m_Misc.DropOnPageScale);
		}


		#endregion Scalar Values Load

		#region Scalar Values Save
		/// <summary>
		/// Saves NoObjHandles element
		/// </summary>
		public void SaveNoObjHandles(string element)
		{
			SaveSRC(element, m_Misc.NoObjHandles);
		}
		/// <summary>
		/// Saves NonPrinting element
		/// </summary>
		public void SaveNonPrinting(string element)
		{
			SaveSRC(element, m_Misc.NonPrinting);
		}
		/// <summary>
		/// Saves NoCtlHandles element
		/// </summary>
		public void SaveNoCtlHandles(string element)
		{
			SaveSRC(element, m_Misc.NoCtlHandles);
		}
		/// <summary>
		/// Saves NoAlignBox element
		/// </summary>
		public void SaveNoAlignBox(string element)
		{
			SaveSRC(element, m_Misc.NoAlignBox);
		}
		/// <summary>
		/// Saves UpdateAlignBox element
		/// </summary>
		public void SaveUpdateAlignBox(string element)
		{
			SaveSRC(element, m_Misc.UpdateAlignBox);
		}
		/// <summary>
		/// Saves HideText element
		/// </summary>
		public void SaveHideText(string element)
		{
			SaveSRC(element, m_Misc.HideText);
		}
		/// <summary>
		/// Saves DynFeedback element
		/// </summary>
		public void SaveDynFeedback(string element)
		{
			// The enum is written as its integer value, and LoadDynFeedback casts it back.
			SaveSRC(element, m_Misc.DynFeedback.Ufe, (int)m_Misc.DynFeedback.Value);
		}
		/// <summary>
		/// Saves GlueType element
		/// </summary>
		public void SaveGlueType(string element)
		{
			// Written as an integer so that LoadGlueType round-trips it.
			SaveSRC(element, m_Misc.GlueType.Ufe, (int)m_Misc.GlueType.Value);
		}
		/// <summary>
		/// Saves WalkPreference element
		/// </summary>
		public void SaveWalkPreference(string element)
		{
			// Written as an integer so that LoadWalkPreference round-trips it.
			SaveSRC(element, m_Misc.WalkPreference.Ufe, (int)m_Misc.WalkPreference.Value);
		}
		/// <summary>
		/// Saves BegTrigger element
		/// </summary>
		public void SaveBegTrigger(string element)
		{
			SaveSRC(element, m_Misc.BegTrigger);
		}
		/// <summary>
		/// Saves EndTrigger element
		/// </summary>
		public void SaveEndTrigger(string element)
		{
			SaveSRC(element, m_Misc.EndTrigger);
		}
		/// <summary>
		/// Saves ObjType element
		/// </summary>
		public void SaveObjType(string element)
		{
			// Written as an integer so that LoadObjType round-trips it.
			SaveSRC(element, m_Misc.ObjType.Ufe, (int)m_Misc.ObjType.Value);
		}
		/// <summary>
		/// Saves Comment element
		/// </summary>
		public void SaveComment(string element)
		{
			SaveSRC(element, m_Misc.Comment);
		}
		/// <summary>
		/// Saves IsDropSource element
		/// </summary>
		public void SaveIsDropSource(string element)
		{
			SaveSRC(element, m_Misc.IsDropSource);
		}
		/// <summary>
		/// Saves NoLiveDynamics element
		/// </summary>
		public void SaveNoLiveDynamics(string element)
		{
			SaveSRC(element, m_Misc.NoLiveDynamics);
		}
		/// <summary>
		/// Saves LocalizeMerge element
		/// </summary>
		public void SaveLocalizeMerge(string element)
		{
			SaveSRC(element, m_Misc.LocalizeMerge);
		}
		/// <summary>
		/// Saves Calendar element
		/// </summary>
		public void SaveCalendar(string element)
		{
			// Written as an integer so that LoadCalendar round-trips it.
			SaveSRC(element, m_Misc.Calendar.Ufe, (int)m_Misc.Calendar.Value);
		}
		/// <summary>
		/// Saves LangID element
		/// </summary>
		public void SaveLangID(string element)
		{
			SaveSRC(element, m_Misc.LangID);
		}
		/// <summary>
		/// Saves ShapeKeywords element
		/// </summary>
		public void SaveShapeKeywords(string element)
		{
			SaveSRC(element, m_Misc.ShapeKeywords);
		}
		/// <summary>
		/// Saves DropOnPageScale element
		/// </summary>
		public void SaveDropOnPageScale(string element)
		{
			SaveSRC(element, m_Misc.DropOnPageScale);
		}

		#endregion Scalar Values Save
	}
}
