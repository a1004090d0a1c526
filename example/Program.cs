// One short example of a program that uses the library: it loads a header definition, lays
// it into a grid, exports two rows to Excel (the stand-in shows the sheet on standard output),
// draws a pie chart of them to a PNG file and prints an amount in Chinese capitals.
using System;
using System.Data;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using GarveVik.Windows.Forms;

namespace GarveVik.Finance.Shared.Example
{
	/// <summary>
	/// 示例程序
	/// </summary>
	public class Program
	{
		/// <summary>
		/// 参数：列头定义文件、金额、饼图PNG文件
		/// </summary>
		[STAThread]
		public static int Main(string[] args)
		{
			string headerFile	= args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Headers.xml");
			decimal amount		= args.Length > 1 ? Decimal.Parse(args[1], CultureInfo.InvariantCulture) : 10203.45m;
			string chartFile	= args.Length > 2 ? args[2] : "chart.png";

			MultiHeaderBuilder builder	= new MultiHeaderBuilder();
			builder.ShowTitle			= true;
			builder.Title				= "资产变动表";
			if (!builder.LoadFromXML(headerFile))
				return 1;
			Grid grid					= new Grid();
			builder.Build(grid);

			DataTable table				= new DataTable("Assets");
			table.Columns.Add("Item", typeof(string));
			table.Columns.Add("Begin", typeof(decimal));
			table.Columns.Add("End", typeof(decimal));
			table.Rows.Add(new object[] {"货币资金", 1200.50m, 1500m});
			table.Rows.Add(new object[] {"固定资产", 3000m, 2800m});
			MultiHeaderCollection leafs	= builder.Headers.Leafs;
			foreach (DataRow row in table.Rows)
			{
				Node node				= new Node();
				grid.View.NodesAll.Add(node);
				for (int i = 0; i < leafs.Count; i ++)
					node.Spans[0][i].Value	= row[leafs[i].Field];
			}
			Export.GridExport(grid, true, false);

			BusinessShared.Render(builder.Title, "期末数", 800, 800, table, "End", "Item").Save(chartFile, ImageFormat.Png);
			Console.WriteLine("饼图: " + chartFile);
			Console.WriteLine(amount.ToString(CultureInfo.InvariantCulture) + " = " + new BusinessShared().ConvertDecimalToCapitalMoney(amount));
			return 0;
		}
	}
}
