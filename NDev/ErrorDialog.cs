/*
 * Shows an error as a heading label above a borderless, multi-line text box, with a Close button.
 * Callers set the heading, clear or append body text, or fill both from an exception, then show
 * the form. Closing only hides it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Renravo.NDev
{
    public class ErrorDialog : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private TextBox tbErrorText;
        private Label lbErrorHeading;
        private Button btnClose;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbErrorText = new System.Windows.Forms.TextBox();
            this.lbErrorHeading = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tbErrorText
            // 
            this.tbErrorText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbErrorText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbErrorText.Location = new System.Drawing.Point(12, 34);
            this.tbErrorText.Multiline = true;
            this.tbErrorText.Name = "tbErrorText";
            this.tbErrorText.Size = new System.Drawing.Size(368, 102);
            this.tbErrorText.TabIndex = 0;
            // 
            // lbErrorHeading
            // 
            this.lbErrorHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbErrorHeading.Location = new System.Drawing.Point(12, 8);
            this.lbErrorHeading.Name = "lbErrorHeading";
            this.lbErrorHeading.Size = new System.Drawing.Size(368, 23);
            this.lbErrorHeading.TabIndex = 2;
            this.lbErrorHeading.Text = "Error:";
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(305, 142);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // ErrorDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ClientSize = new System.Drawing.Size(392, 177);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lbErrorHeading);
            this.Controls.Add(this.tbErrorText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "ErrorDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "NDev error";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public ErrorDialog()
            : base()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        public string Heading
        {
            get { return lbErrorHeading.Text; }
            set { lbErrorHeading.Text = value; }
        }

        public void ClearText()
        {
            tbErrorText.Text = string.Empty;
        }

        /// <summary>
        /// Appends with no separator; the asNewLine overload adds a line break between entries.
        /// </summary>
        public void AddText(string text)
        {
            tbErrorText.Text = tbErrorText.Text + text;
        }

        /// <summary>
        /// A line break goes in only when asked for and the box already holds text, so the first
        /// entry has no leading blank line.
        /// </summary>
        public void AddText(string text, bool asNewLine)
        {
            if (asNewLine && tbErrorText.Text != string.Empty)
            {
                tbErrorText.Text = tbErrorText.Text + Environment.NewLine;
            }
            AddText(text);
        }

        /// <summary>
        /// Replaces both heading and body instead of appending. The body holds the inner
        /// exception's full ToString text when there is one, otherwise the exception's own,
        /// including its stack trace.
        /// </summary>
        public void AddText(Exception e)
        {
            lbErrorHeading.Text = e.Message;
            tbErrorText.Text = e.InnerException != null ? e.InnerException.ToString() : e.ToString();
        }

        /// <summary>
        /// Hiding rather than closing keeps the form and its text, so the same instance can be
        /// shown again.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Hide();
        }
    }
}
