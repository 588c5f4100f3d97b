/*
 * Modal form that collects a name and a public key for a dependent assembly and returns them
 * through two string properties that read and write the text boxes directly. OK starts disabled,
 * and both TextChanged handlers enable it only while both boxes are non-empty. The buttons'
 * DialogResult values let ShowDialog return OK or Cancel without click handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Renravo.NDev
{
    public class DependentAssemblyAddDialog : System.Windows.Forms.Form
    {
        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lbDepAssName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lbPublicKey;
        private System.Windows.Forms.TextBox txtPublicKey;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;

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
            this.lbDepAssName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lbPublicKey = new System.Windows.Forms.Label();
            this.txtPublicKey = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbDepAssName
            // 
            this.lbDepAssName.AutoSize = true;
            this.lbDepAssName.Location = new System.Drawing.Point(12, 9);
            this.lbDepAssName.Name = "lbDepAssName";
            this.lbDepAssName.Size = new System.Drawing.Size(38, 13);
            this.lbDepAssName.TabIndex = 0;
            this.lbDepAssName.Text = "Name:";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(56, 6);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(203, 20);
            this.txtName.TabIndex = 1;
            this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
            // 
            // lbPublicKey
            // 
            this.lbPublicKey.AutoSize = true;
            this.lbPublicKey.Location = new System.Drawing.Point(12, 35);
            this.lbPublicKey.Name = "lbPublicKey";
            this.lbPublicKey.Size = new System.Drawing.Size(66, 13);
            this.lbPublicKey.TabIndex = 2;
            this.lbPublicKey.Text = "Publick Key:";
            // 
            // txtPublicKey
            // 
            this.txtPublicKey.Location = new System.Drawing.Point(84, 32);
            this.txtPublicKey.Name = "txtPublicKey";
            this.txtPublicKey.Size = new System.Drawing.Size(175, 20);
            this.txtPublicKey.TabIndex = 3;
            this.txtPublicKey.TextChanged += new System.EventHandler(this.txtPublicKey_TextChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(184, 58);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Enabled = false;
            this.btnOK.Location = new System.Drawing.Point(103, 58);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // DependentAssemblyAddDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(279, 89);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtPublicKey);
            this.Controls.Add(this.lbPublicKey);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lbDepAssName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "DependentAssemblyAddDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "NDev - Add dependent assemblies";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public DependentAssemblyAddDialog()
        {
            InitializeComponent();
        }

        //This is the user specified unique identifier used to tag a dependent assembly
        public String UserSelectedName
        {
            // Assigning here raises txtName's TextChanged when the text differs, so setting both
            // properties before showing the dialog also enables OK.
            set { txtName.Text = value; }
            get { return txtName.Text; }
        }

        // This is the public key of the dependent assembly
        public String AssembliesPublicKey
        {
            set { txtPublicKey.Text = value; }
            get { return txtPublicKey.Text; }
        }

        private void txtName_TextChanged(object sender, EventArgs e)
        {
            // Same test as the public-key handler: name "Core" with an empty key keeps OK
            // disabled, and typing any key character then enables it.
            if (txtName.Text.Length == 0 || txtPublicKey.Text.Length == 0)
            {
                btnOK.Enabled = false;
            }
            else
            {
                btnOK.Enabled = true;
            }
        }

        private void txtPublicKey_TextChanged(object sender, EventArgs e)
        {
            if (txtName.Text.Length == 0 || txtPublicKey.Text.Length == 0)
            {
                btnOK.Enabled = false;
            }
            else
            {
                btnOK.Enabled = true;
            }
        }
    }
}
