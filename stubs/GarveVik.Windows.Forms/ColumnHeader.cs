// Stand-in for the maker's grid library: only the members that src/ calls.
using System;
using System.Collections;
using System.Drawing;
using GarveVik.Shared;

namespace GarveVik.Windows.Forms
{
	/// <summary>
	/// 列头：一组列字段
	/// </summary>
	public class ColumnHeader
	{
		private ColumnHeaderFieldCollection		fields			= new ColumnHeaderFieldCollection();
		private ColumnHeaderCaptionStyleEnum	captionStyle	= ColumnHeaderCaptionStyleEnum.AsText;
		internal RowHeaderFieldCollection		rowHeaderFields;

		/// <summary>
		/// 列字段
		/// </summary>
		public ColumnHeaderFieldCollection Fields
		{
			get { return fields; }
		}

		/// <summary>
		/// 标题的显示方式
		/// </summary>
		public ColumnHeaderCaptionStyleEnum CaptionStyle
		{
			set { this.captionStyle = value; }
			get { return this.captionStyle; }
		}

		/// <summary>
		/// 宽度：各列字段宽度之和
		/// </summary>
		public int Width
		{
			get
			{
				int width = 0;
				foreach (ColumnHeaderField field in fields)
					width += field.Width;
				return width;
			}
		}

		/// <summary>
		/// 高度：各列头行高度之和
		/// </summary>
		public int Height
		{
			get
			{
				int height = 0;
				if (rowHeaderFields != null)
					foreach (RowHeaderField row in rowHeaderFields)
						height += row.Height;
				return height;
			}
		}
	}

	/// <summary>
	/// 列字段
	/// </summary>
	public class ColumnHeaderField
	{
		private string			text						= "";
		private int				width						= 80;
		private DataTypeEnum	dataType					= DataTypeEnum.STRING;
		private FormatTypeEnum	formatType					= FormatTypeEnum.NoFormat;
		private bool			readOnly;
		private bool			allowSort;
		private bool			collectible;
		private StringAlignment	captionHorizontalAlignment	= StringAlignment.Center;
		private StringAlignment	textHorizontalAlignment		= StringAlignment.Near;

		/// <summary>
		/// 标题
		/// </summary>
		public string Text
		{
			set { this.text = value; }
			get { return this.text; }
		}

		/// <summary>
		/// 宽度（像素）
		/// </summary>
		public int Width
		{
			set { this.width = value; }
			get { return this.width; }
		}

		/// <summary>
		/// 数据类型
		/// </summary>
		public DataTypeEnum DataType
		{
			set { this.dataType = value; }
			get { return this.dataType; }
		}

		/// <summary>
		/// 显示格式
		/// </summary>
		public FormatTypeEnum FormatType
		{
			set { this.formatType = value; }
			get { return this.formatType; }
		}

		/// <summary>
		/// 是否只读
		/// </summary>
		public bool ReadOnly
		{
			set { this.readOnly = value; }
			get { return this.readOnly; }
		}

		/// <summary>
		/// 是否允许排序
		/// </summary>
		public bool AllowSort
		{
			set { this.allowSort = value; }
			get { return this.allowSort; }
		}

		/// <summary>
		/// 是否合计
		/// </summary>
		public bool Collectible
		{
			set { this.collectible = value; }
			get { return this.collectible; }
		}

		/// <summary>
		/// 标题的水平对齐方式
		/// </summary>
		public StringAlignment CaptionHorizontalAlignment
		{
			set { this.captionHorizontalAlignment = value; }
			get { return this.captionHorizontalAlignment; }
		}

		/// <summary>
		/// 数据的水平对齐方式
		/// </summary>
		public StringAlignment TextHorizontalAlignment
		{
			set { this.textHorizontalAlignment = value; }
			get { return this.textHorizontalAlignment; }
		}
	}

	/// <summary>
	/// 列头行
	/// </summary>
	public class RowHeaderField
	{
		private int height = 20;

		/// <summary>
		/// 高度（像素）
		/// </summary>
		public int Height
		{
			set { this.height = value; }
			get { return this.height; }
		}
	}

	/// <summary>
	/// 列头集合；每加入一个列头，就为它加入一个单元格矩阵
	/// </summary>
	public class ColumnHeaderCollection : CollectionBase
	{
		private CellMatrixCollection		cellMatrixes;
		private RowHeaderFieldCollection	rowHeaderFields;

		internal ColumnHeaderCollection(CellMatrixCollection cellMatrixes, RowHeaderFieldCollection rowHeaderFields)
		{
			this.cellMatrixes		= cellMatrixes;
			this.rowHeaderFields	= rowHeaderFields;
		}

		/// <summary>
		/// 类型安全 - 返回指定索引处的列头
		/// </summary>
		public ColumnHeader this[int index]
		{
			get { return (ColumnHeader) List[index]; }
		}

		/// <summary>
		/// 加入列头和它的单元格矩阵
		/// </summary>
		public int Add(ColumnHeader columnHeader)
		{
			cellMatrixes.Add(new CellMatrix(columnHeader, rowHeaderFields));
			return List.Add(columnHeader);
		}
	}

	/// <summary>
	/// 列字段集合
	/// </summary>
	public class ColumnHeaderFieldCollection : CollectionBase
	{
		/// <summary>
		/// 类型安全 - 返回指定索引处的列字段
		/// </summary>
		public ColumnHeaderField this[int index]
		{
			get { return (ColumnHeaderField) List[index]; }
		}

		/// <summary>
		/// 加入列字段
		/// </summary>
		public int Add(ColumnHeaderField field)
		{
			return List.Add(field);
		}

		/// <summary>
		/// 列字段在集合中的位置
		/// </summary>
		public int IndexOf(ColumnHeaderField field)
		{
			return List.IndexOf(field);
		}
	}

	/// <summary>
	/// 列头行集合
	/// </summary>
	public class RowHeaderFieldCollection : CollectionBase
	{
		/// <summary>
		/// 类型安全 - 返回指定索引处的列头行
		/// </summary>
		public RowHeaderField this[int index]
		{
			get { return (RowHeaderField) List[index]; }
		}

		/// <summary>
		/// 加入列头行
		/// </summary>
		public int Add(RowHeaderField field)
		{
			return List.Add(field);
		}

		/// <summary>
		/// 列头行在集合中的位置
		/// </summary>
		public int IndexOf(RowHeaderField field)
		{
			return List.IndexOf(field);
		}
	}
}
