/*
 * Runs a read-only dialog showing one document row. InitializeComponent builds nine caption and
 * value rows through AddRow, then adds the Close button. The constructor copies each field of the
 * DocumentListModel into its value label as text. Later changes to the row do not reach the
 * dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dalrotro.Common.Data;
using Dalrotro.Common.Formatting;

namespace Dalrotro.Common.PluginUtils
{
    /// <summary>
    /// Dialog that shows the details of one document row. It only reads the row, nothing is
    /// fetched or changed.
    /// </summary>
    public class ViewItemInfo : Form
    {
        private Label lblName;
        private Label lblSize;
        private Label lblUploadedBy;
        private Label lblUploadedDate;
        private Label lblMatter;
        private Label lblClient;
        private Label lblFolder;
        private Label lblRevisions;
        private Label lblLocked;
        private Button btnClose;

        private IContainer components = null;

        /// <summary>
        /// Every value is read once here; the dialog keeps no reference to doc.
        /// </summary>
        public ViewItemInfo(DocumentListModel doc)
        {
            InitializeComponent();

            lblName.Text = doc.DocumentName;
            lblSize.Text = doc.DocumentSizeDisplay;
            lblUploadedBy.Text = doc.UploadedBy;
            // The date goes through DateFormatter rather than the default ToString.
            lblUploadedDate.Text = DateFormatter.DateToDisplay(doc.UploadedDate);
            // Shown as "code - title".
            lblMatter.Text = doc.MatterCode + " - " + doc.MatterTitle;
            lblClient.Text = doc.ContactName;
            lblFolder.Text = doc.FolderName;
            lblRevisions.Text = doc.RevisionCount.ToString();
            lblLocked.Text = doc.IsLocked ? "Yes" : "No";
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
            this.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds one caption and its value label as the next row of the dialog.
        /// </summary>
        private Label AddRow(string caption)
        {
            // Each row adds two controls, so before row n the count is 2n. For example, the third
            // row (count 4) gets top 16 + 2 * 26 = 68. Rows must therefore be added before any
            // other control.
            int top = 16 + this.Controls.Count / 2 * 26;
            this.Controls.Add(new Label { AutoSize = true, Location = new Point(16, top), Text = caption });
            // The value label sits at x 140 in bold, beside its caption at x 16.
            Label value = new Label { AutoSize = true, Location = new Point(140, top), Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold) };
            this.Controls.Add(value);
            return value;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.lblName = AddRow("Name:");
            this.lblSize = AddRow("Size:");
            this.lblUploadedBy = AddRow("Uploaded By:");
            this.lblUploadedDate = AddRow("Uploaded Date:");
            this.lblMatter = AddRow("Matter:");
            this.lblClient = AddRow("Client:");
            this.lblFolder = AddRow("Folder:");
            this.lblRevisions = AddRow("Revisions:");
            this.lblLocked = AddRow("Locked:");
            // 
            // btnClose
            // 
            this.btnClose = new Button();
            this.btnClose.Location = new Point(400, 250);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(80, 31);
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.Controls.Add(this.btnClose);
            // 
            // ViewItemInfo
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(500, 292);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ViewItemInfo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Document Info";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
