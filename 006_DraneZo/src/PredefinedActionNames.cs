/*
 * Converts a PredefinedAction value into a fixed command-name string with a single switch. Most
 * members map to a string spelled exactly like the member name, while three print-related members
 * map to other names. Any value without a case throws NotSupportedException, including an integer
 * cast to the enum with no named member, so every new enum member needs its own case here.
 */
using System;

internal sealed class PredefinedActionNames
{
	/// <summary>
	/// Static and stateless: the result depends only on action, and the same input always yields
	/// the same string.
	/// </summary>
	public static string GetActionName(DraneZo.Annotations.PredefinedAction action)
	{
		string result = null;
		// Case order has no effect, since each value can match only one case label.
		switch (action)
		{
		// Literal strings are used rather than action.ToString(), so the output stays fixed even
		// if an enum member is renamed. The text must be kept character for character as written.
		case DraneZo.Annotations.PredefinedAction.Bookmarks_ExpanCurrentBookmark:
			result = "Bookmarks_ExpanCurrentBookmark";
			break;
		case DraneZo.Annotations.PredefinedAction.Bookmarks_HightlightCurrentBookmark:
			result = "Bookmarks_HightlightCurrentBookmark";
			break;
		case DraneZo.Annotations.PredefinedAction.Document_AttachFile:
			result = "Document_AttachFile";
			break;
		case DraneZo.Annotations.PredefinedAction.Document_CropPages:
			result = "Document_CropPages";
			break;
		case DraneZo.Annotations.PredefinedAction.Document_DeletePages:
			result = "Document_DeletePages";
			break;
		case DraneZo.Annotations.PredefinedAction.Document_ExtractPages:
			result = "Document_ExtractPages";
			break;
		case DraneZo.Annotations.PredefinedAction.Document_InsertPages:
			result = "Document_InsertPages";
			break;
		case DraneZo.Annotations.PredefinedAction.Document_ReplacePages:
			result = "Document_ReplacePages";
			break;
		case DraneZo.Annotations.PredefinedAction.Document_RotatePages:
			result = "Document_RotatePages";
			break;
		case DraneZo.Annotations.PredefinedAction.Edit_CheckSpelling_InComFieldEdit:
			result = "Edit_CheckSpelling_InComFieldEdit";
			break;
		case DraneZo.Annotations.PredefinedAction.Edit_Find:
			result = "Edit_Find";
			break;
		case DraneZo.Annotations.PredefinedAction.Edit_Preferences:
			result = "Edit_Preferences";
			break;
		case DraneZo.Annotations.PredefinedAction.Edit_Search:
			result = "Edit_Search";
			break;
		// File_Print is returned here and by two later cases, so three different actions produce
		// the same name and the string alone cannot tell them apart.
		case DraneZo.Annotations.PredefinedAction.File_AttachToEmail:
			result = "File_AttachToEmail";
			break;
		case DraneZo.Annotations.PredefinedAction.File_Close:
			result = "File_Close";
			break;
		case DraneZo.Annotations.PredefinedAction.File_CreatePDF_FromScanner:
			result = "File_CreatePDF_FromScanner";
			break;
		case DraneZo.Annotations.PredefinedAction.File_CreatePDF_FromWebPage:
			result = "File_CreatePDF_FromWebPage";
			break;
		case DraneZo.Annotations.PredefinedAction.File_Exit:
			result = "File_Exit";
			break;
		case DraneZo.Annotations.PredefinedAction.File_Organizer_OpenOrganizer:
			result = "File_Organizer_OpenOrganizer";
			break;
		case DraneZo.Annotations.PredefinedAction.File_Print:
			result = "File_Print";
			break;
		case DraneZo.Annotations.PredefinedAction.File_Properties:
			result = "File_Properties";
			break;
		case DraneZo.Annotations.PredefinedAction.File_SaveAs:
			result = "File_SaveAs";
			break;
		// FirstPage, LastPage, NextPage and PrevPage have no group prefix, and their strings carry
		// none either.
		case DraneZo.Annotations.PredefinedAction.FirstPage:
			result = "FirstPage";
			break;
		case DraneZo.Annotations.PredefinedAction.LastPage:
			result = "LastPage";
			break;
		case DraneZo.Annotations.PredefinedAction.Miscellaneous_ZoomIn:
			result = "Miscellaneous_ZoomIn";
			break;
		case DraneZo.Annotations.PredefinedAction.Miscellaneous_ZoomOut:
			result = "Miscellaneous_ZoomOut";
			break;
		case DraneZo.Annotations.PredefinedAction.NextPage:
			result = "NextPage";
			break;
		// PageImages_PrintPages does not return its own name. It maps to "File_Print", the same
		// string as File_Print.
		case DraneZo.Annotations.PredefinedAction.PageImages_PrintPages:
			result = "File_Print";
			break;
		case DraneZo.Annotations.PredefinedAction.PrevPage:
			result = "PrevPage";
			break;
		// PrintDialog maps to "File_PageSetup", a string no other case returns and that matches no
		// member name in this switch.
		case DraneZo.Annotations.PredefinedAction.PrintDialog:
			result = "File_PageSetup";
			break;
		// Print also maps to "File_Print". With the two cases above, these are the only three
		// members whose string differs from the member name.
		case DraneZo.Annotations.PredefinedAction.Print:
			result = "File_Print";
			break;
		case DraneZo.Annotations.PredefinedAction.View_GoTo_NextView:
			result = "View_GoTo_NextView";
			break;
		case DraneZo.Annotations.PredefinedAction.View_GoTo_Page:
			result = "View_GoTo_Page";
			break;
		case DraneZo.Annotations.PredefinedAction.View_GoTo_PreDocument:
			result = "View_GoTo_PreDocument";
			break;
		case DraneZo.Annotations.PredefinedAction.View_GoTo_PreView:
			result = "View_GoTo_PreView";
			break;
		// Each navigation-panel case returns its member name unchanged. For example,
		// View_NavigationPanels_Pages yields "View_NavigationPanels_Pages".
		case DraneZo.Annotations.PredefinedAction.View_NavigationPanels_Articles:
			result = "View_NavigationPanels_Articles";
			break;
		case DraneZo.Annotations.PredefinedAction.View_NavigationPanels_Attachments:
			result = "View_NavigationPanels_Attachments";
			break;
		case DraneZo.Annotations.PredefinedAction.View_NavigationPanels_Boomarks:
			result = "View_NavigationPanels_Boomarks";
			break;
		case DraneZo.Annotations.PredefinedAction.View_NavigationPanels_Comments:
			result = "View_NavigationPanels_Comments";
			break;
		case DraneZo.Annotations.PredefinedAction.View_NavigationPanels_Fields:
			result = "View_NavigationPanels_Fields";
			break;
		case DraneZo.Annotations.PredefinedAction.View_NavigationPanels_Layers:
			result = "View_NavigationPanels_Layers";
			break;
		case DraneZo.Annotations.PredefinedAction.View_NavigationPanels_ModelTree:
			result = "View_NavigationPanels_ModelTree";
			break;
		case DraneZo.Annotations.PredefinedAction.View_NavigationPanels_Pages:
			result = "View_NavigationPanels_Pages";
			break;
		case DraneZo.Annotations.PredefinedAction.View_NavigationPanels_Signatures:
			result = "View_NavigationPanels_Signatures";
			break;
		case DraneZo.Annotations.PredefinedAction.View_PageDisplay_SinglePage:
			result = "View_PageDisplay_SinglePage";
			break;
		case DraneZo.Annotations.PredefinedAction.View_PageDisplay_SinglePageContinuous:
			result = "View_PageDisplay_SinglePageContinuous";
			break;
		case DraneZo.Annotations.PredefinedAction.View_PageDisplay_TwoUp:
			result = "View_PageDisplay_TwoUp";
			break;
		case DraneZo.Annotations.PredefinedAction.View_PageDisplay_TwoUpContinuous:
			result = "View_PageDisplay_TwoUpContinuous";
			break;
		// The toolbar cases follow the same rule, returning the member name with its group prefix
		// kept.
		case DraneZo.Annotations.PredefinedAction.View_Toolbars_AdvanceEditing:
			result = "View_Toolbars_AdvanceEditing";
			break;
		case DraneZo.Annotations.PredefinedAction.View_Toolbars_CommentMarkup:
			result = "View_Toolbars_CommentMarkup";
			break;
		case DraneZo.Annotations.PredefinedAction.View_Toolbars_Edit:
			result = "View_Toolbars_Edit";
			break;
		case DraneZo.Annotations.PredefinedAction.View_Toolbars_File:
			result = "View_Toolbars_File";
			break;
		case DraneZo.Annotations.PredefinedAction.View_Toolbars_Find:
			result = "View_Toolbars_Find";
			break;
		case DraneZo.Annotations.PredefinedAction.View_Toolbars_Forms:
			result = "View_Toolbars_Forms";
			break;
		case DraneZo.Annotations.PredefinedAction.View_Toolbars_Measuring:
			result = "View_Toolbars_Measuring";
			break;
		case DraneZo.Annotations.PredefinedAction.View_Toolbars_ObjectData:
			result = "View_Toolbars_ObjectData";
			break;
		case DraneZo.Annotations.PredefinedAction.View_Toolbars_PageDisplay:
			result = "View_Toolbars_PageDisplay";
			break;
		case DraneZo.Annotations.PredefinedAction.View_Toolbars_PageNavigation:
			result = "View_Toolbars_PageNavigation";
			break;
		case DraneZo.Annotations.PredefinedAction.View_Toolbars_PrintProduction:
			result = "View_Toolbars_PrintProduction";
			break;
		case DraneZo.Annotations.PredefinedAction.View_Toolbars_PropertiesBar:
			result = "View_Toolbars_PropertiesBar";
			break;
		case DraneZo.Annotations.PredefinedAction.View_Toolbars_Redaction:
			result = "View_Toolbars_Redaction";
			break;
		case DraneZo.Annotations.PredefinedAction.View_Toolbars_SelectZoom:
			result = "View_Toolbars_SelectZoom";
			break;
		case DraneZo.Annotations.PredefinedAction.View_Toolbars_Tasks:
			result = "View_Toolbars_Tasks";
			break;
		case DraneZo.Annotations.PredefinedAction.View_Toolbars_Typewriter:
			result = "View_Toolbars_Typewriter";
			break;
		case DraneZo.Annotations.PredefinedAction.View_Zoom_ActualSize:
			result = "View_Zoom_ActualSize";
			break;
		case DraneZo.Annotations.PredefinedAction.View_Zoom_FitHeight:
			result = "View_Zoom_FitHeight";
			break;
		case DraneZo.Annotations.PredefinedAction.View_Zoom_FitPage:
			result = "View_Zoom_FitPage";
			break;
		case DraneZo.Annotations.PredefinedAction.View_Zoom_FitVisible:
			result = "View_Zoom_FitVisible";
			break;
		case DraneZo.Annotations.PredefinedAction.View_Zoom_FitWidth:
			result = "View_Zoom_FitWidth";
			break;
		case DraneZo.Annotations.PredefinedAction.View_Zoom_ZoomTo:
			result = "View_Zoom_ZoomTo";
			break;
		case DraneZo.Annotations.PredefinedAction.Window_FullScreenMode:
			result = "Window_FullScreenMode";
			break;
		// The message is the fixed text "Predefined action" and does not include the failing
		// value.
		default:
			throw new NotSupportedException("Predefined action");
		}
		// Only reached after a case has assigned result, so the null it started with is never
		// returned.
		return result;
	}
}
