/*
 * A Windows Forms dialog for editing two XML settings files kept beside the executable. The first
 * lists file extensions with their single-line and block comment markers. The second lists bug
 * levels with descriptions and line bases. The constructor makes sure the file-type XML exists,
 * then DataBind loads both files and binds each first table to its grid with fixed column styles.
 * Save writes each grid's table back to its file and rebinds, and Close calls Form1's LoadFile
 * before closing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Data;

namespace ZallaRo.Selrelia.iCount
{
	public class FileTypeConfig : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGrid dgFileType;
		private System.Windows.Forms.Button btSave;
		private System.Windows.Forms.Button btClose;
		private System.Windows.Forms.DataGrid dgBug;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Both paths are built from Application.StartupPath, so the files are read from and
		/// written to the program's folder.
		/// </summary>
		private string xmlFilePath = Application.StartupPath + @"\FileType.xml";
		private string bugFilePath = Application.StartupPath + @"\BugConfig.xml";
		private DataSet dsFile = new DataSet();
		private DataSet dsBug = new DataSet();

		public FileTypeConfig()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// CreateNewFile has to run before DataBind, because DataBind reads this file and
			// indexes Tables[0].
			CreateNewFile();
			DataBind();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.dgFileType = new System.Windows.Forms.DataGrid();
			this.btSave = new System.Windows.Forms.Button();
			this.btClose = new System.Windows.Forms.Button();
			this.dgBug = new System.Windows.Forms.DataGrid();
			((System.ComponentModel.ISupportInitialize)(this.dgFileType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dgBug)).BeginInit();
			this.SuspendLayout();
			// 
			// dgFileType
			// 
			this.dgFileType.CaptionBackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.dgFileType.CaptionFont = new System.Drawing.Font("Tahoma", 9F);
			this.dgFileType.CaptionForeColor = System.Drawing.Color.White;
			this.dgFileType.CaptionText = "文件及注释配置，如果没有请保持空白";
			this.dgFileType.DataMember = "";
			this.dgFileType.FlatMode = true;
			this.dgFileType.Font = new System.Drawing.Font("Tahoma", 9F);
			this.dgFileType.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgFileType.Location = new System.Drawing.Point(8, 8);
			this.dgFileType.Name = "dgFileType";
			this.dgFileType.RowHeaderWidth = 0;
			this.dgFileType.Size = new System.Drawing.Size(376, 184);
			this.dgFileType.TabIndex = 0;
			// 
			// btSave
			// 
			this.btSave.Font = new System.Drawing.Font("Tahoma", 9F);
			this.btSave.Location = new System.Drawing.Point(216, 344);
			this.btSave.Name = "btSave";
			this.btSave.TabIndex = 1;
			this.btSave.Text = "Save";
			this.btSave.Click += new System.EventHandler(this.btSave_Click);
			// 
			// btClose
			// 
			this.btClose.Font = new System.Drawing.Font("Tahoma", 9F);
			this.btClose.Location = new System.Drawing.Point(304, 344);
			this.btClose.Name = "btClose";
			this.btClose.TabIndex = 2;
			this.btClose.Text = "Close";
			this.btClose.Click += new System.EventHandler(this.btClose_Click);
			// 
			// dgBug
			// 
			this.dgBug.CaptionBackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.dgBug.CaptionFont = new System.Drawing.Font("Tahoma", 9F);
			this.dgBug.CaptionForeColor = System.Drawing.Color.White;
			this.dgBug.CaptionText = "Bug Config";
			this.dgBug.DataMember = "";
			this.dgBug.FlatMode = true;
			this.dgBug.Font = new System.Drawing.Font("Tahoma", 9F);
			this.dgBug.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgBug.Location = new System.Drawing.Point(8, 192);
			this.dgBug.Name = "dgBug";
			this.dgBug.RowHeaderWidth = 0;
			this.dgBug.Size = new System.Drawing.Size(376, 144);
			this.dgBug.TabIndex = 3;
			// 
			// FileTypeConfig
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(392, 373);
			this.Controls.Add(this.dgBug);
			this.Controls.Add(this.btClose);
			this.Controls.Add(this.btSave);
			this.Controls.Add(this.dgFileType);
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(400, 400);
			this.MinimumSize = new System.Drawing.Size(400, 400);
			this.Name = "FileTypeConfig";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FileTypeConfig";
			((System.ComponentModel.ISupportInitialize)(this.dgFileType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dgBug)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void DataBind()
		{
			// A fresh DataSet on each call keeps ReadXml from merging rows into the data loaded by
			// an earlier bind, such as the one before a save.
			dsFile = new DataSet();
			// Tables[0] must exist after reading; the constructor's CreateNewFile writes a
			// FileType.xml with one empty row where none exists.
			dsFile.ReadXml(xmlFilePath);
			dgFileType.SetDataBinding(dsFile.Tables[0], "");

			dgFileType.TableStyles.Clear();
			DataGridTableStyle ts = new DataGridTableStyle();
			// A style applies only when MappingName equals the bound table's name, which comes
			// from the XML row element, for example FileType in the default file.
			ts.MappingName = dsFile.Tables[0].TableName;


			DataGridColumnStyle cs1 = new DataGridTextBoxColumn();
			cs1.MappingName = "ExtName";
			cs1.HeaderText = "扩展名";
			cs1.Width = 70;
			ts.GridColumnStyles.Add(cs1);

			DataGridColumnStyle cs2 = new DataGridTextBoxColumn();
			// The mapping name must match the element name spelled exactly as CreateNewFile writes
			// it.
			cs2.MappingName = "SignleComment";
			cs2.HeaderText = "单行注释头";
			cs2.Width = 100;
			ts.GridColumnStyles.Add(cs2);

			DataGridColumnStyle cs3 = new DataGridTextBoxColumn();
			cs3.MappingName = "BlockCommentStart";
			cs3.HeaderText = "块注释头";
			cs3.Width = 80;
			ts.GridColumnStyles.Add(cs3);

			DataGridColumnStyle cs4 = new DataGridTextBoxColumn();
			cs4.MappingName = "BlockCommentEnd";
			cs4.HeaderText = "块注释尾";
			cs4.Width = 80;
			ts.GridColumnStyles.Add(cs4);

			ts.RowHeaderWidth = 25;
			dgFileType.TableStyles.Add(ts);

			dsBug = new DataSet();
			// No default is created for BugConfig.xml, so it must already exist and hold at least
			// one table, or this read or Tables[0] throws.
			dsBug.ReadXml(bugFilePath);
			dgBug.SetDataBinding(dsBug.Tables[0], "");

			dgBug.TableStyles.Clear();
			DataGridTableStyle ts1 = new DataGridTableStyle();
			ts1.MappingName = dsBug.Tables[0].TableName;


			DataGridColumnStyle c1 = new DataGridTextBoxColumn();
			c1.MappingName = "BugLevel";
			c1.HeaderText = "Bug 等级";
			c1.Width = 80;
			ts1.GridColumnStyles.Add(c1);

			DataGridColumnStyle c2 = new DataGridTextBoxColumn();
			c2.MappingName = "BugDescription";
			c2.HeaderText = "Bug 描述";
			c2.Width = 120;
			ts1.GridColumnStyles.Add(c2);

			DataGridColumnStyle c3 = new DataGridTextBoxColumn();
			c3.MappingName = "BugBase";
			c3.HeaderText = "Bug Base (Lines)";
			c3.Width = 120;
			ts1.GridColumnStyles.Add(c3);

			ts1.RowHeaderWidth = 25;
			dgBug.TableStyles.Add(ts1);

		}

		private void btClose_Click(object sender, System.EventArgs e)
		{
			// LoadFile runs on every close, whether or not Save was pressed.
			Form1 f = Form1.Instance();
			f.LoadFile();	
			this.Close();
			this.Dispose();
		}

		private void btSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				DataTable table = (DataTable)dgFileType.DataSource;
				// The grid's table is the one taken from dsFile, so clearing the set and adding
				// the table back leaves the edited rows as the only table written.
				dsFile.Tables.Clear();
				dsFile.Tables.Add(table);
				dsFile.WriteXml(xmlFilePath);

				DataTable table1 = (DataTable)dgBug.DataSource;
				dsBug.Tables.Clear();
				dsBug.Tables.Add(table1);
				dsBug.WriteXml(bugFilePath);

				// Rebinding reloads both grids from the files just written, so they show exactly
				// what was saved.
				DataBind();

				MessageBox.Show("Save Success","Information",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
			catch(Exception ex)
			{
				// A failure on either file shows the full exception text, and if the first file
				// was already written it stays written.
				MessageBox.Show(ex.ToString(),"Alert",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}

		}

		private void CreateNewFile()
		{
			FileInfo fi = new FileInfo(xmlFilePath);
			if (!fi.Exists)
			{
				// This creates an empty file, then StreamWriter overwrites it with one blank
				// FileType row whose four child elements become the grid's columns.
				fi.Create().Close();

				StreamWriter w = new StreamWriter(xmlFilePath);
				w.WriteLine("<?xml version=\"1.0\" standalone=\"yes\"?>");
				w.WriteLine("<FileTypeData>");
				w.WriteLine("<FileType>");
				w.WriteLine("<ExtName />");
				w.WriteLine("<SignleComment />");
				w.WriteLine("<BlockCommentStart />");
				w.WriteLine("<BlockCommentEnd />");
				w.WriteLine("</FileType>");
				w.WriteLine("</FileTypeData>");
				w.Flush();
				w.Close();
			}				
		}
	}
}
