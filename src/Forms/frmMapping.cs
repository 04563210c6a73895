/*
 * Previews a spreadsheet sheet or a delimited text file in a list view and lets the user assign a
 * target field to each column. The two-argument constructor stores the file name and its kind. For
 * text files, Load fills cmbSheets with delimiter choices; for "Excel" files, the first Load Data
 * click fills it with sheet names. Each Load Data click replaces dtData, shows at most 26 rows and
 * clears the mapping. Header clicks append to maps, and OK closes the dialog only after at least
 * two mappings; callers then read dtData and maps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Mantra.ExportClasses;

namespace Mantra.Forms
{
    public class frmMapping : Form
    {
        private IContainer components;

        private GroupBox groupBox2;

        private ListView lv;

        private CheckBox chkIgnore;

        private ComboBox cmbSheets;

        private Label label1;

        private Button btnOK;

        private Button btnCancel;

        private Button btnReset;

        private Label lblRows;

        private Button btnLoadData;

        private string fileName;

        /// <summary>
        /// Compared only against "Excel"; any other value takes the text-file path in Load and Load
        /// Data.
        /// </summary>
        private string fileType;

        /// <summary>
        /// Replaced by each load; chkIgnore_CheckedChanged deletes its first row.
        /// </summary>
        public DataTable dtData;

        /// <summary>
        /// Comma-led list of column index, hyphen, field entries: mapping column 0 to X and then
        /// column 3 to Y gives ",0-X,3-Y". Reset and every load empty it.
        /// </summary>
        public string maps = "";

        /// <summary>
        /// Counts accepted header mappings and gates btnOK_Click.
        /// </summary>
        private int mapCount;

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
            System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(Mantra.Forms.frmMapping));
            this.groupBox2 = new GroupBox();
            this.lv = new ListView();
            this.chkIgnore = new CheckBox();
            this.cmbSheets = new ComboBox();
            this.label1 = new Label();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.btnReset = new Button();
            this.lblRows = new Label();
            this.btnLoadData = new Button();
            this.groupBox2.SuspendLayout();
            base.SuspendLayout();
            this.groupBox2.Controls.Add(this.lv);
            this.groupBox2.Location = new System.Drawing.Point(6, 39);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(570, 137);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Data";
            this.lv.BorderStyle = BorderStyle.FixedSingle;
            this.lv.Dock = DockStyle.Fill;
            this.lv.Location = new System.Drawing.Point(3, 17);
            this.lv.Name = "lv";
            this.lv.Size = new System.Drawing.Size(564, 117);
            this.lv.TabIndex = 0;
            this.lv.UseCompatibleStateImageBehavior = false;
            this.lv.ColumnClick += new ColumnClickEventHandler(lv_ColumnClick);
            this.chkIgnore.AutoSize = true;
            this.chkIgnore.Enabled = false;
            this.chkIgnore.Location = new System.Drawing.Point(145, 12);
            this.chkIgnore.Name = "chkIgnore";
            this.chkIgnore.Size = new System.Drawing.Size(119, 17);
            this.chkIgnore.TabIndex = 2;
            this.chkIgnore.Text = "Ignore forst row";
            this.chkIgnore.UseVisualStyleBackColor = true;
            this.chkIgnore.CheckedChanged += new System.EventHandler(chkIgnore_CheckedChanged);
            this.cmbSheets.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSheets.FormattingEnabled = true;
            this.cmbSheets.Location = new System.Drawing.Point(455, 10);
            this.cmbSheets.Name = "cmbSheets";
            this.cmbSheets.Size = new System.Drawing.Size(121, 21);
            this.cmbSheets.TabIndex = 4;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(372, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Delemeter";
            this.btnOK.Font = new System.Drawing.Font("Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnOK.Location = new System.Drawing.Point(392, 182);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(btnOK_Click);
            this.btnCancel.Font = new System.Drawing.Font("Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnCancel.Location = new System.Drawing.Point(483, 182);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(84, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(btnCancel_Click);
            this.btnReset.Font = new System.Drawing.Font("Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnReset.Location = new System.Drawing.Point(6, 182);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(75, 23);
            this.btnReset.TabIndex = 8;
            this.btnReset.Text = "Reset";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(btnReset_Click);
            this.lblRows.AutoSize = true;
            this.lblRows.Location = new System.Drawing.Point(107, 187);
            this.lblRows.Name = "lblRows";
            this.lblRows.Size = new System.Drawing.Size(48, 13);
            this.lblRows.TabIndex = 9;
            this.lblRows.Text = "Rows 0";
            this.btnLoadData.Font = new System.Drawing.Font("Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnLoadData.Location = new System.Drawing.Point(12, 8);
            this.btnLoadData.Name = "btnLoadData";
            this.btnLoadData.Size = new System.Drawing.Size(108, 23);
            this.btnLoadData.TabIndex = 10;
            this.btnLoadData.Text = "Load Data";
            this.btnLoadData.UseVisualStyleBackColor = true;
            this.btnLoadData.Click += new System.EventHandler(btnLoadData_Click);
            base.AutoScaleDimensions = new System.Drawing.SizeF(7f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(580, 209);
            base.Controls.Add(this.btnLoadData);
            base.Controls.Add(this.lblRows);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.btnReset);
            base.Controls.Add(this.cmbSheets);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.chkIgnore);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.groupBox2);
            base.Font = new System.Drawing.Font("Verdana", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Icon = (System.Drawing.Icon)componentResourceManager.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmMapping";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Mapping";
            base.Load += new System.EventHandler(frmMapping_Load);
            this.groupBox2.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public frmMapping()
        {
            this.InitializeComponent();
        }

        public frmMapping(string fName, string type)
        {
            this.InitializeComponent();
            this.fileName = fName;
            this.fileType = type;
        }

        /// <summary>
        /// Reads the sheet named by cmbSheets.Text, passing chkIgnore.Checked as the
        /// first-row-names flag, and builds the preview from the returned table. Exceptions restore
        /// the cursor and propagate to btnLoadData_Click, which shows the message.
        /// </summary>
        private void LoadExcelData()
        {
            try
            {
                if (this.dtData != null)
                {
                    this.dtData.Clear();
                }
                else
                {
                    this.dtData = new DataTable();
                }
                base.Cursor = Cursors.WaitCursor;
                ExcelFiles excelFile = new ExcelFiles();
                excelFile.FileName = this.fileName;
                excelFile.SheetName = this.cmbSheets.Text;
                excelFile.FirstRowColumnNames = this.chkIgnore.Checked;
                this.dtData = excelFile.LoadData();
                // Clear drops columns as well as items, so header texts set by earlier mappings go
                // back to "Column n".
                this.lv.Clear();
                int num = 1;
                foreach (DataColumn column in this.dtData.Columns)
                {
                    this.lv.Columns.Add("Column " + num);
                    num++;
                }
                num = 0;
                // The preview covers row indices 0 to lastRow. With 100 rows that is rows 0..25,
                // which is 26 rows. With 10 rows lastRow is 9, so all 10 show. With 0 rows lastRow
                // is -1 and the loop is skipped.
                int lastRow = 25;
                if (this.dtData.Rows.Count <= 25)
                {
                    lastRow = this.dtData.Rows.Count - 1;
                }
                this.lv.BeginUpdate();
                this.lv.View = View.Details;
                for (int i = 0; i <= lastRow; i++)
                {
                    DataRow dataRow = this.dtData.Rows[i];
                    ListViewItem item = new ListViewItem();
                    int columnIndex = 0;
                    foreach (DataColumn column in this.dtData.Columns)
                    {
                        // The first column's value is the item text and the rest become subitems,
                        // in the same order as the headers added above.
                        if (columnIndex == 0)
                        {
                            item.Text = Convert.ToString(dataRow[columnIndex]);
                        }
                        else
                        {
                            item.SubItems.Add(Convert.ToString(dataRow[columnIndex]));
                        }
                        columnIndex++;
                    }
                    this.lv.Items.Add(item);
                    num++;
                    this.lblRows.Text = num + " rows.";
                    // The label is updated per row, and DoEvents lets the form repaint while the
                    // list fills.
                    Application.DoEvents();
                }
                this.lv.EndUpdate();
                base.Cursor = Cursors.Default;
                // Shows the full table count, not the preview count: a 100-row table reads "100
                // rows." although only 26 are listed.
                this.lblRows.Text = this.dtData.Rows.Count + " rows.";
            }
            catch (Exception)
            {
                base.Cursor = Cursors.Default;
                throw;
            }
        }

        /// <summary>
        /// Loads through the path chosen by fileType. Any exception ends up in a message box, so
        /// the dialog stays open.
        /// </summary>
        private void btnLoadData_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.fileType == "Excel")
                {
                    base.Cursor = Cursors.WaitCursor;
                    // Only the first load reads the sheet names, fills the list and selects
                    // index 0; later loads keep the sheet the user chose, which LoadExcelData
                    // reads from cmbSheets.Text.
                    string[] sheets = this.cmbSheets.Items.Count == 0 ? ExcelFiles.ReturnSheets(this.fileName) : null;
                    if (sheets != null)
                    {
                        this.cmbSheets.DataSource = sheets;
                        this.cmbSheets.SelectedIndex = 0;
                    }
                    // The cursor is reset here, but LoadExcelData sets the wait cursor again while
                    // it reads.
                    base.Cursor = Cursors.Default;
                    this.LoadExcelData();
                    // Enabled only once data exists, because its handler removes the first row
                    // from both the list and dtData.
                    this.chkIgnore.Enabled = true;
                }
                else
                {
                    base.Cursor = Cursors.WaitCursor;
                    this.LoadTextData();
                    base.Cursor = Cursors.Default;
                    this.chkIgnore.Enabled = true;
                }
                // A new load makes earlier column mappings meaningless, so they are dropped.
                this.maps = "";
                this.mapCount = 0;
            }
            catch (Exception ex)
            {
                base.Cursor = Cursors.Default;
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Removes the first preview item and deletes the first row of dtData, then disables
        /// itself, so this runs at most once per load and cannot be undone by unchecking. The box
        /// stays checked, so the next spreadsheet load passes true as the first-row-names flag.
        /// </summary>
        private void chkIgnore_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.lv.Items.Count > 0)
                {
                    this.lv.Items[0].Remove();
                }
                if (this.dtData.Rows.Count > 0)
                {
                    this.dtData.Rows[0].Delete();
                }
                this.chkIgnore.Enabled = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Each header click opens frmMapFeilds. On OK, its Option is split on commas: the first
        /// part becomes the header text and the second is appended to maps with the column index.
        /// For example, Option "A,B" on column 2 sets the header to "A" and adds ",2-B". Mapping
        /// the same column again adds another entry and counts again.
        /// </summary>
        private void lv_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            frmMapFeilds fields = new frmMapFeilds();
            if (fields.ShowDialog() == DialogResult.OK)
            {
                string option = fields.Option;
                string[] parts = option.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                this.lv.Columns[e.Column].Text = parts[0];
                this.maps = this.maps + "," + e.Column + "-" + parts[1];
                this.mapCount++;
            }
        }

        private void LoadTextData()
        {
            try
            {
                if (this.dtData != null)
                {
                    this.dtData.Clear();
                }
                else
                {
                    this.dtData = new DataTable();
                }
                base.Cursor = Cursors.WaitCursor;
                string delimiter = "";
                // The index follows the order Load added the choices: Comma, Semi Colon, Colon.
                // Any other index leaves the delimiter empty.
                int selectedIndex = this.cmbSheets.SelectedIndex;
                switch (selectedIndex)
                {
                    case 0:
                        delimiter = ",";
                        break;
                    case 1:
                        delimiter = ";";
                        break;
                    case 2:
                        delimiter = ":";
                        break;
                }
                this.dtData = TextFiles.GetData(this.fileName, delimiter);
                int num = 1;
                this.lv.Clear();
                foreach (DataColumn column in this.dtData.Columns)
                {
                    this.lv.Columns.Add("Column " + num);
                    num++;
                }
                // Same preview limit as in LoadExcelData: row indices 0 to 25 at most.
                int lastRow = 25;
                if (this.dtData.Rows.Count <= 25)
                {
                    lastRow = this.dtData.Rows.Count - 1;
                }
                num = 0;
                this.lv.BeginUpdate();
                this.lv.Items.Clear();
                this.lv.View = View.Details;
                for (int i = 0; i <= lastRow; i++)
                {
                    DataRow dataRow = this.dtData.Rows[i];
                    ListViewItem item = new ListViewItem();
                    int columnIndex = 0;
                    foreach (DataColumn column in this.dtData.Columns)
                    {
                        if (columnIndex == 0)
                        {
                            item.Text = Convert.ToString(dataRow[columnIndex]);
                        }
                        else
                        {
                            item.SubItems.Add(Convert.ToString(dataRow[columnIndex]));
                        }
                        columnIndex++;
                    }
                    this.lv.Items.Add(item);
                    num++;
                    this.lblRows.Text = num + " rows.";
                    Application.DoEvents();
                }
                this.lv.EndUpdate();
                base.Cursor = Cursors.Default;
                this.lblRows.Text = this.dtData.Rows.Count + " rows.";
            }
            catch (Exception)
            {
                base.Cursor = Cursors.Default;
                throw;
            }
        }

        /// <summary>
        /// For spreadsheets, only the label is set, and the list stays empty so the first Load Data
        /// fills it with sheet names. For text files, index 0 (comma) is preselected.
        /// </summary>
        private void frmMapping_Load(object sender, EventArgs e)
        {
            if (this.fileType == "Excel")
            {
                this.label1.Text = "Sheet Name";
                return;
            }
            this.label1.Text = "Deleimeter";
            this.cmbSheets.Items.Add("Comma");
            this.cmbSheets.Items.Add("Semi Colon");
            this.cmbSheets.Items.Add("Colon");
            this.cmbSheets.SelectedIndex = 0;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a form shown modally closes it and returns this value to the
            // caller.
            base.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Restores the default headers "Column 1".."Column n" and drops all mappings; the loaded
        /// data and preview rows are kept.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.lv.Columns.Count; i++)
            {
                this.lv.Columns[i].Text = "Column " + (i + 1);
            }
            this.maps = "";
            this.mapCount = 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The count is of accepted header mappings, not distinct columns, so mapping one
            // column twice also passes.
            if (this.mapCount < 2)
            {
                MessageBox.Show("You should map atleast two columns inorder Import succesfully.", "Map Feilds", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            base.DialogResult = DialogResult.OK;
        }
    }
}
