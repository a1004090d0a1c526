using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using GarveVik.Shared;
using GarveVik.Windows.Forms;

namespace GarveVik.Finance.Shared
{
	#region 表头类
	/// <summary>
	/// MultiHeader 可以产生多层列头报表，报表
	/// </summary>
	public class MultiHeader
	{
		private int				id									= 0;
		private string			text;
		private string			name;
		private string			field;
		private int				level;
		private int				parentId;
		private string			path;
		private int				startRow;
		private int				endRow;
		private int				startCol;
		private int				endCol;
		private int				width								= 120;
		private bool			collectible							= false;
		private DataTypeEnum	dataType							= DataTypeEnum.STRING;
		private StringAlignment stringAliginment					= StringAlignment.Center;
		private	bool			isLeaf								= true;
		private	MultiHeaderCollection	parentHeaders;					//上级节点集合
		private	MultiHeaderCollection	childHeaders;					//下级节点集合
		private	CellBorder				border;							//边框

		/// <summary>
		/// 构造方法
		/// </summary>
		public MultiHeader()
		{
			this.childHeaders	= new MultiHeaderCollection();
			// The child collection links back to this header so its Add and RemoveAt can flip
			// IsLeaf as children come and go.
			childHeaders.ParentHeader	= this;
			this.border			= new CellBorder();
			SetCellBorderStyle();	//设置边框的默认风格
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
		/// Name
		/// </summary>
		public string Name
		{
			set { this.name = value; }
			get { return this.name; }
		}
		/// <summary>
		/// 标题
		/// </summary>
		public string Text
		{
			set { this.text = value; }
			get { return this.text; }
		}
		/// <summary>
		/// 字段
		/// </summary>
		public string Field
		{
			set { this.field = value; }
			get { return this.field; }
		}
		/// <summary>
		///  树形级别
		/// </summary>
		public int Level
		{
			set { this.level = value; }
			get { return this.level; }
		}
		/// <summary>
		/// 父节点ID
		/// </summary>
		public int ParentID
		{
			set { this.parentId = value; }
			get { return this.parentId; }
		}
		/// <summary>
		/// 路径
		/// </summary>
		public string Path
		{
			set { this.path = value; }
			get { return this.path; }
		}
		/// <summary>
		/// 起始行
		/// </summary>
		public int StartRow
		{
			set { this.startRow = value; }
			get { return this.startRow; }
		}
		/// <summary>
		/// 起始列
		/// </summary>
		public int StartCol
		{
			set { this.startCol = value; }
			get { return this.startCol; }
		}
		/// <summary>
		/// 结束行
		/// </summary>
		public int EndRow
		{
			set { this.endRow = value; }
			get { return this.endRow; }
		}
		/// <summary>
		/// 结束列
		/// </summary>
		public int EndCol
		{
			set { this.endCol = value; }
			get { return this.endCol; }
		}
		/// <summary>
		///  宽度（像素）
		/// </summary>
		public int Width
		{
			set { this.width = value; }
			get { return this.width; }
		}
		/// <summary>
		/// 列头对齐方式
		/// </summary>
		public StringAlignment Alignment
		{
			set { this.stringAliginment = value; }
			get { return this.stringAliginment; }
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
		/// 是否叶节点
		/// </summary>
		public bool IsLeaf
		{
			set { this.isLeaf = value; }
			get { return this.isLeaf; }
		}
		/// <summary>
		/// 单元格边框
		/// </summary>
		public CellBorder Border
		{
			set { this.border = value; }
			get { return this.border; }
		}
		/// <summary>
		/// Collectible
		/// </summary>
		public bool Collectible
		{
			set { collectible = value; }
			get { return collectible;}
		}
		/// <summary>
		/// 本节点所在的节点集合
		/// </summary>
		public MultiHeaderCollection ParentHeaders
		{
			set { parentHeaders = value; }
			get { return parentHeaders;}
		}
		/// <summary>
		/// 下级节点集合
		/// </summary>
		public MultiHeaderCollection ChildHeaders
		{
			get { return childHeaders;}
		}

		/// <summary>
		/// 返回父级集合中的下一个兄弟节点
		/// </summary>
		/// <returns></returns>
		public MultiHeader NextItem()
		{
			if (parentHeaders == null)
				return null;

			int i = parentHeaders.IndexOf(this);

			if (i == parentHeaders.Count - 1)
				return null;
			else
				return parentHeaders[i + 1];
		}

		/// <summary>
		/// 返回父级集合中的上一个兄弟节点
		/// </summary>
		/// <returns></returns>
		public MultiHeader PriorItem()
		{
			if (parentHeaders == null)
				return null;

			int i = parentHeaders.IndexOf(this);

			if (i == 0)
				return null;
			else
				return parentHeaders[i - 1];
		}

		/// <summary>
		/// 设置边框的默认风格
		/// </summary>
		private void SetCellBorderStyle()
		{
			border.HasLeftBorder			= true;
			border.HasRightBorder			= true;
			border.HasTopBorder				= true;
			border.HasBottomBorder			= true;
			border.LeftBorderDashStyle		= System.Drawing.Drawing2D.DashStyle.Solid;
			border.LeftBorderWidth			= 1;
			border.BorderColor				= Color.FromKnownColor(KnownColor.Control);
			border.RightBorderDashStyle		= System.Drawing.Drawing2D.DashStyle.Solid;
			border.RightBorderWidth			= 1;
			border.BorderColor				= Color.FromKnownColor(KnownColor.Control);
			border.TopBorderDashStyle		= System.Drawing.Drawing2D.DashStyle.Solid;
			border.TopBorderWidth			= 1;
			border.BorderColor				= Color.FromKnownColor(KnownColor.Control);
			border.BottomBorderDashStyle	= System.Drawing.Drawing2D.DashStyle.Solid;
			border.BottomBorderWidth		= 1;
			// BorderColor is one property, so of the four assignments only this last one, Silver,
			// takes effect.
			border.BorderColor				= Color.Silver;
		}
	}
	#endregion

	#region 报表生成类MultiHeaderBuilder
	/// <summary>
	/// 报表生成类
	/// </summary>
	public class MultiHeaderBuilder : System.ComponentModel.Component
	{
		private System.ComponentModel.Container components	= null;
		private string							title;
		private bool							showIndex		= true;
		private bool							showTree		= false;
		private bool							showTitle		= false;
		private bool							allowSort		= false;
		private Grid							grid;
		private CellBorder						indexborder;
		private MultiHeaderCollection			headers;
		// The columns that LoadFromDataSource reads, each named after a MultiHeader property.
		private static readonly string[]		headerColumns	= {"ID", "ParentID", "Level", "Text", "Field", "Name", "Path", "StartRow", "EndRow", "StartCol", "EndCol", "Width", "Alignment", "DataType", "Collectible"};

		/// <summary>
		/// 老式构造方法
		/// </summary>
		/// <param name="container"></param>
		public MultiHeaderBuilder(System.ComponentModel.IContainer container)
		{
			// Registering with the container ties this component's disposal to the container's.
			container.Add(this);
			InitializeComponent();
			Initialize();
		}
		/// <summary>
		/// 构造方法
		/// </summary>
		public MultiHeaderBuilder()
		{
			InitializeComponent();
			Initialize();
		}

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region 组件设计器生成的代码
		/// <summary> 
		/// 设计器支持所需的方法。
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

		/// <summary>
		/// 是否显示报表标题
		/// </summary>
		[Category("行为"),
		 Description("是否显示报表标题")]
		public bool ShowTitle
		{
			get 
			{
				return showTitle;
			}

			set
			{
				showTitle = value;
			}
		}

		/// <summary>
		/// 报表标题
		/// </summary>
		[Category("数据"),
		 Description("报表标题")]
		public string Title
		{
			get 
			{
				return title;
			}

			set
			{
				title = value;
			}
		}

		/// <summary>
		/// 是否显识行号
		/// </summary>
		[Category("行为"),
		Description("是否显示行号")]
		public bool ShowIndex
		{
			get 
			{
				return showIndex;
			}

			set
			{
				showIndex = value;
			}
		}

		/// <summary>
		/// 是否显示树形结构
		/// </summary>
		[Category("行为"),
		 Description("是否显示为树形结构")]
		public bool ShowTree
		{
			get 
			{
				return showTree;
			}

			set
			{
				showTree = value;
			}
		}

		/// <summary>
		/// 是否允许排序
		/// </summary>
		[Category("行为"),
		 Description("是否允许排序")]
		public bool AllowSort
		{
			get 
			{
				return allowSort;
			}

			set
			{
				allowSort = value;
			}
		}

		/// <summary>
		/// 列头集合
		/// </summary>
		[Category("数据"),
		 Description("列头集合")]
		public MultiHeaderCollection Headers
		{
			get 
			{
				return headers;
			}
		}

		/// <summary>
		/// 初始化函数
		/// </summary>
		private void Initialize()
		{
			// One index border object is built here and shared by the index and tree header cells.
			this.headers				= new MultiHeaderCollection();
			this.indexborder			= new CellBorder();
			SetIndexCellBorderStyle();
		}

		/// <summary>
		/// 从XML文件中读取多层列头数据
		/// </summary>
		/// <returns></returns>
		public bool LoadFromXML(string fileName)
		{
			DataSet ds					= new DataSet();
			System.IO.FileStream stream	= null;
			System.Xml.XmlTextReader textReader	= null;
			try
			{
				stream				= new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				textReader			= new System.Xml.XmlTextReader(stream);
				// With no resolver, DTDs and external entities named in the file are not fetched.
				textReader.XmlResolver	= null;
				ds.ReadXml(textReader, XmlReadMode.Auto);
			}
			catch(Exception e)
			{
				MessageBox.Show("导入XML文件失败！\n\n" + e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				if ( textReader != null )
					textReader.Close();
				if ( stream != null )
					stream.Close();
			}
			return LoadFromDataSource(ds);
		}

		/// <summary>
		/// 从Dataset中加载多层列头数据
		/// </summary>
		/// <param name="dataSource"></param>
		/// <returns></returns>
		public bool LoadFromDataSource(DataSet dataSource)
		{
			bool flag = false;
			if (dataSource == null || dataSource.Tables.Count == 0 || dataSource.Tables[0].Rows.Count == 0)
				return flag;
			DataTable table			= dataSource.Tables[0];
			MultiHeader[] loaded	= new MultiHeader[table.Rows.Count];
			Hashtable byId			= new Hashtable();
			for (int i = 0; i < table.Rows.Count; i ++)
			{
				loaded[i]			= new MultiHeader();
				// Values read from XML are text; each is converted to its property's type, and a
				// column that the row lacks leaves the MultiHeader default.
				foreach (string column in headerColumns)
				{
					if (!table.Columns.Contains(column) || table.Rows[i][column] == DBNull.Value)
						continue;
					System.Reflection.PropertyInfo property = typeof(MultiHeader).GetProperty(column);
					object value	= table.Rows[i][column];
					if (property.PropertyType.IsEnum)
						value		= Enum.Parse(property.PropertyType, value.ToString(), true);
					else
						value		= Convert.ChangeType(value, property.PropertyType, System.Globalization.CultureInfo.InvariantCulture);
					property.SetValue(loaded[i], value, null);
				}
				if (!byId.Contains(loaded[i].ID))
					byId.Add(loaded[i].ID, loaded[i]);
			}
			headers.Clear();
			// A row whose ParentID is another row's ID becomes that header's child, in row order.
			foreach (MultiHeader header in loaded)
			{
				MultiHeader parent	= (MultiHeader) byId[header.ParentID];
				if (parent != null && parent != header)
					parent.ChildHeaders.Add(header);
				else
					headers.Add(header);
			}
			flag = true;
			return flag;
		}

		/// <summary>
		/// 根据多层列头数据生成报表
		/// </summary>
		/// <param name="grid"></param>
		public void Build(Grid grid)
		{
			ColumnHeaderField	field;
			GarveVik.Windows.Forms.ColumnHeader		dch;
			Cell cell				= null;
			this.grid				= grid;
			// IndexColumnHeader的处理
			if (showIndex)
			{
				field				= new ColumnHeaderField();
				// The index column is a fixed 30 pixels wide. Its caption comes from the index
				// cell added further down, so the field text stays empty.
				field.Width			= 30;
				grid.Header.IndexColumnHeader.Fields.Add(field);
				grid.Header.IndexColumnHeader.CaptionStyle	= ColumnHeaderCaptionStyleEnum.AsText;
				grid.Header.IndexColumnHeader.Fields[0].Text	= "";
			}
			//DynamicColumnHeader的处理
			dch					= new GarveVik.Windows.Forms.ColumnHeader();
			// Fields and cells below always go to DynamicColumnHeaders[0] and
			// DynamicCellMatrixes[0]. This header is the one filled only when the grid had no
			// dynamic header before Build.
			grid.Header.DynamicColumnHeaders.Add(dch);
			dch.CaptionStyle	= ColumnHeaderCaptionStyleEnum.AsText;
			
			
			
			//ColumnHeaderFields和RowHeaderFields的处理
			RowHeaderField	rowHeaderField;
			MultiHeaderCollection leafs;
			int nStart;
			// Leafs lists the leaf headers in tree order, and each leaf becomes one grid column.
			leafs				= headers.Leafs;	//叶节点集合
			if (showTree)
			{
				field			= new ColumnHeaderField();
				field.TextHorizontalAlignment			= StringAlignment.Near;
				// When the tree is shown, the first leaf becomes the tree column instead of a
				// dynamic column. Leafs must then hold at least one header, or leafs[0] throws.
				field.DataType	= leafs[0].DataType;
				field.FormatType		= FormatTypeEnum.NoFormat;
				field.Width		= leafs[0].Width;
				field.ReadOnly	= true;
				field.Text		= "";
				field.AllowSort	= this.allowSort;
				field.Collectible	= leafs[0].Collectible;
				grid.Header.TreeColumnHeader.Fields.Add(field);
				// Dynamic field k then holds leaf k + 1, which is why AddCell subtracts one from
				// column indices when the tree is shown.
				nStart			= 1;
			}
			else
			{
				nStart			= 0;
			}
			for (int i = nStart; i < leafs.Count; i ++)	//从1开始是为了忽略树列数据
			{
				field			= new ColumnHeaderField();
				field.TextHorizontalAlignment	= StringAlignment.Near;
				field.DataType	= leafs[i].DataType;
				field.FormatType					= FormatTypeEnum.NoFormat;
				field.Width		= leafs[i].Width;
				field.ReadOnly	= true;
				field.Text		= "";
				field.AllowSort	= this.allowSort;
				field.Collectible	= leafs[i].Collectible;
				grid.Header.DynamicColumnHeaders[0].Fields.Add(field);
			}
			// The first row field is 50 high; the rest keep the grid's default height.
			rowHeaderField	= new RowHeaderField();
			grid.Header.RowHeaderFields.Add(rowHeaderField);
			rowHeaderField.Height	= 50;
			// Row fields total 1 + nMaxLevel: MaxLevel rows without a title and MaxLevel + 1 with
			// one. For example, MaxLevel 3 with a title gives nMaxLevel 3 and four rows, with the
			// title taking row 0.
			int	nMaxLevel			= headers.MaxLevel - Convert.ToInt32(!showTitle);
			for (int i = 0; i < nMaxLevel; i ++)
			{
				rowHeaderField		= new RowHeaderField();
				grid.Header.RowHeaderFields.Add(rowHeaderField);
			}
			if (showTitle)
			{
				// The title spans every dynamic column. With the tree shown, leaves 1 to Count-1
				// map through AddCell's shift to fields 0 to Count-2. Rows -1..-1 plus nValue 1
				// land on row 0.
				if (showTree)
					cell = AddCell(this.grid, 1, leafs.Count - 1, -1, -1, Title, "", StringAlignment.Center, DataTypeEnum.STRING, 0, null, Convert.ToInt32(showTitle));
				else
					cell = AddCell(this.grid, 0, leafs.Count - 1, -1, -1, Title, "", StringAlignment.Center, DataTypeEnum.STRING, 0, null, Convert.ToInt32(showTitle));

				cell.Format.FontSize		= 12;
				cell.Format.FontStyle		= FontStyle.Bold;
			}
			if (showIndex)
			{
				// An empty borderless cell fills the title row above the index and tree captions,
				// so those columns show nothing there.
				if (showTitle)
					AddIndexCell(this.grid, 0, 0, -1, -1, "", "", StringAlignment.Center, DataTypeEnum.INTEGER, 0, null, Convert.ToInt32(showTitle));
				// Rows 0 to MaxLevel-1 are shifted by nValue, so the caption spans every header
				// row. With a title and MaxLevel 3, it covers rows 1 to 3 under the title.
				AddIndexCell(this.grid, 0, 0, 0, headers.MaxLevel - 1, "序号", "", StringAlignment.Center, DataTypeEnum.INTEGER, 0, indexborder, Convert.ToInt32(showTitle));
			}
			if (showTree)
			{
				if (showTitle)
					AddTreeCell(this.grid, 0, 0, -1, -1, "", "", StringAlignment.Center, DataTypeEnum.INTEGER, 0, null, Convert.ToInt32(showTitle));
				// The tree column's caption is the first leaf's text, and its Tag is the first
				// leaf's field.
				AddTreeCell(this.grid, 0, 0, 0, headers.MaxLevel - 1, leafs[0].Text, leafs[0].Field, StringAlignment.Center, DataTypeEnum.INTEGER, 0, indexborder, Convert.ToInt32(showTitle));
			}
			// Merged cells are added only after every row and column field exists, because AddCell
			// looks fields up by index.
			RecursionMergeCell(headers);
		}

		/// <summary>
		/// 递归合并单元格
		/// </summary>
		/// <param name="mhc"></param>
		private void RecursionMergeCell(MultiHeaderCollection mhc)
		{
			foreach (MultiHeader mh in mhc)
			{
				// Only the cell is skipped; the recursion into this header's children below still
				// runs.
				if ((this.showTree) && (mh.Level == 1) && (mh.PriorItem() == null))
				{
					//树形结构时，第一级的第一个节点不显示，以和数据内容的树形结构列对齐
				}
				else
					AddCell(grid, mh.StartCol, mh.EndCol, mh.StartRow, mh.EndRow, mh.Text, mh.Field, mh.Alignment, mh.DataType, mh.ID, mh.Border, System.Convert.ToInt32(showTitle));
				if (!mh.IsLeaf) RecursionMergeCell(mh.ChildHeaders);
			}
		}

		/// <summary>
		/// 合并单元格
		/// </summary>
		/// <param name="grid"></param>
		/// <param name="leftFieldIndex"></param>
		/// <param name="rightFieldIndex"></param>
		/// <param name="topFieldIndex"></param>
		/// <param name="buttomFieldIndex"></param>
		/// <param name="caption"></param>
		/// <param name="field"></param>
		/// <param name="stringAliginment"></param>
		/// <param name="DataType"></param>
		/// <param name="id"></param>
		/// <param name="border"></param>
		/// <param name="nValue"></param>
		/// <returns></returns>
		private Cell AddCell(Grid grid, int leftFieldIndex, int rightFieldIndex, int topFieldIndex, int buttomFieldIndex, string caption, string field, 
								StringAlignment stringAliginment, DataTypeEnum DataType, int id, CellBorder border, int nValue)
		{
			Cell cell;

			cell				= grid.Header.DynamicCellMatrixes[0].NewCell();
			cell.Format.DataType= DataType;
			cell.Format.HAlign	= stringAliginment;
			// All header cells are bold; Build then gives the title cell its larger size.
			cell.Format.FontStyle	= FontStyle.Bold;
			 
			cell.Text			= caption;
			cell.Tag			= field;
			cell.ID				= id;
			
			if (showTree)
			{
				// Leaf 0 sits in the tree column, so leaf position n is dynamic field n - 1. Row
				// indices are shifted by nValue, which is 1 when a title occupies row 0.
				cell.Range.SetCellRange(grid.Header.DynamicColumnHeaders[0].Fields[leftFieldIndex-1], grid.Header.DynamicColumnHeaders[0].Fields[rightFieldIndex-1], grid.Header.RowHeaderFields[topFieldIndex + nValue], grid.Header.RowHeaderFields[buttomFieldIndex + nValue]);
			}
			else
			{
				cell.Range.SetCellRange(grid.Header.DynamicColumnHeaders[0].Fields[leftFieldIndex], grid.Header.DynamicColumnHeaders[0].Fields[rightFieldIndex], grid.Header.RowHeaderFields[topFieldIndex + nValue], grid.Header.RowHeaderFields[buttomFieldIndex + nValue]);
			}
			cell.Enabled			= false;
			grid.Header.DynamicCellMatrixes[0].Cells.Add(cell);
			
			// A null border means a cell with all four sides turned off. The title and the empty
			// filler cells pass null.
			if (border == null)
			{
				border = new CellBorder();
				border.HasLeftBorder			= false;
				border.HasRightBorder			= false;
				border.HasTopBorder				= false;
				border.HasBottomBorder			= false;
			}
			this.grid.Header.DynamicCellMatrixes[0].SetCellBorder(cell, border);
			return cell;
		}

		/// <summary>
		/// 将Cell合并到IndexMatrix中
		/// </summary>
		/// <param name="grid"></param>
		/// <param name="leftFieldIndex"></param>
		/// <param name="rightFieldIndex"></param>
		/// <param name="topFieldIndex"></param>
		/// <param name="buttomFieldIndex"></param>
		/// <param name="caption"></param>
		/// <param name="field"></param>
		/// <param name="stringAliginment"></param>
		/// <param name="DataType"></param>
		/// <param name="id"></param>
		/// <param name="border"></param>
		/// <param name="nValue"></param>
		/// <returns></returns>
		private Cell AddIndexCell(Grid grid, int leftFieldIndex, int rightFieldIndex, int topFieldIndex, int buttomFieldIndex, string caption, string field,
									StringAlignment stringAliginment, DataTypeEnum DataType, int id, CellBorder border, int nValue)
		{
			Cell cell;

			cell				= grid.Header.IndexCellMatrix.NewCell();
			cell.Format.DataType= DataType;
			cell.Format.HAlign	= stringAliginment;
			cell.Format.FontStyle	= FontStyle.Bold;
			

			cell.Text			= caption;
			cell.Tag			= field;
			cell.ID				= id;
			cell.Range.SetCellRange(grid.Header.IndexColumnHeader.Fields[leftFieldIndex], grid.Header.IndexColumnHeader.Fields[rightFieldIndex], grid.Header.RowHeaderFields[topFieldIndex + nValue], grid.Header.RowHeaderFields[buttomFieldIndex + nValue]);
			cell.Enabled			= false;
			grid.Header.IndexCellMatrix.Cells.Add(cell);

			if (border == null)
			{
				border = new CellBorder();
				border.HasLeftBorder			= false;
				border.HasRightBorder			= false;
				border.HasTopBorder				= false;
				border.HasBottomBorder			= false;
			}
			this.grid.Header.IndexCellMatrix.SetCellBorder(cell, border);
			return cell;
		}

		/// <summary>
		/// 将Cell合并到TreeCellMatrix中
		/// </summary>
		/// <param name="grid"></param>
		/// <param name="leftFieldIndex"></param>
		/// <param name="rightFieldIndex"></param>
		/// <param name="topFieldIndex"></param>
		/// <param name="buttomFieldIndex"></param>
		/// <param name="caption"></param>
		/// <param name="field"></param>
		/// <param name="stringAliginment"></param>
		/// <param name="DataType"></param>
		/// <param name="id"></param>
		/// <param name="border"></param>
		/// <param name="nValue"></param>
		/// <returns></returns>
		private Cell AddTreeCell(Grid grid, int leftFieldIndex, int rightFieldIndex, int topFieldIndex, int buttomFieldIndex, string caption, string field,
									StringAlignment stringAliginment, DataTypeEnum DataType, int id, CellBorder border, int nValue)
		{
			Cell cell;

			cell				= grid.Header.TreeCellMatrix.NewCell();
			cell.Format.DataType= DataType;
			cell.Format.HAlign	= stringAliginment;
			cell.Format.FontStyle	= FontStyle.Bold;
			

			cell.Text			= caption;
			cell.Tag			= field;
			cell.ID				= id;
			cell.Range.SetCellRange(grid.Header.TreeColumnHeader.Fields[leftFieldIndex], grid.Header.TreeColumnHeader.Fields[rightFieldIndex], grid.Header.RowHeaderFields[topFieldIndex + nValue], grid.Header.RowHeaderFields[buttomFieldIndex + nValue]);
			cell.Enabled			= false;
			grid.Header.TreeCellMatrix.Cells.Add(cell);

			if (border == null)
			{
				border = new CellBorder();
				border.HasLeftBorder			= false;
				border.HasRightBorder			= false;
				border.HasTopBorder				= false;
				border.HasBottomBorder			= false;
			}
			this.grid.Header.TreeCellMatrix.SetCellBorder(cell, border);
			return cell;
		}

		/// <summary>
		/// 设置序号列边框的默认风格
		/// </summary>
		private void SetIndexCellBorderStyle()
		{
			indexborder.HasLeftBorder			= true;
			// Index and tree header cells have no right border of their own.
			indexborder.HasRightBorder			= false;
			indexborder.HasTopBorder			= true;
			indexborder.HasBottomBorder			= true;
			indexborder.LeftBorderDashStyle		= System.Drawing.Drawing2D.DashStyle.Solid;
			indexborder.LeftBorderWidth			= 1;
			indexborder.BorderColor				= Color.FromKnownColor(KnownColor.Control);
			indexborder.RightBorderDashStyle	= System.Drawing.Drawing2D.DashStyle.Solid;
			indexborder.RightBorderWidth		= 1;
			indexborder.BorderColor				= Color.FromKnownColor(KnownColor.Control);
			indexborder.TopBorderDashStyle		= System.Drawing.Drawing2D.DashStyle.Solid;
			indexborder.TopBorderWidth			= 1;
			indexborder.BorderColor				= Color.FromKnownColor(KnownColor.Control);
			indexborder.BottomBorderDashStyle	= System.Drawing.Drawing2D.DashStyle.Solid;
			indexborder.BottomBorderWidth		= 1;
			indexborder.BorderColor				= Color.Silver;
		}
	}
	#endregion

	#region 表头集合类MultiHeaderCollection
	/// <summary>
	/// 表头集合类
	///	<remarks>
	///		<para>为了描述多层次的列头信息，使用此类存放多组（MultiHeader类实例）列头。
	///		如果有多层列头，则某个MultiHeader类实例就可以作为此类的父类，MultiHeader类实例中的子头集合属性可以用来存放下级列头的信息。
	///		如果列头最终有大类、小类、数量三项指标，则可以按如下形式组织数据（实际使用中应该将数据写在Xml文件中）
	///			<list type="bullet">
	///				<item><description>编号 - A01 - 大类 - 流动资产类 - (左)</description></item>
	///				<item><description>编号 - A01 - 小类 - 货币资金 - (右)</description></item>
	///				<item><description>编号 - A01 - 数量 - 数值 - 期初数 - (顶)</description></item>
	///				<item><description>编号 - A01 - 数量 - 数值 - 期末数 - (底)</description></item>
	///				<item><description>编号 - A02 - 大类 - 流动资产类 - (左)</description></item>
	///				<item><description>编号 - A02 - 小类 - 银行存款 - (右)</description></item>
	///				<item><description>编号 - A02 - 数量 - 数值 - 期初数 - (顶)</description></item>
	///				<item><description>编号 - A02 - 数量 - 数值 - 期末数 - (底)</description></item>
	///				<item><description>编号 - B01 - 大类 - 非流动资产类 - (左)</description></item>
	///				<item><description>编号 - B01 - 小类 - 固定资产原值 - (右)</description></item>
	///				<item><description>编号 - B01 - 数量 - 数值 - 期初数 - (顶)</description></item>
	///				<item><description>编号 - B01 - 数量 - 数值 - 期末数 - (底)</description></item>
	///			</list>
	///			以上左、右、顶、底为MultiHeader类的属性
	///		</para>
	///	</remarks>
	/// </summary>
	public class MultiHeaderCollection : CollectionBase
	{
		MultiHeader					parentHeader;
		MultiHeaderCollection		leafs;
		int maxLevel				= 0;
		int fieldCount				= 0;

		/// <summary>
		/// 构造方法
		/// </summary>
		public MultiHeaderCollection()
		{ }

		/// <summary>
		/// 父Header
		/// </summary>
		public MultiHeader ParentHeader
		{
			set
			{
				parentHeader		= value;
			}
			get
			{
				 return parentHeader;
			}
		}

		/// <summary>
		/// 集合中Header的字段总数
		/// </summary>
		public int FieldCount
		{
			get
			{
				// This is recounted from the tree on every read, and only IsLeaf headers add to
				// the count.
				fieldCount			= 0;
				RecursionFieldCount(this);
				return				fieldCount; 
			}
		}

		/// <summary>
		/// 集合中Header的最大层次
		/// </summary>
		public int MaxLevel
		{
			get
			{
				// MaxLevel is recomputed on every read and is the highest Level set on any leaf,
				// not a counted depth. The caller must fill in Level values for the row count in
				// Build to come out right.
				maxLevel			= 0;
				RecursionMaxLevel(this);
				return				maxLevel; 
			}
		}

		/// <summary>
		/// 类型安全 - 返回指定索引出的MultiHeader对象
		/// </summary>
		public MultiHeader this[int index]
		{
			get { return (MultiHeader) List[index]; }
		}

		/// <summary>
		/// 添加类型安全的MultiHeader对象
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public int Add(MultiHeader obj)
		{
			if (obj.Level > maxLevel)
				maxLevel = obj.Level;
			// Any header that receives a child stops being a leaf.
			if (parentHeader != null)
				parentHeader.IsLeaf = false;
			// A header records only the collection it was last added to; NextItem and PriorItem
			// walk that collection.
			obj.ParentHeaders		= this;
			return List.Add(obj);
		}

		/// <summary>
		/// 移除指定的MultiHeader对象
		/// </summary>
		/// <param name="obj"></param>
		public void Remove(MultiHeader obj)
		{
			// An object not in the collection makes IndexOf return -1 and the removal throw. Going
			// through RemoveAt below, the owner becomes a leaf again once its last child is gone.
			RemoveAt(List.IndexOf(obj));
		}
		/// <summary>
		/// 移除指定的MultiHeader对象
		/// </summary>
		/// <param name="index"></param>
		new public void RemoveAt(int index)
		{
			base.RemoveAt(index);
			// The owner's ChildHeaders is this collection, so the owner becomes a leaf again once
			// its last child is removed here.
			if (parentHeader != null && parentHeader.ChildHeaders.Count == 0)
				parentHeader.IsLeaf = true;
		}

		/// <summary>
		/// 查找指定的MultiHeader对象的集合中的位置
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public int IndexOf(MultiHeader obj)
		{
			return List.IndexOf(obj);
		}

		/// <summary>
		/// 递归计算列头总字段数
		/// </summary>
		/// <param name="headers"></param>
		private void RecursionFieldCount(MultiHeaderCollection headers)
		{
			// Leaves are found by the IsLeaf flag, which Add and RemoveAt keep in step with
			// ChildHeaders.
			foreach(MultiHeader header in headers)
				if (header.IsLeaf)
					fieldCount ++;
				else
					RecursionFieldCount(header.ChildHeaders);
		}

		/// <summary>
		/// 递归找出所有叶节点
		/// </summary>
		/// <param name="headers"></param>
		private void RecursionGetLeafs(MultiHeaderCollection headers)
		{
			foreach(MultiHeader header in headers)
				if (header.IsLeaf)
					leafs.List.Add(header);
				else
					RecursionGetLeafs(header.ChildHeaders);
		}

		/// <summary>
		/// 递归计算列头树的最大深度
		/// </summary>
		/// <param name="headers"></param>
		private void RecursionMaxLevel(MultiHeaderCollection headers)
		{
			foreach(MultiHeader header in headers)
				if (header.IsLeaf)
				{
					if (maxLevel < header.Level)
						maxLevel = header.Level;
				}
				else
					RecursionMaxLevel(header.ChildHeaders);
		}

		/// <summary>
		/// 集合中Header的叶字段集合
		/// </summary>
		public MultiHeaderCollection Leafs
		{
			get
			{
				if (leafs == null)
					leafs = new MultiHeaderCollection();
				// The same instance is cleared and refilled on every read, so a reference kept
				// from an earlier read changes with the next one. Filling bypasses Add, so each
				// leaf keeps its ParentHeaders, and NextItem and PriorItem still step through its
				// siblings.
				leafs.Clear();
				RecursionGetLeafs(this);
				return				leafs;
			}
		}
	}
	#endregion

	#region ReadOnlyNodeColletion
	/// <summary>
	/// ReadOnlyNodeColletion
	/// </summary>
	public class ReadOnlyNodeColletion : System.Collections.ICollection
	{
		protected System.Collections.ArrayList list;

		public ReadOnlyNodeColletion()
		{
			list = new System.Collections.ArrayList();
		}

		public void Add(Node value)
		{
			list.Add(value);
		}

		public void Insert(int Index, Node value)
		{
			list.Insert( Index, value );
		}

		public void Remove(Node value) 
		{
			list.Remove(value);
		}

		public void  RemoveAt(int index)
		{
			// Indexes outside 0 to Count-1 are ignored here and in the setter, and the getter
			// returns null for them instead of throwing.
			if( (index >= 0) && ( index <list.Count ))
				list.RemoveAt(index);
		}

		public Node this[int index] 
		{
			get
			{
				if( (index >= 0) && (index < list.Count) ) 
					return list[index] as Node;
				else
					return(null);
			}
			set
			{
				if( (index >= 0) && (index < list.Count) ) 
					list[index] = value;
			}
		}
	
		public System.Collections.IEnumerator GetEnumerator()
		{
			return(list.GetEnumerator());
		}

		public bool IsSynchronized
		{
			get{ return list.IsSynchronized;}
		}

		public int Count
		{
			get{ return list.Count;}
		}
		
		public void CopyTo( Array array, int index )
		{
			list.CopyTo( array, index );
		}

		public object SyncRoot
		{
			get{ return list.SyncRoot;}
		}
	}
	#endregion
}
