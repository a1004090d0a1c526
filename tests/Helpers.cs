using System;
using System.IO;
using System.Windows.Forms;
using GarveVik.Windows.Forms;
using Xunit;

// Windows Forms, the console and the Temp folder are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GarveVik.Finance.Shared.Tests
{
	/// <summary>
	/// Waits, on a Windows Forms timer, for the next window that a call opens, hands it to a
	/// check, then closes it as a user would.
	/// </summary>
	public class ModalWindow : IDisposable
	{
		/// <summary>
		/// What the test does with the window before it is closed.
		/// </summary>
		public delegate void Handler(Form form);

		private Timer	timer	= new Timer();
		private Handler	handler;
		/// <summary>
		/// The window that was seen, or null.
		/// </summary>
		public Form		Seen;

		public ModalWindow(Handler handler)
		{
			this.handler	= handler;
			timer.Interval	= 100;
			timer.Tick		+= new EventHandler(Tick);
			timer.Start();
		}

		private void Tick(object sender, EventArgs e)
		{
			if (Application.OpenForms.Count == 0)
				return;
			timer.Stop();
			Seen = Application.OpenForms[Application.OpenForms.Count - 1];
			try
			{
				if (handler != null)
					handler(Seen);
			}
			finally
			{
				if (Seen.Visible)
					Seen.Close();
			}
		}

		public void Dispose()
		{
			timer.Stop();
			timer.Dispose();
		}
	}

	/// <summary>
	/// Collects what is written to standard output while it is open.
	/// </summary>
	public class ConsoleCapture : IDisposable
	{
		private StringWriter	writer	= new StringWriter();
		private TextWriter		saved	= Console.Out;

		public ConsoleCapture()
		{
			Console.SetOut(writer);
		}

		public string Text
		{
			get { return writer.ToString(); }
		}

		public void Dispose()
		{
			Console.SetOut(saved);
		}
	}

	/// <summary>
	/// A report as a calling program makes it: a header definition file, loaded and built into
	/// a grid by MultiHeaderBuilder.
	/// </summary>
	public class Report
	{
		/// <summary>
		/// 项目 beside 金额, which stands over 期初数 and 期末数.
		/// </summary>
		public const string TwoLevelHeader =
			"<Headers>" +
			"<Header><ID>1</ID><ParentID>0</ParentID><Level>1</Level><Text>项目</Text><Field>Item</Field><StartRow>0</StartRow><EndRow>1</EndRow><StartCol>0</StartCol><EndCol>0</EndCol><Width>90</Width></Header>" +
			"<Header><ID>2</ID><ParentID>0</ParentID><Level>1</Level><Text>金额</Text><StartRow>0</StartRow><EndRow>0</EndRow><StartCol>1</StartCol><EndCol>2</EndCol></Header>" +
			"<Header><ID>3</ID><ParentID>2</ParentID><Level>2</Level><Text>期初数</Text><Field>Begin</Field><StartRow>1</StartRow><EndRow>1</EndRow><StartCol>1</StartCol><EndCol>1</EndCol><Alignment>Far</Alignment><DataType>NUMERIC</DataType><Collectible>true</Collectible></Header>" +
			"<Header><ID>4</ID><ParentID>2</ParentID><Level>2</Level><Text>期末数</Text><Field>End</Field><StartRow>1</StartRow><EndRow>1</EndRow><StartCol>2</StartCol><EndCol>2</EndCol><Alignment>Far</Alignment><DataType>NUMERIC</DataType></Header>" +
			"</Headers>";

		/// <summary>
		/// Writes the definition to a file and loads it with LoadFromXML.
		/// </summary>
		public static MultiHeaderBuilder Load(string definition)
		{
			string path					= Path.GetTempFileName();
			File.WriteAllText(path, definition);
			MultiHeaderBuilder builder	= new MultiHeaderBuilder();
			Assert.True(builder.LoadFromXML(path));
			File.Delete(path);
			return builder;
		}

		/// <summary>
		/// The two-level header built into a new grid.
		/// </summary>
		public static Grid Build(bool showTitle, bool showTree)
		{
			MultiHeaderBuilder builder	= Load(TwoLevelHeader);
			builder.ShowTitle			= showTitle;
			builder.Title				= "资产变动表";
			builder.ShowTree			= showTree;
			Grid grid					= new Grid();
			builder.Build(grid);
			return grid;
		}
	}
}
