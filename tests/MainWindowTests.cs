/*
 * Checks how the main window reacts to its menus, buttons and resizing, answering each modal form
 * through UiTest.Modal. One test runs the program's own Main on a second thread and exits it from
 * the menu.
 */
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ZallaRo.Selrelia.iCount.Tests
{
	public class MainWindowTests : UiTest
	{
		[Fact]
		public void StartShowsOneCheckboxPerFileType()
		{
			Assert.Equal("Code Count", Main.Text);
			Assert.Equal(new[] { "cs", "aspx", "js" }, Types().Select(cb => cb.Text));
		}

		[Fact]
		public void ResizeLaysTheTypesOutForTheNewWidth()
		{
			string types = string.Concat(new[] { "a", "b", "c", "d", "e", "f" }.Select(t => "<FileType><ExtName>" + t + "</ExtName></FileType>"));
			File.WriteAllText(FileTypePath, "<FileTypeData>" + types + "</FileTypeData>");
			// Setting Width lays the six types out again. At 900 the sixth box sits on the first
			// row at x 315, y 20; at 360 it wraps to x 15, y 44 and the group grows from 50 to 70
			// high, while checked boxes keep their state.
			Main.Width = 900;
			Assert.Equal(50, Find<GroupBox>(Main, "groupFileType").Height);
			Assert.Equal(new Point(315, 20), Types()[5].Location);
			Check("b", "f");

			Main.Width = 360;
			Assert.Equal(70, Find<GroupBox>(Main, "groupFileType").Height);
			Assert.Equal(new Point(15, 44), Types()[5].Location);
			Assert.Equal(new[] { "b", "f" }, Types().Where(cb => cb.Checked).Select(cb => cb.Text));
		}

		[Fact]
		public void FolderSelectPutsTheChosenFolderInThePathBox()
		{
			Field<FolderBrowserDialog>(Main, "folderBrowserDialog1").SelectedPath = Work;
			Modal(() => Menu(0, 1).PerformClick(), d => All(d).OfType<Button>().First(b => b.Text == "OK").PerformClick());
			Assert.Equal(Work, Find<TextBox>(Main, "tbFileFolderPath").Text);
		}

		[Fact]
		public void FileSelectFiltersByTheCheckedTypesAndNeedsOne()
		{
			string file = Write("a.js", "x\n");
			Check("cs", "js");
			Modal(() => Find<Button>(Main, "btFileSelect").PerformClick(), d => Choose(d, file));
			// The filter pairs each checked type with its *.ext pattern, joined by |.
			Assert.Equal("cs|*.cs|js|*.js", Field<OpenFileDialog>(Main, "openFileDialog1").Filter);
			Assert.Equal(file, Find<TextBox>(Main, "tbFileFolderPath").Text);

			Check();
			// With no type checked, the same choice from the menu only raises the no-type alert.
			var boxes = Modal(() => Menu(0, 0).PerformClick());
			Assert.Equal(new[] { "Alert: " + Field<string>(Main, "msgNoFileType") }, boxes);
		}

		[Fact]
		public void AboutShowsTheVersionAndOkGivesTheWindowBack()
		{
			string version = null;
			Modal(() => Menu(3, 0).PerformClick(), d =>
			{
				version = Find<Label>(d, "lbVersion").Text;
				Find<Button>(d, "btSubmit").PerformClick();
			});
			Assert.Equal("Version: 1.2 (1.2.0)", version);
			// Closing the about form must leave Main enabled and no ShowMessage form open.
			Assert.True(Main.Enabled);
			Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is ShowMessage);
		}

		[Fact]
		public void ConfigSavesBothFilesAndCloseReloadsTheTypes()
		{
			var boxes = Modal(() => Menu(2, 0).PerformClick(), d =>
			{
				DataTable types = (DataTable)Find<DataGrid>(d, "dgFileType").DataSource;
				types.Rows.Add("py", "#", "", "");
				Find<Button>(d, "btSave").PerformClick();
				Find<Button>(d, "btClose").PerformClick();
			});
			Assert.Equal(new[] { "Information: Save Success" }, boxes);
			var saved = new DataSet();
			saved.ReadXml(FileTypePath);
			Assert.Equal("#", saved.Tables[0].Select("ExtName = 'py'")[0]["SignleComment"]);
			// Closing the config form rebuilds the type boxes, now including py.
			Assert.Equal(new[] { "cs", "aspx", "js", "py" }, Types().Select(cb => cb.Text));
			Assert.True(Main.Enabled);
		}

		[Fact]
		public void ConfigWritesAnEmptyTypeRowWhereNoFileTypeXmlExists()
		{
			File.Delete(FileTypePath);
			DataTable types = null;
			// Only Close is clicked, yet the config form has one row with an empty ExtName and
			// FileType.xml exists again.
			Modal(() => Menu(2, 0).PerformClick(), d =>
			{
				types = (DataTable)Find<DataGrid>(d, "dgFileType").DataSource;
				Find<Button>(d, "btClose").PerformClick();
			});
			Assert.Equal("", types.Rows.Cast<DataRow>().Single()["ExtName"]);
			Assert.True(File.Exists(FileTypePath));
		}

		[Fact]
		public void ExitEndsTheProgramThatMainStarted()
		{
			// Application.Exit posts a quit to the loop of Main's thread, so Main gets one of its own.
			var thread = new Thread(() => typeof(Form1).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null));
			thread.Start();
			Form1 main = Main;
			// Polls up to 100 times, 100 ms apart, until Form1.Instance returns a visible form
			// other than this test's Main.
			for (int i = 0; i < 100 && (main == Main || !main.Visible); i++)
			{
				Thread.Sleep(100);
				main = Form1.Instance();
			}
			// BeginInvoke runs the third item of the first menu on the new form's own thread; Join
			// then waits up to 20 s for that thread's Main to return.
			main.BeginInvoke((MethodInvoker)(() => main.Menu.MenuItems[0].MenuItems[2].PerformClick()));
			Assert.True(thread.Join(20000));
			Assert.True(main.IsDisposed);
		}
	}
}
