/*
 * A NumericUpDown that selects its text on entry and, on leaving, refills an emptied text box with
 * DefaultValue, which is 1 unless set. Both constructors register the same two handlers. The
 * container overload also adds the control to the container, so it is disposed along with that
 * container.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
  public class NumericUpDownEx : NumericUpDown
  {
    private IContainer components = null;
    private Decimal _defaultValue = 1;
    public NumericUpDownEx()
    {
      InitializeComponent();
      this.Enter += NumericUpDownEx_Enter;
      this.Leave += NumericUpDownEx_Leave;
    }
    public Decimal DefaultValue { get => _defaultValue; set => _defaultValue = value; }
    private void NumericUpDownEx_Leave(object sender, EventArgs e)
    {

      // Runs only when the text in Controls[1] was left empty. An out-of-range default is replaced
      // by Minimum permanently: for example, a default of 1 with Minimum 5 becomes 5 and stays 5.
      if (Controls[1].Text == "")
      {
        if (_defaultValue < Minimum || _defaultValue > Maximum)
        {
          _defaultValue = Minimum;
        }
        Controls[1].Text = _defaultValue.ToString();
        Value = _defaultValue;
      }

    }

    private void NumericUpDownEx_Enter(object sender, EventArgs e)
    {
      // Selects as many characters as Value's ToString has, so typing replaces the number that is
      // shown.
      Select(0, this.Value.ToString().Length);
    }

    public NumericUpDownEx(IContainer container)
    {
      container.Add(this);

      InitializeComponent();
      this.Enter += NumericUpDownEx_Enter;
      this.Leave += NumericUpDownEx_Leave;
    }
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
    }
    #endregion
  }
}
