/*
 * Dialog for choosing which local Windows services are managed, using two sorted lists and the >
 * and < buttons to move names between them. The local list comes from
 * ManagedServiceController.AllLocalServices; its keys are displayed and its values are passed to
 * ServiceController. Managed entries with no local match are shown with the
 * MISSING_SERVICE_KEYWORD prefix and cannot be removed. Add and remove change the dictionary given
 * to the constructor in place, while the ManagedServices property builds a separate dictionary
 * from the list contents. Selecting a local service shows its description, read through WMI.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Management;
using System.ServiceProcess;
using System.Windows.Forms;

namespace Renravo.NDev
{
    public class ManagedServicesEditDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// The caller's dictionary, held by reference: btnAdd_Click and btnRemove_Click change it
        /// at once, whichever button later closes the dialog.
        /// </summary>
        private Dictionary<string, ManagedService> m_managedSvcs;
        /// <summary>
        /// Read once when the dialog is built; the ManagedServices property calls AllLocalServices
        /// again on each access.
        /// </summary>
        Dictionary<string, string> m_localSvcs = ManagedServiceController.AllLocalServices;

        public ManagedServicesEditDialog(Dictionary<string, ManagedService> managedSvcList)
        {
            InitializeComponent();

            m_managedSvcs = managedSvcList;
        }        

        public Dictionary<string, ManagedService> ManagedServices
        {
            get
            {
                Dictionary<string, string> localSvcs = ManagedServiceController.AllLocalServices;

                Dictionary<string, ManagedService> l_managedSvcs = new Dictionary<string, ManagedService>();
                String svcName;
                foreach (object o in listManagedSvcs.Items)
                {
                    svcName = (String)o;
                    // Missing entries were listed as keyword, space, name; the first ten
                    // characters are dropped, and the rest serves as both display and service
                    // name, since no local service exists to build a ServiceController from.
                    if (svcName.StartsWith(ManagedServiceController.MISSING_SERVICE_KEYWORD))
                    {
                        svcName = svcName.Remove(0, 10);
                        l_managedSvcs.Add(svcName, new ManagedService(svcName, svcName));
                    }
                    else
                    {
                        // The list text is a key of AllLocalServices, and its value names the
                        // ServiceController from which the new ManagedService takes its names and
                        // parent link.
                        l_managedSvcs.Add(svcName, new ManagedService(new ServiceController(localSvcs[svcName])));
                    }
                }

                return l_managedSvcs;
            }
            set
            {
                Dictionary<string, string> localSvcs = ManagedServiceController.AllLocalServices;
                // Both lists are cleared and refilled from value alone; m_managedSvcs is left
                // unchanged, so later add and remove still edit the constructor's dictionary.
                listManagedSvcs.Items.Clear();
                listLocalSvcs.Items.Clear();

                foreach (KeyValuePair<string, ManagedService> service in value)
                {
                    if (localSvcs.ContainsKey(service.Key))
                    {
                        listManagedSvcs.Items.Add(service.Key);
                    }
                    else
                    {
                        listManagedSvcs.Items.Add(String.Format("{0} {1}", ManagedServiceController.MISSING_SERVICE_KEYWORD, service.Key));
                    }
                }
                foreach (KeyValuePair<string, string> service in localSvcs)
                {
                    // Local services already in value stay out of the local list, so each local
                    // service name appears in exactly one of the two lists.
                    if (!value.ContainsKey(service.Key))
                    {
                        listLocalSvcs.Items.Add(service.Key);
                    }
                }
            }
        }

        #region fancy stuff

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Set managed list
            foreach (KeyValuePair<string, ManagedService> service in m_managedSvcs)
            {
                // Same split as the ManagedServices setter, applied to the constructor's
                // dictionary; items are added to the lists without clearing them first.
                if (m_localSvcs.ContainsKey(service.Key))
                {
                    listManagedSvcs.Items.Add(service.Key);
                }
                else
                {
                    listManagedSvcs.Items.Add(String.Format("{0} {1}", ManagedServiceController.MISSING_SERVICE_KEYWORD, service.Key));
                }
            }
            // Set local list
            foreach (KeyValuePair<string, string> service in m_localSvcs)
            {
                if (!m_managedSvcs.ContainsKey(service.Key))
                {
                    listLocalSvcs.Items.Add(service.Key);
                }
            }

            // Selecting the first item fires SelectedIndexChanged, which shows that service's
            // description or sets the Remove state; with an empty list the button is simply
            // disabled.
            if (listLocalSvcs.Items.Count == 0)
            {
                btnAdd.Enabled = false;
            }
            else
            {
                listLocalSvcs.SelectedIndex = 0;
            }
            if (listManagedSvcs.Items.Count == 0)
            {
                btnRemove.Enabled = false;
            }
            else
            {
                listManagedSvcs.SelectedIndex = 0;
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            String svcName = (String)listLocalSvcs.SelectedItem;

            listLocalSvcs.Items.Remove(svcName);
            listManagedSvcs.Items.Add(svcName);
            // Add stays off until listLocalSvcs_SelectedIndexChanged sees a new selection.
            btnAdd.Enabled = false;

            // Dictionary.Add throws ArgumentException if the name is already a key.
            m_managedSvcs.Add(svcName, new ManagedService(new ServiceController(m_localSvcs[svcName])));
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Remove is only enabled for names without the missing-service prefix, so svcName here
            // is a plain local service name that can go back to the local list.
            String svcName = (String)listManagedSvcs.SelectedItem;

            listManagedSvcs.Items.Remove(svcName);
            listLocalSvcs.Items.Add(svcName);
            btnRemove.Enabled = false;

            m_managedSvcs.Remove(svcName);
        }

        private void listLocalSvcs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listLocalSvcs.SelectedIndex != -1)
            {
                using (ServiceController svc = new ServiceController((String)listLocalSvcs.Items[listLocalSvcs.SelectedIndex]))
                {
                    // The list text is passed to ServiceController, and the ServiceName it
                    // resolves is the name used for the WMI query.
                    lbSvcDescription.Text = GetSvcDescription(svc.ServiceName);
                }
                btnAdd.Enabled = true;
            }
            else
            {
                lbSvcDescription.Text = String.Empty;
            }
        }

        private void listManagedSvcs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listManagedSvcs.SelectedIndex != -1)
            {
                string svcName = (String)listManagedSvcs.Items[listManagedSvcs.SelectedIndex];
                if (svcName.StartsWith(ManagedServiceController.MISSING_SERVICE_KEYWORD))
                {
                    btnRemove.Enabled = false;
                }
                else
                {
                    btnRemove.Enabled = true;
                }
            }
        }

        public String GetSvcDescription(String svcName)
        {
            // Builds a WMI object path to the Win32_Service instance with this Name and returns
            // its Description, or null when that property has no value.
            string svcObjPath = "Win32_Service.Name='" + svcName + "'";
            ManagementPath mgPath = new ManagementPath(svcObjPath);
            using (ManagementObject mo = new ManagementObject(mgPath))
            {
                if (mo["Description"] != null)
                {
                    return mo["Description"].ToString();
                }
                else
                {
                    return null;
                }
            }
        }

        #endregion

        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.Windows.Forms.Label lbLocalServices;
        private System.Windows.Forms.Label lbManagedServices;
        private System.Windows.Forms.ListBox listLocalSvcs;
        private System.Windows.Forms.ListBox listManagedSvcs;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox grpSelectedSvcDescription;
        private System.Windows.Forms.Label lbSvcDescription;

        private void InitializeComponent()
        {
            this.lbLocalServices = new System.Windows.Forms.Label();
            this.lbManagedServices = new System.Windows.Forms.Label();
            this.listLocalSvcs = new System.Windows.Forms.ListBox();
            this.listManagedSvcs = new System.Windows.Forms.ListBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpSelectedSvcDescription = new System.Windows.Forms.GroupBox();
            this.lbSvcDescription = new System.Windows.Forms.Label();
            this.grpSelectedSvcDescription.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbLocalServices
            // 
            this.lbLocalServices.AutoSize = true;
            this.lbLocalServices.Location = new System.Drawing.Point(12, 9);
            this.lbLocalServices.Name = "lbLocalServices";
            this.lbLocalServices.Size = new System.Drawing.Size(78, 13);
            this.lbLocalServices.TabIndex = 0;
            this.lbLocalServices.Text = "Local services:";
            // 
            // lbManagedServices
            // 
            this.lbManagedServices.AutoSize = true;
            this.lbManagedServices.Location = new System.Drawing.Point(309, 9);
            this.lbManagedServices.Name = "lbManagedServices";
            this.lbManagedServices.Size = new System.Drawing.Size(97, 13);
            this.lbManagedServices.TabIndex = 1;
            this.lbManagedServices.Text = "Managed services:";
            // 
            // listLocalSvcs
            // 
            this.listLocalSvcs.FormattingEnabled = true;
            this.listLocalSvcs.Location = new System.Drawing.Point(12, 25);
            this.listLocalSvcs.Name = "listLocalSvcs";
            this.listLocalSvcs.Size = new System.Drawing.Size(260, 173);
            this.listLocalSvcs.Sorted = true;
            this.listLocalSvcs.TabIndex = 2;
            this.listLocalSvcs.SelectedIndexChanged += new System.EventHandler(this.listLocalSvcs_SelectedIndexChanged);
            // 
            // listManagedSvcs
            // 
            this.listManagedSvcs.FormattingEnabled = true;
            this.listManagedSvcs.Location = new System.Drawing.Point(312, 25);
            this.listManagedSvcs.Name = "listManagedSvcs";
            this.listManagedSvcs.Size = new System.Drawing.Size(160, 173);
            this.listManagedSvcs.Sorted = true;
            this.listManagedSvcs.TabIndex = 3;
            this.listManagedSvcs.SelectedIndexChanged += new System.EventHandler(this.listManagedSvcs_SelectedIndexChanged);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(278, 81);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(28, 23);
            this.btnAdd.TabIndex = 4;
            this.btnAdd.Text = ">";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(278, 110);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(28, 23);
            this.btnRemove.TabIndex = 5;
            this.btnRemove.Text = "<";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(316, 265);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(397, 265);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // grpSelectedSvcDescription
            // 
            this.grpSelectedSvcDescription.Controls.Add(this.lbSvcDescription);
            this.grpSelectedSvcDescription.Location = new System.Drawing.Point(12, 205);
            this.grpSelectedSvcDescription.Name = "grpSelectedSvcDescription";
            this.grpSelectedSvcDescription.Size = new System.Drawing.Size(460, 52);
            this.grpSelectedSvcDescription.TabIndex = 8;
            this.grpSelectedSvcDescription.TabStop = false;
            this.grpSelectedSvcDescription.Text = "Selected local service description";
            // 
            // lbSvcDescription
            // 
            this.lbSvcDescription.Location = new System.Drawing.Point(6, 16);
            this.lbSvcDescription.Name = "lbSvcDescription";
            this.lbSvcDescription.Size = new System.Drawing.Size(448, 33);
            this.lbSvcDescription.TabIndex = 0;
            // 
            // ManagedServicesEditDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 300);
            this.Controls.Add(this.grpSelectedSvcDescription);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.listManagedSvcs);
            this.Controls.Add(this.listLocalSvcs);
            this.Controls.Add(this.lbManagedServices);
            this.Controls.Add(this.lbLocalServices);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ManagedServicesEditDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Managed services list";
            this.grpSelectedSvcDescription.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
