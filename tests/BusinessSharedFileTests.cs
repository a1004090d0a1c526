/*
 * Tests BusinessShared's file helpers inside a fresh temporary folder that each test instance
 * creates and Dispose deletes. The helpers covered are binary and GB2312 text reading and writing,
 * importing an attachment into a GridTextBox, opening attachments by file type, and the window
 * that shows an image. Windows the code under test shows are caught by a ModalWindow scope: its
 * handler, when one is given, drives the form, and Seen gives the form that was shown. Opening a
 * file by type is checked through ConsoleCapture text, which holds the opened path or name.
 * ImageBytes supplies BMP bytes of a chosen size for the image cases.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using GarveVik.Windows.Forms;
using Xunit;

namespace GarveVik.Finance.Shared.Tests
{
	/// <summary>
	/// BusinessShared: files, attachments and the windows that show them.
	/// </summary>
	public class BusinessSharedFileTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for every test, so the Guid gives each test its own folder
		/// and no two tests share files.
		/// </summary>
		private string folder	= Path.Combine(Path.GetTempPath(), "GarveVik" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// A test sets this before the import dialog opens, and PickFile types it into that dialog.
		/// </summary>
		private string pickPath;

		public BusinessSharedFileTests()
		{
			Directory.CreateDirectory(folder);
		}

		public void Dispose()
		{
			// The delete is recursive so that nested folders such as the a/b one made by the
			// GB2312 test go with it.
			Directory.Delete(folder, true);
		}

		internal static byte[] ImageBytes(int width, int height)
		{
			// The bytes are saved as BMP so that they carry an exact width and height;
			// ImageBytes(200, 150), for example, leads to a window sized from 200 by 150.
			Bitmap bitmap		= new Bitmap(width, height);
			MemoryStream stream	= new MemoryStream();
			bitmap.Save(stream, ImageFormat.Bmp);
			return stream.ToArray();
		}

		[Fact]
		public void FileWriteBinaryReplacesTheFileAndFileReadBinaryGivesItsBytesBack()
		{
			string path		= Path.Combine(folder, "data.bin");
			byte[] bytes	= new byte[] {0, 1, 2, 255};
			// Six bytes are written first and four after them, so any tail left over from the
			// first write would make the read below return 9s after the 255.
			Assert.True(BusinessShared.FileWriteBinary(path, new byte[] {9, 9, 9, 9, 9, 9}));
			Assert.True(BusinessShared.FileWriteBinary(path, bytes));
			Assert.Equal(bytes, BusinessShared.FileReadBinary(path));
			// A missing file reads as null, not as an empty array.
			Assert.Null(BusinessShared.FileReadBinary(Path.Combine(folder, "missing.bin")));
			// A file that cannot be deleted, as a copy still held open is on Windows, is refused
			// with the error shown.
			using (ModalWindow window = new ModalWindow(null))
			{
				Assert.False(BusinessShared.FileWriteBinary("/proc/version", bytes));
				// The caption of the error window is the method's name.
				Assert.Equal("FileWriteBinary", window.Seen.Text);
			}
		}

		[Fact]
		public void WriteFileWritesGB2312AndReadFileReadsTheTextBack()
		{
			string directory	= Path.Combine(folder, "a/b");
			BusinessShared.CreateDirectory(directory);
			// The second call on a folder that already exists must pass without an error.
			BusinessShared.CreateDirectory(directory);
			string path			= Path.Combine(directory, "text.txt");
			BusinessShared.WriteFile(path, "资产 A1");
			// Raw bytes are compared, so the file must hold exactly the GB2312 bytes: a different
			// encoding or a leading byte order mark would fail the test.
			Assert.Equal(Encoding.GetEncoding("GB2312").GetBytes("资产 A1"), File.ReadAllBytes(path));
			BusinessShared.WriteFile(path, "Asset 2026");
			Assert.Equal("Asset 2026", BusinessShared.ReadFile(path));
			// A missing text file reads as an empty string, unlike FileReadBinary, which gives
			// null.
			Assert.Equal("", BusinessShared.ReadFile(Path.Combine(folder, "missing.txt")));
		}

		private void PickFile(Form form)
		{
			// This is the handler for the import dialog: it checks the caption, types pickPath,
			// and accepts.
			Assert.Equal("附件导入", form.Text);
			// Only the editable drop-down combo box takes the path; combo boxes in any other style
			// are left alone.
			foreach (Control control in form.Controls)
				if (control is ComboBox && ((ComboBox) control).DropDownStyle == ComboBoxStyle.DropDown)
					control.Text = pickPath;
			// Accepting, rather than closing the form, is what lets OpenAccessory go on with the
			// typed path.
			form.AcceptButton.PerformClick();
		}

		[Fact]
		public void OpenAccessoryPutsThePickedPathInTextAndItsBytesInTag()
		{
			pickPath			= Path.Combine(folder, "合同.doc");
			File.WriteAllBytes(pickPath, new byte[] {1, 2, 3});
			GridTextBox textBox	= new GridTextBox();
			using (ModalWindow window = new ModalWindow(new ModalWindow.Handler(PickFile)))
				BusinessShared.OpenAccessory(ref textBox);
			Assert.Equal(pickPath, textBox.Text);
			// Text keeps the full picked path, and Tag holds the file's bytes.
			Assert.Equal(new byte[] {1, 2, 3}, (byte[]) textBox.Tag);
		}

		private static DataRow AccessoryRow(string fileName, byte[] bytes)
		{
			DataTable table = new DataTable();
			table.Columns.Add("Accessory", typeof(byte[]));
			table.Columns.Add("FileName", typeof(string));
			// The values follow the column order, bytes first and then the name, which are the
			// column names BrowseAccessory is given below.
			return table.Rows.Add(new object[] {bytes, fileName});
		}

		[Fact]
		public void BrowseAccessoryWritesTheBytesToTempAndOpensThemByType()
		{
			string output;
			using (ConsoleCapture capture = new ConsoleCapture())
			{
				// An upper-case extension such as .TXT is still opened by its type.
				Assert.True(BusinessShared.BrowseAccessory(AccessoryRow("备注.TXT", new byte[] {65}), "Accessory", "FileName"));
				Assert.True(BusinessShared.BrowseAccessory(AccessoryRow("报表.xls", new byte[] {66}), "Accessory", "FileName"));
				output = capture.Text;
			}
			// The text attachment is written under Temp below the startup folder before it is
			// opened, and the captured output shows that path with a backslash.
			Assert.Contains("Temp\\备注.TXT", output);
			Assert.Contains("报表.xls", output);
			// This checks that the bytes written to disk are the row's bytes.
			Assert.Equal(new byte[] {65}, File.ReadAllBytes(Path.Combine(Application.StartupPath, "Temp/备注.TXT")));

			using (ModalWindow window = new ModalWindow(null))
			{
				// An image is not opened through the console path. It is shown in a window whose
				// caption is the file name.
				Assert.True(BusinessShared.BrowseAccessory(AccessoryRow("图片.bmp", ImageBytes(20, 10)), "Accessory", "FileName"));
				Assert.Equal("图片.bmp", window.Seen.Text);
			}
		}

		[Fact]
		public void BrowseAccessoryRefusesANameWithInvalidCharacters()
		{
			using (ModalWindow window = new ModalWindow(null))
			{
				// The slash is not allowed in a file name, so the call returns false and shows the
				// error window.
				Assert.False(BusinessShared.BrowseAccessory(AccessoryRow("a/b.txt", new byte[] {1}), "Accessory", "FileName"));
				Assert.Equal("出错", window.Seen.Text);
			}
		}

		[Fact]
		public void OpenXLsFileOpensTheWorkbookInExcelAndShowsIt()
		{
			using (ConsoleCapture capture = new ConsoleCapture())
			{
				// An empty path writes nothing to the captured output.
				BusinessShared.OpenXLsFile("");
				Assert.Equal("", capture.Text);
				BusinessShared.OpenXLsFile(Path.Combine(folder, "预算.xls"));
				Assert.Equal("预算.xls", capture.Text.Trim());
			}
		}

		[Fact]
		public void OpenWordFileOpensTheDocumentInWordOrShowsTheError()
		{
			string path = Path.Combine(folder, "说明.doc");
			File.WriteAllText(path, "x");
			using (ConsoleCapture capture = new ConsoleCapture())
			{
				BusinessShared.OpenWordFile(path);
				// For a file that exists, the output is its full path.
				Assert.Equal(path, capture.Text.Trim());
			}
			using (ModalWindow window = new ModalWindow(null))
			{
				BusinessShared.OpenWordFile(Path.Combine(folder, "missing.doc"));
				// For a missing document the only check is that some window was shown.
				Assert.NotNull(window.Seen);
			}
		}

		private void CheckImageWindow(Form form)
		{
			Assert.Equal("参见图片", form.Text);
			// The window is the image size plus the shared padding, so a 200 by 150 image gives
			// 200 + nWidthAdd by 150 + nHeightAdd.
			Assert.Equal(200 + BusinessShared.nWidthAdd, form.Width);
			Assert.Equal(150 + BusinessShared.nHeightAdd, form.Height);
			string visibleItems = "";
			// Of the context menu's items, only the save-as item may be visible.
			foreach (MenuItem item in form.ContextMenu.MenuItems)
				if (item.Visible)
					visibleItems += item.Text;
			Assert.Equal("另存为", visibleItems);
		}

		private void CheckLargeImageWindow(Form form)
		{
			// An image larger than the screen is capped at the screen's width, and at its height
			// less nWidthLenderReduce.
			Assert.Equal(Screen.PrimaryScreen.Bounds.Width, form.Width);
			Assert.Equal(Screen.PrimaryScreen.Bounds.Height - BusinessShared.nWidthLenderReduce, form.Height);
		}

		[Fact]
		public void OpenImageFileShowsAWindowSizedToTheImageAndCappedByTheScreen()
		{
			using (ModalWindow window = new ModalWindow(new ModalWindow.Handler(CheckImageWindow)))
				BusinessShared.OpenImageFile("参见图片", ImageBytes(200, 150));
			using (ModalWindow window = new ModalWindow(new ModalWindow.Handler(CheckLargeImageWindow)))
				BusinessShared.OpenImageFile("大图", ImageBytes(Screen.PrimaryScreen.Bounds.Width + 10, Screen.PrimaryScreen.Bounds.Height));
		}

		[Fact]
		public void OpenFileGivesAnOpenFileDialogWithTheTitleAndFilter()
		{
			// The dialog is returned without being shown, so no ModalWindow scope is needed.
			OpenFileDialog dialog = BusinessShared.OpenFile("导入", BusinessShared.ImageFilter);
			Assert.Equal("导入", dialog.Title);
			Assert.Equal(BusinessShared.ImageFilter, dialog.Filter);
		}

		[Fact]
		public void PathToFileNameTakesThePartAfterTheLastBackslash()
		{
			// The name is split on the backslash only, so a name without one comes back whole.
			Assert.Equal("b.doc", BusinessShared.PathToFileName("d:\\a\\b.doc"));
			Assert.Equal("b.doc", BusinessShared.PathToFileName("b.doc"));
		}

		[Fact]
		public void FillImageCellPutsTheRowImageOrThePlaceholderIntoTheCell()
		{
			// The placeholder ships in the output folder of the program that runs the library.
			string placeholder	= Path.Combine(Application.StartupPath, "Temp/Default/NoCardImage.jpg");
			// The flag is true when the placeholder is absent and the test has to copy it in;
			// finally then deletes only that copy, and a placeholder that was already there stays.
			bool installed		= !File.Exists(placeholder);
			if (installed)
			{
				Directory.CreateDirectory(Path.GetDirectoryName(placeholder));
				File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp/Default/NoCardImage.jpg"), placeholder);
			}
			try
			{
				DataTable table	= new DataTable();
				table.Columns.Add("Photo", typeof(byte[]));
				table.Rows.Add(new object[] {ImageBytes(12, 7)});
				table.Rows.Add(new object[] {DBNull.Value});
				// The cell comes from a fresh grid's index matrix and serves only as a standalone
				// target.
				Cell cell		= new Grid().Header.IndexCellMatrix.NewCell();
				BusinessShared.FillImageCell(table.Rows[0], cell, "Photo");
				// Tag holds the decoded row image at its own size, 12 by 7.
				Assert.Equal(new Size(12, 7), ((Image) cell.Tag).Size);
				cell.Text		= "照片";
				BusinessShared.FillImageCell(table.Rows[1], cell, "Photo");
				// A DBNull row loads the placeholder, which is 96 by 128, and clears the cell's
				// text.
				Assert.Equal(new Size(96, 128), ((Image) cell.Tag).Size);
				Assert.Equal("", cell.Text);
			}
			finally
			{
				if (installed)
					File.Delete(placeholder);
			}
		}
	}
}
