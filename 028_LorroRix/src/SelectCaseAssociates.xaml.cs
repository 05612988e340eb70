using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace LorroRix;

[DesignerGenerated]
public class SelectCaseAssociates : Window, IComponentConnector
{
	private long mnDialogLoaded;

	private bool gbHeaderDoubleClicked;

	private long mnLastHeaderLeftButtonUp;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool _Cancelled;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private MailRecipientList _CurrentRecList;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private List<CaseAssociate> _associateList;

	private string msLastFocus;

	private TextBox _txtSearch;

	private Button _btnSearch;

	private Button _btnClear;

	private ListView _lvAssociates;

	private Button _btnTo;

	private TextBox _txtTo;

	private Button _btnToClear;

	private Image _btnToClearImg;

	private Button _btnCC;

	private TextBox _txtCC;

	private Button _btnCCClear;

	private Image _btnCCClearImg;

	private Button _btnBCC;

	private TextBox _txtBCC;

	private Button _btnBCCClear;

	private Image _btnBCCClearImg;

	private Button _btnOk;

	private Button _btnCancel;

	private bool _contentLoaded;

	public bool Cancelled
	{
		get
		{
			return _Cancelled;
		}
		set
		{
			_Cancelled = value;
		}
	}

	public MailRecipientList CurrentRecList
	{
		get
		{
			return _CurrentRecList;
		}
		set
		{
			_CurrentRecList = value;
		}
	}

	public List<CaseAssociate> associateList
	{
		get
		{
			return _associateList;
		}
		set
		{
			_associateList = value;
		}
	}

	private void SelectCaseAssociates_Closed(object sender, EventArgs e)
	{
		long ticks = DateTime.Now.Ticks;
		TimeSpan timeSpan = new TimeSpan(checked(ticks - mnDialogLoaded));
		if (timeSpan.TotalMinutes > 2.0)
		{
			Globals.DoAskToLog(Versioned.TypeName(this), "Dialog ignored for " + timeSpan.TotalMinutes + " minutes", null);
		}
	}

	private void SelectCaseAssociates_Loaded(object sender, RoutedEventArgs e)
	{
		lvAssociates.ItemsSource = associateList;
		SetTextBoxes();
	}

	private void SetTextBoxes()
	{
		txtTo.Text = "";
		txtCC.Text = "";
		txtBCC.Text = "";
		List<string>.Enumerator oToEnumerator = default(List<string>.Enumerator);
		try
		{
			oToEnumerator = CurrentRecList.ToList.GetEnumerator();
			while (oToEnumerator.MoveNext())
			{
				string sToAddress = oToEnumerator.Current;
				if (Operators.CompareString(txtTo.Text, "", TextCompare: false) != 0)
				{
					txtTo.Text += "; ";
				}
				txtTo.Text += sToAddress;
			}
		}
		finally
		{
			oToEnumerator.Dispose();
		}
		List<string>.Enumerator oCCEnumerator = default(List<string>.Enumerator);
		try
		{
			oCCEnumerator = CurrentRecList.CCList.GetEnumerator();
			while (oCCEnumerator.MoveNext())
			{
				string sCCAddress = oCCEnumerator.Current;
				if (Operators.CompareString(txtCC.Text, "", TextCompare: false) != 0)
				{
					txtCC.Text += "; ";
				}
				txtCC.Text += sCCAddress;
			}
		}
		finally
		{
			oCCEnumerator.Dispose();
		}
		List<string>.Enumerator oBCCEnumerator = default(List<string>.Enumerator);
		try
		{
			oBCCEnumerator = CurrentRecList.BCCList.GetEnumerator();
			while (oBCCEnumerator.MoveNext())
			{
				string sBCCAddress = oBCCEnumerator.Current;
				if (Operators.CompareString(txtBCC.Text, "", TextCompare: false) != 0)
				{
					txtBCC.Text += "; ";
				}
				txtBCC.Text += sBCCAddress;
			}
		}
		finally
		{
			oBCCEnumerator.Dispose();
		}
	}

	private void SelectCaseAssociates_MouseDown(object sender, MouseButtonEventArgs e)
	{
		gbHeaderDoubleClicked = false;
		bool bDoubleClick = default(bool);
		if (e.LeftButton == MouseButtonState.Pressed)
		{
			long ticks = DateAndTime.Now.Ticks;
			if (ticks < mnLastHeaderLeftButtonUp)
			{
				mnLastHeaderLeftButtonUp = ticks;
				return;
			}
			if (checked(ticks - mnLastHeaderLeftButtonUp) < 2000000)
			{
				bDoubleClick = true;
			}
			mnLastHeaderLeftButtonUp = ticks;
			if (!bDoubleClick)
			{
				DragMove();
			}
			else
			{
				gbHeaderDoubleClicked = true;
			}
		}
	}

	private void RemoveListItemFrom(List<string> TL, string sValue)
	{
		int nIdx = 0;
		while (nIdx < TL.Count)
		{
			if (Operators.CompareString(TL[nIdx].ToLower(), sValue.ToLower(), TextCompare: false) == 0)
			{
				TL.RemoveAt(nIdx);
			}
			else
			{
				nIdx = checked(nIdx + 1);
			}
		}
	}

	private void AddListItemTo(List<string> TL, string sValue)
	{
		int nLast = TL.Count - 1;
		for (int i = 0; i <= nLast; i = checked(i + 1))
		{
			if (Operators.CompareString(TL[i].ToLower(), sValue.ToLower(), TextCompare: false) == 0)
			{
				return;
			}
		}
		TL.Add(sValue);
	}

	private void btnTo_Click(object sender, RoutedEventArgs e)
	{
		foreach (CaseAssociate selectedItem in lvAssociates.SelectedItems)
		{
			RemoveListItemFrom(CurrentRecList.CCList, selectedItem.Email);
			RemoveListItemFrom(CurrentRecList.BCCList, selectedItem.Email);
			AddListItemTo(CurrentRecList.ToList, selectedItem.Email);
		}
		SetTextBoxes();
		lvAssociates.SelectedItems.Clear();
	}

	private void btnCC_Click(object sender, RoutedEventArgs e)
	{
		foreach (CaseAssociate selectedItem in lvAssociates.SelectedItems)
		{
			RemoveListItemFrom(CurrentRecList.ToList, selectedItem.Email);
			RemoveListItemFrom(CurrentRecList.BCCList, selectedItem.Email);
			AddListItemTo(CurrentRecList.CCList, selectedItem.Email);
		}
		SetTextBoxes();
		lvAssociates.SelectedItems.Clear();
	}

	private void btnBCC_Click(object sender, RoutedEventArgs e)
	{
		foreach (CaseAssociate selectedItem in lvAssociates.SelectedItems)
		{
			RemoveListItemFrom(CurrentRecList.ToList, selectedItem.Email);
			RemoveListItemFrom(CurrentRecList.CCList, selectedItem.Email);
			AddListItemTo(CurrentRecList.BCCList, selectedItem.Email);
		}
		SetTextBoxes();
		lvAssociates.SelectedItems.Clear();
	}

	private void btnToClear_Click(object sender, RoutedEventArgs e)
	{
		msLastFocus = "TO";
		CurrentRecList.ToList.Clear();
		SetTextBoxes();
	}

	private void btnCCClear_Click(object sender, RoutedEventArgs e)
	{
		msLastFocus = "CC";
		CurrentRecList.CCList.Clear();
		SetTextBoxes();
	}

	private void btnBCCClear_Click(object sender, RoutedEventArgs e)
	{
		msLastFocus = "BCC";
		CurrentRecList.BCCList.Clear();
		SetTextBoxes();
	}

	private void btnCancel_Click(object sender, RoutedEventArgs e)
	{
		Cancelled = true;
		Close();
	}

	private void btnOk_Click(object sender, RoutedEventArgs e)
	{
		Cancelled = false;
		Close();
	}

	private void btnTo_GotFocus(object sender, RoutedEventArgs e)
	{
		msLastFocus = "TO";
	}

	private void btnToClearImg_GotFocus(object sender, RoutedEventArgs e)
	{
		msLastFocus = "TO";
	}

	private void btnCC_GotFocus(object sender, RoutedEventArgs e)
	{
		msLastFocus = "CC";
	}

	private void btnCCClearImg_GotFocus(object sender, RoutedEventArgs e)
	{
		msLastFocus = "CC";
	}

	private void btnBCC_GotFocus(object sender, RoutedEventArgs e)
	{
		msLastFocus = "BCC";
	}

	private void btnBCCClearImg_GotFocus(object sender, RoutedEventArgs e)
	{
		msLastFocus = "BCC";
	}

	private void txtTo_GotFocus(object sender, RoutedEventArgs e)
	{
		msLastFocus = "TO";
	}

	private void txtCC_GotFocus(object sender, RoutedEventArgs e)
	{
		msLastFocus = "CC";
	}

	private void txtBCC_GotFocus(object sender, RoutedEventArgs e)
	{
		msLastFocus = "BCC";
	}

	private void lvAssociates_MouseDoubleClick(object sender, MouseButtonEventArgs e)
	{
		switch (msLastFocus)
		{
		case "CC":
			foreach (CaseAssociate selectedItem in lvAssociates.SelectedItems)
			{
				RemoveListItemFrom(CurrentRecList.ToList, selectedItem.Email);
				RemoveListItemFrom(CurrentRecList.BCCList, selectedItem.Email);
				AddListItemTo(CurrentRecList.CCList, selectedItem.Email);
			}
			break;
		case "BCC":
			foreach (CaseAssociate selectedItem2 in lvAssociates.SelectedItems)
			{
				RemoveListItemFrom(CurrentRecList.ToList, selectedItem2.Email);
				RemoveListItemFrom(CurrentRecList.CCList, selectedItem2.Email);
				AddListItemTo(CurrentRecList.BCCList, selectedItem2.Email);
			}
			break;
		default:
			foreach (CaseAssociate selectedItem3 in lvAssociates.SelectedItems)
			{
				RemoveListItemFrom(CurrentRecList.CCList, selectedItem3.Email);
				RemoveListItemFrom(CurrentRecList.BCCList, selectedItem3.Email);
				AddListItemTo(CurrentRecList.ToList, selectedItem3.Email);
			}
			break;
		}
		SetTextBoxes();
		lvAssociates.SelectedItems.Clear();
	}

	public SelectCaseAssociates(string sCaseLabel)
	{
		base.Closed += SelectCaseAssociates_Closed;
		base.Loaded += SelectCaseAssociates_Loaded;
		base.MouseDown += SelectCaseAssociates_MouseDown;
		msLastFocus = "";
		mnDialogLoaded = DateTime.Now.Ticks;
		LabelHelper.GlobalCaseLabel = sCaseLabel;
		InitializeComponent();
		Title = "Select " + LabelHelper.GlobalCaseLabel + " " + LabelHelper.GlobalAssociateLabel + "s";
		Cancelled = true;
	}

	private void txtSearch_TextChanged(object sender, TextChangedEventArgs e)
	{
		if (Operators.CompareString(txtSearch.Text.Trim(), "", TextCompare: false) == 0)
		{
			lvAssociates.ItemsSource = associateList;
			return;
		}
		List<CaseAssociate> lFound = new List<CaseAssociate>();
		List<CaseAssociate>.Enumerator oEnumerator = default(List<CaseAssociate>.Enumerator);
		try
		{
			oEnumerator = associateList.GetEnumerator();
			while (oEnumerator.MoveNext())
			{
				CaseAssociate oAssociate = oEnumerator.Current;
				bool bAdded = false;
				if (oAssociate.Name.IndexOf(txtSearch.Text.Trim(), 0, StringComparison.CurrentCultureIgnoreCase) > -1)
				{
					lFound.Add(oAssociate);
					bAdded = true;
				}
				if (!bAdded && oAssociate.Code.IndexOf(txtSearch.Text.Trim(), 0, StringComparison.CurrentCultureIgnoreCase) > -1)
				{
					lFound.Add(oAssociate);
					bAdded = true;
				}
				if (!bAdded && oAssociate.Email.IndexOf(txtSearch.Text.Trim(), 0, StringComparison.CurrentCultureIgnoreCase) > -1)
				{
					lFound.Add(oAssociate);
					bAdded = true;
				}
				if (!bAdded && oAssociate.FullName.IndexOf(txtSearch.Text.Trim(), 0, StringComparison.CurrentCultureIgnoreCase) > -1)
				{
					lFound.Add(oAssociate);
				}
			}
		}
		finally
		{
			oEnumerator.Dispose();
		}
		lvAssociates.ItemsSource = lFound;
	}

	private void btnClear_Click(object sender, RoutedEventArgs e)
	{
		txtSearch.Text = "";
	}

	internal virtual TextBox txtSearch
	{
		get
		{
			return _txtSearch;
		}
		set
		{
			if (_txtSearch != null)
			{
				_txtSearch.TextChanged -= txtSearch_TextChanged;
			}
			_txtSearch = value;
			if (_txtSearch != null)
			{
				_txtSearch.TextChanged += txtSearch_TextChanged;
			}
		}
	}

	internal virtual Button btnSearch
	{
		get
		{
			return _btnSearch;
		}
		set
		{
			_btnSearch = value;
		}
	}

	internal virtual Button btnClear
	{
		get
		{
			return _btnClear;
		}
		set
		{
			if (_btnClear != null)
			{
				_btnClear.Click -= btnClear_Click;
			}
			_btnClear = value;
			if (_btnClear != null)
			{
				_btnClear.Click += btnClear_Click;
			}
		}
	}

	internal virtual ListView lvAssociates
	{
		get
		{
			return _lvAssociates;
		}
		set
		{
			if (_lvAssociates != null)
			{
				_lvAssociates.MouseDoubleClick -= lvAssociates_MouseDoubleClick;
			}
			_lvAssociates = value;
			if (_lvAssociates != null)
			{
				_lvAssociates.MouseDoubleClick += lvAssociates_MouseDoubleClick;
			}
		}
	}

	internal virtual Button btnTo
	{
		get
		{
			return _btnTo;
		}
		set
		{
			if (_btnTo != null)
			{
				_btnTo.Click -= btnTo_Click;
				_btnTo.GotFocus -= btnTo_GotFocus;
			}
			_btnTo = value;
			if (_btnTo != null)
			{
				_btnTo.Click += btnTo_Click;
				_btnTo.GotFocus += btnTo_GotFocus;
			}
		}
	}

	internal virtual TextBox txtTo
	{
		get
		{
			return _txtTo;
		}
		set
		{
			if (_txtTo != null)
			{
				_txtTo.GotFocus -= txtTo_GotFocus;
			}
			_txtTo = value;
			if (_txtTo != null)
			{
				_txtTo.GotFocus += txtTo_GotFocus;
			}
		}
	}

	internal virtual Button btnToClear
	{
		get
		{
			return _btnToClear;
		}
		set
		{
			if (_btnToClear != null)
			{
				_btnToClear.Click -= btnToClear_Click;
			}
			_btnToClear = value;
			if (_btnToClear != null)
			{
				_btnToClear.Click += btnToClear_Click;
			}
		}
	}

	internal virtual Image btnToClearImg
	{
		get
		{
			return _btnToClearImg;
		}
		set
		{
			if (_btnToClearImg != null)
			{
				_btnToClearImg.GotFocus -= btnToClearImg_GotFocus;
			}
			_btnToClearImg = value;
			if (_btnToClearImg != null)
			{
				_btnToClearImg.GotFocus += btnToClearImg_GotFocus;
			}
		}
	}

	internal virtual Button btnCC
	{
		get
		{
			return _btnCC;
		}
		set
		{
			if (_btnCC != null)
			{
				_btnCC.Click -= btnCC_Click;
				_btnCC.GotFocus -= btnCC_GotFocus;
			}
			_btnCC = value;
			if (_btnCC != null)
			{
				_btnCC.Click += btnCC_Click;
				_btnCC.GotFocus += btnCC_GotFocus;
			}
		}
	}

	internal virtual TextBox txtCC
	{
		get
		{
			return _txtCC;
		}
		set
		{
			if (_txtCC != null)
			{
				_txtCC.GotFocus -= txtCC_GotFocus;
			}
			_txtCC = value;
			if (_txtCC != null)
			{
				_txtCC.GotFocus += txtCC_GotFocus;
			}
		}
	}

	internal virtual Button btnCCClear
	{
		get
		{
			return _btnCCClear;
		}
		set
		{
			if (_btnCCClear != null)
			{
				_btnCCClear.Click -= btnCCClear_Click;
			}
			_btnCCClear = value;
			if (_btnCCClear != null)
			{
				_btnCCClear.Click += btnCCClear_Click;
			}
		}
	}

	internal virtual Image btnCCClearImg
	{
		get
		{
			return _btnCCClearImg;
		}
		set
		{
			if (_btnCCClearImg != null)
			{
				_btnCCClearImg.GotFocus -= btnCCClearImg_GotFocus;
			}
			_btnCCClearImg = value;
			if (_btnCCClearImg != null)
			{
				_btnCCClearImg.GotFocus += btnCCClearImg_GotFocus;
			}
		}
	}

	internal virtual Button btnBCC
	{
		get
		{
			return _btnBCC;
		}
		set
		{
			if (_btnBCC != null)
			{
				_btnBCC.Click -= btnBCC_Click;
				_btnBCC.GotFocus -= btnBCC_GotFocus;
			}
			_btnBCC = value;
			if (_btnBCC != null)
			{
				_btnBCC.Click += btnBCC_Click;
				_btnBCC.GotFocus += btnBCC_GotFocus;
			}
		}
	}

	internal virtual TextBox txtBCC
	{
		get
		{
			return _txtBCC;
		}
		set
		{
			if (_txtBCC != null)
			{
				_txtBCC.GotFocus -= txtBCC_GotFocus;
			}
			_txtBCC = value;
			if (_txtBCC != null)
			{
				_txtBCC.GotFocus += txtBCC_GotFocus;
			}
		}
	}

	internal virtual Button btnBCCClear
	{
		get
		{
			return _btnBCCClear;
		}
		set
		{
			if (_btnBCCClear != null)
			{
				_btnBCCClear.Click -= btnBCCClear_Click;
			}
			_btnBCCClear = value;
			if (_btnBCCClear != null)
			{
				_btnBCCClear.Click += btnBCCClear_Click;
			}
		}
	}

	internal virtual Image btnBCCClearImg
	{
		get
		{
			return _btnBCCClearImg;
		}
		set
		{
			if (_btnBCCClearImg != null)
			{
				_btnBCCClearImg.GotFocus -= btnBCCClearImg_GotFocus;
			}
			_btnBCCClearImg = value;
			if (_btnBCCClearImg != null)
			{
				_btnBCCClearImg.GotFocus += btnBCCClearImg_GotFocus;
			}
		}
	}

	internal virtual Button btnOk
	{
		get
		{
			return _btnOk;
		}
		set
		{
			if (_btnOk != null)
			{
				_btnOk.Click -= btnOk_Click;
			}
			_btnOk = value;
			if (_btnOk != null)
			{
				_btnOk.Click += btnOk_Click;
			}
		}
	}

	internal virtual Button btnCancel
	{
		get
		{
			return _btnCancel;
		}
		set
		{
			if (_btnCancel != null)
			{
				_btnCancel.Click -= btnCancel_Click;
			}
			_btnCancel = value;
			if (_btnCancel != null)
			{
				_btnCancel.Click += btnCancel_Click;
			}
		}
	}

	[DebuggerNonUserCode]
	[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
	public void InitializeComponent()
	{
		if (!_contentLoaded)
		{
			_contentLoaded = true;
			Uri resourceLocator = new Uri("/LorroRix;component/selectcaseassociates.xaml", UriKind.Relative);
			Application.LoadComponent(this, resourceLocator);
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerNonUserCode]
	[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
	public void Connect(int connectionId, object target)
	{
		switch (connectionId)
		{
		case 1:
			txtSearch = (TextBox)target;
			break;
		case 2:
			btnSearch = (Button)target;
			break;
		case 3:
			btnClear = (Button)target;
			break;
		case 4:
			lvAssociates = (ListView)target;
			break;
		case 5:
			btnTo = (Button)target;
			break;
		case 6:
			txtTo = (TextBox)target;
			break;
		case 7:
			btnToClear = (Button)target;
			break;
		case 8:
			btnToClearImg = (Image)target;
			break;
		case 9:
			btnCC = (Button)target;
			break;
		case 10:
			txtCC = (TextBox)target;
			break;
		case 11:
			btnCCClear = (Button)target;
			break;
		case 12:
			btnCCClearImg = (Image)target;
			break;
		case 13:
			btnBCC = (Button)target;
			break;
		case 14:
			txtBCC = (TextBox)target;
			break;
		case 15:
			btnBCCClear = (Button)target;
			break;
		case 16:
			btnBCCClearImg = (Image)target;
			break;
		case 17:
			btnOk = (Button)target;
			break;
		case 18:
			btnCancel = (Button)target;
			break;
		default:
			_contentLoaded = true;
			break;
		}
	}
}
