// Stand-in for the maker's grid library: only the members that src/ calls.
namespace GarveVik.Shared
{
	/// <summary>
	/// 列的数据类型
	/// </summary>
	public enum DataTypeEnum
	{
		STRING,
		INTEGER,
		NUMERIC
	}

	/// <summary>
	/// 列的显示格式
	/// </summary>
	public enum FormatTypeEnum
	{
		NoFormat,
		CURRENCY,
		TEXT
	}
}

namespace GarveVik.Windows.Forms
{
	/// <summary>
	/// 列头标题的显示方式
	/// </summary>
	public enum ColumnHeaderCaptionStyleEnum
	{
		AsText
	}

	/// <summary>
	/// 单元格的垂直对齐方式
	/// </summary>
	public enum VerticalAlignmentEnum
	{
		TOP,
		CENTER,
		BOTTOM
	}
}
