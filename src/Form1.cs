/*
 * Counts the total, blank, comment and remaining code lines of files in a chosen file or folder
 * tree, for each file extension the user checks. The extensions and their comment markers come
 * from an XML file beside the executable; LoadFile turns each configured type into a checkbox.
 * StartCount checks the inputs, resets the result table and calls one of the two GetCount
 * overloads, which call FileLineCount per file and add its counts into one row per extension.
 * GetTotalInfomation then appends a total row, and the table is shown in text and/or grid MDI
 * child windows. The form keeps one static instance, set in the constructor and cleared in
 * Dispose.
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
	/// Form1 的摘要说明。
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Instance returns this form, creating one if needed; Dispose sets it back to null.
		/// </summary>
		private static Form1 singletonForm;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;

		#region 创建的新控件


		/// <summary>
		/// LoadFile reads the first table of this file; GetCount reads its ExtName, SignleComment,
		/// BlockCommentStart and BlockCommentEnd columns.
		/// </summary>
		private string xmlFilePath=Application.StartupPath+"\\FileType.xml";
		
		/// <summary>
		/// InitCountDataTable recreates this table at the start of every count, so results never
		/// carry over between runs.
		/// </summary>
		DataTable dtResult= new DataTable();//保存统计结果
		DataTable dtFileType= new DataTable();//文件类型及注释格式配置
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuFileSelect;
		private System.Windows.Forms.MenuItem menuDirSelect;
		private System.Windows.Forms.MenuItem menuConfig;
		private System.Windows.Forms.MenuItem menuExit;
		private System.Windows.Forms.MenuItem menuAbout;
		private System.Windows.Forms.MenuItem menuHelp;
		private System.Windows.Forms.MenuItem menuCodeCount;
		private System.Windows.Forms.MenuItem menuCount;
		private System.Windows.Forms.MenuItem menuFile;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.Button btFileSelect;
		private System.Windows.Forms.TextBox tbFileFolderPath;
		private System.Windows.Forms.Button btFolderSelect;
		private System.Windows.Forms.GroupBox groupTop;
		private System.Windows.Forms.Button btCount;
		private System.Windows.Forms.GroupBox groupFileType;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox cbText;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.CheckBox cbTable;


		/// <summary>
		/// Reset by InitCountDataTable and raised by the folder scan by the number of subfolders
		/// found at each level.
		/// </summary>
		private int allDirCount=0;//总文件夹数目，包括子文件夹


		string msgFileNotExists="请选择正确的文件或者文件夹\n要不然我没法计算啊！";
		string msgNoFileType="请至少选择一种文件类型\n要不您让我算什么啊？";
		string msgNoViewSelect="请至少选择一种结果查看方式\nText or Table";
		private System.Windows.Forms.MenuItem menuConfigUse;

		#endregion
		#region 窗口初始化过程


		public Form1()
		{
			// Must run before LoadFile, which fills and resizes the groupFileType control created
			// here.
			InitializeComponent();
			singletonForm = this;
			LoadFile();
			SetToolTip();
		}

		// 实现单一实例窗体
		public static Form1 Instance()
		{
			// Lazily creates the form when no instance is live, so calls after Dispose get a fresh
			// form.
			if( singletonForm == null )
				singletonForm = new Form1();
			return singletonForm ;
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
			// Cleared after disposal so Instance never hands back a disposed form.
			singletonForm = null ;
		}
		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuFile = new System.Windows.Forms.MenuItem();
			this.menuFileSelect = new System.Windows.Forms.MenuItem();
			this.menuDirSelect = new System.Windows.Forms.MenuItem();
			this.menuExit = new System.Windows.Forms.MenuItem();
			this.menuCount = new System.Windows.Forms.MenuItem();
			this.menuCodeCount = new System.Windows.Forms.MenuItem();
			this.menuConfig = new System.Windows.Forms.MenuItem();
			this.menuConfigUse = new System.Windows.Forms.MenuItem();
			this.menuHelp = new System.Windows.Forms.MenuItem();
			this.menuAbout = new System.Windows.Forms.MenuItem();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.btFileSelect = new System.Windows.Forms.Button();
			this.tbFileFolderPath = new System.Windows.Forms.TextBox();
			this.btFolderSelect = new System.Windows.Forms.Button();
			this.groupTop = new System.Windows.Forms.GroupBox();
			this.btCount = new System.Windows.Forms.Button();
			this.groupFileType = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cbText = new System.Windows.Forms.CheckBox();
			this.cbTable = new System.Windows.Forms.CheckBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.groupTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuFile,
																					  this.menuCount,
																					  this.menuConfig,
																					  this.menuHelp});
			// 
			// menuFile
			// 
			this.menuFile.Index = 0;
			this.menuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuFileSelect,
																					 this.menuDirSelect,
																					 this.menuExit});
			this.menuFile.Text = "&File";
			// 
			// menuFileSelect
			// 
			this.menuFileSelect.Index = 0;
			this.menuFileSelect.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this.menuFileSelect.Text = "File Select";
			this.menuFileSelect.Click += new System.EventHandler(this.menuFileSelect_Click);
			// 
			// menuDirSelect
			// 
			this.menuDirSelect.Index = 1;
			this.menuDirSelect.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftO;
			this.menuDirSelect.Text = "Folder Select";
			this.menuDirSelect.Click += new System.EventHandler(this.menuDirSelect_Click);
			// 
			// menuExit
			// 
			this.menuExit.Index = 2;
			this.menuExit.Shortcut = System.Windows.Forms.Shortcut.AltF4;
			this.menuExit.Text = "Exit";
			this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
			// 
			// menuCount
			// 
			this.menuCount.Index = 1;
			this.menuCount.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuCodeCount});
			this.menuCount.Text = "&Run";
			// 
			// menuCodeCount
			// 
			this.menuCodeCount.Index = 0;
			this.menuCodeCount.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.menuCodeCount.Text = "Code Count";
			this.menuCodeCount.Click += new System.EventHandler(this.menuCodeCount_Click);
			// 
			// menuConfig
			// 
			this.menuConfig.Index = 2;
			this.menuConfig.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.menuConfigUse});
			this.menuConfig.Text = "&Config";
			// 
			// menuConfigUse
			// 
			this.menuConfigUse.Index = 0;
			this.menuConfigUse.Shortcut = System.Windows.Forms.Shortcut.F6;
			this.menuConfigUse.Text = "Config";
			this.menuConfigUse.Click += new System.EventHandler(this.menuConfigUse_Click);
			// 
			// menuHelp
			// 
			this.menuHelp.Index = 3;
			this.menuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuAbout});
			this.menuHelp.Text = "&Help";
			// 
			// menuAbout
			// 
			this.menuAbout.Index = 0;
			this.menuAbout.Shortcut = System.Windows.Forms.Shortcut.F1;
			this.menuAbout.Text = "About";
			this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
			// 
			// toolBar1
			// 
			this.toolBar1.ButtonSize = new System.Drawing.Size(39, 160);
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.Location = new System.Drawing.Point(0, 0);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(592, 166);
			this.toolBar1.TabIndex = 15;
			// 
			// btFileSelect
			// 
			this.btFileSelect.Font = new System.Drawing.Font("Tahoma", 9F);
			this.btFileSelect.Location = new System.Drawing.Point(122, 16);
			this.btFileSelect.Name = "btFileSelect";
			this.btFileSelect.Size = new System.Drawing.Size(100, 24);
			this.btFileSelect.TabIndex = 19;
			this.btFileSelect.Text = "File Select";
			this.btFileSelect.Click += new System.EventHandler(this.btFileSelect_Click);
			// 
			// tbFileFolderPath
			// 
			this.tbFileFolderPath.BackColor = System.Drawing.Color.White;
			this.tbFileFolderPath.Font = new System.Drawing.Font("Tahoma", 9F);
			this.tbFileFolderPath.Location = new System.Drawing.Point(10, 48);
			this.tbFileFolderPath.Name = "tbFileFolderPath";
			this.tbFileFolderPath.Size = new System.Drawing.Size(368, 22);
			this.tbFileFolderPath.TabIndex = 17;
			this.tbFileFolderPath.Text = "Please Select";
			// 
			// btFolderSelect
			// 
			this.btFolderSelect.Font = new System.Drawing.Font("Tahoma", 9F);
			this.btFolderSelect.Location = new System.Drawing.Point(10, 16);
			this.btFolderSelect.Name = "btFolderSelect";
			this.btFolderSelect.Size = new System.Drawing.Size(100, 24);
			this.btFolderSelect.TabIndex = 18;
			this.btFolderSelect.Text = "Folder Select";
			this.btFolderSelect.Click += new System.EventHandler(this.btSelect_Click);
			// 
			// groupTop
			// 
			this.groupTop.Controls.Add(this.cbTable);
			this.groupTop.Controls.Add(this.cbText);
			this.groupTop.Controls.Add(this.label1);
			this.groupTop.Controls.Add(this.btCount);
			this.groupTop.Font = new System.Drawing.Font("Tahoma", 9F);
			this.groupTop.Location = new System.Drawing.Point(1, 0);
			this.groupTop.Name = "groupTop";
			this.groupTop.Size = new System.Drawing.Size(590, 80);
			this.groupTop.TabIndex = 20;
			this.groupTop.TabStop = false;
			// 
			// btCount
			// 
			this.btCount.Font = new System.Drawing.Font("Tahoma", 9F);
			this.btCount.Location = new System.Drawing.Point(232, 16);
			this.btCount.Name = "btCount";
			this.btCount.Size = new System.Drawing.Size(100, 24);
			this.btCount.TabIndex = 1;
			this.btCount.Text = "Count";
			this.btCount.Click += new System.EventHandler(this.btCount_Click);
			// 
			// groupFileType
			// 
			this.groupFileType.Font = new System.Drawing.Font("Tahoma", 9F);
			this.groupFileType.Location = new System.Drawing.Point(1, 80);
			this.groupFileType.Name = "groupFileType";
			this.groupFileType.Size = new System.Drawing.Size(590, 80);
			this.groupFileType.TabIndex = 16;
			this.groupFileType.TabStop = false;
			this.groupFileType.Text = "File Type (Dynamic)";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(352, 22);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 16);
			this.label1.TabIndex = 2;
			this.label1.Text = "View in";
			// 
			// cbText
			// 
			this.cbText.Checked = true;
			this.cbText.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbText.Location = new System.Drawing.Point(408, 22);
			this.cbText.Name = "cbText";
			this.cbText.Size = new System.Drawing.Size(52, 16);
			this.cbText.TabIndex = 3;
			this.cbText.Text = "Text";
			// 
			// cbTable
			// 
			this.cbTable.Checked = true;
			this.cbTable.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbTable.Location = new System.Drawing.Point(464, 22);
			this.cbTable.Name = "cbTable";
			this.cbTable.Size = new System.Drawing.Size(56, 16);
			this.cbTable.TabIndex = 4;
			this.cbTable.Text = "Table";
			// 
			// toolTip1
			// 
			this.toolTip1.AutomaticDelay = 100;
			this.toolTip1.AutoPopDelay = 5000;
			this.toolTip1.InitialDelay = 100;
			this.toolTip1.ReshowDelay = 20;
			// 
			// Form1
			// 
			this.AllowDrop = true;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(592, 353);
			this.Controls.Add(this.btFileSelect);
			this.Controls.Add(this.tbFileFolderPath);
			this.Controls.Add(this.btFolderSelect);
			this.Controls.Add(this.groupTop);
			this.Controls.Add(this.groupFileType);
			this.Controls.Add(this.toolBar1);
			this.IsMdiContainer = true;
			this.Menu = this.mainMenu1;
			this.MinimumSize = new System.Drawing.Size(360, 200);
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Code Count";
			this.SizeChanged += new System.EventHandler(this.Form1_SizeChanged);
			this.groupTop.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion


		// 应用程序的主入口点。
		[STAThread]
		static void Main() 
		{
			// The constructor stores this form as the static instance, so Instance and ThisExit
			// reach the running window.
			Application.Run(new Form1());
		}

		#region 窗口的一些事件


		/// <summary>
		/// Both handlers only forward; the menu and the buttons share the same worker methods
		/// below.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			ShowAbout();
		}
		
		private void btConfig_Click(object sender, System.EventArgs e)
		{
			LoadConfig();
		}

		private void btSelect_Click(object sender, System.EventArgs e)
		{
			FolderSelect();
		}

		private void btFileSelect_Click(object sender, System.EventArgs e)
		{
			FileSelect();
		}

		private void btCount_Click(object sender, System.EventArgs e)
		{
			StartCount();
		}
		#endregion
		#region Menu菜单打开
		private void menuAbout_Click(object sender, System.EventArgs e)
		{
			ShowAbout();
		}
		private void menuConfigUse_Click(object sender, System.EventArgs e)
		{
			LoadConfig();
		}

		private void menuCodeCount_Click(object sender, System.EventArgs e)
		{
			StartCount();
		}

		private void menuFileSelect_Click(object sender, System.EventArgs e)
		{
			FileSelect();
		}

		private void menuDirSelect_Click(object sender, System.EventArgs e)
		{
			FolderSelect();
		}

		private void menuExit_Click(object sender, System.EventArgs e)
		{
			ThisExit();
		}
		#endregion
		#region 一些主要方法
		/// <summary>
		/// 显示窗口
		/// </summary>
		private void ShowAbout()
		{
			// Collects the display strings for the about dialog; none of them affect counting.
			string messageTitle = "About This";
			string copyRight = "Copyright (C) 2004 - 2005. All Rights Reserved. Sam Rowe";
			string version = "Version: 1.2 (1.2.0)";
			string createTime = "2005-03-31 14:18";
			string authorInfo = "Author: Sam Rowe       Mail: sam.rowe@mail.example";
			string otherInfoTitle = "Update Information";
			string otherInfoContent = "";
			otherInfoContent+="--- Update by Sam Rowe @ 2005-04-15 ---";
			otherInfoContent+="\r\nVersion 1.2.0";
			otherInfoContent+="\r\n版本号未变，修正一个选择文件类型不存在的bug\r\n\r\n";
			otherInfoContent+="--- Update by Sam Rowe @ 2005-04-01 ---";
			otherInfoContent+="\r\nVersion 1.2.0";
			otherInfoContent+="\r\n修正了几处bug";
			otherInfoContent+="\r\n增加菜单，方便进行操作";
			otherInfoContent+="\r\n采用子父窗口的形式进行显示";
			otherInfoContent+="\r\n主窗口动态根据内容改变布局";
			otherInfoContent+="\r\n改变字体，看上去更美观一点";
			otherInfoContent+="\r\n可在最初选择以什么方式查看结果";
			otherInfoContent+="\r\n愚人节快乐\r\n\r\n";
			otherInfoContent+="--- Update by Sam Rowe @ 2005-03-07 ---";
			otherInfoContent+="\r\nVersion 1.1.2";
			otherInfoContent+="\r\n支持动态维护Bug信息配置";
			otherInfoContent+="\r\n统计结果可输入Bug查看详细结果";
			otherInfoContent+="\r\n可导出为Excel文件保存";
			otherInfoContent+="\r\n\r\n";
			otherInfoContent+="--- Update by Sam Rowe @ 2005-03-04 ---";
			otherInfoContent+="\r\nVersion 1.1.0";
			otherInfoContent+="\r\n支持动态维护文件类型及注释格式";
			otherInfoContent+="\r\n可以对单一文件进行统计";
			otherInfoContent+="\r\n支持文本和表格两种方式查看结果";
			otherInfoContent+="\r\n结果可导出为文本文件\r\n\r\n";
			otherInfoContent+="--- Update by Sam Rowe @ 2005-03-02 ---";
			otherInfoContent+="\r\nVersion 1.0.1";
			otherInfoContent+="\r\n改进了统计结果的显示方式";
			otherInfoContent+="\r\n加上了统计注释和空行";
			otherInfoContent+="\r\n注释和空行只是指cs文件下的，不包括aspx文件";
			otherInfoContent+="\r\njs代码行数包括在aspx文件当中一并统计";
			otherInfoContent+="\r\n\r\n--- Update By Sam Rowe @ 2004-12-22 ---";
			otherInfoContent+="\r\n程序发布1.0.0版";
			// Every property is assigned before SetMessage, and SetMessage is called before the
			// modal ShowDialog.
			ShowMessage sm=new ShowMessage();
			sm.MessageTitle=messageTitle;
			sm.CopyRight=copyRight;
			sm.Version=version;
			sm.CreateTime=createTime;
			sm.AuthorInfo=authorInfo;
			sm.OtherInfoTitle=otherInfoTitle;
			sm.OtherInfoContent=otherInfoContent;
			sm.SubmitText="OK";
			sm.SetMessage();
			sm.ShowDialog();
		}
		private void ThisExit()
		{
			// Disposes the form held by Instance, then ends the message loop.
			Form1.Instance().Dispose(true);
			Application.Exit();
		}
		/// <summary>
		/// 读取文件类型配置文件，生成界面界面
		/// </summary>
		public void LoadFile()
		{
			try
			{
				// Rebuilding the checkboxes keeps each type's checked state by its text, so a resize
				// keeps the user's type selection. The old checkboxes and their fonts are released.
				System.Collections.ArrayList checkedTypes=new System.Collections.ArrayList();
				// The controls are copied out first because Clear empties the collection that the
				// loop must still read.
				Control[] oldTypes=new Control[this.groupFileType.Controls.Count];
				this.groupFileType.Controls.CopyTo(oldTypes,0);
				this.groupFileType.Controls.Clear();
				foreach(CheckBox cbOld in oldTypes)
				{
					if(cbOld.Checked)
						checkedTypes.Add(cbOld.Text);
					Font oldFont=cbOld.Font;
					cbOld.Dispose();
					oldFont.Dispose();
				}
				// On the first call the group holds no checkboxes, so every type starts unchecked.
				DataSet ds=new DataSet();
				ds.ReadXml(xmlFilePath);
				dtFileType=ds.Tables[0].Copy();
				int gWidth=this.groupFileType.Width;
				// Columns per row come from the group width: 590 / 65 gives 9. With 20 types, 20 %
				// 9 = 2, so height is 50 + 2*20 = 90; with 18 types the remainder is 0, so height
				// is 50 + (2-1)*20 = 70. A width under 65 gives zero and a divide-by-zero, caught
				// below.
				int checkCount=gWidth/65;
				if(ds.Tables[0].Rows.Count%checkCount>0)
					this.groupFileType.Height=50+ds.Tables[0].Rows.Count/checkCount*20;
				else
					this.groupFileType.Height=50+(ds.Tables[0].Rows.Count/checkCount-1)*20;
				for(int i=0;i<ds.Tables[0].Rows.Count;i++)
				{
					CheckBox cb=new CheckBox();
					cb.Font=new Font("Tahoma",9);
					cb.Text=ds.Tables[0].Rows[i][0].ToString();
					cb.Checked=checkedTypes.Contains(cb.Text);
					cb.Width=60;
					// Each checkbox sits on a 60-pixel column grid and a 24-pixel row grid; item
					// 10 with 9 columns lands at x = 15 + 1*60 = 75, y = 20 + 1*24 = 44.
					int locx=15+i%checkCount*60;
					int locy=20+i/checkCount*24;
					cb.Location=new Point(locx,locy);
					this.groupFileType.Controls.Add(cb);
				}
			}
			catch(Exception ex)
			{
				// Any failure, such as a missing or unreadable XML file, is reported here; because
				// the old checkboxes were already cleared, the group may then be left empty.
				MessageBox.Show(ex.ToString(),"Alert",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// 计算一个文件夹下的内容，递归
		/// </summary>
		/// <param name="objDir">文件夹对象</param>
		private void GetCount(DirectoryInfo objDir)
		{
			// Subfolders are counted first, so the totals build up from the deepest folders
			// upward; every level adds into the same row per extension.
			DirectoryInfo[] dirList=objDir.GetDirectories();//dir结构不需要，但是dir中的文件需要
			this.allDirCount+=dirList.Length;//找到子文件夹
			foreach(DirectoryInfo subDir in dirList)
				GetCount(subDir);//进一步递归
			for(int i=0;i<this.groupFileType.Controls.Count;i++)
			{
				CheckBox cb=(CheckBox)groupFileType.Controls[i];
				if(cb.Checked)
				{
					DataRow dr;
					// Reuses the row for this extension if an earlier folder created one,
					// otherwise adds a new row whose counters default to "0".
					DataRow[] drExistList=dtResult.Select("ExtFileName = '"+cb.Text+"'");
					if(drExistList.Length>0)
						dr=drExistList[0];
					else
					{
						dr=dtResult.NewRow();
						dtResult.Rows.Add(dr);
					}
					dr["ExtFileName"]=cb.Text;
					DataRow[] drTypeList=dtFileType.Select("ExtName = '"+cb.Text+"'");
					// The config row is found by the checkbox text, which LoadFile took from the
					// same XML table.
					string commentSingle=drTypeList[0]["SignleComment"].ToString();//单行注释
					string commentBlockStart=drTypeList[0]["BlockCommentStart"].ToString();//块注释开始
					string commentBlockEnd=drTypeList[0]["BlockCommentEnd"].ToString();//块注释结束
					int allFileCount=0;
					int allLineCount=0;
					int commentLineCount=0;
					int blankLineCount=0;
					// The "*.ext" pattern is matched by the file system, so with three-letter
					// extensions it can also pick up longer ones (e.g. "*.htm" also matches
					// ".html"); only files whose whole extension is the type are counted.
					FileInfo[] fis=objDir.GetFiles("*."+cb.Text);
					foreach(FileInfo objFile in fis)
						if(string.Compare(objFile.Extension,"."+cb.Text,true)==0)
						{
							allFileCount++;
							FileLineCount(objFile,commentSingle,commentBlockStart,commentBlockEnd,ref allLineCount,ref commentLineCount, ref blankLineCount);
						}
					// All counters are stored as strings, so each is parsed, added to and written
					// back.
					dr["AllFileCount"]=int.Parse(dr["AllFileCount"].ToString())+allFileCount;
					dr["AllLineCount"]=int.Parse(dr["AllLineCount"].ToString())+allLineCount;
					dr["BlankLineCount"]=int.Parse(dr["BlankLineCount"].ToString())+blankLineCount;
					dr["CommentLineCount"]=int.Parse(dr["CommentLineCount"].ToString())+commentLineCount;
					// The code-line count and rate are recomputed from the running totals each
					// time: 100 total, 10 blank and 20 comment lines give 70 code lines and
					// "70.00%". With zero total lines UseRate stays at its default "0".
					dr["UseLineCount"]=int.Parse(dr["AllLineCount"].ToString())-int.Parse(dr["BlankLineCount"].ToString())-int.Parse(dr["CommentLineCount"].ToString());
					if(int.Parse(dr["AllLineCount"].ToString())>0)
						dr["UseRate"]=(decimal.Parse(dr["UseLineCount"].ToString())*100/decimal.Parse(dr["AllLineCount"].ToString())).ToString("n2")+"%";
				}
			}
		}
		/// <summary>
		/// 计算一个文件
		/// </summary>
		/// <param name="objFile">文件对象</param>
		private void GetCount(FileInfo objFile)
		{
			// Only the checked type that matches the file's extension produces a row; a file of an
			// unchecked type leaves the table empty.
			for(int i=0;i<this.groupFileType.Controls.Count;i++)
			{
				CheckBox cb=(CheckBox)groupFileType.Controls[i];
				if(cb.Checked)
				{
					// Extension includes the leading dot, so Substring(1) strips it before
					// comparing. The comparison ignores case, as the folder scan does.
					if(objFile.Extension.Length>0&&string.Compare(objFile.Extension.Substring(1),cb.Text,true)==0)
					{
						DataRow dr;
						DataRow[] drExistList=dtResult.Select("ExtFileName = '"+cb.Text+"'");
						if(drExistList.Length>0)
							dr=drExistList[0];
						else
						{
							dr=dtResult.NewRow();
							dtResult.Rows.Add(dr);
						}
						dr["ExtFileName"]=cb.Text;

						DataRow[] drTypeList=dtFileType.Select("ExtName = '"+cb.Text+"'");
						string commentSingle=drTypeList[0]["SignleComment"].ToString();//单行注释
						string commentBlockStart=drTypeList[0]["BlockCommentStart"].ToString();//块注释开始
						string commentBlockEnd=drTypeList[0]["BlockCommentEnd"].ToString();//块注释结束
						// Starts at one because exactly this file is counted.
						int allFileCount=1;
						int allLineCount=0;
						int commentLineCount=0;
						int blankLineCount=0;
						FileLineCount(objFile,commentSingle,commentBlockStart,commentBlockEnd,ref allLineCount,ref commentLineCount, ref blankLineCount);
						dr["AllFileCount"]=int.Parse(dr["AllFileCount"].ToString())+allFileCount;
						dr["AllLineCount"]=int.Parse(dr["AllLineCount"].ToString())+allLineCount;
						dr["BlankLineCount"]=int.Parse(dr["BlankLineCount"].ToString())+blankLineCount;
						dr["CommentLineCount"]=int.Parse(dr["CommentLineCount"].ToString())+commentLineCount;
						dr["UseLineCount"]=int.Parse(dr["AllLineCount"].ToString())-int.Parse(dr["BlankLineCount"].ToString())-int.Parse(dr["CommentLineCount"].ToString());
						if(int.Parse(dr["AllLineCount"].ToString())>0)
							dr["UseRate"]=(decimal.Parse(dr["UseLineCount"].ToString())*100/decimal.Parse(dr["AllLineCount"].ToString())).ToString("n2")+"%";
					}
				}
			}
		}
		/// <summary>
		/// 计算一个文件内容行数
		/// </summary>
		/// <param name="objFile">文件对象</param>
		/// <param name="singleComment">单行注释</param>
		/// <param name="blockCommentStart">块注释开始</param>
		/// <param name="blockCommentEnd">块注释结束</param>
		/// <param name="allLineCount">该文件总行数</param>
		/// <param name="commentLineCount">该文件注释行数</param>
		/// <param name="blankLineCount">该文件空行数</param>
		private void FileLineCount(FileInfo objFile,string singleComment,string blockCommentStart,string blockCommentEnd, ref int allLineCount, ref int commentLineCount, ref int blankLineCount)
		{
			// Lines are read one by one. Comment markers count only at the very start of a line,
			// so an indented "// x" counts as code.
			StreamReader sr=objFile.OpenText();
			string tempString;
			bool isBlockComment=false;//是否是在块注释之中
			tempString=sr.ReadLine();
			while(tempString!=null)
			{
				allLineCount++;
				// Only a truly empty line is blank; a line of spaces falls through to the comment
				// checks. This test comes first, so empty lines inside a block comment count as
				// blank, not comment.
				if(tempString=="")
					blankLineCount++;
				else
				{
					if(!isBlockComment)
					{
						// A line that starts with both the single-line marker and the block start
						// is counted once, by the block check below.
						if(singleComment.Length>0)
						{
							if(tempString.Length>=singleComment.Length)
							{
								string thisSingleCommentTemp=tempString.Substring(0,singleComment.Length);
								if(thisSingleCommentTemp==singleComment&&!(blockCommentStart.Length>0&&blockCommentEnd.Length>0&&tempString.StartsWith(blockCommentStart,StringComparison.Ordinal)))
									commentLineCount++;
							}
						}
						if(blockCommentStart.Length>0&&blockCommentEnd.Length>0)
						{
							if(tempString.Length>=blockCommentStart.Length)
							{
								string thisBlockCommentStartTemp=tempString.Substring(0,blockCommentStart.Length);
								if(thisBlockCommentStartTemp==blockCommentStart&&tempString.Substring(tempString.Length-blockCommentEnd.Length)==blockCommentEnd)
									commentLineCount++;
								else if(thisBlockCommentStartTemp==blockCommentStart)
								{
									commentLineCount++;
									// A block closed inside the line, with code after it, stays closed.
									isBlockComment=tempString.IndexOf(blockCommentEnd,blockCommentStart.Length,StringComparison.Ordinal)<0;
								}
							}
						}
					}
					else if(isBlockComment)
					{
						commentLineCount++;
						if(tempString.Length>=blockCommentEnd.Length)
						{
							if(tempString.Substring(tempString.Length-blockCommentEnd.Length)==blockCommentEnd)
								isBlockComment=false;
						}
					}
				}
				tempString=sr.ReadLine();
			}
			// Closing releases the file before the next file is opened.
			sr.Close();
		}
		/// <summary>
		/// 初始化每个类型的表格
		/// </summary>
		private void InitCountDataTable()
		{
			this.dtResult=new DataTable();
			this.dtResult.Columns.Add("ExtFileName");
			this.dtResult.Columns.Add("AllFileCount");
			this.dtResult.Columns.Add("AllLineCount");
			this.dtResult.Columns.Add("BlankLineCount");
			this.dtResult.Columns.Add("CommentLineCount");
			this.dtResult.Columns.Add("UseLineCount");
			this.dtResult.Columns.Add("UseRate");
			// These "0" defaults let new rows, including the total row, be parsed before anything
			// is added. UseLineCount has no default and is always written before it is read.
			this.dtResult.Columns["AllFileCount"].DefaultValue="0";
			this.dtResult.Columns["AllLineCount"].DefaultValue="0";
			this.dtResult.Columns["BlankLineCount"].DefaultValue="0";
			this.dtResult.Columns["CommentLineCount"].DefaultValue="0";
			this.dtResult.Columns["UseRate"].DefaultValue="0";
			this.allDirCount=0;
		}
		/// <summary>
		/// 动态加载类型配置
		/// </summary>
		private void LoadConfig()
		{
			// Modal; the checkbox list is rebuilt from the XML only when LoadFile next runs, for
			// example on a resize.
			FileTypeConfig ftc=new FileTypeConfig();
			ftc.ShowDialog();
		}

		/// <summary>
		/// 打开文件夹选择窗口，并显示选择的文件
		/// </summary>
		private void FolderSelect()
		{
			// Cancelling keeps the path box as it is.
			if(folderBrowserDialog1.ShowDialog()==DialogResult.OK&&folderBrowserDialog1.SelectedPath!="")
				this.tbFileFolderPath.Text=this.folderBrowserDialog1.SelectedPath;
		}
		/// <summary>
		/// 打开文件选择窗口，并显示选择的文件
		/// </summary>
		private void FileSelect()
		{
			// Builds an OpenFileDialog filter from the checked types, for example
			// "cs|*.cs|js|*.js"; the separator is added only once a type is already in the filter.
			int fileType=0;
			string fileFilter="";
			for(int i=0;i<this.groupFileType.Controls.Count;i++)
			{
				CheckBox cb=(CheckBox)groupFileType.Controls[i];
				if(cb.Checked)
				{
					if(i>0&&fileType>0)
						fileFilter+="|";
					fileFilter+=cb.Text+"|*."+cb.Text;
					fileType++;
				}
			}
			if(fileType>0)
			{
				this.openFileDialog1.Filter=fileFilter;
				// Cancelling keeps the path box as it is.
				if(this.openFileDialog1.ShowDialog()==DialogResult.OK)
					this.tbFileFolderPath.Text=this.openFileDialog1.FileName;
			}
			else
				MessageBox.Show(msgNoFileType,"Alert",MessageBoxButtons.OK,MessageBoxIcon.Warning);
		}

		/// <summary>
		/// 开始统计
		/// </summary>
		private void StartCount()
		{
			// Clearing the results first means a failed check below leaves an empty table rather
			// than old counts.
			InitCountDataTable();		
			int fileType=0;
			// The cast assumes the group holds only checkboxes, which LoadFile ensures.
			foreach(CheckBox cb in this.groupFileType.Controls)
				if(cb.Checked)
					fileType++;
			// Checks run in order: a view choice, then at least one file type, then a non-empty
			// path that exists.
			if(this.cbText.Checked||this.cbTable.Checked)
			{
				if(fileType>0)
				{
					string folderFilePath=this.tbFileFolderPath.Text.Trim();
					if(folderFilePath.Length>0)
					{
						DirectoryInfo objDir=new DirectoryInfo(folderFilePath);
						FileInfo objFile=new FileInfo(folderFilePath);
						if(objDir.Exists||objFile.Exists)
						{
							// A path that names a directory is scanned as a folder; otherwise it
							// is counted as a single file.
							if(objDir.Exists)
								GetCount(objDir);
							else
								GetCount(objFile);
							// Existing result windows are closed so only the new results are
							// shown.
							foreach(Form objForm in this.MdiChildren)
							{
								objForm.Dispose();
								objForm.Close();
							}
							// The total row is appended before either view receives the table, so
							// both views show it.
							GetTotalInfomation(ref this.dtResult);
							if(this.cbText.Checked)
							{
								ShowResult objShowResult=new ShowResult();
								objShowResult.ShowCountResult(this.dtResult);
								
								objShowResult.MdiParent=this;
								objShowResult.StartPosition=FormStartPosition.CenterParent;
								objShowResult.Show();
							}
							if(this.cbTable.Checked)
							{
								ShowTableResult objShowTableResult=new ShowTableResult();
								objShowTableResult.ShowTableView(this.dtResult);

								objShowTableResult.MdiParent=this;
								objShowTableResult.StartPosition=FormStartPosition.CenterParent;
								objShowTableResult.Show();
							}
							// Tiles the one or two result windows side by side.
							this.LayoutMdi(MdiLayout.TileVertical);
						}
						else
							ShowAlert(msgFileNotExists);
					}
					else
						ShowAlert(msgFileNotExists);
				}
				else
					ShowAlert(msgNoFileType);
			}
			else
				ShowAlert(msgNoViewSelect);
		}

		/// <summary>
		/// 恶补合计信息
		/// </summary>
		public void GetTotalInfomation(ref DataTable dtResult)
		{
			// NewRow gives the total row the "0" defaults, so the sums can start from them.
			DataRow drTotal=dtResult.NewRow();
			drTotal["ExtFileName"]="- Total -";
			// The loop runs before the total row is added, so the total is never summed into
			// itself. With no rows the total stays at zero and UseRate stays at "0".
			foreach(DataRow dr in dtResult.Rows)
			{
				drTotal["AllFileCount"]=int.Parse(drTotal["AllFileCount"].ToString())+int.Parse(dr["AllFileCount"].ToString());
				drTotal["AllLineCount"]=int.Parse(drTotal["AllLineCount"].ToString())+int.Parse(dr["AllLineCount"].ToString());
				drTotal["BlankLineCount"]=int.Parse(drTotal["BlankLineCount"].ToString())+int.Parse(dr["BlankLineCount"].ToString());
				drTotal["CommentLineCount"]=int.Parse(drTotal["CommentLineCount"].ToString())+int.Parse(dr["CommentLineCount"].ToString());
			}
			// As in GetCount, code lines are total minus blank minus comment: 300 total, 40 blank
			// and 60 comment lines give 200 code lines, "66.67%".
			decimal iAllLine=decimal.Parse(drTotal["AllLineCount"].ToString());
			drTotal["UseLineCount"]=int.Parse(drTotal["AllLineCount"].ToString())-int.Parse(drTotal["BlankLineCount"].ToString())-int.Parse(drTotal["CommentLineCount"].ToString());
			if(iAllLine>0)
				drTotal["UseRate"]=(decimal.Parse(drTotal["UseLineCount"].ToString())*100/iAllLine).ToString("n2")+"%";
			dtResult.Rows.Add(drTotal);
		}
		#endregion

		private void Form1_SizeChanged(object sender, System.EventArgs e)
		{
			// Both groups and the path box follow the form width, then LoadFile rebuilds the
			// checkbox grid for that width.
			this.groupTop.Width=this.Width-8;
			this.groupFileType.Width=this.Width-8;
			this.tbFileFolderPath.Width=this.groupTop.Width-20;
			this.groupFileType.Location=new Point(this.groupTop.Location.X,this.groupTop.Height);
			LoadFile();
			// Set after LoadFile because it uses the group height that LoadFile has just
			// recomputed.
			toolBar1.ButtonSize=new Size(this.Width,this.groupFileType.Height+this.groupTop.Height);
		}
		#region 设置工具提示
		private void SetToolTip()
		{
			// The tooltips are attached once, from the constructor.
			this.toolTip1.SetToolTip(this.groupFileType,"文件类型选择，可动态配置注释格式");
			this.toolTip1.SetToolTip(this.btFolderSelect,"选择你要进行统计的文件夹");
			this.toolTip1.SetToolTip(this.btFileSelect,"选择你要进行统计的单一文件");
			this.toolTip1.SetToolTip(this.btCount,"点击开始统计");
			this.toolTip1.SetToolTip(this.cbText,"以文本方式查看统计结果");
			this.toolTip1.SetToolTip(this.cbTable,"以表格方式查看统计结果");
		}
		#endregion

		private void ShowAlert(string alertInfo)
		{
			// Used by StartCount for every failed input check.
			MessageBox.Show(alertInfo,"Alert",MessageBoxButtons.OK,MessageBoxIcon.Warning);
		}





	}
}
