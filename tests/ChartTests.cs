/*
 * Checks charts and painting by reading pixels back from the images. The cases are the pie drawn
 * by the three Render overloads and Render3D, the bar chart and its ten-step scale, the vertical
 * gradient PaintForm draws, and the way ImageBox stretches its picture. Data builds one table
 * named Assets with a Kind label and an Amount for each value. At and AssertColor compare colours
 * by ARGB, so a named colour and an unnamed one with the same value match.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace GarveVik.Finance.Shared.Tests
{
	/// <summary>
	/// BusinessShared charts and painting, and the ImageBox control.
	/// </summary>
	public class ChartTests
	{
		/// <summary>
		/// PanelInvalidated sets this when ImageBox's inner panel is invalidated, and the resize
		/// test reads it.
		/// </summary>
		private bool repainted;

		private void PanelInvalidated(object sender, InvalidateEventArgs e)
		{
			repainted = true;
		}

		private static DataSet Data(params int[] values)
		{
			DataSet dataSet	= new DataSet();
			DataTable table	= dataSet.Tables.Add("Assets");
			table.Columns.Add("Kind", typeof(string));
			table.Columns.Add("Amount", typeof(int));
			for (int i = 0; i < values.Length; i ++)
				table.Rows.Add(new object[] {"类" + i, values[i]});
			return dataSet;
		}

		private static Color At(Image image, int x, int y)
		{
			return ((Bitmap) image).GetPixel(x, y);
		}

		private static void AssertColor(Color expected, Color actual)
		{
			// Color equality also compares names, so only the ARGB value is compared here.
			Assert.Equal(expected.ToArgb(), actual.ToArgb());
		}

		[Fact]
		public void RenderDrawsThePieWithItsLegendFromEachOverload()
		{
			DataSet dataSet	= Data(1, 3);
			// All three overloads must draw the same picture. The index overload's arguments 1, 0,
			// 0 pick Amount, Kind and the first table.
			Image[] charts	= new Image[] {
				BusinessShared.Render("资产", "分类", 800, 800, dataSet, 1, 0, 0),
				BusinessShared.Render("资产", "分类", 800, 800, dataSet, "Amount", "Kind", "Assets"),
				BusinessShared.Render("资产", "分类", 800, 800, dataSet.Tables[0], "Amount", "Kind")};
			foreach (Image chart in charts)
			{
				Assert.Equal(new Size(800, 800), chart.Size);
				// The first row takes a quarter of the pie, clockwise from 0 degrees, the second the rest.
				AssertColor(Color.Blue, At(chart, 470, 400));
				AssertColor(Color.Red, At(chart, 300, 330));
				// Two rows: the legend's swatches stand at the bottom right.
				AssertColor(Color.Blue, At(chart, 580, 750));
				AssertColor(Color.Red, At(chart, 580, 780));
			}
			// The image takes the requested width and height.
			Assert.Equal(new Size(400, 300), BusinessShared.Render("资产", "分类", 400, 300, dataSet.Tables[0], "Amount", "Kind").Size);
		}

		[Fact]
		public void RenderOfAnEmptyTableOrAZeroTotalGivesTheTitledBlankChart()
		{
			foreach (DataSet dataSet in new DataSet[] {Data(), Data(0, 0)})
			{
				Image chart = BusinessShared.Render("资产", "分类", 800, 800, dataSet, "Amount", "Kind", "Assets");
				// An empty table and a zero total both leave the pie area white, while the pixel
				// at (0, 0) is black in both.
				AssertColor(Color.White, At(chart, 400, 330));
				AssertColor(Color.Black, At(chart, 0, 0));
			}
		}

		[Fact]
		public void RenderPlacesTheLegendBelowWhenTheTableIsLong()
		{
			Image chart = BusinessShared.Render("资产", "分类", 800, 800, Data(1, 1, 1, 1, 1, 1, 1), "Amount", "Kind", "Assets");
			// With seven rows the swatches stand lower, 15 pixels apart: 610 and then 625.
			AssertColor(Color.Blue, At(chart, 560, 610));
			AssertColor(Color.Red, At(chart, 560, 625));
		}

		[Fact]
		public void Render3DDrawsTheSideOfThePie()
		{
			DataTable table	= Data(1, 3).Tables[0];
			Image chart		= BusinessShared.Render3D("资产", "分类", 800, 800, table, "Amount", "Kind");
			// The point at (440, 560) is coloured only in the 3D render and stays white in the
			// flat one.
			AssertColor(Color.Blue, At(chart, 440, 560));
			AssertColor(Color.White, At(BusinessShared.Render("资产", "分类", 800, 800, table, "Amount", "Kind"), 440, 560));
			// Counts that add up to zero give no slice at all.
			AssertColor(Color.White, At(BusinessShared.Render3D("资产", "分类", 800, 800, Data(0, 0).Tables[0], "Amount", "Kind"), 300, 200));
		}

		/// <summary>
		/// The top of the first bar, found from its foot up through the silver grid lines that
		/// cross it: ten grid steps of 40 units cover the largest value.
		/// </summary>
		private static int BarTop(Image chart)
		{
			// 545 is the foot of the first bar. The loop climbs while the pixel above is the bar's
			// blue or a silver grid line.
			int y = 545;
			while (At(chart, 141, y - 1).ToArgb() == Color.Blue.ToArgb() || At(chart, 141, y - 1).ToArgb() == Color.Silver.ToArgb())
				y --;
			return y;
		}

		[Fact]
		public void DrawBarChartDrawsEachOverloadOnATenStepScale()
		{
			DataSet dataSet	= Data(345);
			// 345 rounds its leading digit up to a scale of 400, ten steps of 40, so the bar's top
			// lands at 205.
			Assert.Equal(205, BarTop(BusinessShared.DrawBarChart("资产", "分类", 800, 800, dataSet, "Amount", "Kind", "Assets")));
			Assert.Equal(205, BarTop(BusinessShared.DrawBarChart("资产", "分类", 800, 800, dataSet, 1, 0, 0)));
			Assert.Equal(205, BarTop(BusinessShared.DrawBarChart("资产", "分类", 800, 800, dataSet.Tables[0], "Amount", "Kind")));
		}

		[Theory]
		[InlineData(300, 150)]
		[InlineData(301, 249)]
		[InlineData(7, 270)]
		[InlineData(10, 150)]
		public void DrawBarChartScaleRoundsTheLeadingDigitUp(int value, int top)
		{
			// A value that is already a leading digit followed by zeros fills the whole scale (300
			// and 10 both reach 150). 301 rounds up to a scale of 400, and 7 to a scale of 10.
			Assert.Equal(top, BarTop(BusinessShared.DrawBarChart("资产", "分类", 800, 800, Data(value).Tables[0], "Amount", "Kind")));
		}

		[Fact]
		public void DrawBarChartSharesTheWidthBetweenBarsAndGaps()
		{
			Image chart = BusinessShared.DrawBarChart("资产", "分类", 800, 800, Data(10, 10, 10, 10).Tables[0], "Amount", "Kind");
			// 4 rows give bars 75 wide starting at 137.5, 287.5, ...; the gaps between them stay white.
			AssertColor(Color.Blue, At(chart, 140, 500));
			// x = 250 lies in the gap between the first bar's end at 212.5 and the second's start
			// at 287.5.
			AssertColor(Color.White, At(chart, 250, 500));
			AssertColor(Color.Red, At(chart, 290, 500));
		}

		[Fact]
		public void PaintFormFillsTheFormOrControlWithTheVerticalGradient()
		{
			Form form		= new Form();
			form.ClientSize	= new Size(200, 100);
			Panel panel		= new Panel();
			panel.Size		= new Size(200, 100);
			foreach (Control control in new Control[] {form, panel})
			{
				Bitmap bitmap	= new Bitmap(200, 100);
				Graphics g		= Graphics.FromImage(bitmap);
				// Both branches paint the same 200 by 100 area, so the form and the panel must
				// give the same result.
				if (control is Form)
					BusinessShared.PaintForm(new PaintEventArgs(g, form.ClientRectangle), form);
				else
					BusinessShared.PaintForm(new PaintEventArgs(g, panel.ClientRectangle), panel);
				g.Dispose();
				Color top		= bitmap.GetPixel(100, 0);
				Color bottom	= bitmap.GetPixel(100, 99);
				// The red channel rises from about 164 at the top to about 231 at the bottom.
				// Equal pixels at the left and right edges show the gradient changes only
				// vertically.
				Assert.InRange(top.R, 160, 168);
				Assert.InRange(bottom.R, 229, 234);
				Assert.Equal(bitmap.GetPixel(0, 50), bitmap.GetPixel(199, 50));
			}
			form.Dispose();
		}

		[Fact]
		public void ImageBoxShowsTheFileStretchedAndRepaintsWhenResized()
		{
			string path		= Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bmp");
			Bitmap red		= new Bitmap(20, 20);
			Graphics g		= Graphics.FromImage(red);
			g.Clear(Color.Red);
			g.Dispose();
			red.Save(path, ImageFormat.Bmp);
			ImageBox box	= new ImageBox();
			box.FileName	= path;
			// The file is deleted right after loading, so the red checked below must come from the
			// image the box keeps.
			File.Delete(path);
			Control panel	= box.Controls["pnlImage"];
			// The panel needs a handle for an invalidation to raise Invalidated.
			box.CreateControl();
			panel.Invalidated += new InvalidateEventHandler(PanelInvalidated);
			box.Size		= new Size(300, 150);
			Assert.True(repainted);
			Bitmap shown	= new Bitmap(panel.Width, panel.Height);
			panel.DrawToBitmap(shown, new Rectangle(0, 0, panel.Width, panel.Height));
			// The image fills the resized panel, whatever its own size.
			AssertColor(Color.Red, shown.GetPixel(panel.Width - 20, panel.Height - 20));
			AssertColor(Color.Red, shown.GetPixel(20, 20));
			box.Dispose();
		}
	}
}
