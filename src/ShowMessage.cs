using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZallaRo.Selrelia.iCount
{
	/// <summary>
	/// Summary description for ShowMessage.
	/// </summary>
	public class ShowMessage : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lbCopyRight;
		private System.Windows.Forms.Label lbVersion;
		private System.Windows.Forms.Label lbTime;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lbAuthor;
		private System.Windows.Forms.Label lbOtherInfo;
		private System.Windows.Forms.TextBox tbOtherInfo;
		private System.Windows.Forms.Button btSubmit;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// SetMessage uses these defaults for any property that is never assigned. They differ from
		/// some designer texts (lbTime starts as "1900-1-1", createTime as "1999-1-1"), so calling
		/// SetMessage replaces every text InitializeComponent put on screen.
		/// </summary>
		string messageTitle = "Message";
		string copyright = "CopyRight";
		string version = "Version";
		string createTime = "1999-1-1";
		string authorInfo = "Sam Lee";
		string otherInfoTitle = "Title";
		string otherInfoContent = "Information";
		string submitText = "Submit";
		/// <summary>
		/// The properties are set-only, so a value reaches the screen only on the next SetMessage
		/// call.
		/// </summary>
		public string MessageTitle
		{
			set { messageTitle = value; }
		}
		public string CopyRight
		{
			set { copyright = value; }
		}
		public string Version
		{
			set { version = value; }
		}
		public string CreateTime
		{
			set { createTime = value; }
		}
		public string AuthorInfo
		{
			set { authorInfo = value; }
		}
		public string OtherInfoTitle
		{
			set { otherInfoTitle = value; }
		}
		public string OtherInfoContent
		{
			set { otherInfoContent = value; }
		}
		public string SubmitText
		{
			set { submitText = value; }
		}

		public ShowMessage()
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
			this.lbCopyRight = new System.Windows.Forms.Label();
			this.lbVersion = new System.Windows.Forms.Label();
			this.lbTime = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lbAuthor = new System.Windows.Forms.Label();
			this.lbOtherInfo = new System.Windows.Forms.Label();
			this.tbOtherInfo = new System.Windows.Forms.TextBox();
			this.btSubmit = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lbCopyRight
			// 
			this.lbCopyRight.Font = new System.Drawing.Font("Tahoma", 9F);
			this.lbCopyRight.Location = new System.Drawing.Point(16, 8);
			this.lbCopyRight.Name = "lbCopyRight";
			this.lbCopyRight.Size = new System.Drawing.Size(360, 16);
			this.lbCopyRight.TabIndex = 0;
			this.lbCopyRight.Text = "CopyRight";
			// 
			// lbVersion
			// 
			this.lbVersion.Font = new System.Drawing.Font("Tahoma", 9F);
			this.lbVersion.Location = new System.Drawing.Point(16, 32);
			this.lbVersion.Name = "lbVersion";
			this.lbVersion.Size = new System.Drawing.Size(168, 16);
			this.lbVersion.TabIndex = 1;
			this.lbVersion.Text = "Version";
			// 
			// lbTime
			// 
			this.lbTime.Font = new System.Drawing.Font("Tahoma", 9F);
			this.lbTime.Location = new System.Drawing.Point(200, 32);
			this.lbTime.Name = "lbTime";
			this.lbTime.Size = new System.Drawing.Size(176, 16);
			this.lbTime.TabIndex = 2;
			this.lbTime.Text = "1900-1-1";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.lbAuthor});
			this.groupBox1.Location = new System.Drawing.Point(16, 56);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(360, 36);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			// 
			// lbAuthor
			// 
			this.lbAuthor.Location = new System.Drawing.Point(16, 13);
			this.lbAuthor.Name = "lbAuthor";
			this.lbAuthor.Size = new System.Drawing.Size(320, 16);
			this.lbAuthor.TabIndex = 0;
			this.lbAuthor.Text = "Author: Sam Lee";
			this.lbAuthor.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lbOtherInfo
			// 
			this.lbOtherInfo.Font = new System.Drawing.Font("Tahoma", 9F);
			this.lbOtherInfo.Location = new System.Drawing.Point(16, 104);
			this.lbOtherInfo.Name = "lbOtherInfo";
			this.lbOtherInfo.Size = new System.Drawing.Size(360, 16);
			this.lbOtherInfo.TabIndex = 4;
			this.lbOtherInfo.Text = "Other Infomation Title";
			// 
			// tbOtherInfo
			// 
			this.tbOtherInfo.BackColor = System.Drawing.Color.White;
			this.tbOtherInfo.ForeColor = System.Drawing.SystemColors.WindowText;
			this.tbOtherInfo.Location = new System.Drawing.Point(16, 120);
			this.tbOtherInfo.Multiline = true;
			this.tbOtherInfo.Name = "tbOtherInfo";
			this.tbOtherInfo.ReadOnly = true;
			this.tbOtherInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbOtherInfo.Size = new System.Drawing.Size(360, 144);
			this.tbOtherInfo.TabIndex = 99;
			this.tbOtherInfo.Text = "Other Infomation";
			// 
			// btSubmit
			// 
			this.btSubmit.Location = new System.Drawing.Point(296, 272);
			this.btSubmit.Name = "btSubmit";
			this.btSubmit.TabIndex = 1;
			this.btSubmit.Text = "Submit";
			this.btSubmit.Click += new System.EventHandler(this.btSubmit_Click);
			// 
			// ShowMessage
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(392, 303);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btSubmit,
																		  this.tbOtherInfo,
																		  this.lbOtherInfo,
																		  this.groupBox1,
																		  this.lbTime,
																		  this.lbVersion,
																		  this.lbCopyRight});
			this.Font = new System.Drawing.Font("Tahoma", 9F);
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(400, 330);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(400, 330);
			this.Name = "ShowMessage";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Show Message";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Writes all eight stored strings into the caption, labels, text box and button in one
		/// pass. Call it after the setters and before the form is shown.
		/// </summary>
		public void SetMessage()
		{
			this.Text	= messageTitle;
			this.lbCopyRight.Text = copyright;
			this.lbVersion.Text = version;
			this.lbTime.Text =createTime;
			this.lbAuthor.Text = authorInfo;
			this.lbOtherInfo.Text = otherInfoTitle;
			this.tbOtherInfo.Text = otherInfoContent;
			this.btSubmit.Text = submitText;
		}

		private void btSubmit_Click(object sender, System.EventArgs e)
		{
			// Close is followed by Dispose, so the instance cannot be shown again after Submit.
			this.Close();
			this.Dispose();
		}


	}
}
