namespace PdfConverter
{
    partial class WsPdfConverter
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // WsPdfConverter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(120, 0);
            this.Name = "WsPdfConverter";
            this.Text = "WsPdfConverter";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WsPdfConverter_FormClosing);
            this.Load += new System.EventHandler(this.WsPdfConverter_Load);
            this.ResumeLayout(false);
        }
    }
}
