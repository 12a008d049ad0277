/*
 * Shows a DataTable of per-extension line counts in a read-only grid and can save it as a
 * tab-separated text file. ShowTableView must be called first: it binds the grid to the table,
 * keeps a copy in dtResult and builds the column layout. The Excel Export button opens a save
 * dialog, and its FileOk handler writes that copy, not the bound table, to the chosen path in
 * GB2312 encoding.
 */
using System;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace ZallaRo.Selrelia.iCount
{
	public class ShowTableResult : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.Button btExport;
		private System.Windows.Forms.Button btClose;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;

		/// <summary>
		/// Snapshot taken by ShowTableView; the export reads only this copy, so later edits to the
		/// caller's table do not reach the file.
		/// </summary>
		private DataTable dtResult;

		private System.ComponentModel.Container components = null;
		public ShowTableResult()
		{
			InitializeComponent();
		}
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

		private void InitializeComponent()
		{
			this.dataGrid1 = new System.Windows.Forms.DataGrid();
			this.btExport = new System.Windows.Forms.Button();
			this.btClose = new System.Windows.Forms.Button();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			this.SuspendLayout();
			// dataGrid1
			this.dataGrid1.CaptionText = "Base on:  Lines";
			this.dataGrid1.DataMember = "";
			this.dataGrid1.FlatMode = true;
			this.dataGrid1.Font = new System.Drawing.Font("Tahoma", 9F);
			this.dataGrid1.HeaderFont = new System.Drawing.Font("Tahoma", 9F);
			this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid1.Location = new System.Drawing.Point(8, 8);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.ReadOnly = true;
			this.dataGrid1.RowHeaderWidth = 10;
			this.dataGrid1.Size = new System.Drawing.Size(576, 328);
			this.dataGrid1.TabIndex = 0;
			// btExport
			this.btExport.Font = new System.Drawing.Font("Tahoma", 9F);
			this.btExport.Location = new System.Drawing.Point(368, 344);
			this.btExport.Name = "btExport";
			this.btExport.Size = new System.Drawing.Size(104, 23);
			this.btExport.TabIndex = 1;
			this.btExport.Text = "Excel Export";
			this.btExport.Click += new System.EventHandler(this.btExport_Click);
			// btClose
			this.btClose.Font = new System.Drawing.Font("Tahoma", 9F);
			this.btClose.Location = new System.Drawing.Point(480, 344);
			this.btClose.Name = "btClose";
			this.btClose.Size = new System.Drawing.Size(104, 23);
			this.btClose.TabIndex = 2;
			this.btClose.Text = "Close";
			this.btClose.Click += new System.EventHandler(this.btClose_Click);
			// saveFileDialog1
			this.saveFileDialog1.DefaultExt = "xls";
			this.saveFileDialog1.FileName = "Result.xls";
			this.saveFileDialog1.Filter = "xls|*.xls";
			this.saveFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog1_FileOk);
			// ShowTableResult
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(592, 373);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btClose,
																		  this.btExport,
																		  this.dataGrid1});
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(600, 400);
			this.MinimumSize = new System.Drawing.Size(600, 400);
			this.Name = "ShowTableResult";
			this.ShowInTaskbar = false;
			this.Text = "View in Table";
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.ResumeLayout(false);

		}

		public void ShowTableView(DataTable dt)
		{
			dtResult = dt.Copy();

			this.dataGrid1.SetDataBinding(dt, "");
			// Clearing first keeps a single table style even when ShowTableView is called more
			// than once.
			this.dataGrid1.TableStyles.Clear();

			DataGridTableStyle tabCountStyle = new DataGridTableStyle();
			// The style applies only when MappingName equals the bound table's name; otherwise the
			// grid shows its default columns.
			tabCountStyle.MappingName = dt.TableName;

			tabCountStyle.RowHeaderWidth = 20;

			// When the style applies, just the seven columns styled here are shown, in this order,
			// matched by these exact column names.
			DataGridColumnStyle name = new DataGridTextBoxColumn();
			name.MappingName = "ExtFileName";
			name.HeaderText = "扩展名";
			name.Width = 70;
			tabCountStyle.GridColumnStyles.Add(name);

			DataGridColumnStyle fileCount = new DataGridTextBoxColumn();
			fileCount.MappingName = "AllFileCount";
			fileCount.HeaderText = "文件个数";
			fileCount.Width = 80;
			tabCountStyle.GridColumnStyles.Add(fileCount);
			DataGridColumnStyle allLine = new DataGridTextBoxColumn();
			allLine.MappingName = "AllLineCount";
			allLine.HeaderText = "代码总计";
			allLine.Width = 80;
			tabCountStyle.GridColumnStyles.Add(allLine);
			DataGridColumnStyle blank = new DataGridTextBoxColumn();
			blank.MappingName = "BlankLineCount";
			blank.HeaderText = "空白代码";
			blank.Width = 80;
			tabCountStyle.GridColumnStyles.Add(blank);
			DataGridColumnStyle commentLine = new DataGridTextBoxColumn();
			commentLine.MappingName = "CommentLineCount";
			commentLine.HeaderText = "注释代码";
			commentLine.Width = 80;
			tabCountStyle.GridColumnStyles.Add(commentLine);
			DataGridColumnStyle usedLine = new DataGridTextBoxColumn();
			usedLine.MappingName = "UseLineCount";
			usedLine.HeaderText = "有效代码";
			usedLine.Width = 80;
			tabCountStyle.GridColumnStyles.Add(usedLine);
			DataGridColumnStyle usedRate = new DataGridTextBoxColumn();
			usedRate.MappingName = "UseRate";
			usedRate.HeaderText = "有效比率";
			usedRate.Width = 80;
			tabCountStyle.GridColumnStyles.Add(usedRate);


			this.dataGrid1.TableStyles.Add(tabCountStyle);		
		}

		private void btExport_Click(object sender, System.EventArgs e)
		{
			this.saveFileDialog1.ShowDialog();			
		}

		/// <summary>
		/// Runs only after the user confirms a path. Builds one header line, then one line per row
		/// of dtResult. Each field is followed by a tab, so every data line ends with a tab before
		/// its newline.
		/// </summary>
		private void saveFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			string fileName = this.saveFileDialog1.FileName;
			string strvalue = "扩展名 \t 文件个数 \t 代码总计 \t 空白代码 \t 注释代码 \t 有效代码 \t 有效比率 \n";
			foreach (DataRow dr in dtResult.Rows)
			{
				strvalue += dr["ExtFileName"].ToString() + "\t";
				strvalue += dr["AllFileCount"].ToString() + "\t";
				strvalue += dr["AllLineCount"].ToString() + "\t";
				strvalue += dr["BlankLineCount"].ToString() + "\t";
				strvalue += dr["CommentLineCount"].ToString() + "\t";
				strvalue += dr["UseLineCount"].ToString() + "\t";
				strvalue += dr["UseRate"].ToString() + "\t";

				strvalue += "\n";
			}

			try
			{
				// FileMode.Create overwrites an existing file, and any failure while opening or
				// writing is shown in an error box instead of being thrown.
				System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create);
				System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, System.Text.Encoding.GetEncoding("GB2312"));
				sw.Write(strvalue);
				sw.Close();
				fs.Close();
				MessageBox.Show("File Save Success.","Information",MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString(),"Alert",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}

		}



		private void btClose_Click(object sender, System.EventArgs e)
		{
			// Closes the window and then releases it along with its components.
			this.Close();
			this.Dispose();
		}
	}
}
