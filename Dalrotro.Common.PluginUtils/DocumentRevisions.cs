/*
 * Shows the revisions of one document in a read-only grid. The constructor that takes a
 * DocumentListModel creates the web helper and then fetches the revisions synchronously, before
 * the form is shown. A failed fetch propagates out of that constructor. Each revision is flattened
 * to a row whose property names match the grid columns' DataPropertyName values, and the label
 * below the grid reports the row count.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Dalrotro.Common.ServiceHelper;
using Dalrotro.Common.Data;

namespace Dalrotro.Common.PluginUtils
{
    public class DocumentRevisions : Form
    {
        WebRequestHelper _webRequest; 

        private DataGridView dataGridView1;
        private ColorDialog colorDialog1;
        private Button btnClose;
        private SplitContainer splitContainer1;
        private Label lblMessage;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colUploadedBy;
        private DataGridViewTextBoxColumn colDate;
        private DataGridViewTextBoxColumn colSize;

        private IContainer components = null;

        /// <summary>
        /// Only builds the controls; no helper is created and no revisions are loaded.
        /// </summary>
        public DocumentRevisions()
        {
            InitializeComponent();
        }

        public DocumentRevisions(DocumentListModel matterDocument)
        {
            InitializeComponent();

            _webRequest = new WebRequestHelper();
            
            LoadRevisions(matterDocument.MatterDocumentId);

            dataGridView1.AutoGenerateColumns = false;
        }

        private void LoadRevisions(long matterDocumentId)
        {
            RevisionAndPreviewModel resultModel;

            // Fetched on a pool thread, as the wait below holds the UI thread.
            var task = Task.Run(() => _webRequest.GetDocumentRevisions(matterDocumentId));

            try
            {
                // Result blocks until the fetch completes and rethrows any failure wrapped in an
                // AggregateException.
                resultModel = task.Result;
            }
            catch(Exception ex)
            {
                throw ex;
            }

            // The property names Name, FullName, Date and Size must stay equal to the
            // DataPropertyName of colName, colUploadedBy, colDate and colSize, or those columns
            // will not bind to the rows.
            var revisionList = resultModel.DocumentRevisions.Select(d => new
            {
                Name = d.Document.Name,
                Size = d.Document.Size,
                Date = d.Document.UploadedDate,
                FullName = d.Document.User.FullName
            });

            dataGridView1.DataSource = revisionList.ToList();

            lblMessage.Text = $"{revisionList.Count()} Revisions";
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

        private void InitializeComponent()
        {
            this.dataGridView1 = new DataGridView();
            this.colName = new DataGridViewTextBoxColumn();
            this.colUploadedBy = new DataGridViewTextBoxColumn();
            this.colDate = new DataGridViewTextBoxColumn();
            this.colSize = new DataGridViewTextBoxColumn();
            this.colorDialog1 = new ColorDialog();
            this.btnClose = new Button();
            this.splitContainer1 = new SplitContainer();
            this.lblMessage = new Label();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.BackgroundColor = SystemColors.Control;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
                this.colName,
                this.colUploadedBy,
                this.colDate,
                this.colSize});
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new Point(0, 0);
            this.dataGridView1.Margin = new Padding(4);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowHeadersWidth = 60;
            this.dataGridView1.RowTemplate.DefaultCellStyle.ForeColor = Color.Black;
            this.dataGridView1.Size = new Size(949, 315);
            this.dataGridView1.TabIndex = 1;
            // 
            // colName
            // 
            this.colName.DataPropertyName = "Name";
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            this.colName.Width = 200;
            // 
            // colUploadedBy
            // 
            this.colUploadedBy.DataPropertyName = "FullName";
            this.colUploadedBy.HeaderText = "Uploaded By";
            this.colUploadedBy.Name = "colUploadedBy";
            this.colUploadedBy.Width = 200;
            // 
            // colDate
            // 
            this.colDate.DataPropertyName = "Date";
            this.colDate.HeaderText = "Date";
            this.colDate.Name = "colDate";
            this.colDate.Width = 150;
            // 
            // colSize
            // 
            this.colSize.DataPropertyName = "Size";
            this.colSize.HeaderText = "Size";
            this.colSize.Name = "colSize";
            // 
            // btnClose
            // 
            this.btnClose.Location = new Point(836, 21);
            this.btnClose.Margin = new Padding(4);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(100, 28);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Margin = new Padding(4);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.dataGridView1);
            this.splitContainer1.Panel2.Controls.Add(this.lblMessage);
            this.splitContainer1.Panel2.Controls.Add(this.btnClose);
            this.splitContainer1.Size = new Size(949, 382);
            this.splitContainer1.SplitterDistance = 315;
            this.splitContainer1.SplitterWidth = 5;
            this.splitContainer1.TabIndex = 3;
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new Point(19, 21);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(20, 17);
            this.lblMessage.TabIndex = 3;
            this.lblMessage.Text = "...";
            // 
            // DocumentRevisions
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(949, 382);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Margin = new Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "LxDocs | Revisions";
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
