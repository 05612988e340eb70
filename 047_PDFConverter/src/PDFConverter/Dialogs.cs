using System;
using System.Drawing;
using System.Windows.Forms;
using Common;

namespace PDFConverter
{
    /// <summary>A fixed-size dialog centred on its owner.</summary>
    public class DialogWin : Form
    {
        protected DialogWin(string title, int width, int height)
        {
            Text = title;
            ClientSize = new Size(width, height);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
        }
    }

    /// <summary>
    /// Asks for a usage code. A code UseCodeManage accepts is stored with today's date and its
    /// days under the program's registry key; it counts from the next start.
    /// </summary>
    public class UseCodeWin : DialogWin
    {
        private readonly TextBox codeBox = new TextBox { Left = 12, Top = 36, Width = 260 };
        private readonly Label message = new Label { Left = 12, Top = 66, Width = 260, Height = 36 };

        public UseCodeWin() : base("输入使用码", 284, 140)
        {
            var ok = new Button { Text = "确定", Left = 116, Top = 106, Width = 75 };
            var cancel = new Button { Text = "取消", Left = 197, Top = 106, Width = 75, DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) => Apply();
            Controls.AddRange(new Control[] { new Label { Text = "试用期已到，请输入使用码：", Left = 12, Top = 12, Width = 260 }, codeBox, message, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string Code
        {
            get { return codeBox.Text; }
            set { codeBox.Text = value; }
        }

        /// <summary>Checks the code and stores it; false (with a message) when it is not valid.</summary>
        public bool Apply()
        {
            int days = 0;
            string code = Code.Trim();
            bool valid;
            try
            {
                valid = new UseCodeManage().CheckFreeActiveCodeWapper(code, ref days);
            }
            catch (FormatException)
            {
                valid = false;
            }
            if (!valid)
            {
                message.Text = "使用码无效！";
                return false;
            }
            var reg = new Register(PDFConverter.SOFTWARE_REGISTER_KEY, RegDomain.LocalMachine);
            reg.WriteRegeditKey("UseCode", code, RegValueKind.String);
            reg.WriteRegeditKey("StartTime", DateTime.Now.ToString(), RegValueKind.String);
            reg.WriteRegeditKey("Days", days.ToString(), RegValueKind.String);
            message.Text = "使用码有效，可使用" + days + "天，重新启动后生效。";
            DialogResult = DialogResult.OK;
            return true;
        }
    }

    /// <summary>Shows the machine code (of the owning converter window) a registration code is issued for.</summary>
    public class RegisterWin : DialogWin
    {
        private readonly TextBox machineCode = new TextBox { ReadOnly = true, Left = 12, Top = 36, Width = 360 };

        public RegisterWin() : base("注册", 384, 100)
        {
            Controls.Add(new Label { Text = "机器码：", Left = 12, Top = 16, Width = 360 });
            Controls.Add(machineCode);
            Controls.Add(new Button { Text = "关闭", Left = 297, Top = 66, Width = 75, DialogResult = DialogResult.Cancel });
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            var owner = Owner as PDFConverter;
            try
            {
                machineCode.Text = owner == null ? "" : owner.GetMachineCode();
            }
            catch (Exception ex)
            {
                machineCode.Text = ex.Message;
            }
        }
    }

    /// <summary>A plain text dialog: the purchase, about and reward windows.</summary>
    public class TextWin : DialogWin
    {
        public TextWin(string title, string text) : base(title, 324, 120)
        {
            Controls.Add(new Label { Text = text, Left = 12, Top = 12, Width = 300, Height = 66 });
            Controls.Add(new Button { Text = "确定", Left = 237, Top = 86, Width = 75, DialogResult = DialogResult.OK });
        }
    }

    public class BuyWin : TextWin
    {
        public BuyWin() : base("购买", "请联系我们购买使用码。") { }
    }

    public class AboutUsWin : TextWin
    {
        public AboutUsWin() : base("关于我们", "易奥PDF转换器 V" + PDFConverter._software_version) { }
    }

    public class RewardUsWin : TextWin
    {
        public RewardUsWin() : base("打赏", "感谢您的支持！") { }
    }
}
