// Stand-in for Excel, which cannot run here: only the members that src/ calls. A worksheet
// keeps what is written into it cell by cell, and showing the application (Visible = true)
// writes every workbook's name and filled cells to standard output.
using System;
using System.Collections;
using System.IO;

namespace Microsoft.Office.Interop.Excel
{
	/// <summary>
	/// 水平对齐方式
	/// </summary>
	public enum XlHAlign
	{
		xlHAlignLeft,
		xlHAlignCenter,
		xlHAlignRight
	}

	/// <summary>
	/// 垂直对齐方式
	/// </summary>
	public enum XlVAlign
	{
		xlVAlignTop,
		xlVAlignCenter,
		xlVAlignBottom
	}

	/// <summary>
	/// 边框线型
	/// </summary>
	public enum XlLineStyle
	{
		xlContinuous
	}

	/// <summary>
	/// Excel应用程序
	/// </summary>
	public class Application
	{
		private Workbooks	workbooks	= new Workbooks();
		private bool		visible;

		/// <summary>
		/// 打开的工作簿
		/// </summary>
		public Workbooks Workbooks
		{
			get { return workbooks; }
		}

		/// <summary>
		/// 显示时把各工作簿写到标准输出
		/// </summary>
		public bool Visible
		{
			get { return visible; }
			set
			{
				visible = value;
				if (visible)
					foreach (Workbook workbook in workbooks)
						workbook.Show(Console.Out);
			}
		}
	}

	/// <summary>
	/// 启动Excel的类
	/// </summary>
	public class ApplicationClass : Application
	{
	}

	/// <summary>
	/// 工作簿集合
	/// </summary>
	public class Workbooks : CollectionBase
	{
		/// <summary>
		/// 新建一个带一个工作表的工作簿
		/// </summary>
		public Workbook Add(object template)
		{
			Workbook workbook = new Workbook("Book" + (Count + 1));
			List.Add(workbook);
			return workbook;
		}

		/// <summary>
		/// 打开文件，得到以文件名命名的工作簿
		/// </summary>
		public Workbook Open(string filename, object updateLinks, object readOnly, object format, object password,
			object writeResPassword, object ignoreReadOnlyRecommended, object origin, object delimiter, object editable,
			object notify, object converter, object addToMru, object local, object corruptLoad)
		{
			Workbook workbook = new Workbook(Path.GetFileName(filename.Replace('\\', '/')));
			List.Add(workbook);
			return workbook;
		}
	}

	/// <summary>
	/// 工作簿
	/// </summary>
	public class Workbook
	{
		private string	name;
		private Sheets	worksheets	= new Sheets();

		internal Workbook(string name)
		{
			this.name = name;
		}

		/// <summary>
		/// 工作表集合
		/// </summary>
		public Sheets Worksheets
		{
			get { return worksheets; }
		}

		internal void Show(TextWriter writer)
		{
			writer.WriteLine(name);
			foreach (Worksheet sheet in worksheets)
				sheet.Show(writer);
		}
	}

	/// <summary>
	/// 工作表集合，序号从1开始
	/// </summary>
	public class Sheets : CollectionBase
	{
		internal Sheets()
		{
			List.Add(new Worksheet());
		}

		/// <summary>
		/// 第index个工作表
		/// </summary>
		public object this[object index]
		{
			get { return List[Convert.ToInt32(index) - 1]; }
		}
	}

	/// <summary>
	/// 工作表：按单元格保存写入的值和合并区域
	/// </summary>
	public class Worksheet
	{
		private SortedList	values	= new SortedList();
		private Hashtable	merged	= new Hashtable();

		/// <summary>
		/// 全部单元格，Cells[row, column]从1开始
		/// </summary>
		public Range Cells
		{
			get { return new Range(this, 1, 1, 1, 1); }
		}

		private static long Key(int row, int column)
		{
			return (long) row * 100000 + column;
		}

		internal object GetValue(int row, int column)
		{
			return values[Key(row, column)];
		}

		internal void SetValue(int row, int column, object value)
		{
			values[Key(row, column)] = value;
		}

		internal void Merge(Range range)
		{
			merged[Key(range.Row, range.Column)] = range;
		}

		internal void Show(TextWriter writer)
		{
			foreach (DictionaryEntry entry in values)
			{
				long key = (long) entry.Key;
				string text = Convert.ToString(entry.Value);
				if (text == "")
					continue;
				Range cell = new Range(this, (int) (key / 100000), (int) (key % 100000), 1, 1);
				Range area = (Range) merged[key];
				if (area != null && (area.RowCount > 1 || area.ColumnCount > 1))
					writer.WriteLine("{0} [{1}] {2}", cell.Address, area.Address, text);
				else
					writer.WriteLine("{0} {1}", cell.Address, text);
			}
		}
	}

	/// <summary>
	/// 单元格区域
	/// </summary>
	public class Range
	{
		private Worksheet	sheet;
		private int			row;
		private int			column;
		private int			rowCount;
		private int			columnCount;
		private Borders		borders	= new Borders();
		private Font		font	= new Font();
		private object		columnWidth;
		private object		rowHeight;
		private object		horizontalAlignment;
		private object		verticalAlignment;

		internal Range(Worksheet sheet, int row, int column, int rowCount, int columnCount)
		{
			this.sheet			= sheet;
			this.row			= row;
			this.column			= column;
			this.rowCount		= rowCount;
			this.columnCount	= columnCount;
		}

		internal int Row
		{
			get { return row; }
		}

		internal int Column
		{
			get { return column; }
		}

		internal int RowCount
		{
			get { return rowCount; }
		}

		internal int ColumnCount
		{
			get { return columnCount; }
		}

		internal string Address
		{
			get
			{
				string address = ColumnName(column) + row;
				if (rowCount > 1 || columnCount > 1)
					address += ":" + ColumnName(column + columnCount - 1) + (row + rowCount - 1);
				return address;
			}
		}

		private static string ColumnName(int column)
		{
			string name = "";
			for (; column > 0; column = (column - 1) / 26)
				name = (char) ('A' + (column - 1) % 26) + name;
			return name;
		}

		/// <summary>
		/// 相对本区域左上角的单元格，从1开始
		/// </summary>
		public object this[object rowIndex, object columnIndex]
		{
			get { return new Range(sheet, row + Convert.ToInt32(rowIndex) - 1, column + Convert.ToInt32(columnIndex) - 1, 1, 1); }
		}

		/// <summary>
		/// 以本区域左上角为起点、指定行数和列数的区域
		/// </summary>
		public Range get_Resize(object rowSize, object columnSize)
		{
			return new Range(sheet, row, column, Convert.ToInt32(rowSize), Convert.ToInt32(columnSize));
		}

		/// <summary>
		/// 合并本区域，值保存在左上角单元格
		/// </summary>
		public void Merge(object across)
		{
			sheet.Merge(this);
		}

		/// <summary>
		/// 值：读写左上角单元格
		/// </summary>
		public object Value2
		{
			get { return sheet.GetValue(row, column); }
			set { sheet.SetValue(row, column, value); }
		}

		/// <summary>
		/// 列宽
		/// </summary>
		public object ColumnWidth
		{
			get { return columnWidth; }
			set { columnWidth = value; }
		}

		/// <summary>
		/// 行高（磅）
		/// </summary>
		public object RowHeight
		{
			get { return rowHeight; }
			set { rowHeight = value; }
		}

		/// <summary>
		/// 水平对齐方式
		/// </summary>
		public object HorizontalAlignment
		{
			get { return horizontalAlignment; }
			set { horizontalAlignment = value; }
		}

		/// <summary>
		/// 垂直对齐方式
		/// </summary>
		public object VerticalAlignment
		{
			get { return verticalAlignment; }
			set { verticalAlignment = value; }
		}

		/// <summary>
		/// 边框
		/// </summary>
		public Borders Borders
		{
			get { return borders; }
		}

		/// <summary>
		/// 字体
		/// </summary>
		public Font Font
		{
			get { return font; }
		}
	}

	/// <summary>
	/// 边框
	/// </summary>
	public class Borders
	{
		private object lineStyle;

		/// <summary>
		/// 线型
		/// </summary>
		public object LineStyle
		{
			get { return lineStyle; }
			set { lineStyle = value; }
		}
	}

	/// <summary>
	/// 字体
	/// </summary>
	public class Font
	{
		private object name;
		private object size;
		private object bold;
		private object italic;
		private object underline;
		private object strikethrough;

		/// <summary>
		/// 字体名称
		/// </summary>
		public object Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// 字号
		/// </summary>
		public object Size
		{
			get { return size; }
			set { size = value; }
		}

		/// <summary>
		/// 粗体
		/// </summary>
		public object Bold
		{
			get { return bold; }
			set { bold = value; }
		}

		/// <summary>
		/// 斜体
		/// </summary>
		public object Italic
		{
			get { return italic; }
			set { italic = value; }
		}

		/// <summary>
		/// 下划线
		/// </summary>
		public object Underline
		{
			get { return underline; }
			set { underline = value; }
		}

		/// <summary>
		/// 删除线
		/// </summary>
		public object Strikethrough
		{
			get { return strikethrough; }
			set { strikethrough = value; }
		}
	}
}
