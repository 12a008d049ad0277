/*
 * Displays code line-count statistics as text and offers a bug-rate calculator. ShowCountResult
 * formats a table of per-extension counts into the result text and keeps the last row's
 * AllLineCount as the divisor for bug rates. The bug panel reads levels from an XML file beside
 * the executable and builds a checkbox and input box for each level. Its button appends a report,
 * computed from the entered counts, to the stored result text. Export writes whatever the result
 * box currently shows, including any bug report, to a chosen text file.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;

namespace ZallaRo.Selrelia.iCount
{
	/// <summary>
	/// Summary description for ShowResult.
	/// </summary>
	public class ShowResult : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox tbResult;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.Button btExport;
		private System.Windows.Forms.Button btBug;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The file is reread each time the panel opens. ds keeps the last read so the report can
		/// look up each level's BugBase.
		/// </summary>
		string bugFilePath = Application.StartupPath + "\\BugConfig.xml";
		DataSet ds = new DataSet();
		/// <summary>
		/// The total line count used as the bug-rate denominator. It stays zero until
		/// ShowCountResult or GetTotalInfomation sets it.
		/// </summary>
		decimal	all_line_count	= 0;
		DataTable dtResult = new DataTable();
		/// <summary>
		/// Holds the formatted statistics without any bug report. Reports are appended to this text
		/// rather than to the box text, so earlier reports do not pile up.
		/// </summary>
		string result = "";
		
		public ShowResult()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
			this.tbResult = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btExport = new System.Windows.Forms.Button();
			this.btBug = new System.Windows.Forms.Button();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.SuspendLayout();
			// 
			// tbResult
			// 
			this.tbResult.BackColor = System.Drawing.Color.White;
			this.tbResult.Font = new System.Drawing.Font("Tahoma", 9F);
			this.tbResult.Location = new System.Drawing.Point(8, 8);
			this.tbResult.Multiline = true;
			this.tbResult.Name = "tbResult";
			this.tbResult.ReadOnly = true;
			this.tbResult.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbResult.Size = new System.Drawing.Size(376, 328);
			this.tbResult.TabIndex = 1;
			this.tbResult.Text = "textBox1";
			// 
			// btnOK
			// 
			this.btnOK.Font = new System.Drawing.Font("Tahoma", 9F);
			this.btnOK.Location = new System.Drawing.Point(296, 344);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(88, 24);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "Close";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btExport
			// 
			this.btExport.Font = new System.Drawing.Font("Tahoma", 9F);
			this.btExport.Location = new System.Drawing.Point(200, 344);
			this.btExport.Name = "btExport";
			this.btExport.Size = new System.Drawing.Size(88, 24);
			this.btExport.TabIndex = 2;
			this.btExport.Text = "Text Export";
			this.btExport.Click += new System.EventHandler(this.btExport_Click);
			// 
			// btBug
			// 
			this.btBug.Font = new System.Drawing.Font("Tahoma", 9F);
			this.btBug.Location = new System.Drawing.Point(104, 344);
			this.btBug.Name = "btBug";
			this.btBug.Size = new System.Drawing.Size(88, 24);
			this.btBug.TabIndex = 3;
			this.btBug.Text = "Bug Reports";
			this.btBug.Click += new System.EventHandler(this.btBug_Click);
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.DefaultExt = "txt";
			this.saveFileDialog1.FileName = "Result.txt";
			this.saveFileDialog1.Filter = "Txt|*.txt";
			this.saveFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog1_FileOk);
			// 
			// ShowResult
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(392, 373);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btBug,
																		  this.btExport,
																		  this.btnOK,
																		  this.tbResult});
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(400, 400);
			this.MinimumSize = new System.Drawing.Size(400, 400);
			this.Name = "ShowResult";
			this.ShowInTaskbar = false;
			this.Text = "View in Text";
			this.ResumeLayout(false);

		}
		#endregion

		public string Result
		{
			get { return result; }
			set { result = value; }
		}
		/// <summary>
		/// Shows whatever Result holds, for callers that set the text directly instead of passing a
		/// table.
		/// </summary>
		public void SetMessage()
		{
			this.tbResult.Text = result;
		}
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.Close();
			this.Dispose();
		}

		public void ShowCountResult(DataTable dt)
		{
			// Takes the divisor from the last row, which is expected to hold the totals. With an
			// empty table the index becomes -1 and the row indexer throws.
			all_line_count = decimal.Parse(dt.Rows[dt.Rows.Count-1]["AllLineCount"].ToString());
			// DataTable.Copy keeps the structure and data separately from the caller's table, for
			// the table view.
			dtResult = dt.Copy();
			result = "";
			for(int i=0;i<dt.Rows.Count;i++)
			{
				// A blank line separates blocks. Each row becomes seven labelled lines, and the
				// line counts get a " lines" suffix.
				if(i>0)		result += "\r\n\r\n";
				result += "文件类型 " + dt.Rows[i]["ExtFileName"].ToString() ;
				result += "\r\n文件个数 " + dt.Rows[i]["AllFileCount"].ToString() ;
				result += "\r\n代码总计 " + dt.Rows[i]["AllLineCount"].ToString() + " lines";
				result += "\r\n空行代码 " + dt.Rows[i]["BlankLineCount"].ToString() + " lines";
				result += "\r\n注释代码 " + dt.Rows[i]["CommentLineCount"].ToString() + " lines";
				result += "\r\n有效代码 " + dt.Rows[i]["UseLineCount"].ToString() + " lines";
				result += "\r\n有效比率 " + dt.Rows[i]["UseRate"].ToString(); 
			}
			this.tbResult.Text = result;

		}

		private void btExport_Click(object sender, System.EventArgs e)
		{
			this.saveFileDialog1.ShowDialog();		

		}

		/// <summary>
		/// FileOk fires only after the user confirms a name. FileMode.Create overwrites an existing
		/// file. Any error is shown in full in a message box instead of propagating.
		/// </summary>
		private void saveFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			string filePath = saveFileDialog1.FileName;
			try
			{
				FileStream stream = new FileStream(filePath,FileMode.Create);
				StreamWriter writer = new StreamWriter(stream);
				writer.Write(this.tbResult.Text);
				writer.Close();
				stream.Close();
				MessageBox.Show("File Save Success.","Information",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.ToString(),"Alert",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		private void btTableView_Click(object sender, System.EventArgs e)
		{
			ShowTableResult f  = new ShowTableResult();
			f.ShowTableView(dtResult);
			f.ShowDialog();
		}

		/// <summary>
		/// Appends a totals row. It sums four counts over all rows, then derives useful lines and
		/// their percentage. It needs the new row's count columns to parse as integers before the
		/// first addition, for example through a column default of 0. Example: 200 lines, 30 blank
		/// and 20 comment give 150 useful lines and "75.00%".
		/// </summary>
		private void GetTotalInfomation(ref DataTable dtResult)
		{
			DataRow dr = dtResult.NewRow();
			dr["ExtFileName"] = "- Total -";
			foreach(DataRow d in dtResult.Rows)
			{
				dr["AllFileCount"] = int.Parse(dr["AllFileCount"].ToString()) + int.Parse(d["AllFileCount"].ToString());
				dr["AllLineCount"] = int.Parse(dr["AllLineCount"].ToString()) + int.Parse(d["AllLineCount"].ToString());
				dr["BlankLineCount"] = int.Parse(dr["BlankLineCount"].ToString()) + int.Parse(d["BlankLineCount"].ToString());
				dr["CommentLineCount"] = int.Parse(dr["CommentLineCount"].ToString()) + int.Parse(d["CommentLineCount"].ToString());
			}
			all_line_count = decimal.Parse(dr["AllLineCount"].ToString());
			dr["UseLineCount"] = int.Parse(dr["AllLineCount"].ToString()) - int.Parse(dr["BlankLineCount"].ToString()) - int.Parse(dr["CommentLineCount"].ToString());
			dr["UseRate"] = (decimal.Parse(dr["UseLineCount"].ToString()) * 100 / all_line_count).ToString("n2") + "%";
			dtResult.Rows.Add(dr);
		}

		/// <summary>
		/// A width of 210 marks the panel as open. Opening narrows the box by 166 and shifts it
		/// right, which frees room for the 150-wide group box at the old left edge. Each opening
		/// rereads the config and adds a new group box, and closing removes it.
		/// </summary>
		private void btBug_Click(object sender, System.EventArgs e)
		{
			if(this.tbResult.Width == 210)
			{
				this.tbResult.Width = 376;
				this.tbResult.Location = new Point(this.tbResult.Location.X - (166),this.tbResult.Location.Y);
				// Disposing the first GroupBox removes the panel from Controls. Breaking out
				// straight away stops the loop from walking the changed collection.
				foreach(Control c in this.Controls)
					if(c is GroupBox)
					{
						c.Dispose();
						break;
					}
			}
			else
			{
				this.tbResult.Width = 210;

				int left_location = this.tbResult.Location.X;
				this.tbResult.Location = new Point(left_location + (166),this.tbResult.Location.Y);
					
				GroupBox gb = new GroupBox();
				this.Controls.Add(gb);
				gb.Height = this.tbResult.Height;
				gb.Width = 150;	
				gb.Location = new Point(left_location,this.tbResult.Location.Y);
				gb.Text = "Bug Input";
				gb.Font = new System.Drawing.Font("Tahoma", 9F);
				
				// A fresh DataSet avoids mixing tables from earlier reads. Only the first table is
				// used. It needs a BugLevel column, and the report later reads BugBase from it.
				ds = new DataSet();
				ds.ReadXml(bugFilePath);
				DataTable dtBug = ds.Tables[0];
				for(int i=0;i<dtBug.Rows.Count;i++)
				{
						CheckBox cbBug = new CheckBox();
						// GetNextControl in the handlers finds each checkbox's input box by tab
						// order, so these indices pair them.
						cbBug.TabIndex = 10 + i;
						cbBug.Font = new System.Drawing.Font("Tahoma", 9F);
						cbBug.Name = dtBug.Rows[i]["BugLevel"].ToString();
						cbBug.Text = "Bug " + dtBug.Rows[i]["BugLevel"].ToString();
						cbBug.Width = 100;
						cbBug.Height = 20;
						// Each level takes a 50-pixel slot, with the checkbox at 20+50i and its
						// box 20 pixels lower. Example: the third level (i=2) puts the checkbox at
						// y=120 and the box at y=140.
						cbBug.Location = new Point(10,20 + i * 50);
						cbBug.CheckedChanged += new EventHandler(this.cbBug_CheckedChanged);
						
						gb.Controls.Add(cbBug);

						TextBox tb = new TextBox();
						tb.TabIndex = cbBug.TabIndex + 1;
						tb.Font = new System.Drawing.Font("Tahoma", 9F);
						tb.Location = new Point(cbBug.Location.X,cbBug.Location.Y + 20);
						// The box stays disabled until its checkbox is ticked.
						tb.Enabled = false;
						tb.Width = 100;
						gb.Controls.Add(tb);
				}
				Button bt = new Button();
				gb.Controls.Add(bt);
				bt.Font = new System.Drawing.Font("Tahoma", 9F);
				bt.Text = "Bug Reports";
				// Docked to the group box's bottom edge, below the level rows.
				bt.Dock = DockStyle.Bottom;
				bt.Click += new EventHandler(this.btBugCount_Click);
				
			}
		}


		private void cbBug_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckBox cb = sender as CheckBox;
			// Takes the next control in tab order inside the group box as the paired input box.
			// The box is enabled only while the checkbox is ticked.
			TextBox tb = cb.Parent.GetNextControl(cb,true) as TextBox;
			if(cb.Checked)
				tb.Enabled = true;
			else
				tb.Enabled = false;	
		}


		private void btBugCount_Click(object sender,EventArgs e)
		{
			Button bt = sender as Button;
			GroupBox gb = bt.Parent as GroupBox;
			DataTable dtBugReport = new DataTable();
			dtBugReport.Columns.Add("BugLevel");
			dtBugReport.Columns.Add("BugCount");
			dtBugReport.Columns.Add("BugBase");
			dtBugReport.Columns.Add("BugRate");
			try
			{
				foreach(Control c in gb.Controls)
				{
					// The exact type-name match picks out only the checkboxes among the group
					// box's children.
					if(c.GetType().ToString() == "System.Windows.Forms.CheckBox")
					{
						CheckBox CBBug = c as CheckBox;
						if(CBBug.Checked)
						{
							TextBox tbBugCount = CBBug.Parent.GetNextControl(CBBug,true) as TextBox;
							DataRow dr = dtBugReport.NewRow();
							dr["BugLevel"] = CBBug.Name;
							dr["BugCount"] = tbBugCount.Text;
							// Looks up the level's base in the last table read. Quotes in the name
							// are doubled so the filter expression stays well formed. A level with
							// no match keeps an empty base and rate.
							DataRow[] drs = ds.Tables[0].Select("BugLevel = '" + CBBug.Name.Replace("'", "''") + "'");
							if(drs.Length>0)
							{
								dr["BugBase"] = drs[0]["BugBase"].ToString();
								// The rate is count times base divided by total lines, to two
								// decimals. Example: 3 bugs with base 1000 over 6000 lines give
								// 0.50. A non-numeric count or a zero total throws, and the catch
								// below reports it.
								dr["BugRate"] = (decimal.Parse(tbBugCount.Text) * decimal.Parse(drs[0]["BugBase"].ToString()) / all_line_count).ToString("n2");
							}
							dtBugReport.Rows.Add(dr);
						}
					}
				}
				// Starts from result rather than the box text, so each report replaces the
				// previous one.
				tbResult.Text = result + "\r\n\r\n---Bug Reports---";
				foreach(DataRow dr in dtBugReport.Rows)
				{
					tbResult.Text += "\r\nBug Level "	+ dr["BugLevel"].ToString();
					tbResult.Text += "\r\nBug Count "	+ dr["BugCount"].ToString();
					tbResult.Text += "\r\nBug Base "	+ dr["BugBase"].ToString() + " lines";
					tbResult.Text += "\r\nBug Rate "	+ dr["BugRate"].ToString();
					tbResult.Text += "\r\n";
				}
				MessageBox.Show("请看右边的结果","Information",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.ToString(),"Alert",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}

		}

	}
}
