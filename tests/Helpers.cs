using System;
using System.IO;
using System.Windows.Forms;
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
}
