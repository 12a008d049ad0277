/*
 * Drives the Count button through UiTest.Count over small source files and checks the rows that
 * the table view and the text view show; the expected numbers are traced from the file contents at
 * each call.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ZallaRo.Selrelia.iCount.Tests
{
	public class CountTests : UiTest
	{
		/// <summary>
		/// Each cell is turned into text, so counts and rates are compared as the grid shows them,
		/// such as "46.15%".
		/// </summary>
		static string[] Row(DataRow dr)
		{
			return dr.ItemArray.Select(v => v.ToString()).ToArray();
		}

		DataTable Counted()
		{
			return (DataTable)Find<DataGrid>(TableView(), "dataGrid1").DataSource;
		}

		[Fact]
		public void CountWalksTheFolderAndItsSubfoldersIntoBothViews()
		{
			Write("a.cs", "// head\nusing System;\n\nclass A\n{\n}\n");
			Write("sub/b.cs", "/* one line */\nint b;\n");
			Write("sub/deep/c.cs", "/*\nblock\n\n*/\nint c;\n");
			Write("sub/skip.txt", "not counted\n");
			// a.cs gives 1 comment, 1 blank and 4 code lines; b.cs gives 1 comment and 1 code;
			// c.cs gives 3 comment, 1 blank and 1 code, so the empty line inside its block counts
			// as blank. That makes 13 lines, 2 blank, 5 comment and 6 code, and 6 / 13 = 46.15%;
			// skip.txt is ignored.
			Count(Work, "cs", "js");

			DataTable table = Counted();
			Assert.Equal(new[] { "cs", "3", "13", "2", "5", "6", "46.15%" }, Row(table.Rows[0]));
			// A checked type that matches no files still gets a row, with its rate shown as a bare
			// "0".
			Assert.Equal(new[] { "js", "0", "0", "0", "0", "0", "0" }, Row(table.Rows[1]));
			Assert.Equal(new[] { "- Total -", "3", "13", "2", "5", "6", "46.15%" }, Row(table.Rows[2]));
			Assert.Equal(7, Find<DataGrid>(TableView(), "dataGrid1").TableStyles[0].GridColumnStyles.Count);

			string text = Find<TextBox>(TextView(), "tbResult").Text;
			Assert.StartsWith("文件类型 cs\r\n文件个数 3\r\n代码总计 13 lines\r\n空行代码 2 lines\r\n注释代码 5 lines\r\n有效代码 6 lines\r\n有效比率 46.15%\r\n\r\n文件类型 js", text);
			Assert.EndsWith("文件类型 - Total -\r\n文件个数 3\r\n代码总计 13 lines\r\n空行代码 2 lines\r\n注释代码 5 lines\r\n有效代码 6 lines\r\n有效比率 46.15%", text);
		}

		[Fact]
		public void OneFileIsCountedLineByLineByItsTypesMarkers()
		{
			string file = Write("rules.cs", "// single\n  // indented is code\n \n/* opens and closes */\n/* opens\ninside\n\nstill */\ncode(); // trailing\n/* closed */ code();\ncode();\n");
			Count(file, "cs", "js");
			DataTable table = Counted();
			// Counting one file lists only that file's own type and the total, not the other
			// checked type, js.
			Assert.Equal(2, table.Rows.Count);
			Assert.Equal(new[] { "cs", "1", "11", "1", "6", "4", "36.36%" }, Row(table.Rows[0]));

			string page = Write("page.aspx", "<!--\n// not a marker here\n-->\n<p/>\n");
			Count(page, "aspx");
			table = Counted();
			Assert.Equal(new[] { "aspx", "1", "4", "0", "3", "1", "25.00%" }, Row(table.Rows[0]));

			Count(page, "cs");
			table = Counted();
			Assert.Equal(new[] { "- Total -", "0", "0", "0", "0", "0", "0" }, Row(table.Rows.Cast<DataRow>().Single()));

			File.WriteAllText(FileTypePath, "<FileTypeData><FileType><ExtName>lua</ExtName><SignleComment>--</SignleComment><BlockCommentStart>--[[</BlockCommentStart><BlockCommentEnd>]]</BlockCommentEnd></FileType></FileTypeData>");
			// LoadFile rereads the rewritten FileType.xml, and every --[[, ]] and -- line then
			// counts as comment: 4 of 5 lines.
			Main.LoadFile();
			Count(Write("a.lua", "--[[ one line ]]\n--[[ opens\n]]\n-- single\nx = 1\n"), "lua");
			Assert.Equal(new[] { "lua", "1", "5", "0", "4", "1", "20.00%" }, Row(Counted().Rows[0]));
		}

		[Fact]
		public void CountAlertsWithoutAViewATypeOrAnExistingPath()
		{
			Find<CheckBox>(Main, "cbText").Checked = false;
			Find<CheckBox>(Main, "cbTable").Checked = false;
			// The view check comes first, so with both views unchecked the alert shows even though
			// cs is given.
			Assert.Equal(new[] { "Alert: " + Field<string>(Main, "msgNoViewSelect") }, Modal(() => Count(Work, "cs")));

			Find<CheckBox>(Main, "cbText").Checked = true;
			Assert.Equal(new[] { "Alert: " + Field<string>(Main, "msgNoFileType") }, Modal(() => Count(Work)));
			Assert.Equal(new[] { "Alert: " + Field<string>(Main, "msgFileNotExists") }, Modal(() => Count(Work + "/none", "cs")));
			Assert.Empty(Main.MdiChildren);
		}
	}
}
