// Stand-in for the maker's grid library: only the members that src/ calls.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using GarveVik.Shared;

namespace GarveVik.Windows.Forms
{
	/// <summary>
	/// 单元格矩阵：一个列头的表头单元格
	/// </summary>
	public class CellMatrix
	{
		private ColumnHeader	columnHeader;
		private CellCollection	cells	= new CellCollection();

		internal CellMatrix(ColumnHeader columnHeader, RowHeaderFieldCollection rowHeaderFields)
		{
			this.columnHeader				= columnHeader;
			columnHeader.rowHeaderFields	= rowHeaderFields;
		}

		internal ColumnHeader ColumnHeader
		{
			get { return columnHeader; }
		}

		/// <summary>
		/// 单元格
		/// </summary>
		public CellCollection Cells
		{
			get { return cells; }
		}

		/// <summary>
		/// 新建一个属于本矩阵列头的单元格（尚未加入Cells）
		/// </summary>
		public Cell NewCell()
		{
			return new Cell(new CellRange(columnHeader));
		}

		/// <summary>
		/// 设置单元格的边框
		/// </summary>
		public void SetCellBorder(Cell cell, CellBorder border)
		{
			cell.border = border;
		}
	}

	/// <summary>
	/// 表头单元格
	/// </summary>
	public class Cell
	{
		private int			id;
		private string		text	= "";
		private object		tag;
		private bool		enabled	= true;
		private CellFormat	format	= new CellFormat();
		private CellRange	range;
		internal CellBorder	border;

		internal Cell(CellRange range)
		{
			this.range = range;
		}

		/// <summary>
		/// ID
		/// </summary>
		public int ID
		{
			set { this.id = value; }
			get { return this.id; }
		}

		/// <summary>
		/// 文本
		/// </summary>
		public string Text
		{
			set { this.text = value; }
			get { return this.text; }
		}

		/// <summary>
		/// 附加数据
		/// </summary>
		public object Tag
		{
			set { this.tag = value; }
			get { return this.tag; }
		}

		/// <summary>
		/// 是否可用
		/// </summary>
		public bool Enabled
		{
			set { this.enabled = value; }
			get { return this.enabled; }
		}

		/// <summary>
		/// 格式
		/// </summary>
		public CellFormat Format
		{
			get { return format; }
		}

		/// <summary>
		/// 单元格所占的列字段和列头行
		/// </summary>
		public CellRange Range
		{
			get { return range; }
		}
	}

	/// <summary>
	/// 单元格格式
	/// </summary>
	public class CellFormat
	{
		private DataTypeEnum			dataType	= DataTypeEnum.STRING;
		private StringAlignment			hAlign		= StringAlignment.Center;
		private VerticalAlignmentEnum	vAlign		= VerticalAlignmentEnum.CENTER;
		private FontStyle				fontStyle	= FontStyle.Regular;
		private string					fontFace	= "宋体";
		private float					fontSize	= 9;

		/// <summary>
		/// 数据类型
		/// </summary>
		public DataTypeEnum DataType
		{
			set { this.dataType = value; }
			get { return this.dataType; }
		}

		/// <summary>
		/// 水平对齐方式
		/// </summary>
		public StringAlignment HAlign
		{
			set { this.hAlign = value; }
			get { return this.hAlign; }
		}

		/// <summary>
		/// 垂直对齐方式
		/// </summary>
		public VerticalAlignmentEnum VAlign
		{
			set { this.vAlign = value; }
			get { return this.vAlign; }
		}

		/// <summary>
		/// 字体风格
		/// </summary>
		public FontStyle FontStyle
		{
			set { this.fontStyle = value; }
			get { return this.fontStyle; }
		}

		/// <summary>
		/// 字体名称
		/// </summary>
		public string FontFace
		{
			set { this.fontFace = value; }
			get { return this.fontFace; }
		}

		/// <summary>
		/// 字号
		/// </summary>
		public float FontSize
		{
			set { this.fontSize = value; }
			get { return this.fontSize; }
		}
	}

	/// <summary>
	/// 单元格范围：左右列字段和上下列头行，位置按它们在列头和列头行集合中的序号计
	/// </summary>
	public class CellRange
	{
		private ColumnHeader				columnHeader;
		private ColumnHeaderField			leftField;
		private ColumnHeaderField			rightField;
		private RowHeaderField				topRow;
		private RowHeaderField				bottomRow;

		internal CellRange(ColumnHeader columnHeader)
		{
			this.columnHeader = columnHeader;
		}

		/// <summary>
		/// 设置单元格范围
		/// </summary>
		public void SetCellRange(ColumnHeaderField leftField, ColumnHeaderField rightField, RowHeaderField topRow, RowHeaderField bottomRow)
		{
			this.leftField	= leftField;
			this.rightField	= rightField;
			this.topRow		= topRow;
			this.bottomRow	= bottomRow;
		}

		/// <summary>
		/// 左列序号
		/// </summary>
		public int LeftColumnIndex
		{
			get { return columnHeader.Fields.IndexOf(leftField); }
		}

		/// <summary>
		/// 右列序号
		/// </summary>
		public int RightColumnIndex
		{
			get { return columnHeader.Fields.IndexOf(rightField); }
		}

		/// <summary>
		/// 上行序号
		/// </summary>
		public int TopRowIndex
		{
			get { return columnHeader.rowHeaderFields.IndexOf(topRow); }
		}

		/// <summary>
		/// 下行序号
		/// </summary>
		public int BottomRowIndex
		{
			get { return columnHeader.rowHeaderFields.IndexOf(bottomRow); }
		}
	}

	/// <summary>
	/// 单元格边框
	/// </summary>
	public class CellBorder
	{
		private bool		hasLeftBorder;
		private bool		hasRightBorder;
		private bool		hasTopBorder;
		private bool		hasBottomBorder;
		private DashStyle	leftBorderDashStyle;
		private DashStyle	rightBorderDashStyle;
		private DashStyle	topBorderDashStyle;
		private DashStyle	bottomBorderDashStyle;
		private int			leftBorderWidth;
		private int			rightBorderWidth;
		private int			topBorderWidth;
		private int			bottomBorderWidth;
		private Color		borderColor;

		/// <summary>
		/// 是否有左边框
		/// </summary>
		public bool HasLeftBorder
		{
			set { this.hasLeftBorder = value; }
			get { return this.hasLeftBorder; }
		}

		/// <summary>
		/// 是否有右边框
		/// </summary>
		public bool HasRightBorder
		{
			set { this.hasRightBorder = value; }
			get { return this.hasRightBorder; }
		}

		/// <summary>
		/// 是否有上边框
		/// </summary>
		public bool HasTopBorder
		{
			set { this.hasTopBorder = value; }
			get { return this.hasTopBorder; }
		}

		/// <summary>
		/// 是否有下边框
		/// </summary>
		public bool HasBottomBorder
		{
			set { this.hasBottomBorder = value; }
			get { return this.hasBottomBorder; }
		}

		/// <summary>
		/// 左边框线型
		/// </summary>
		public DashStyle LeftBorderDashStyle
		{
			set { this.leftBorderDashStyle = value; }
			get { return this.leftBorderDashStyle; }
		}

		/// <summary>
		/// 右边框线型
		/// </summary>
		public DashStyle RightBorderDashStyle
		{
			set { this.rightBorderDashStyle = value; }
			get { return this.rightBorderDashStyle; }
		}

		/// <summary>
		/// 上边框线型
		/// </summary>
		public DashStyle TopBorderDashStyle
		{
			set { this.topBorderDashStyle = value; }
			get { return this.topBorderDashStyle; }
		}

		/// <summary>
		/// 下边框线型
		/// </summary>
		public DashStyle BottomBorderDashStyle
		{
			set { this.bottomBorderDashStyle = value; }
			get { return this.bottomBorderDashStyle; }
		}

		/// <summary>
		/// 左边框宽度
		/// </summary>
		public int LeftBorderWidth
		{
			set { this.leftBorderWidth = value; }
			get { return this.leftBorderWidth; }
		}

		/// <summary>
		/// 右边框宽度
		/// </summary>
		public int RightBorderWidth
		{
			set { this.rightBorderWidth = value; }
			get { return this.rightBorderWidth; }
		}

		/// <summary>
		/// 上边框宽度
		/// </summary>
		public int TopBorderWidth
		{
			set { this.topBorderWidth = value; }
			get { return this.topBorderWidth; }
		}

		/// <summary>
		/// 下边框宽度
		/// </summary>
		public int BottomBorderWidth
		{
			set { this.bottomBorderWidth = value; }
			get { return this.bottomBorderWidth; }
		}

		/// <summary>
		/// 边框颜色（四边共用）
		/// </summary>
		public Color BorderColor
		{
			set { this.borderColor = value; }
			get { return this.borderColor; }
		}
	}

	/// <summary>
	/// 单元格矩阵集合
	/// </summary>
	public class CellMatrixCollection : CollectionBase
	{
		/// <summary>
		/// 类型安全 - 返回指定索引处的单元格矩阵
		/// </summary>
		public CellMatrix this[int index]
		{
			get { return (CellMatrix) List[index]; }
		}

		internal int Add(CellMatrix cellMatrix)
		{
			return List.Add(cellMatrix);
		}
	}

	/// <summary>
	/// 单元格集合
	/// </summary>
	public class CellCollection : CollectionBase
	{
		/// <summary>
		/// 类型安全 - 返回指定索引处的单元格
		/// </summary>
		public Cell this[int index]
		{
			get { return (Cell) List[index]; }
		}

		/// <summary>
		/// 加入单元格
		/// </summary>
		public int Add(Cell cell)
		{
			return List.Add(cell);
		}
	}
}
