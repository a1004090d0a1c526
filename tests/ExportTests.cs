/*
 * Runs Export.GridExport against a live Excel instance through interop. It writes into a worksheet
 * the caller supplies, into a new workbook it shows itself, with and without a ProgressBar, and it
 * must refuse a missing grid or worksheet. Grids come from Report.Build or are assembled by hand
 * from fixed and dynamic column groups. The merged header cells are checked in the captured
 * console text, where each line gives a cell, its merge range and its text.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using GarveVik.Shared;
using GarveVik.Windows.Forms;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace GarveVik.Finance.Shared.Tests
{
	/// <summary>
	/// Export of a grid to Excel.
	/// </summary>
	public class ExportTests
	{
		/// <summary>
		/// The values fill every span's items in span order and then item order, so their count
		/// must match the fields the node has.
		/// </summary>
		private static Node AddRow(NodeCollection nodes, string text, params object[] values)
		{
			Node node	= new Node();
			node.Text	= text;
			nodes.Add(node);
			int k		= 0;
			for (int j = 0; j < node.Spans.Count; j ++)
				for (int i = 0; i < node.Spans[j].Count; i ++)
					node.Spans[j][i].Value = values[k ++];
			return node;
		}

		/// <summary>
		/// The two-level header with a title and two rows, as the example program makes it.
		/// </summary>
		private static Grid TwoRows()
		{
			// The grid has the title row and no tree column.
			Grid grid = Report.Build(true, false);
			// The node text is empty, and the values are the item, the beginning amount and the
			// ending amount.
			AddRow(grid.View.NodesAll, "", "货币资金", 1200.50m, 0m);
			AddRow(grid.View.NodesAll, "", "固定资产", 3000m, 2800m);
			return grid;
		}

		private static Excel.Worksheet NewSheet(Excel.Application excel)
		{
			// Missing.Value fills the optional template argument, and worksheets are numbered from
			// 1.
			return (Excel.Worksheet) excel.Workbooks.Add(Missing.Value).Worksheets[1];
		}

		private static object Value(Excel.Worksheet sheet, int row, int column)
		{
			// Value2 returns the raw cell value, without Excel's currency or date conversion.
			return ((Excel.Range) sheet.Cells[row, column]).Value2;
		}

		[Fact]
		public void GridExportWritesTheGridIntoTheCallersWorksheet()
		{
			Excel.Application excel	= new Excel.ApplicationClass();
			Excel.Worksheet sheet	= NewSheet(excel);
			Assert.True(Export.GridExport(TwoRows(), true, false, sheet, true));
			// With the title, the header uses rows 2 to 4 and the body starts at row 5. Column A
			// holds the running number, and the items start at column B.
			Assert.Equal("资产变动表", Value(sheet, 2, 2));
			Assert.Equal("序号", Value(sheet, 3, 1));
			Assert.Equal("金额", Value(sheet, 3, 3));
			Assert.Equal("期末数", Value(sheet, 4, 4));
			Assert.Equal(1, Value(sheet, 5, 1));
			Assert.Equal("货币资金", Value(sheet, 5, 2));
			// Amounts arrive as text that keeps their scale, as in 1200.50. The zero ending amount
			// is blank because zeros are not kept.
			Assert.Equal("1200.50", Value(sheet, 5, 3));
			Assert.Equal("", Value(sheet, 5, 4));
			Assert.Equal(2, Value(sheet, 6, 1));
			Assert.Equal("2800", Value(sheet, 6, 4));
			using (ConsoleCapture capture = new ConsoleCapture())
			{
				// Making the application visible is what produces the captured listing of merged
				// cells checked below.
				excel.Visible = true;
				Assert.Contains("B2 [B2:D2] 资产变动表", capture.Text);
				Assert.Contains("A3 [A3:A4] 序号", capture.Text);
				Assert.Contains("B3 [B3:B4] 项目", capture.Text);
				Assert.Contains("C3 [C3:D3] 金额", capture.Text);
			}
		}

		[Fact]
		public void GridExportRefusesAMissingGridOrWorksheet()
		{
			using (ModalWindow window = new ModalWindow(null))
				Assert.False(Export.GridExport(null, true, false, NewSheet(new Excel.ApplicationClass()), true));
			using (ModalWindow window = new ModalWindow(null))
				Assert.False(Export.GridExport(TwoRows(), true, false, null, true));
			using (ModalWindow window = new ModalWindow(null))
				Assert.False(Export.GridExport(null, true, false));
		}

		private static void AddGroup(ColumnHeaderCollection headers, string name, int fieldCount)
		{
			GarveVik.Windows.Forms.ColumnHeader header = new GarveVik.Windows.Forms.ColumnHeader();
			for (int i = 0; i < fieldCount; i ++)
			{
				ColumnHeaderField field	= new ColumnHeaderField();
				field.Text				= name + i;
				header.Fields.Add(field);
			}
			headers.Add(header);
		}

		private static void AddCaption(Grid grid, CellMatrix matrix, GarveVik.Windows.Forms.ColumnHeader header, string text, int left, int right)
		{
			Cell cell	= matrix.NewCell();
			cell.Text	= text;
			// The caption covers the fields from left to right on the first row-header field.
			cell.Range.SetCellRange(header.Fields[left], header.Fields[right], grid.Header.RowHeaderFields[0], grid.Header.RowHeaderFields[0]);
			matrix.Cells.Add(cell);
		}

		[Fact]
		public void GridExportPlacesFixedAndDynamicGroupsSideBySide()
		{
			Grid grid = new Grid();
			AddGroup(grid.Header.FixedColumnHeaders, "a", 2);
			AddGroup(grid.Header.FixedColumnHeaders, "b", 3);
			AddGroup(grid.Header.DynamicColumnHeaders, "c", 2);
			AddGroup(grid.Header.DynamicColumnHeaders, "d", 1);
			grid.Header.IndexColumnHeader.Fields.Add(new ColumnHeaderField());
			grid.Header.RowHeaderFields.Add(new RowHeaderField());
			// Group b's caption covers its fields 1 and 2, c's covers both its fields, and d's
			// covers its single field.
			AddCaption(grid, grid.Header.FixedCellMatrixes[1], grid.Header.FixedColumnHeaders[1], "乙", 1, 2);
			AddCaption(grid, grid.Header.DynamicCellMatrixes[0], grid.Header.DynamicColumnHeaders[0], "丙", 0, 1);
			AddCaption(grid, grid.Header.DynamicCellMatrixes[1], grid.Header.DynamicColumnHeaders[1], "丁", 0, 0);
			// The eight values follow the field order of a and b, then c and d.
			AddRow(grid.View.NodesAll, "", "A0", "A1", "B0", "B1", "B2", "C0", "C1", "D0");
			Excel.Worksheet sheet = NewSheet(new Excel.ApplicationClass());
			Assert.True(Export.GridExport(grid, false, false, sheet, true));
			string captions = "", headers = "", values = "";
			// Without the index column, the test reads the grid's eight fields from columns 2 to
			// 9.
			for (int c = 2; c <= 9; c ++)
			{
				captions	+= Value(sheet, 1, c) + ";";
				headers		+= Value(sheet, 2, c) + ";";
				values		+= Value(sheet, 3, c) + ";";
			}
			// Fixed groups come first and dynamic groups follow, side by side. Row 1 holds the
			// field texts, and row 2 holds each caption in the column of its leftmost field.
			Assert.Equal("a0;a1;b0;b1;b2;c0;c1;d0;", captions);
			Assert.Equal(";;;乙;;丙;;丁;", headers);
			Assert.Equal("A0;A1;B0;B1;B2;C0;C1;D0;", values);
		}

		private static void AddTypedField(Grid grid, DataTypeEnum dataType, FormatTypeEnum formatType)
		{
			ColumnHeaderField field	= new ColumnHeaderField();
			field.DataType			= dataType;
			field.FormatType		= formatType;
			grid.Header.DynamicColumnHeaders[0].Fields.Add(field);
		}

		[Fact]
		public void GridExportBlanksZerosUnlessAskedAndFormatsCurrencyAndText()
		{
			Grid grid = new Grid();
			grid.Header.DynamicColumnHeaders.Add(new GarveVik.Windows.Forms.ColumnHeader());
			AddTypedField(grid, DataTypeEnum.NUMERIC, FormatTypeEnum.NoFormat);
			AddTypedField(grid, DataTypeEnum.INTEGER, FormatTypeEnum.NoFormat);
			AddTypedField(grid, DataTypeEnum.STRING, FormatTypeEnum.NoFormat);
			AddTypedField(grid, DataTypeEnum.NUMERIC, FormatTypeEnum.CURRENCY);
			AddTypedField(grid, DataTypeEnum.NUMERIC, FormatTypeEnum.CURRENCY);
			AddTypedField(grid, DataTypeEnum.STRING, FormatTypeEnum.TEXT);
			AddTypedField(grid, DataTypeEnum.STRING, FormatTypeEnum.NoFormat);
			AddRow(grid.View.NodesAll, "", 0m, 0, "0", 1234.5m, 0m, "007", null);
			// Without the zero flag, the numeric, integer and currency zeros become blank, while
			// the string "0" is kept. Currency gets a thousands separator and two places, TEXT
			// adds a leading apostrophe so 007 keeps its zeros, and null stays empty in both
			// cases.
			string[] expected = {";;0;1,234.50;;'007;;", "0;0;0;1,234.50;0.00;'007;;"};
			for (int zero = 0; zero < 2; zero ++)
			{
				Excel.Worksheet sheet = NewSheet(new Excel.ApplicationClass());
				Assert.True(Export.GridExport(grid, false, zero == 1, sheet, true));
				string values = "";
				for (int c = 1; c <= 7; c ++)
					values += Value(sheet, 2, c) + ";";
				Assert.Equal(expected[zero], values);
			}
		}

		[Fact]
		public void GridExportNumbersBodyRowsIndentsTheTreeAndSkipsHiddenRows()
		{
			// The grid has no title and has a tree column, so the body starts at row 4 and amounts
			// sit in column 4.
			Grid grid	= Report.Build(false, true);
			Node parent	= AddRow(grid.View.NodesAll, "资产", 1m, 2m);
			Node child	= AddRow(grid.View.NodesAll, "货币资金", 1m, 2m);
			parent.Nodes.Add(child);
			AddRow(grid.View.NodesAll, "折叠", 1m, 2m).Expanded = true;
			grid.View.NodesAll[2].Hide	= true;
			AddRow(grid.View.NodesAll, "隐藏", 1m, 2m).Hide = true;
			AddRow(grid.View.FooterNodes, "小计", 1m, 2m).Hide = true;
			AddRow(grid.View.FooterNodes, "合计", 3m, 6m);
			Excel.Worksheet sheet		= NewSheet(new Excel.ApplicationClass());
			Assert.True(Export.GridExport(grid, true, false, sheet, true));
			string rows = "";
			for (int r = 4; r <= 8; r ++)
				rows += Value(sheet, r, 1) + "|" + Value(sheet, r, 2) + "|" + Value(sheet, r, 4) + ";";
			// The expected rows are the numbered body rows, where the child's text is indented by
			// two spaces, then the shown footer total with no number, then an empty row 8.
			Assert.Equal("1|资产|2;2|  货币资金|2;3|隐藏|2;|合计|6;||;", rows);
		}

		[Fact]
		public void GridExportShowsANewWorkbookAndFillsTheProgressBar()
		{
			using (ConsoleCapture capture = new ConsoleCapture())
			{
				Assert.True(Export.GridExport(TwoRows(), true, false));
				// The new workbook's name, Book1, comes first in the captured output.
				Assert.StartsWith("Book1", capture.Text);
				Assert.Contains("C3 [C3:D3] 金额", capture.Text);
				// C6 is the second body row's beginning amount.
				Assert.Contains("C6 3000", capture.Text);
			}
			ProgressBar bar = new ProgressBar();
			using (ConsoleCapture capture = new ConsoleCapture())
			{
				Assert.True(Export.GridExport(TwoRows(), true, false, bar));
				Assert.Contains("A3 [A3:A4] 序号", capture.Text);
				Assert.Contains("B6 固定资产", capture.Text);
				// A null progress bar is accepted.
				Assert.True(Export.GridExport(TwoRows(), true, false, null));
			}
			Assert.Equal(2 + 1 + 3, bar.Maximum);
			// The bar ends full, with Value equal to a Maximum of 6.
			Assert.Equal(bar.Maximum, bar.Value);
		}
	}
}
