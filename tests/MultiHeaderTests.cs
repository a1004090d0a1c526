/*
 * Tests the multi-level header model. MultiHeader trees sit in a MultiHeaderCollection whose leaf,
 * field-count and level figures follow every change to the children. MultiHeaderBuilder loads
 * headers from XML through Report.Load or from a DataSet, and lays them into a Grid's index, tree
 * and dynamic cell matrices. The last test covers ReadOnlyNodeColletion's handling of indexes out
 * of range. Layouts are compared as the strings Cells builds.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using GarveVik.Shared;
using GarveVik.Windows.Forms;
using Xunit;

namespace GarveVik.Finance.Shared.Tests
{
	/// <summary>
	/// MultiHeader, MultiHeaderCollection, MultiHeaderBuilder and ReadOnlyNodeColletion.
	/// </summary>
	public class MultiHeaderTests
	{
		private static MultiHeader Header(string text, int level)
		{
			MultiHeader header	= new MultiHeader();
			header.Text			= text;
			header.Level		= level;
			return header;
		}

		private static string Texts(MultiHeaderCollection headers)
		{
			// Every text is followed by a semicolon, the last one included.
			string texts = "";
			foreach (MultiHeader header in headers)
				texts += header.Text + ";";
			return texts;
		}

		/// <summary>
		/// Each cell as caption:left-right:top-bottom.
		/// </summary>
		private static string Cells(CellMatrix matrix)
		{
			string cells = "";
			for (int i = 0; i < matrix.Cells.Count; i ++)
			{
				CellRange range	= matrix.Cells[i].Range;
				cells			+= matrix.Cells[i].Text + ":" + range.LeftColumnIndex + "-" + range.RightColumnIndex + ":" + range.TopRowIndex + "-" + range.BottomRowIndex + ";";
			}
			return cells;
		}

		[Fact]
		public void MultiHeaderCollectionKeepsLeafsLevelsAndSiblings()
		{
			MultiHeaderCollection headers	= new MultiHeaderCollection();
			MultiHeader parent				= Header("金额", 1);
			MultiHeader begin				= Header("期初数", 2);
			MultiHeader end					= Header("期末数", 2);
			headers.Add(Header("项目", 1));
			headers.Add(parent);
			// A header with no children counts as a leaf.
			Assert.True(parent.IsLeaf);
			parent.ChildHeaders.Add(begin);
			parent.ChildHeaders.Add(end);
			Assert.False(parent.IsLeaf);
			// FieldCount counts the leaves: the item plus the two children make 3. MaxLevel is the
			// deepest level, which is 2.
			Assert.Equal(3, headers.FieldCount);
			Assert.Equal(2, headers.MaxLevel);
			// Neighbours are found within the same ChildHeaders. begin is first there, end is
			// last, and parent is the last header at the top.
			Assert.Same(end, begin.NextItem());
			Assert.Null(begin.PriorItem());
			Assert.Null(end.NextItem());
			Assert.Null(parent.NextItem());
			// The leaves are listed left to right in tree order, with the parent itself left out.
			Assert.Equal("项目;期初数;期末数;", Texts(headers.Leafs));
			parent.ChildHeaders.RemoveAt(1);
			Assert.False(parent.IsLeaf);
			parent.ChildHeaders.RemoveAt(0);
			Assert.True(parent.IsLeaf);
			// Once both children are removed, parent is a leaf again, so FieldCount falls to 2 and
			// MaxLevel to 1.
			Assert.Equal(2, headers.FieldCount);
			Assert.Equal(1, headers.MaxLevel);
		}

		[Fact]
		public void LoadFromXMLReadsTheHeaderTree()
		{
			MultiHeaderBuilder builder	= Report.Load(Report.TwoLevelHeader);
			Assert.Equal("项目;金额;", Texts(builder.Headers));
			MultiHeader amount			= builder.Headers[1];
			Assert.Equal("期初数;期末数;", Texts(amount.ChildHeaders));
			Assert.False(amount.IsLeaf);
			MultiHeader begin			= amount.ChildHeaders[0];
			// ID, ParentID, Field, Alignment, DataType and Collectible are all taken from the XML
			// row.
			Assert.Equal(3, begin.ID);
			Assert.Equal(2, begin.ParentID);
			Assert.Equal("Begin", begin.Field);
			Assert.Equal(StringAlignment.Far, begin.Alignment);
			Assert.Equal(DataTypeEnum.NUMERIC, begin.DataType);
			Assert.True(begin.Collectible);
			Assert.Equal(90, builder.Headers[0].Width);
			// What a row does not give keeps the MultiHeader default.
			Assert.Equal(120, amount.Width);
			Assert.Equal(StringAlignment.Center, amount.Alignment);
			Assert.Equal(DataTypeEnum.STRING, amount.DataType);
			Assert.False(amount.Collectible);
			Assert.Null(amount.Field);
		}

		[Fact]
		public void LoadFromDataSourceReplacesTheHeadersAndRefusesAnEmptySource()
		{
			MultiHeaderBuilder builder	= Report.Load(Report.TwoLevelHeader);
			DataSet dataSet				= new DataSet();
			// A DataSet with no table is refused, as is a table with no rows. Only a table with
			// rows replaces the headers.
			Assert.False(builder.LoadFromDataSource(dataSet));
			DataTable table				= dataSet.Tables.Add("Header");
			table.Columns.Add("Text");
			Assert.False(builder.LoadFromDataSource(dataSet));
			table.Rows.Add(new object[] {"数量"});
			Assert.True(builder.LoadFromDataSource(dataSet));
			Assert.Equal("数量;", Texts(builder.Headers));
		}

		[Fact]
		public void LoadFromXMLOfAnUnreadableFileShowsTheErrorAndLoadsNothing()
		{
			MultiHeaderBuilder builder = new MultiHeaderBuilder();
			using (ModalWindow window = new ModalWindow(null))
			{
				// A new Guid name gives a file that does not exist.
				Assert.False(builder.LoadFromXML(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml")));
				Assert.Equal("错误", window.Seen.Text);
			}
			// A failed load leaves the builder with no headers.
			Assert.Empty(builder.Headers);
		}

		[Fact]
		public void BuildLaysTheHeadersIntoTheGrid()
		{
			Grid grid = Report.Build(false, false);
			Assert.Single(grid.Header.IndexColumnHeader.Fields);
			// The index column has one field and is 30 wide.
			Assert.Equal(30, grid.Header.IndexColumnHeader.Width);
			Assert.Empty(grid.Header.TreeColumnHeader.Fields);
			Assert.Single(grid.Header.DynamicColumnHeaders);
			// The single dynamic group is as wide as its leaves together: 90 + 120 + 120.
			Assert.Equal(90 + 120 + 120, grid.Header.DynamicColumnHeaders[0].Width);
			Assert.Equal(DataTypeEnum.NUMERIC, grid.Header.DynamicColumnHeaders[0].Fields[1].DataType);
			// Two header levels give two row-header fields, the first of them 50 high.
			Assert.Equal(2, grid.Header.RowHeaderFields.Count);
			Assert.Equal(50, grid.Header.RowHeaderFields[0].Height);
			// The index caption spans both header rows, and so does the item leaf at level 1. The
			// amount header spans its children's columns 1 to 2 on row 0.
			Assert.Equal("序号:0-0:0-1;", Cells(grid.Header.IndexCellMatrix));
			Assert.Equal("项目:0-0:0-1;金额:1-2:0-0;期初数:1-1:1-1;期末数:2-2:1-1;", Cells(grid.Header.DynamicCellMatrixes[0]));
		}

		[Fact]
		public void BuildPutsTheTitleAboveEveryColumn()
		{
			Grid grid	= Report.Build(true, false);
			// The title adds a row on top, so every other cell moves down one row and the index
			// column gets an empty cell in row 0.
			Assert.Equal(3, grid.Header.RowHeaderFields.Count);
			Assert.Equal(":0-0:0-0;序号:0-0:1-2;", Cells(grid.Header.IndexCellMatrix));
			Assert.Equal("资产变动表:0-2:0-0;项目:0-0:1-2;金额:1-2:1-1;期初数:1-1:2-2;期末数:2-2:2-2;", Cells(grid.Header.DynamicCellMatrixes[0]));
			Cell title	= grid.Header.DynamicCellMatrixes[0].Cells[0];
			// The title cell is bold at size 12.
			Assert.Equal(12, title.Format.FontSize);
			Assert.Equal(FontStyle.Bold, title.Format.FontStyle);
		}

		[Fact]
		public void BuildGivesTheFirstLeafToTheTreeColumn()
		{
			Grid grid = Report.Build(false, true);
			// The first leaf moves to the tree column with its width of 90. The dynamic group
			// keeps two fields, whose column indexes start again at 0.
			Assert.Single(grid.Header.TreeColumnHeader.Fields);
			Assert.Equal(90, grid.Header.TreeColumnHeader.Fields[0].Width);
			Assert.Equal(2, grid.Header.DynamicColumnHeaders[0].Fields.Count);
			Assert.Equal("项目:0-0:0-1;", Cells(grid.Header.TreeCellMatrix));
			Assert.Equal("金额:0-1:0-0;期初数:0-0:1-1;期末数:1-1:1-1;", Cells(grid.Header.DynamicCellMatrixes[0]));

			grid = Report.Build(true, true);
			// With both the title and the tree, the tree and index columns each get a blank cell
			// in row 0, and the title spans dynamic columns 0 to 1 only.
			Assert.Equal(":0-0:0-0;项目:0-0:1-2;", Cells(grid.Header.TreeCellMatrix));
			Assert.Equal(":0-0:0-0;序号:0-0:1-2;", Cells(grid.Header.IndexCellMatrix));
			Assert.Equal("资产变动表:0-1:0-0;金额:0-1:1-1;期初数:0-0:2-2;期末数:1-1:2-2;", Cells(grid.Header.DynamicCellMatrixes[0]));
		}

		[Fact]
		public void BuildLaysAOneLevelHeaderWithoutATitle()
		{
			// Both headers are at level 1 and take their columns from StartCol and EndCol, so the
			// grid gets a single header row.
			MultiHeaderBuilder builder = Report.Load("<Headers><Header><ID>1</ID><Level>1</Level><Text>数量</Text><EndCol>0</EndCol></Header><Header><ID>2</ID><Level>1</Level><Text>金额</Text><StartCol>1</StartCol><EndCol>1</EndCol></Header></Headers>");
			Grid grid			= new Grid();
			builder.Build(grid);
			Assert.Single(grid.Header.RowHeaderFields);
			Assert.Equal("序号:0-0:0-0;", Cells(grid.Header.IndexCellMatrix));
			Assert.Equal("数量:0-0:0-0;金额:1-1:0-0;", Cells(grid.Header.DynamicCellMatrixes[0]));
			// With ShowIndex off, the index column gets neither fields nor cells.
			builder.ShowIndex	= false;
			grid				= new Grid();
			builder.Build(grid);
			Assert.Empty(grid.Header.IndexColumnHeader.Fields);
			Assert.Empty(grid.Header.IndexCellMatrix.Cells);
		}

		[Fact]
		public void ReadOnlyNodeColletionIgnoresIndexesOutOfRange()
		{
			ReadOnlyNodeColletion nodes	= new ReadOnlyNodeColletion();
			Node first					= new Node();
			Node second					= new Node();
			nodes.Add(second);
			// Inserting at 0 puts first before second.
			nodes.Insert(0, first);
			Assert.Same(first, nodes[0]);
			// Reads out of range give null and throw nothing.
			Assert.Null(nodes[2]);
			Assert.Null(nodes[-1]);
			// A set or RemoveAt out of range is ignored, and the count stays 2.
			nodes[2]					= new Node();
			nodes.RemoveAt(2);
			nodes.RemoveAt(-1);
			Assert.Equal(2, nodes.Count);
			// first now stands at both positions. Remove takes one of them out, which leaves a
			// single entry for RemoveAt(0) to clear.
			nodes[1]					= first;
			nodes.Remove(first);
			Assert.Same(first, nodes[0]);
			nodes.RemoveAt(0);
			Assert.Empty(nodes);
		}
	}
}
