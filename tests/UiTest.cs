using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZallaRo.Selrelia.iCount.Tests
{
	/// <summary>
	/// Opens the main window as Main does, beside the copies of FileType.xml and BugConfig.xml
	/// that the build puts in StartupPath, and puts both files back afterwards. Modal boxes and
	/// dialogs are answered from a WinForms timer, which ticks inside their modal loops.
	/// </summary>
	public abstract class UiTest : IDisposable
	{
		protected static readonly string FileTypePath = Path.Combine(Application.StartupPath, "FileType.xml");
		static readonly string BugPath = Path.Combine(Application.StartupPath, "BugConfig.xml");
		readonly string fileTypeXml = File.ReadAllText(FileTypePath);
		readonly string bugXml = File.ReadAllText(BugPath);
		protected readonly string Work = Path.Combine(Path.GetTempPath(), "CodeCountTests-" + Guid.NewGuid().ToString("N"));
		protected Form1 Main;

		protected UiTest()
		{
			Directory.CreateDirectory(Work);
			Main = new Form1();
			Main.Show();
		}

		public void Dispose()
		{
			if (!Main.IsDisposed)
				Main.Dispose();
			File.WriteAllText(FileTypePath, fileTypeXml);
			File.WriteAllText(BugPath, bugXml);
			Directory.Delete(Work, true);
		}

		protected static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true)[0];
		}

		protected static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		protected static IEnumerable<Control> All(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				yield return c;
				foreach (Control d in All(c))
					yield return d;
			}
		}

		protected List<CheckBox> Types()
		{
			return Find<GroupBox>(Main, "groupFileType").Controls.Cast<CheckBox>().ToList();
		}

		protected void Check(params string[] types)
		{
			foreach (CheckBox cb in Types())
				cb.Checked = types.Contains(cb.Text);
		}

		protected MenuItem Menu(int top, int item)
		{
			return Main.Menu.MenuItems[top].MenuItems[item];
		}

		protected string Write(string relative, string text)
		{
			string path = Path.Combine(Work, relative);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, text);
			return path;
		}

		/// <summary>Runs act; every message box it opens is closed and returned as "caption: text",
		/// and every other modal form is handed to dialog once, outside the timer's tick; what dialog
		/// throws closes that form and is thrown again once act is done.</summary>
		protected static List<string> Modal(Action act, Action<Form> dialog = null)
		{
			var boxes = new List<string>();
			var seen = new HashSet<Form>();
			Exception failure = null;
			var timer = new Timer { Interval = 100 };
			timer.Tick += (s, e) =>
			{
				Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && !seen.Contains(f));
				if (top == null)
					return;
				seen.Add(top);
				if (top.GetType().Name == "MessageBoxForm")
				{
					boxes.Add(top.Text + ": " + Field<string>(top, "msgbox_text"));
					top.Close();
				}
				else
					top.BeginInvoke((MethodInvoker)(() =>
					{
						try
						{
							dialog(top);
						}
						catch (Exception ex)
						{
							failure = ex;
							top.Close();
						}
					}));
			};
			timer.Start();
			try
			{
				act();
			}
			finally
			{
				timer.Stop();
				timer.Dispose();
			}
			if (failure != null)
				throw failure;
			return boxes;
		}

		/// <summary>Types a path into an open or save file dialog and confirms it, as a user does.</summary>
		protected static void Choose(Form fileDialog, string path)
		{
			All(fileDialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
			All(fileDialog).OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
		}

		protected void Count(string path, params string[] types)
		{
			Check(types);
			Find<TextBox>(Main, "tbFileFolderPath").Text = path;
			Find<Button>(Main, "btCount").PerformClick();
		}

		protected ShowResult TextView()
		{
			return Main.MdiChildren.OfType<ShowResult>().Single();
		}

		protected ShowTableResult TableView()
		{
			return Main.MdiChildren.OfType<ShowTableResult>().Single();
		}
	}
}
