// Stand-in for the maker's grid library: only the members that src/ calls. The grid is the
// model of a report here: it holds column headers, header cells and nodes, and paints nothing.
using System;
using System.Windows.Forms;

namespace GarveVik.Windows.Forms
{
	/// <summary>
	/// 表格：列头和数据视图
	/// </summary>
	public class Grid
	{
		private Header	header;
		private View	view;

		/// <summary>
		/// 构造方法
		/// </summary>
		public Grid()
		{
			this.header	= new Header();
			this.view	= new View(this);
		}

		/// <summary>
		/// 列头
		/// </summary>
		public Header Header
		{
			get { return header; }
		}

		/// <summary>
		/// 数据视图
		/// </summary>
		public View View
		{
			get { return view; }
		}

		/// <summary>
		/// 全部数据节点，与View.NodesAll相同
		/// </summary>
		public NodeCollection NodesAll
		{
			get { return view.NodesAll; }
		}
	}

	/// <summary>
	/// 表格的列头：序号列、树列、固定列组和动态列组，各带一个单元格矩阵，以及列头行
	/// </summary>
	public class Header
	{
		private RowHeaderFieldCollection	rowHeaderFields		= new RowHeaderFieldCollection();
		private CellMatrixCollection		fixedCellMatrixes	= new CellMatrixCollection();
		private CellMatrixCollection		dynamicCellMatrixes	= new CellMatrixCollection();
		private ColumnHeaderCollection		fixedColumnHeaders;
		private ColumnHeaderCollection		dynamicColumnHeaders;
		private CellMatrix					indexCellMatrix;
		private CellMatrix					treeCellMatrix;

		/// <summary>
		/// 构造方法
		/// </summary>
		public Header()
		{
			this.indexCellMatrix		= new CellMatrix(new ColumnHeader(), rowHeaderFields);
			this.treeCellMatrix			= new CellMatrix(new ColumnHeader(), rowHeaderFields);
			this.fixedColumnHeaders		= new ColumnHeaderCollection(fixedCellMatrixes, rowHeaderFields);
			this.dynamicColumnHeaders	= new ColumnHeaderCollection(dynamicCellMatrixes, rowHeaderFields);
		}

		/// <summary>
		/// 序号列头
		/// </summary>
		public ColumnHeader IndexColumnHeader
		{
			get { return indexCellMatrix.ColumnHeader; }
		}

		/// <summary>
		/// 树列头
		/// </summary>
		public ColumnHeader TreeColumnHeader
		{
			get { return treeCellMatrix.ColumnHeader; }
		}

		/// <summary>
		/// 固定列组
		/// </summary>
		public ColumnHeaderCollection FixedColumnHeaders
		{
			get { return fixedColumnHeaders; }
		}

		/// <summary>
		/// 动态列组
		/// </summary>
		public ColumnHeaderCollection DynamicColumnHeaders
		{
			get { return dynamicColumnHeaders; }
		}

		/// <summary>
		/// 序号列头的单元格矩阵
		/// </summary>
		public CellMatrix IndexCellMatrix
		{
			get { return indexCellMatrix; }
		}

		/// <summary>
		/// 树列头的单元格矩阵
		/// </summary>
		public CellMatrix TreeCellMatrix
		{
			get { return treeCellMatrix; }
		}

		/// <summary>
		/// 固定列组的单元格矩阵，第n个属于第n个固定列组
		/// </summary>
		public CellMatrixCollection FixedCellMatrixes
		{
			get { return fixedCellMatrixes; }
		}

		/// <summary>
		/// 动态列组的单元格矩阵，第n个属于第n个动态列组
		/// </summary>
		public CellMatrixCollection DynamicCellMatrixes
		{
			get { return dynamicCellMatrixes; }
		}

		/// <summary>
		/// 列头行
		/// </summary>
		public RowHeaderFieldCollection RowHeaderFields
		{
			get { return rowHeaderFields; }
		}
	}

	/// <summary>
	/// 数据视图：数据节点和合计节点
	/// </summary>
	public class View
	{
		private NodeCollection	nodesAll;
		private NodeCollection	footerNodes;
		private int				nodeHeight	= 20;

		/// <summary>
		/// 构造方法
		/// </summary>
		/// <param name="grid">所属表格</param>
		public View(Grid grid)
		{
			this.nodesAll		= new NodeCollection(grid);
			this.footerNodes	= new NodeCollection(grid);
		}

		/// <summary>
		/// 全部数据节点
		/// </summary>
		public NodeCollection NodesAll
		{
			get { return nodesAll; }
		}

		/// <summary>
		/// 合计节点
		/// </summary>
		public NodeCollection FooterNodes
		{
			get { return footerNodes; }
		}

		/// <summary>
		/// 节点行高（像素）
		/// </summary>
		public int NodeHeight
		{
			set { this.nodeHeight = value; }
			get { return this.nodeHeight; }
		}
	}

	/// <summary>
	/// 表格中的文本编辑框
	/// </summary>
	public class GridTextBox : TextBox
	{
	}
}
