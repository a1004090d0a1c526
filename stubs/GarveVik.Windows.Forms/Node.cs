// Stand-in for the maker's grid library: only the members that src/ calls.
using System;
using System.Collections;

namespace GarveVik.Windows.Forms
{
	/// <summary>
	/// 数据节点：一行数据，可带下级节点
	/// </summary>
	public class Node
	{
		private int				id;
		private string			text	= "";
		private bool			expanded;
		private bool			hide;
		private Node			parent;
		private NodeCollection	nodes;
		private SpanCollection	spans	= new SpanCollection();

		/// <summary>
		/// 构造方法
		/// </summary>
		public Node()
		{
			this.nodes = new NodeCollection(this);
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
		/// 树列文本
		/// </summary>
		public string Text
		{
			set { this.text = value; }
			get { return this.text; }
		}

		/// <summary>
		/// 层次：没有上级节点的为1，下级节点为上级的层次加1
		/// </summary>
		public int Level
		{
			get
			{
				if (parent == null)
					return 1;
				return parent.Level + 1;
			}
		}

		/// <summary>
		/// 是否展开
		/// </summary>
		public bool Expanded
		{
			set { this.expanded = value; }
			get { return this.expanded; }
		}

		/// <summary>
		/// 是否隐藏
		/// </summary>
		public bool Hide
		{
			set { this.hide = value; }
			get { return this.hide; }
		}

		/// <summary>
		/// 下级节点
		/// </summary>
		public NodeCollection Nodes
		{
			get { return nodes; }
		}

		/// <summary>
		/// 数据：每个列头（先固定列组，后动态列组）一个Span，每个列字段一项
		/// </summary>
		public SpanCollection Spans
		{
			get { return spans; }
		}

		internal Node Parent
		{
			set { this.parent = value; }
		}
	}

	/// <summary>
	/// 节点集合：属于表格视图的，加入时按列头建立节点的Spans；属于节点的，加入时成为其下级
	/// </summary>
	public class NodeCollection : CollectionBase
	{
		private Grid	grid;
		private Node	owner;

		internal NodeCollection(Grid grid)
		{
			this.grid = grid;
		}

		internal NodeCollection(Node owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// 类型安全 - 返回指定索引处的节点
		/// </summary>
		public Node this[int index]
		{
			get { return (Node) List[index]; }
		}

		/// <summary>
		/// 加入节点
		/// </summary>
		public int Add(Node node)
		{
			if (owner != null)
				node.Parent = owner;
			if (grid != null && node.Spans.Count == 0)
			{
				for (int i = 0; i < grid.Header.FixedColumnHeaders.Count; i ++)
					node.Spans.Add(new Span(grid.Header.FixedColumnHeaders[i]));
				for (int i = 0; i < grid.Header.DynamicColumnHeaders.Count; i ++)
					node.Spans.Add(new Span(grid.Header.DynamicColumnHeaders[i]));
			}
			return List.Add(node);
		}
	}

	/// <summary>
	/// 一个节点在一个列头下的数据，每个列字段一项
	/// </summary>
	public class Span : CollectionBase
	{
		internal Span(ColumnHeader columnHeader)
		{
			foreach (ColumnHeaderField field in columnHeader.Fields)
				List.Add(new SpanItem(field));
		}

		/// <summary>
		/// 类型安全 - 返回指定索引处的数据项
		/// </summary>
		public SpanItem this[int index]
		{
			get { return (SpanItem) List[index]; }
		}
	}

	/// <summary>
	/// 数据项：值和它所在的列字段
	/// </summary>
	public class SpanItem
	{
		private object				value;
		private ColumnHeaderField	columnField;

		internal SpanItem(ColumnHeaderField columnField)
		{
			this.columnField = columnField;
		}

		/// <summary>
		/// 值
		/// </summary>
		public object Value
		{
			set { this.value = value; }
			get { return this.value; }
		}

		/// <summary>
		/// 所在的列字段
		/// </summary>
		public ColumnHeaderField ColumnField
		{
			get { return columnField; }
		}
	}

	/// <summary>
	/// Span集合
	/// </summary>
	public class SpanCollection : CollectionBase
	{
		/// <summary>
		/// 类型安全 - 返回指定索引处的Span
		/// </summary>
		public Span this[int index]
		{
			get { return (Span) List[index]; }
		}

		internal int Add(Span span)
		{
			return List.Add(span);
		}
	}
}
