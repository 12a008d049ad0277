/*
 * Each test starts from one count of src/a.cs with both views open, then drives a view's export,
 * bug report or close buttons, answering file dialogs through UiTest.Choose.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace ZallaRo.Selrelia.iCount.Tests
{
	public class ViewTests : UiTest
	{
		public ViewTests()
		{
			Write("src/a.cs", "// head\nusing System;\n\nclass A\n{\n}\n/*\nx\n*/\nint b;\n");
			// a.cs has 4 comment lines (// head and the three-line block), 1 blank and 5 code
			// lines of 10, so 50.00%.
			Count(Work + "/src", "cs");
		}

		[Fact]
		public void TextExportWritesTheBoxWithItsBugReport()
		{
			ShowResult view = TextView();
			string file = Path.Combine(Work, "out.txt");
			Find<TextBox>(view, "tbResult").Text += "\r\n---Bug Reports---";
			var boxes = Modal(() => Find<Button>(view, "btExport").PerformClick(), d => Choose(d, file));
			Assert.Equal(new[] { "Information: File Save Success." }, boxes);
			// The export writes the box text unchanged, including the appended marker.
			Assert.Equal(Find<TextBox>(view, "tbResult").Text, File.ReadAllText(file));
		}

		[Fact]
		public void BugReportsRateEachCheckedLevelAgainstTheTotalLines()
		{
			ShowResult view = TextView();
			TextBox result = Find<TextBox>(view, "tbResult");
			string count = result.Text;
			Find<Button>(view, "btBug").PerformClick();
			GroupBox panel = view.Controls.OfType<GroupBox>().Single();
			Assert.Equal(new[] { "Bug 1", "Bug 2", "Bug 3" }, panel.Controls.OfType<CheckBox>().Select(cb => cb.Text));
			CheckBox level2 = Find<CheckBox>(panel, "2");
			TextBox count2 = (TextBox)panel.GetNextControl(level2, true);
			level2.Checked = true;
			Assert.True(count2.Enabled);
			Assert.False(((TextBox)panel.GetNextControl(Find<CheckBox>(panel, "1"), true)).Enabled);

			count2.Text = "3";
			Button report = panel.Controls.OfType<Button>().Single();
			Assert.Single(Modal(() => report.PerformClick()));
			// The rate matches 3 × 500 / 10 counted lines = 150.00.
			Assert.Equal(count + "\r\n\r\n---Bug Reports---\r\nBug Level 2\r\nBug Count 3\r\nBug Base 500 lines\r\nBug Rate 150.00\r\n", result.Text);

			count2.Text = "three";
			// Text that is not a number surfaces as an alert carrying the FormatException.
			Assert.StartsWith("Alert: System.FormatException", Modal(() => report.PerformClick()).Single());

			Find<Button>(view, "btBug").PerformClick();
			// A second btBug click leaves the result box 376 wide.
			Assert.Equal(376, result.Width);
		}

		[Fact]
		public void ExcelExportWritesTabSeparatedRowsInGB2312()
		{
			string file = Path.Combine(Work, "out.xls");
			var boxes = Modal(() => Find<Button>(TableView(), "btExport").PerformClick(), d => Choose(d, file));
			Assert.Equal(new[] { "Information: File Save Success." }, boxes);
			// After splitting on newline, the header cells have a space on each side of each tab,
			// and each data row ends in a tab.
			string[] lines = File.ReadAllText(file, Encoding.GetEncoding("GB2312")).Split('\n');
			Assert.Equal("扩展名 \t 文件个数 \t 代码总计 \t 空白代码 \t 注释代码 \t 有效代码 \t 有效比率 ", lines[0]);
			Assert.Equal("cs\t1\t10\t1\t4\t5\t50.00%\t", lines[1]);
			Assert.Equal("- Total -\t1\t10\t1\t4\t5\t50.00%\t", lines[2]);
		}

		[Fact]
		public void CloseClosesEachView()
		{
			ShowResult text = TextView();
			ShowTableResult table = TableView();
			Find<Button>(text, "btnOK").PerformClick();
			Find<Button>(table, "btClose").PerformClick();
			Assert.True(text.IsDisposed && table.IsDisposed);
			// Each view's own button closes and disposes it, leaving no MDI child.
			Assert.Empty(Main.MdiChildren);
		}
	}
}
