/*
 * Two enums for ActiveX control data: one names each property by position, and the other gives
 * explicit numbers to property flags.
 */
namespace Aspose.Cells.Drawing.ActiveXControls
{
	#region class interface
	#endregion

	#region class normal
	/// <summary>
	/// Numbered by position from 0, so Accelerator is 0 and FormFont is 76. Inserting or reordering
	/// a member changes the value of every later member.
	/// </summary>
	internal enum ActiveXDataMaskType
	{
		Accelerator,
		BorderStyle,
		BorderColor,
		ForeColor,
		BackColor,
		MousePointer,
		PictureSizeMode,
		SpecialEffect,
		Size,
		Picture,
		PictureAlignment,
		PictureTiling,
		PicturePosition,
		AutoSize,
		VariousPropertyBits,
		MouseIcon,
		Caption,
		FontName,
		FontEffects,
		FontHeight,
		FontCharset,
		FontPitchAndFamily,
		ParagraphAlignment,
		FontWeight,
		TakeFocusOnClick,
		MaxLength,
		ScrollBars,
		DisplayStyle,
		PasswordChar,
		ListWidth,
		BoundColumn,
		TextColumn,
		ColumnCount,
		ListRows,
		CColumnInfo,
		MatchEntry,
		ListStyle,
		ShowDropButtonWhen,
		DropButtonStyle,
		MultiSelect,
		Value,
		GroupName,
		ColumnInfoWidth,
		Min,
		Max,
		Position,
		PrevEnabled,
		NextEnabled,
		SmallChange,
		LargeChange,
		Orientation,
		ProportionalThumb,
		Delay,
		LastIndex,
		TabItems,
		TabOrientation,
		TabStyle,
		TabFixedWidth,
		TabFixedHeight,
		TabTips,
		TabNames,
		TabsAllocated,
		TabTags,
		TabData,
		MultiRow,
		TabTooltips,
		TabNewVersion,
		FormNextAvailableID,
		FormBooleanProperties,
		FormDisplayedSize,
		FormScrollPosition,
		FormGroupCount,
		FormCycle,
		FormZoom,
		FormShapeCookie,
		FormDrawBuffer,
		FormFont
	}
	/// <summary>
	/// Values climb by one after each explicit number: Enabled 1, Locked 2, BackStyle 3, then
	/// ColumnHeads 10 through IMEMode 15, DragBehavior 19 through WordWrap 23, and BordersSuppress
	/// 25 through MultiLine 31. No member takes 4 to 9, 16 to 18 or 24.
	/// </summary>
	internal enum VariousPropertiesMaskType
	{
		Enabled = 1,
		Locked,
		BackStyle,
		ColumnHeads = 10,
		IntegralHeight,
		MatchRequired,
		Alignment,
		Editable,
		IMEMode,
		DragBehavior = 19,
		EnterKeyBehavior,
		EnterFieldBehavior,
		TabKeyBehavior,
		WordWrap,
		BordersSuppress = 25,    
		SelectionMargin,
		AutoWordSelect,
		AutoSize,
		HideSelection,
		AutoTab,
		MultiLine
	}

	#endregion

}
