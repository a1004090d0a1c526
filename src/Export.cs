/*
 * Copies a tree grid control into an Excel worksheet through Office interop. The output is a row
 * of column captions, then the grid's header cell matrices as merged blocks beneath it, then one
 * row for each exported node. Three public GridExport overloads repeat the same layout steps: one
 * fills a worksheet the caller supplies, and the other two start Excel, add a workbook, fill its
 * first sheet and show the application, one of them also advancing a progress bar. Column
 * positions come from adding up the field counts of the index, tree, fixed and dynamic column
 * headers in that order. Row positions come from a running rowCount that grows past the caption
 * row and the row header fields. Two private helpers write a single caption field or a single
 * header matrix cell, converting grid pixel sizes into Excel units with the class constants.
 */
using System;
using System.Reflection;
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Excel=Microsoft.Office.Interop.Excel;
using GarveVik.Windows.Forms;
using GarveVik.Shared;

namespace GarveVik.Finance.Shared
{
	/// <summary>
	/// Holds no instance state; all export work goes through the static members, so the public
	/// constructor only gives an empty instance.
	/// </summary>
	public class Export
	{
		#region 增值出口

		//缺省乘子为

		//英寸->象素: 96
		//英寸->厘米: 2.54
		//磅->象素  : 0.75
		//厘米->象素: 37.8
		//TIP:行高是象素单位，EXCEL需要的是磅单位,比如20象素的行高其实是15

		//乘子记录器
		private const double Ex_Mul_Pixel_H=1.3333333333333333;//行高乘子
		/// <summary>
		/// Grid pixel widths are divided by 8.5 to get Excel column width units, so an 85-pixel
		/// field becomes width 10; the row divisor above turns a 20-pixel row into 15 points.
		/// </summary>
		private const double Ex_Mul_Pixel_W=8.5;//列宽乘子
		#endregion
		public Export()
		{
		}

		/// <summary>
		/// Fills objSheet, which the caller must already have created, and leaves saving, showing
		/// or releasing Excel to the caller. Returns false after a message box when grid or
		/// objSheet is null, otherwise true once every caption, matrix cell and node row is
		/// written; interop and conversion exceptions are not caught. exportGridStructure adds
		/// continuous borders to written cells, and exportZero keeps zero values in numeric and
		/// integer columns instead of blanking them.
		/// </summary>
		public static bool GridExport(Grid grid, bool exportGridStructure, bool exportZero, Excel.Worksheet objSheet, bool exportColumnHeader)
		{
			if(grid==null)
			{
				System.Windows.Forms.MessageBox.Show("请设置要导出的Grid！","Export.GridExport(Grid grid,bool exportZero)",MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			if(objSheet==null)
			{
				System.Windows.Forms.MessageBox.Show("ERROR in 工作表 == null","Export.GridExport(Grid grid,bool exportZero)",MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return false;
			}
			// c and r are reused throughout as the current 1-based Excel column and row of each
			// write.
			int c=0;
			int r=0;

			/*为了开发清楚,将索引列表头和树列表头都写进去*/

			/*统一行为:
			 *控制EXCEL的行是从0（水平滚动条的左边界）
			 *从1（树）开始,将列头先写进去
			 *然后单元格是纯数据表从第0行和列开始的,写进去的要注意修正行列号直到不能写为止
			 */
			#region Grid's Header Range
			for(int i = 0; i < grid.Header.IndexColumnHeader.Fields.Count;i++)
			{
				// Every caption field takes the next column of row 1, so captions run index, tree,
				// fixed groups, dynamic groups; with one index field and one tree field the first
				// fixed field lands in column 3.
				c++;
				Excel.Range range=(Excel.Range)objSheet.Cells[1,c];
				range.get_Resize(grid.Header.IndexColumnHeader.Width,grid.Header.IndexColumnHeader.Height);
				// The helper sets this column's width from the field, then writes its caption and
				// alignment.
				ColumnHeaderFieldToExcelRange(grid.Header.IndexColumnHeader.Fields[i],range,exportGridStructure);
			}
			for(int i = 0; i < grid.Header.TreeColumnHeader.Fields.Count;i++)
			{
				c++;
				Excel.Range range=(Excel.Range)objSheet.Cells[1,c];
				range.get_Resize(grid.Header.TreeColumnHeader.Width,grid.Header.TreeColumnHeader.Height);
				ColumnHeaderFieldToExcelRange(grid.Header.TreeColumnHeader.Fields[i],range,exportGridStructure);
			}
			// Fixed and dynamic headers are groups of fields; the column counter keeps running
			// across groups, so each field gets exactly one column whatever group it is in.
			for(int i = 0; i < grid.Header.FixedColumnHeaders.Count;i++)
				for(int j = 0; j < grid.Header.FixedColumnHeaders[i].Fields.Count;j++)
				{
					c++;
					Excel.Range range=(Excel.Range)objSheet.Cells[1,c];
					range.get_Resize(grid.Header.FixedColumnHeaders[i].Width,grid.Header.FixedColumnHeaders[i].Height);
					ColumnHeaderFieldToExcelRange(grid.Header.FixedColumnHeaders[i].Fields[j],range,exportGridStructure);
				}

			for(int i = 0; i < grid.Header.DynamicColumnHeaders.Count;i++)
				for(int j = 0; j < grid.Header.DynamicColumnHeaders[i].Fields.Count;j++)
				{
					c++;
					Excel.Range range=(Excel.Range)objSheet.Cells[1,c];
					range.get_Resize(grid.Header.DynamicColumnHeaders[i].Width,grid.Header.DynamicColumnHeaders[i].Height);
					ColumnHeaderFieldToExcelRange(grid.Header.DynamicColumnHeaders[i].Fields[j],range,exportGridStructure);
				}
			
			//单元格矩阵
			int left,right,top,bottom;
			// columnCount holds how many columns the groups already placed take up, so each later
			// group's matrix is shifted right past them.
			int columnCount=0;
			// Starting at 1 accounts for the caption row, so a matrix cell with TopRowIndex 0
			// lands on sheet row 0+1+1 = 2.
			int rowCount=1;//Index=0-columnHeader的第一行,Total行号＝Index＋TOTAL+1

			for(int i = 0; i < grid.Header.IndexCellMatrix.Cells.Count;i++)
			{
				left=grid.Header.IndexCellMatrix.Cells[i].Range.LeftColumnIndex;
				right=grid.Header.IndexCellMatrix.Cells[i].Range.RightColumnIndex;
				top=grid.Header.IndexCellMatrix.Cells[i].Range.TopRowIndex;
				bottom=grid.Header.IndexCellMatrix.Cells[i].Range.BottomRowIndex;
				// Matrix indices are 0-based inside their own group; adding 1 converts to Excel's
				// 1-based numbering and rowCount moves the block below the caption row.
				r=top+1+rowCount;
				c=left+1;
				Excel.Range range=(Excel.Range)objSheet.Cells[r,c];
				// The block spans bottom-top+1 rows and right-left+1 columns, e.g. rows 0..1 and
				// column 2..2 give a 2-by-1 block, merged before its text is written so the text
				// fills the merged area.
				range=range.get_Resize(bottom-top+1,right-left+1);
				range.Merge(Missing.Value);
				CellToExcelRange(grid.Header.IndexCellMatrix.Cells[i],range);
			}
			columnCount+=grid.Header.IndexColumnHeader.Fields.Count;
			for(int i = 0; i < grid.Header.TreeCellMatrix.Cells.Count;i++)
			{
				left=grid.Header.TreeCellMatrix.Cells[i].Range.LeftColumnIndex;
				right=grid.Header.TreeCellMatrix.Cells[i].Range.RightColumnIndex;
				top=grid.Header.TreeCellMatrix.Cells[i].Range.TopRowIndex;
				bottom=grid.Header.TreeCellMatrix.Cells[i].Range.BottomRowIndex;
				r=top+1+rowCount;
				// Tree matrix columns are shifted right past the index group's field count.
				c=left+1+columnCount;
				Excel.Range range=(Excel.Range)objSheet.Cells[r,c];
				range=range.get_Resize(bottom-top+1,right-left+1);
				range.Merge(Missing.Value);
				CellToExcelRange(grid.Header.TreeCellMatrix.Cells[i],range);
			}
			columnCount+=grid.Header.TreeColumnHeader.Fields.Count;
			for(int i = 0; i < grid.Header.FixedCellMatrixes.Count;i++)
				for(int j = 0; j < grid.Header.FixedCellMatrixes[i].Cells.Count;j++)
				{
					left=grid.Header.FixedCellMatrixes[i].Cells[j].Range.LeftColumnIndex;
					right=grid.Header.FixedCellMatrixes[i].Cells[j].Range.RightColumnIndex;
					top=grid.Header.FixedCellMatrixes[i].Cells[j].Range.TopRowIndex;
					bottom=grid.Header.FixedCellMatrixes[i].Cells[j].Range.BottomRowIndex;
					r=top+1+rowCount;
					c=left+1+columnCount;
					// For the i-th fixed matrix the field counts of fixed groups 0..i-1 are added,
					// e.g. with groups of 2 and 3 fields the second matrix starts two columns
					// further right than the first.
					for(int k=0;k<i;k++)c+=grid.Header.FixedColumnHeaders[k].Fields.Count;
					Excel.Range range=(Excel.Range)objSheet.Cells[r,c];
					range=range.get_Resize(bottom-top+1,right-left+1);
					range.Merge(Missing.Value);
					CellToExcelRange(grid.Header.FixedCellMatrixes[i].Cells[j],range);
				}
			// columnCount grows by all fixed groups only after every fixed matrix is placed, and
			// dynamic matrices then start from that total.
			for(int i=0;i<grid.Header.FixedColumnHeaders.Count;i++)columnCount+=grid.Header.FixedColumnHeaders[i].Fields.Count;

			for(int i = 0; i < grid.Header.DynamicCellMatrixes.Count;i++)
				for(int j = 0; j < grid.Header.DynamicCellMatrixes[i].Cells.Count;j++)
				{
					left=grid.Header.DynamicCellMatrixes[i].Cells[j].Range.LeftColumnIndex;
					right=grid.Header.DynamicCellMatrixes[i].Cells[j].Range.RightColumnIndex;
					top=grid.Header.DynamicCellMatrixes[i].Cells[j].Range.TopRowIndex;
					bottom=grid.Header.DynamicCellMatrixes[i].Cells[j].Range.BottomRowIndex;
					r=top+1+rowCount;
					c=left+1+columnCount;
					// Earlier dynamic groups shift each dynamic matrix the same way fixed groups
					// shift fixed ones.
					for(int k=0;k<i;k++)c+=grid.Header.DynamicColumnHeaders[k].Fields.Count;
					Excel.Range range=(Excel.Range)objSheet.Cells[r,c];
					range=range.get_Resize(bottom-top+1,right-left+1);
					range.Merge(Missing.Value);
					CellToExcelRange(grid.Header.DynamicCellMatrixes[i].Cells[j],range);
				}

			//需要写入的行头样式
			for(int i = 0; i < grid.Header.RowHeaderFields.Count;i++)
			{
				// Row header field i sets the height of the sheet row holding matrix row i,
				// converting pixels to points with the row divisor.
				r=i+1+rowCount;
				Excel.Range range=(Excel.Range)objSheet.Cells[r,1];//纯数据表的第一句
				range.RowHeight=grid.Header.RowHeaderFields[i].Height/Ex_Mul_Pixel_H;
			}
			// From here rowCount is the last header row, so the first node row is rowCount+1; with
			// three row header fields rowCount becomes 4 and nodes start on row 5.
			rowCount+=grid.Header.RowHeaderFields.Count;
			#endregion

			//Grid 真正的纯数据表数据Node,先存储起来

			System.Globalization.CultureInfo myCI = new System.Globalization.CultureInfo("zh-CN", true);
			// Nodes are gathered first so sheet rows are consecutive: a NodesAll entry is skipped
			// only when it is both Expanded and Hide, and every other entry keeps its NodesAll
			// order.
			ReadOnlyNodeColletion items=new ReadOnlyNodeColletion();//结果一级Node的集合
			// topLevelCount counts the NodesAll entries taken, which tells the index column where
			// numbered rows end and footer rows begin.
			int topLevelCount=0;
			for(int i=0;i<grid.View.NodesAll.Count;i++)
			{
				if(grid.View.NodesAll[i].Expanded && grid.View.NodesAll[i].Hide)
				{
					continue;
				}
				items.Add(grid.View.NodesAll[i]);
				topLevelCount++;
			}
			// Footer nodes follow the body rows and are kept only when Hide is false.
			for(int i=0;i<grid.View.FooterNodes.Count;i++)
				if(!grid.View.FooterNodes[i].Hide)
					items.Add(grid.View.FooterNodes[i]);

			#region Grid's Data Range
			for(int i=0;i<items.Count;i++)
			{
				// Item i goes to sheet row i+1+rowCount, and every node row gets the view's single
				// NodeHeight converted to points.
				r=i+1+rowCount;
				Excel.Range range=(Excel.Range)objSheet.Cells[r,1];//纯数据表的第一句
				range.RowHeight=grid.View.NodeHeight/Ex_Mul_Pixel_H;

				if(grid.Header.IndexColumnHeader.Fields.Count>0)
				{
					// Index cells merge across all index fields; body rows are numbered 1, 2, 3 in
					// export order, while footer rows get an empty string.
					c=1;
					range=(Excel.Range)objSheet.Cells[r,c];
					range=range.get_Resize(1,grid.Header.IndexColumnHeader.Fields.Count);
					range.Merge(Missing.Value);
					if(i<topLevelCount)	range.Value2=i+1;
					else  range.Value2=string.Empty;
					range.HorizontalAlignment=Excel.XlHAlign.xlHAlignCenter;
					range.VerticalAlignment =Excel.XlVAlign.xlVAlignCenter;
					if(exportGridStructure)	range.Borders.LineStyle=Excel.XlLineStyle.xlContinuous;
				}

				if(grid.Header.TreeColumnHeader.Fields.Count>0)
				{
					// Tree cells merge across all tree fields and start right after the index
					// columns.
					c=grid.Header.IndexColumnHeader.Fields.Count+1;
					range=(Excel.Range)objSheet.Cells[r,c];
					range=range.get_Resize(1,grid.Header.TreeColumnHeader.Fields.Count);
					range.Merge(Missing.Value);
					// Tree text is indented two spaces per level beyond 1, so a level-3 node gets
					// four leading spaces and a level-1 node none.
					range.Value2=(new string(' ',(items[i].Level-1)*2)+items[i].Text);
					range.HorizontalAlignment=Excel.XlHAlign.xlHAlignLeft;
					range.VerticalAlignment =Excel.XlVAlign.xlVAlignCenter;
					if(exportGridStructure)	range.Borders.LineStyle=Excel.XlLineStyle.xlContinuous;
				}
				
				string val;
				// Spans are grouped: j picks a column header group, fixed groups first and then
				// dynamic ones, and k picks a field within that group.
				for(int j=0;j<items[i].Spans.Count;j++)
					for(int k=0;k<items[i].Spans[j].Count;k++)
					{
						// A null value exports as an empty string and skips every formatting rule
						// below.
						if(items[i].Spans[j][k].Value==null)val=string.Empty;
						else
						{
							// Starts from the plain ToString text; the checks below may replace
							// it. For CURRENCY fields the unboxing cast needs Value to be a boxed
							// decimal, otherwise it throws; with zh-CN the n format gives group
							// separators and two decimals, e.g. 1234567.5 becomes 1,234,567.50.
							val=items[i].Spans[j][k].Value.ToString();

							//判断cell中数据是文本或是数字
							
							//如果是货币格式的，就转成带千分位的数字字符串
							if(items[i].Spans[j][k].ColumnField.FormatType==FormatTypeEnum.CURRENCY)
								val=((decimal)items[i].Spans[j][k].Value).ToString("n",myCI);

							// A leading apostrophe makes Excel keep the entry as text, so a value
							// like 00123 keeps its leading zeros.
							if(items[i].Spans[j][k].ColumnField.FormatType==FormatTypeEnum.TEXT)
								val="'"+items[i].Spans[j][k].Value.ToString();//把数字强制变成文本

							// In NUMERIC and INTEGER columns a value whose text passes IsNumeric
							// and equals zero becomes empty unless exportZero is set; this check
							// runs last, so it also blanks a zero already given currency or text
							// form.
							if(items[i].Spans[j][k].ColumnField.DataType==DataTypeEnum.NUMERIC ||items[i].Spans[j][k].ColumnField.DataType==DataTypeEnum.INTEGER)
							{
								if(Information.IsNumeric(items[i].Spans[j][k].Value.ToString()))
								{
									if(Convert.ToDecimal(items[i].Spans[j][k].Value)==Convert.ToDecimal(0)&&!exportZero)
										val=string.Empty;
								}
							}

						}


						// Column of the span: start after the index and tree columns, then add
						// whole groups before j. With 1 index and 1 tree field, fixed groups of 2
						// and 3 fields, j=2 (the first dynamic group) and k=1, c = 3+2+3+0+1 = 9,
						// the same column its caption got in row 1.
						c=grid.Header.IndexColumnHeader.Fields.Count+grid.Header.TreeColumnHeader.Fields.Count+1;
						if (j < grid.Header.FixedColumnHeaders.Count)
						{
							for (int y = 0; y < j; y++)
								c+=grid.Header.FixedColumnHeaders[y].Fields.Count;
							c+=k;
						}
						else
						{
							for(int i1=0;i1 < grid.Header.FixedColumnHeaders.Count;i1++)c+=grid.Header.FixedColumnHeaders[i1].Fields.Count;
							for(int i1=0;i1 < j-grid.Header.FixedColumnHeaders.Count;i1++)c+=grid.Header.DynamicColumnHeaders[i1].Fields.Count;
							c+=k;
						}
						range=(Excel.Range)objSheet.Cells[r,c];
						range.Value2=val;
						// Horizontal alignment follows the column field: Near maps to left, Center
						// to center, Far to right; any other value leaves Excel's default.
						switch(items[i].Spans[j][k].ColumnField.TextHorizontalAlignment)
						{
							case StringAlignment.Center:
								range.HorizontalAlignment=Excel.XlHAlign.xlHAlignCenter;
								break;
							case StringAlignment.Far:
								range.HorizontalAlignment=Excel.XlHAlign.xlHAlignRight;
								break;
							case StringAlignment.Near:
								range.HorizontalAlignment=Excel.XlHAlign.xlHAlignLeft;
								break;
						}
						range.VerticalAlignment =Excel.XlVAlign.xlVAlignCenter;
						if(exportGridStructure)	range.Borders.LineStyle=Excel.XlLineStyle.xlContinuous;
					}
			}
			#endregion

			// Reaching here means every write finished; the sheet stays with the caller to show or
			// save.
			return true;

		}


		/// <summary>
		/// Starts Excel, adds a workbook and writes the grid into its first worksheet with the same
		/// layout as the worksheet overload, then makes Excel visible so the user sees the result;
		/// nothing is saved. When progressBarExprot is given, its Maximum becomes one step per
		/// node, footer node and caption field, and each caption field and each exported row
		/// advance it by one.
		/// </summary>
		public static bool GridExport(Grid grid, bool exportGridStructure, bool exportZero, System.Windows.Forms.ProgressBar progressBarExprot)
		{
			if(grid==null)
			{
				System.Windows.Forms.MessageBox.Show("请设置要导出的Grid！","Export.GridExport(Grid grid,bool exportZero)",MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			#region 计算ProgressBar进度条最大值
			// progressBarMax stays 0 without a bar, and every later increment tests it first, so a
			// null bar is never touched.
			int progressBarMax=0;
			if(progressBarExprot!=null)
			{
				// Nodes, footer nodes and caption fields each count one step, e.g. 10 nodes, 2
				// footers and 6 caption fields give a maximum of 18.
				progressBarMax=grid.NodesAll.Count+grid.View.FooterNodes.Count
					+grid.Header.IndexColumnHeader.Fields.Count
					+grid.Header.TreeColumnHeader.Fields.Count;
				for(int i = 0; i < grid.Header.FixedColumnHeaders.Count;i++)
					progressBarMax+=grid.Header.FixedColumnHeaders[i].Fields.Count;
				for(int i=0;i < grid.Header.DynamicColumnHeaders.Count;i++)
					progressBarMax+=grid.Header.DynamicColumnHeaders[i].Fields.Count;
			}
			if(progressBarExprot!=null)progressBarExprot.Maximum=progressBarMax;
			#endregion

			// Each call starts its own Excel instance.
			Excel.Application xlApp = new Excel.ApplicationClass();
			if (xlApp == null)
			{
				System.Windows.Forms.MessageBox.Show("EXCEL 无法启动！","Export.GridExport(Grid grid,bool exportZero, ProgressBar progressBarExprot)",MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return false;
			}

			Excel.Workbooks workbooks = xlApp.Workbooks;
			// Missing.Value lets Excel use its default for the new workbook; Worksheets is
			// 1-based, so index 1 is its first sheet.
			Excel.Workbook workbook = workbooks.Add(Missing.Value);
			Excel.Worksheet objSheet = (Excel.Worksheet)workbook.Worksheets[1];

			if(objSheet==null)
			{
				System.Windows.Forms.MessageBox.Show("ERROR in 工作表 == null","Export.GridExport(Grid grid,bool exportZero, ProgressBar progressBarExprot)",MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return false;
			}

			int c=0;
			int r=0;

			#region Grid's Header Range
			for(int i = 0; i < grid.Header.IndexColumnHeader.Fields.Count;i++)
			{
				c++;
				Excel.Range range=(Excel.Range)objSheet.Cells[1,c];
				range.get_Resize(grid.Header.IndexColumnHeader.Width,grid.Header.IndexColumnHeader.Height);
				ColumnHeaderFieldToExcelRange(grid.Header.IndexColumnHeader.Fields[i],range,exportGridStructure);
				// One step per caption field written.
				if(progressBarMax!=0)progressBarExprot.Value+=1;
			}
			for(int i = 0; i < grid.Header.TreeColumnHeader.Fields.Count;i++)
			{
				c++;
				Excel.Range range=(Excel.Range)objSheet.Cells[1,c];
				range.get_Resize(grid.Header.TreeColumnHeader.Width,grid.Header.TreeColumnHeader.Height);
				ColumnHeaderFieldToExcelRange(grid.Header.TreeColumnHeader.Fields[i],range,exportGridStructure);
				if(progressBarMax!=0)progressBarExprot.Value+=1;
			}
			for(int i = 0; i < grid.Header.FixedColumnHeaders.Count;i++)
				for(int j = 0; j < grid.Header.FixedColumnHeaders[i].Fields.Count;j++)
				{
					c++;
					Excel.Range range=(Excel.Range)objSheet.Cells[1,c];
					range.get_Resize(grid.Header.FixedColumnHeaders[i].Width,grid.Header.FixedColumnHeaders[i].Height);
					ColumnHeaderFieldToExcelRange(grid.Header.FixedColumnHeaders[i].Fields[j],range,exportGridStructure);
					if(progressBarMax!=0)progressBarExprot.Value+=1;
				}

			for(int i = 0; i < grid.Header.DynamicColumnHeaders.Count;i++)
				for(int j = 0; j < grid.Header.DynamicColumnHeaders[i].Fields.Count;j++)
				{
					c++;
					Excel.Range range=(Excel.Range)objSheet.Cells[1,c];
					range.get_Resize(grid.Header.DynamicColumnHeaders[i].Width,grid.Header.DynamicColumnHeaders[i].Height);
					ColumnHeaderFieldToExcelRange(grid.Header.DynamicColumnHeaders[i].Fields[j],range,exportGridStructure);
					if(progressBarMax!=0)progressBarExprot.Value+=1;
				}
			
			//单元格矩阵
			int left,right,top,bottom;
			int columnCount=0;
			// Same row bookkeeping as the worksheet overload: the caption row comes first, so
			// matrix row 0 goes to sheet row 2.
			int rowCount=1;//Index=0-columnHeader的第一行,Total行号＝Index＋TOTAL+1

			for(int i = 0; i < grid.Header.IndexCellMatrix.Cells.Count;i++)
			{
				left=grid.Header.IndexCellMatrix.Cells[i].Range.LeftColumnIndex;
				right=grid.Header.IndexCellMatrix.Cells[i].Range.RightColumnIndex;
				top=grid.Header.IndexCellMatrix.Cells[i].Range.TopRowIndex;
				bottom=grid.Header.IndexCellMatrix.Cells[i].Range.BottomRowIndex;
				r=top+1+rowCount;
				c=left+1;
				Excel.Range range=(Excel.Range)objSheet.Cells[r,c];
				range=range.get_Resize(bottom-top+1,right-left+1);
				range.Merge(Missing.Value);
				CellToExcelRange(grid.Header.IndexCellMatrix.Cells[i],range);
			}
			columnCount+=grid.Header.IndexColumnHeader.Fields.Count;
			for(int i = 0; i < grid.Header.TreeCellMatrix.Cells.Count;i++)
			{
				left=grid.Header.TreeCellMatrix.Cells[i].Range.LeftColumnIndex;
				right=grid.Header.TreeCellMatrix.Cells[i].Range.RightColumnIndex;
				top=grid.Header.TreeCellMatrix.Cells[i].Range.TopRowIndex;
				bottom=grid.Header.TreeCellMatrix.Cells[i].Range.BottomRowIndex;
				r=top+1+rowCount;
				c=left+1+columnCount;
				Excel.Range range=(Excel.Range)objSheet.Cells[r,c];
				range=range.get_Resize(bottom-top+1,right-left+1);
				range.Merge(Missing.Value);
				CellToExcelRange(grid.Header.TreeCellMatrix.Cells[i],range);
			}
			columnCount+=grid.Header.TreeColumnHeader.Fields.Count;
			for(int i = 0; i < grid.Header.FixedCellMatrixes.Count;i++)
				for(int j = 0; j < grid.Header.FixedCellMatrixes[i].Cells.Count;j++)
				{
					left=grid.Header.FixedCellMatrixes[i].Cells[j].Range.LeftColumnIndex;
					right=grid.Header.FixedCellMatrixes[i].Cells[j].Range.RightColumnIndex;
					top=grid.Header.FixedCellMatrixes[i].Cells[j].Range.TopRowIndex;
					bottom=grid.Header.FixedCellMatrixes[i].Cells[j].Range.BottomRowIndex;
					r=top+1+rowCount;
					c=left+1+columnCount;
					for(int k=0;k<i;k++)c+=grid.Header.FixedColumnHeaders[k].Fields.Count;
					Excel.Range range=(Excel.Range)objSheet.Cells[r,c];
					range=range.get_Resize(bottom-top+1,right-left+1);
					range.Merge(Missing.Value);
					CellToExcelRange(grid.Header.FixedCellMatrixes[i].Cells[j],range);
				}
			for(int i=0;i<grid.Header.FixedColumnHeaders.Count;i++) columnCount+=grid.Header.FixedColumnHeaders[i].Fields.Count;

			for(int i = 0; i < grid.Header.DynamicCellMatrixes.Count;i++)
				for(int j = 0; j < grid.Header.DynamicCellMatrixes[i].Cells.Count;j++)
				{
					left=grid.Header.DynamicCellMatrixes[i].Cells[j].Range.LeftColumnIndex;
					right=grid.Header.DynamicCellMatrixes[i].Cells[j].Range.RightColumnIndex;
					top=grid.Header.DynamicCellMatrixes[i].Cells[j].Range.TopRowIndex;
					bottom=grid.Header.DynamicCellMatrixes[i].Cells[j].Range.BottomRowIndex;
					r=top+1+rowCount;
					c=left+1+columnCount;
					for(int k=0;k<i;k++)c+=grid.Header.DynamicColumnHeaders[k].Fields.Count;
					Excel.Range range=(Excel.Range)objSheet.Cells[r,c];
					range=range.get_Resize(bottom-top+1,right-left+1);
					range.Merge(Missing.Value);
					CellToExcelRange(grid.Header.DynamicCellMatrixes[i].Cells[j],range);
				}

			//需要写入的行头样式
			for(int i = 0; i < grid.Header.RowHeaderFields.Count;i++)
			{
				r=i+1+rowCount;
				Excel.Range range=(Excel.Range)objSheet.Cells[r,1];//纯数据表的第一句
				range.RowHeight=grid.Header.RowHeaderFields[i].Height/Ex_Mul_Pixel_H;
			}
			// Node rows begin right after the last row header field.
			rowCount+=grid.Header.RowHeaderFields.Count;
			#endregion

			System.Globalization.CultureInfo myCI = new System.Globalization.CultureInfo("zh-CN", true);
			ReadOnlyNodeColletion items=new ReadOnlyNodeColletion();//结果一级Node的集合
			int topLevelCount=0;
			// Same node selection as the worksheet overload: skipped only when both Expanded and
			// Hide are true.
			for(int i=0;i<grid.View.NodesAll.Count;i++)
			{
				if(grid.View.NodesAll[i].Expanded && grid.View.NodesAll[i].Hide)
				{
					continue;
				}
				items.Add(grid.View.NodesAll[i]);
				topLevelCount++;
			}
			for(int i=0;i<grid.View.FooterNodes.Count;i++)
				if(!grid.View.FooterNodes[i].Hide)
					items.Add(grid.View.FooterNodes[i]);
			#region Grid's Data Range
			for(int i=0;i<items.Count;i++)
			{
				r=i+1+rowCount;
				Excel.Range range=(Excel.Range)objSheet.Cells[r,1];//纯数据表的第一句
				range.RowHeight=grid.View.NodeHeight/Ex_Mul_Pixel_H;

				if(grid.Header.IndexColumnHeader.Fields.Count>0)
				{
					c=1;
					range=(Excel.Range)objSheet.Cells[r,c];
					range=range.get_Resize(1,grid.Header.IndexColumnHeader.Fields.Count);
					range.Merge(Missing.Value);
					if(i<topLevelCount)	range.Value2=i+1;
					else  range.Value2=string.Empty;
					range.HorizontalAlignment=Excel.XlHAlign.xlHAlignCenter;
					range.VerticalAlignment =Excel.XlVAlign.xlVAlignCenter;
					if(exportGridStructure)	range.Borders.LineStyle=Excel.XlLineStyle.xlContinuous;
				}

				if(grid.Header.TreeColumnHeader.Fields.Count>0)
				{
					c=grid.Header.IndexColumnHeader.Fields.Count+1;
					range=(Excel.Range)objSheet.Cells[r,c];
					range=range.get_Resize(1,grid.Header.TreeColumnHeader.Fields.Count);
					range.Merge(Missing.Value);
					// Two spaces of indent per level beyond the first keep the tree shape visible
					// in plain cell text.
					range.Value2=(new string(' ',(items[i].Level-1)*2)+items[i].Text);
					range.HorizontalAlignment=Excel.XlHAlign.xlHAlignLeft;
					range.VerticalAlignment =Excel.XlVAlign.xlVAlignCenter;
					if(exportGridStructure)	range.Borders.LineStyle=Excel.XlLineStyle.xlContinuous;
				}

				string val;
				for(int j=0;j<items[i].Spans.Count;j++)
					for(int k=0;k<items[i].Spans[j].Count;k++)
					{
						if(items[i].Spans[j][k].Value==null)val=string.Empty;
						else
						{
							val=items[i].Spans[j][k].Value.ToString();

							//判断cell中数据是文本或是数字

							//如果是货币格式的，就用System.Convert.ToDecimal(items[i].Spans[j][k].Value).ToString()
							if(items[i].Spans[j][k].ColumnField.FormatType==FormatTypeEnum.CURRENCY)
								val=System.Convert.ToDecimal(items[i].Spans[j][k].Value).ToString("n",myCI);

							if(items[i].Spans[j][k].ColumnField.FormatType==FormatTypeEnum.TEXT)
								val="'"+items[i].Spans[j][k].Value.ToString();//把强制变成文本

							if(items[i].Spans[j][k].ColumnField.DataType==DataTypeEnum.NUMERIC ||items[i].Spans[j][k].ColumnField.DataType==DataTypeEnum.INTEGER)
							{
								if(Information.IsNumeric(items[i].Spans[j][k].Value.ToString()))
								{
									// Zero blanking again takes precedence over the currency and
									// text forms set just above.
									if(Convert.ToDecimal(items[i].Spans[j][k].Value)==Convert.ToDecimal(0)&&!exportZero )
										val=string.Empty;
								}
							}

						}


						c=grid.Header.IndexColumnHeader.Fields.Count+grid.Header.TreeColumnHeader.Fields.Count+1;
						if (j < grid.Header.FixedColumnHeaders.Count)
						{
							for (int y = 0; y < j; y++)
								c+=grid.Header.FixedColumnHeaders[y].Fields.Count;
							c+=k;
						}
						else
						{
							for(int i1=0;i1 < grid.Header.FixedColumnHeaders.Count;i1++)c+=grid.Header.FixedColumnHeaders[i1].Fields.Count;
							// Dynamic span groups are numbered after the fixed ones, so j minus
							// the fixed group count selects how many dynamic groups lie to the
							// left.
							for(int i1=0;i1 < j-grid.Header.FixedColumnHeaders.Count;i1++)c+=grid.Header.DynamicColumnHeaders[i1].Fields.Count;
							c+=k;
						}
						range=(Excel.Range)objSheet.Cells[r,c];
						range.Value2=val;
						switch(items[i].Spans[j][k].ColumnField.TextHorizontalAlignment)
						{
							case StringAlignment.Center:
								range.HorizontalAlignment=Excel.XlHAlign.xlHAlignCenter;
								break;
							case StringAlignment.Far:
								range.HorizontalAlignment=Excel.XlHAlign.xlHAlignRight;
								break;
							case StringAlignment.Near:
								range.HorizontalAlignment=Excel.XlHAlign.xlHAlignLeft;
								break;
						}
						range.VerticalAlignment =Excel.XlVAlign.xlVAlignCenter;
						if(exportGridStructure)	range.Borders.LineStyle=Excel.XlLineStyle.xlContinuous;
					}
				// One step per exported node row, after all its spans are written.
				if(progressBarMax!=0) progressBarExprot.Value+=1;
			}
			#endregion

			// Showing the application hands the new workbook to the user; the local reference is
			// then dropped and the workbook stays open in Excel.
			xlApp.Visible=true;
			xlApp=null;

			return true;
		}


		/// <summary>
		/// Same as the progress-bar overload without progress reporting: starts Excel, fills the
		/// first sheet of a new workbook and shows it. Returns false with a message box when grid
		/// is null, Excel cannot be started or the sheet cannot be obtained.
		/// </summary>
		public static bool GridExport(Grid grid, bool exportGridStructure, bool exportZero)
		{
			if(grid==null)
			{
				System.Windows.Forms.MessageBox.Show("请设置要导出的Grid！","Export.GridExport(Grid grid,bool exportZero)",MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			Excel.Application xlApp = new Excel.ApplicationClass();
			if (xlApp == null)
			{
				System.Windows.Forms.MessageBox.Show("EXCEL 无法启动！","Export.GridExport(Grid grid,bool exportZero)",MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return false;
			}

			Excel.Workbooks workbooks = xlApp.Workbooks;
			Excel.Workbook workbook = workbooks.Add(Missing.Value);
			Excel.Worksheet objSheet = (Excel.Worksheet)workbook.Worksheets[1];

			if(objSheet==null)
			{
				System.Windows.Forms.MessageBox.Show("ERROR in 工作表 == null","Export.GridExport(Grid grid,bool exportZero)",MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return false;
			}

			int c=0;
			int r=0;

			#region Grid's Header Range
			for(int i = 0; i < grid.Header.IndexColumnHeader.Fields.Count;i++)
			{
				c++;
				Excel.Range range=(Excel.Range)objSheet.Cells[1,c];
				range.get_Resize(grid.Header.IndexColumnHeader.Width,grid.Header.IndexColumnHeader.Height);
				ColumnHeaderFieldToExcelRange(grid.Header.IndexColumnHeader.Fields[i],range,exportGridStructure);
			}
			for(int i = 0; i < grid.Header.TreeColumnHeader.Fields.Count;i++)
			{
				c++;
				Excel.Range range=(Excel.Range)objSheet.Cells[1,c];
				range.get_Resize(grid.Header.TreeColumnHeader.Width,grid.Header.TreeColumnHeader.Height);
				ColumnHeaderFieldToExcelRange(grid.Header.TreeColumnHeader.Fields[i],range,exportGridStructure);
			}
			for(int i = 0; i < grid.Header.FixedColumnHeaders.Count;i++)
				for(int j = 0; j < grid.Header.FixedColumnHeaders[i].Fields.Count;j++)
				{
					c++;
					Excel.Range range=(Excel.Range)objSheet.Cells[1,c];
					range.get_Resize(grid.Header.FixedColumnHeaders[i].Width,grid.Header.FixedColumnHeaders[i].Height);
					ColumnHeaderFieldToExcelRange(grid.Header.FixedColumnHeaders[i].Fields[j],range,exportGridStructure);
				}

			for(int i = 0; i < grid.Header.DynamicColumnHeaders.Count;i++)
				for(int j = 0; j < grid.Header.DynamicColumnHeaders[i].Fields.Count;j++)
				{
					c++;
					Excel.Range range=(Excel.Range)objSheet.Cells[1,c];
					range.get_Resize(grid.Header.DynamicColumnHeaders[i].Width,grid.Header.DynamicColumnHeaders[i].Height);
					ColumnHeaderFieldToExcelRange(grid.Header.DynamicColumnHeaders[i].Fields[j],range,exportGridStructure);
				}
			
			//单元格矩阵
			int left,right,top,bottom;
			int columnCount=0;
			// The caption row occupies sheet row 1, so header matrices begin on row 2.
			int rowCount=1;//Index=0-columnHeader的第一行,Total行号＝Index＋TOTAL+1

			for(int i = 0; i < grid.Header.IndexCellMatrix.Cells.Count;i++)
			{
				left=grid.Header.IndexCellMatrix.Cells[i].Range.LeftColumnIndex;
				right=grid.Header.IndexCellMatrix.Cells[i].Range.RightColumnIndex;
				top=grid.Header.IndexCellMatrix.Cells[i].Range.TopRowIndex;
				bottom=grid.Header.IndexCellMatrix.Cells[i].Range.BottomRowIndex;
				r=top+1+rowCount;
				c=left+1;
				Excel.Range range=(Excel.Range)objSheet.Cells[r,c];
				range=range.get_Resize(bottom-top+1,right-left+1);
				range.Merge(Missing.Value);
				CellToExcelRange(grid.Header.IndexCellMatrix.Cells[i],range);
			}
			columnCount+=grid.Header.IndexColumnHeader.Fields.Count;
			for(int i = 0; i < grid.Header.TreeCellMatrix.Cells.Count;i++)
			{
				left=grid.Header.TreeCellMatrix.Cells[i].Range.LeftColumnIndex;
				right=grid.Header.TreeCellMatrix.Cells[i].Range.RightColumnIndex;
				top=grid.Header.TreeCellMatrix.Cells[i].Range.TopRowIndex;
				bottom=grid.Header.TreeCellMatrix.Cells[i].Range.BottomRowIndex;
				r=top+1+rowCount;
				c=left+1+columnCount;
				Excel.Range range=(Excel.Range)objSheet.Cells[r,c];
				range=range.get_Resize(bottom-top+1,right-left+1);
				range.Merge(Missing.Value);
				CellToExcelRange(grid.Header.TreeCellMatrix.Cells[i],range);
			}
			columnCount+=grid.Header.TreeColumnHeader.Fields.Count;
			for(int i = 0; i < grid.Header.FixedCellMatrixes.Count;i++)
				for(int j = 0; j < grid.Header.FixedCellMatrixes[i].Cells.Count;j++)
				{
					left=grid.Header.FixedCellMatrixes[i].Cells[j].Range.LeftColumnIndex;
					right=grid.Header.FixedCellMatrixes[i].Cells[j].Range.RightColumnIndex;
					top=grid.Header.FixedCellMatrixes[i].Cells[j].Range.TopRowIndex;
					bottom=grid.Header.FixedCellMatrixes[i].Cells[j].Range.BottomRowIndex;
					r=top+1+rowCount;
					c=left+1+columnCount;
					for(int k=0;k<i;k++)c+=grid.Header.FixedColumnHeaders[k].Fields.Count;
					Excel.Range range=(Excel.Range)objSheet.Cells[r,c];
					range=range.get_Resize(bottom-top+1,right-left+1);
					range.Merge(Missing.Value);
					CellToExcelRange(grid.Header.FixedCellMatrixes[i].Cells[j],range);
				}
			for(int i=0;i<grid.Header.FixedColumnHeaders.Count;i++) columnCount+=grid.Header.FixedColumnHeaders[i].Fields.Count;

			for(int i = 0; i < grid.Header.DynamicCellMatrixes.Count;i++)
				for(int j = 0; j < grid.Header.DynamicCellMatrixes[i].Cells.Count;j++)
				{
					left=grid.Header.DynamicCellMatrixes[i].Cells[j].Range.LeftColumnIndex;
					right=grid.Header.DynamicCellMatrixes[i].Cells[j].Range.RightColumnIndex;
					top=grid.Header.DynamicCellMatrixes[i].Cells[j].Range.TopRowIndex;
					bottom=grid.Header.DynamicCellMatrixes[i].Cells[j].Range.BottomRowIndex;
					r=top+1+rowCount;
					c=left+1+columnCount;
					// Each dynamic matrix moves right by the field counts of the dynamic groups
					// before it.
					for(int k=0;k<i;k++)c+=grid.Header.DynamicColumnHeaders[k].Fields.Count;
					Excel.Range range=(Excel.Range)objSheet.Cells[r,c];
					range=range.get_Resize(bottom-top+1,right-left+1);
					range.Merge(Missing.Value);
					CellToExcelRange(grid.Header.DynamicCellMatrixes[i].Cells[j],range);
				}

			//需要写入的行头样式
			for(int i = 0; i < grid.Header.RowHeaderFields.Count;i++)
			{
				r=i+1+rowCount;
				Excel.Range range=(Excel.Range)objSheet.Cells[r,1];//纯数据表的第一句
				range.RowHeight=grid.Header.RowHeaderFields[i].Height/Ex_Mul_Pixel_H;
			}
			// After this, the first node row is rowCount+1.
			rowCount+=grid.Header.RowHeaderFields.Count;
			#endregion

			System.Globalization.CultureInfo myCI = new System.Globalization.CultureInfo("zh-CN", true);
			ReadOnlyNodeColletion items=new ReadOnlyNodeColletion();//结果一级Node的集合
			int topLevelCount=0;
			for(int i=0;i<grid.View.NodesAll.Count;i++)
			{
				// Nodes that are both expanded and hidden are left out; every other node in
				// NodesAll becomes a row.
				if(grid.View.NodesAll[i].Expanded && grid.View.NodesAll[i].Hide)
				{
					continue;
				}
				items.Add(grid.View.NodesAll[i]);
				topLevelCount++;
			}
			for(int i=0;i<grid.View.FooterNodes.Count;i++)
				if(!grid.View.FooterNodes[i].Hide)
					items.Add(grid.View.FooterNodes[i]);
			#region Grid's Data Range
			for(int i=0;i<items.Count;i++)
			{
				r=i+1+rowCount;
				Excel.Range range=(Excel.Range)objSheet.Cells[r,1];//纯数据表的第一句
				range.RowHeight=grid.View.NodeHeight/Ex_Mul_Pixel_H;

				if(grid.Header.IndexColumnHeader.Fields.Count>0)
				{
					c=1;
					range=(Excel.Range)objSheet.Cells[r,c];
					range=range.get_Resize(1,grid.Header.IndexColumnHeader.Fields.Count);
					range.Merge(Missing.Value);
					// Only body rows get a running number; footer rows, which come after
					// topLevelCount, stay blank in the index column.
					if(i<topLevelCount)	range.Value2=i+1;
					else  range.Value2=string.Empty;
					range.HorizontalAlignment=Excel.XlHAlign.xlHAlignCenter;
					range.VerticalAlignment =Excel.XlVAlign.xlVAlignCenter;
					if(exportGridStructure)	range.Borders.LineStyle=Excel.XlLineStyle.xlContinuous;
				}

				if(grid.Header.TreeColumnHeader.Fields.Count>0)
				{
					c=grid.Header.IndexColumnHeader.Fields.Count+1;
					range=(Excel.Range)objSheet.Cells[r,c];
					range=range.get_Resize(1,grid.Header.TreeColumnHeader.Fields.Count);
					range.Merge(Missing.Value);
					range.Value2=(new string(' ',(items[i].Level-1)*2)+items[i].Text);
					range.HorizontalAlignment=Excel.XlHAlign.xlHAlignLeft;
					range.VerticalAlignment =Excel.XlVAlign.xlVAlignCenter;
					if(exportGridStructure)	range.Borders.LineStyle=Excel.XlLineStyle.xlContinuous;
				}

				string val;
				for(int j=0;j<items[i].Spans.Count;j++)
					for(int k=0;k<items[i].Spans[j].Count;k++)
					{
						if(items[i].Spans[j][k].Value==null)val=string.Empty;
						else
						{
							val=items[i].Spans[j][k].Value.ToString();

							//判断cell中数据是文本或是数字
																
							//如果是货币格式的，就转成带千分位的数字字符串
							if(items[i].Spans[j][k].ColumnField.FormatType==FormatTypeEnum.CURRENCY)
								val=((decimal)items[i].Spans[j][k].Value).ToString("n",myCI);

							if(items[i].Spans[j][k].ColumnField.FormatType==FormatTypeEnum.TEXT)
								val="'"+items[i].Spans[j][k].Value.ToString();//把数字强制变成文本

							if(items[i].Spans[j][k].ColumnField.DataType==DataTypeEnum.NUMERIC ||items[i].Spans[j][k].ColumnField.DataType==DataTypeEnum.INTEGER)
							{
								if(Information.IsNumeric(items[i].Spans[j][k].Value.ToString()))
								{
									// A zero survives only when exportZero is true; non-numeric
									// text in a numeric column is written unchanged.
									if(Convert.ToDecimal(items[i].Spans[j][k].Value)==Convert.ToDecimal(0)&&!exportZero  )
										val=string.Empty;
								}
							}

						}


						c=grid.Header.IndexColumnHeader.Fields.Count+grid.Header.TreeColumnHeader.Fields.Count+1;
						if (j < grid.Header.FixedColumnHeaders.Count)
						{
							for (int y = 0; y < j; y++)
								c+=grid.Header.FixedColumnHeaders[y].Fields.Count;
							c+=k;
						}
						else
						{
							for(int i1=0;i1 < grid.Header.FixedColumnHeaders.Count;i1++)c+=grid.Header.FixedColumnHeaders[i1].Fields.Count;
							// Fixed groups are summed in full before earlier dynamic groups are
							// added, matching the caption order of row 1.
							for(int i1=0;i1 < j-grid.Header.FixedColumnHeaders.Count;i1++)c+=grid.Header.DynamicColumnHeaders[i1].Fields.Count;
							c+=k;
						}
						range=(Excel.Range)objSheet.Cells[r,c];
						range.Value2=val;
						switch(items[i].Spans[j][k].ColumnField.TextHorizontalAlignment)
						{
							case StringAlignment.Center:
								range.HorizontalAlignment=Excel.XlHAlign.xlHAlignCenter;
								break;
							case StringAlignment.Far:
								range.HorizontalAlignment=Excel.XlHAlign.xlHAlignRight;
								break;
							case StringAlignment.Near:
								range.HorizontalAlignment=Excel.XlHAlign.xlHAlignLeft;
								break;
						}
						range.VerticalAlignment =Excel.XlVAlign.xlVAlignCenter;
						if(exportGridStructure)	range.Borders.LineStyle=Excel.XlLineStyle.xlContinuous;
					}
			}
			#endregion

			// Excel becomes visible with the filled workbook open and unsaved.
			xlApp.Visible=true;
			xlApp=null;

			return true;

		}

		#region 各CELL转化为导出EXCEL功能函数
		/// <summary>
		/// Sets the column width from the field's pixel Width (170 pixels gives 20 units), writes
		/// the caption and maps its alignment: Near to left, Center to center, Far to right.
		/// Borders are added only when exportGridStructure is set.
		/// </summary>
		private static void ColumnHeaderFieldToExcelRange(ColumnHeaderField columnHeaderField,Excel.Range range,bool exportGridStructure)
		{
			range.ColumnWidth=columnHeaderField.Width/Ex_Mul_Pixel_W;
			range.Value2=columnHeaderField.Text;
			switch(columnHeaderField.CaptionHorizontalAlignment)
			{
				case StringAlignment.Center:
					range.HorizontalAlignment=Excel.XlHAlign.xlHAlignCenter;
					break;
				case StringAlignment.Far:
					range.HorizontalAlignment=Excel.XlHAlign.xlHAlignRight;
					break;
				case StringAlignment.Near:
					range.HorizontalAlignment=Excel.XlHAlign.xlHAlignLeft;
					break;
			}
			if(exportGridStructure)	range.Borders.LineStyle=Excel.XlLineStyle.xlContinuous;
		}
		/// <summary>
		/// Writes a header matrix cell: its caption Text (empty when null), its font, and its
		/// alignment.
		/// </summary>
		private static void CellToExcelRange(Cell cell,Excel.Range range)
		{
			// A null Text is written as an empty string, so the range always receives a value.
			if(cell.Text==null) range.Value2=string.Empty;
			else  
					range.Value2=cell.Text;
			// Font face and size come from the cell's format; the size is cast to int, so 10.5
			// becomes 10.
			range.Font.Name=cell.Format.FontFace.ToString();
			range.Font.Size =(int)cell.Format.FontSize;
			// The style is read as bit values 8 strikethrough, 4 underline, 2 italic and 1 bold,
			// and each test strips its bit with a modulo; e.g. 5 sets underline (temp becomes 1)
			// and then bold (temp becomes 0). For any non-negative style temp is 0 after one pass,
			// so the body runs once. Flags are only switched on, never off.
			int temp = (int)cell.Format.FontStyle;
			while(temp!=0)
			{
				if(temp/8>=1)
				{
					temp=temp%8;
					range.Font.Strikethrough=true;
				}
				if(temp/4>=1)
				{
					temp=temp%4;
					range.Font.Underline=true;
				}
				if(temp/2>=1)
				{
					temp=temp%2;
					range.Font.Italic =true;
				}
				if(temp>=1)
				{
					temp=temp%1;
					range.Font.Bold=true;
				}
			}

			// Horizontal alignment maps Near to left, Center to center and Far to right; other
			// values leave the range's current alignment.
			switch(cell.Format.HAlign)
			{
				case StringAlignment.Center:
					range.HorizontalAlignment=Excel.XlHAlign.xlHAlignCenter;
					break;
				case StringAlignment.Far:
					range.HorizontalAlignment=Excel.XlHAlign.xlHAlignRight;
					break;
				case StringAlignment.Near:
					range.HorizontalAlignment=Excel.XlHAlign.xlHAlignLeft;
					break;
			}
			// BOTTOM, CENTER and TOP map to Excel's bottom, center and top; other values leave
			// vertical alignment unchanged.
			switch(cell.Format.VAlign)
			{
				case VerticalAlignmentEnum.BOTTOM:
					range.VerticalAlignment =Excel.XlVAlign.xlVAlignBottom;
					break;
				case VerticalAlignmentEnum.CENTER:
					range.VerticalAlignment =Excel.XlVAlign.xlVAlignCenter;
					break;
				case VerticalAlignmentEnum.TOP:
					range.VerticalAlignment =Excel.XlVAlign.xlVAlignTop;
					break;
			}
		}
		#endregion
	}
}
