/*
 * Static helpers for a Windows Forms finance client. Attachments are read into byte arrays,
 * written back to a temp folder and opened in Word, Excel or an image window, chosen by extension.
 * Tree ids are gathered from Node trees, from parent-id rows in a DataTable, or from a path
 * column. Pie, 3D pie and bar charts are drawn on a bitmap in an 800 by 800 space scaled to the
 * requested size, and share a title, a color list and a legend. Other members map codes to Chinese
 * labels, write amounts as capital money text and derive mnemonic letters from names. The image
 * window and its menu handlers share the static image field, so the handlers act on the last image
 * opened.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing.Printing;
using GarveVik.Windows.Forms;
using Excel=Microsoft.Office.Interop.Excel;
using Word=Microsoft.Office.Interop.Word;
using Microsoft.VisualBasic;

namespace GarveVik.Finance.Shared
{
	/// <summary>
	/// BusinessShared .
	/// </summary>
	public class BusinessShared
	{
		/// <summary>
		/// Frame allowances for the image window: 34 is added to the image height and 8 to its
		/// width.
		/// </summary>
		public const int nHeightAdd = 34;
		public const int nWidthAdd = 8;
		/// <summary>
		/// Taken off the screen height when capping the image window; the chart legend also uses
		/// this 30 as its row height and title offset.
		/// </summary>
		public const int nWidthLenderReduce = 30;
		/// <summary>
		/// Placeholder picture that FillImageCell loads when the image column is DBNull;
		/// Image.FromFile throws if it is missing.
		/// </summary>
		static string pathNoImage = Path.Combine(Application.StartupPath,"Temp","Default","NoCardImage.jpg");
		
		/// <summary>
		/// Folder where BrowseAccessory writes attachment bytes before opening them; it is created
		/// on demand.
		/// </summary>
		static string msTempPath = Application.StartupPath+"\\Temp";
		public static string XMLCacheDirectory = Application.StartupPath+"\\XMLCache";
		/// <summary>
		/// Both sheet paths are built from XMLCacheDirectory when the class is first used, so
		/// changing the directory later does not move them.
		/// </summary>
		public static string ContextSheetXMLFile = BusinessShared.XMLCacheDirectory+"\\ContextSheetCard.xml";		
		public static string ProductSheetXMlFile = BusinessShared.XMLCacheDirectory+"\\ProductSheetCard.xml";
		
		/// <summary>
		/// Lower-case extensions that BrowseAccessory matches after lowering the stored name's
		/// extension; all four JPEG forms go to the image window.
		/// </summary>
		private const string EXTEND_DOC = "doc";
		private const string EXTEND_TXT = "txt";
		private const string EXTEND_XLS = "xls";
		private const string EXTEND_JPG = "jpg";
		private const string EXTEND_JPEG = "jpeg";
		private const string EXTEND_JPE = "jpe";
		private const string EXTEND_JFIF = "jfif";
		private const string EXTEND_BMP = "bmp";
		private const string EXTEND_GIF = "gif";

		/// <summary>
		/// 附件不可用符号
		/// </summary>
		private const string sForbiddenChars = "`~!#$%^&*()-+[{]}\\|<,>.?/:;'\"";

		/// <summary>
		/// 附件过滤器
		/// </summary>
		public const string AccessoryFilter = "Word 文档(*.doc)|*.doc|文本文件(*.txt)|*.txt|Excel 文件(*.xls)|*.xls|JPEG (*.JPG;*.JPEG;*.JPE;*.JFIF)|*.jpg;*.jpeg;*.jpe;*.jfif;*.JPG;*.JPEG;*.JPE;*.JFIF|位图文件 (*.BMP)|*.bmp;*.BMP|GIF (*.GIF)|*.gif;*.GIF|所有文件 |*.*";
		/// <summary>
		/// 图片过滤器
		/// </summary>
		public const string ImageFilter = "JPEG (*.JPG;*.JPEG;*.JPE;*.JFIF)|*.jpg;*.jpeg;*.jpe;*.jfif;*.JPG;*.JPEG;*.JPE;*.JFIF|位图文件 (*.BMP)|*.bmp;*.BMP|GIF (*.GIF)|*.gif;*.GIF|所有图片文件|*.jpg;*.jpeg;*.jpe;*.jfif;*.JPG;*.JPEG;*.JPE;*.JFIF;*.bmp;*.BMP;*.gif;*.GIF|所有文件 |*.*";

		#region"打开附件函数"
		/// <summary>
		/// Binary方式读取服务器上文件
		/// </summary>
		/// <param name="sFileName">文件名</param>
		/// <returns>文件的二进制数据流</returns>
		public static byte[] FileReadBinary(string sFileName)
		{
			// null is the result both for a missing file and for any read error, so the return
			// value alone does not tell them apart.
			byte[] bt = null;   
			if(!File.Exists(sFileName))   
				return bt;                   
			try     
			{    
				FileStream fs = new FileStream(sFileName,FileMode.Open,FileAccess.Read);     
				BinaryReader br = new BinaryReader(fs);     
				// The whole file is read in one call; Convert.ToInt32 throws OverflowException
				// past the int range, and the catch turns that into a message box and a null
				// result.
				bt = br.ReadBytes(Convert.ToInt32(fs.Length));     
				fs.Close();     
				br.Close();   
			}   
			catch(Exception exp)   
			{    
				MessageBox.Show(exp.Message+"\n"+exp.StackTrace,"FileReadBinary",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);   
			}     
			return bt;  
		}
		/// <summary>
		/// 从Binary数据转换成为文件
		/// </summary>
		/// <param name="sFileName">文件名</param>
		/// <param name="bt">与文件名对应的二进制流</param>
		/// <returns></returns>

		public static bool FileWriteBinary(string sFileName,byte[] bt)
		{
			try   
			{    
				// FileMode.CreateNew throws if the file exists, so the old file is deleted first.
				// A copy that cannot be deleted is reported like any other write error.
				if(File.Exists(sFileName))   
					File.Delete(sFileName);   
				FileStream fs = new FileStream(sFileName,FileMode.CreateNew,FileAccess.Write);    
				BinaryWriter wr = new BinaryWriter(fs);    
				// A null bt throws here and is reported through the catch, which returns false.
				wr.Write(bt, 0, bt.Length);    
				fs.Close();    
				wr.Close();    
				return true;
			}   
			catch(Exception exp)   
			{    
				MessageBox.Show(exp.Message+"\n"+exp.StackTrace,"FileWriteBinary",MessageBoxButtons.OK,MessageBoxIcon.Exclamation); 
				return false;
			}  
		}
		/// <summary>
		/// 打开EXCEL文件
		/// </summary>
		/// <param name="sFileName">形如d:/abc.xls的文件名</param>
		public static void OpenXLsFile(string sFileName)
		{
			// Only the empty string is rejected; a null name goes on to Excel.
			if(sFileName=="")
				return;
			// Each call starts a new Excel instance through COM. It is left running and visible
			// for the user; setting xlApp to null at the end only drops this reference.
			Excel.Application xlApp = new Excel.ApplicationClass();
			if(xlApp==null)
				MessageBox.Show("EXCEL 无法启动！","OpenXLsFile",MessageBoxButtons.OK,MessageBoxIcon.Stop);
			else
			{
				Excel.Workbooks workbooks = xlApp.Workbooks;
				// Workbooks.Open takes fifteen positional arguments. Type.Missing leaves a
				// parameter at Excel's default, and the three named values fill the ReadOnly,
				// IgnoreReadOnlyRecommended and Editable slots.
				object ReadOnly = false;
				object Editable = true;
				object IgnoreReadOnlyRecommended = false;
				object Unknown5 = Type.Missing;
				object Unknown6 = Type.Missing;
				object Unknown7 = Type.Missing;
				object Unknown8 = Type.Missing;
				object Unknown9 = Type.Missing;
				object Unknown10 = Type.Missing;
				object Unknown11 = Type.Missing;
				object Unknown12 = Type.Missing;
				object Unknown13 = Type.Missing;
				object Unknown14 = Type.Missing;
				object Unknown15 = Type.Missing;
				Excel.Workbook workbook = workbooks.Open(
					sFileName,
					Unknown5,
					ReadOnly, //这是是否只读
					Unknown6,
					Unknown7,
					Unknown8,
					IgnoreReadOnlyRecommended, 
					Unknown9,
					Unknown10,
					Editable, 
					Unknown11,
					Unknown12, 
					Unknown13,
					Unknown14,
					Unknown15
					);
				// Excel is made visible only after the workbook has opened.
				xlApp.Visible = true;
				xlApp=null;
			}
		}
		/// <summary>
		/// 打开Word文件
		/// </summary>
		/// <param name="sFileName">打开的文件名，形如d:\a.doc</param>
		public static void OpenWordFile(string sFileName)
		{
			if(sFileName=="")
				return;
			// Word is made visible before the open, so the user sees the instance even when the
			// open fails and the catch shows only the message.
			Word.Application myWordApp = new Word.ApplicationClass();
			myWordApp.Visible=true;
			myWordApp.Caption="";
			myWordApp.Options.CheckSpellingAsYouType=false;
			myWordApp.Options.CheckGrammarAsYouType=false;			
			// Documents.Open takes its arguments by ref, so each value is held in an object local.
			object Filename = sFileName;
			object optional = false;
			object ReadOnly = false;
			object IsVisible = false;

			object Unknown1 = System.Type.Missing;
			object Unknown2 = System.Type.Missing;
			object Unknown3 = System.Type.Missing;
			object Unknown4 = System.Type.Missing;
			object Unknown5 = System.Type.Missing;
			object Unknown6 = System.Type.Missing;
			object Unknown7 = System.Type.Missing;
			object Unknown8 = System.Type.Missing;
			
			try
			{
				Word.Document myWordDoc =myWordApp.Documents.Open(
					ref Filename,  //文件名
					ref optional,    //是否确认转换
					ref ReadOnly,    //是否只读
					ref IsVisible,
					ref Unknown1,
					ref Unknown2,
					ref Unknown3,
					ref Unknown4,
					ref Unknown5,
					ref Unknown6, 
					ref Unknown7,
					ref Unknown8
					);
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message);
			}
		}
		/// <summary>
		/// 如果目录path不存在，则创建目录
		/// </summary>
		/// <param name="path"></param>
		public static void CreateDirectory(string path)
		{
			// Directory.CreateDirectory also creates any missing parent folders.
			if(!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);			
			}
		}
		/// <summary>
		///  读取文件里面的字符串
		/// </summary>
		/// <param name="path">文件路径</param>
		/// <returns>文件里面的字符串</returns>
		public static string ReadFile(string path)
		{
			string sresult = string.Empty;
			// A missing file gives an empty string, not null.
			if(!File.Exists(path))
				return sresult;
			//读文本文件
			StreamReader sr = new StreamReader(path);
			// A StreamReader built without an encoding detects a byte-order mark and otherwise
			// reads UTF-8.
			sresult = sr.ReadToEnd();
			sr.Close();	
			return sresult;
		}
		/// <summary>
		/// 把存在数据库中的文件转换成为文件
		/// </summary>
		/// <param name="path">写入的文件路径</param>
		/// <param name="sline">要写入文件的字符串</param>
		public static void WriteFile(string path,string sline)
		{
			// The file is overwritten, since append is false, and written as GB2312; characters
			// outside that code page go through the encoder's fallback.
			StreamWriter sw = new StreamWriter(path,false,System.Text.Encoding.GetEncoding ("GB2312"));
			sw.Write (sline); 
			sw.Close(); 
		}
		/// <summary>
		/// 打开图片文件
		/// </summary>
		/// <param name="sTextName">Form的标题，形如："参见"+图片单位名称的格式</param>
		/// <param name="bt">存于数据库中的图片byte[]格式</param>
		public static void OpenImageFile(string sTextName,byte[] bt)
		{
			// This local form is separate from the static formImage field.
			Form formImage =new Form();
			PictureBox pictureBoxImage =new PictureBox();
			
			// The stream stays open because an Image made by Image.FromStream needs its stream for
			// as long as the image is used.
			MemoryStream ms=new MemoryStream(bt);
			// The image goes into the static field so that the Save As and Print handlers, which
			// get no form or image, can reach it; each call replaces the previous image.
			image = Image.FromStream(ms); 

			AddContextMenu(formImage);

			pictureBoxImage.Image = image;
			formImage.Controls.Add(pictureBoxImage);	
			// The picture box takes the image's pixel size. With Dock set to None and AutoScroll
			// on the form, a larger image scrolls instead of shrinking.
			pictureBoxImage.Width = pictureBoxImage.Image.Width;
			pictureBoxImage.Height = pictureBoxImage.Image.Height;
			pictureBoxImage.SizeMode =PictureBoxSizeMode.StretchImage;
			pictureBoxImage.Dock = DockStyle.None;

			formImage.Text =sTextName;
			formImage.AutoScroll=true;
			formImage.StartPosition = FormStartPosition.CenterScreen;

			// Both sizes are capped by the primary screen. Example: a 640 by 480 image on a 1920
			// by 1080 screen gives a 648 by 514 window; a 3000 by 2000 image gives 1920 by 1050
			// with scroll bars.
			formImage.Width = pictureBoxImage.Image.Width > Screen.PrimaryScreen.Bounds.Width ?
				Screen.PrimaryScreen.Bounds.Width:pictureBoxImage.Image.Width + BusinessShared.nWidthAdd;
			formImage.Height = pictureBoxImage.Image.Height > Screen.PrimaryScreen.Bounds.Height - BusinessShared.nWidthLenderReduce  ?
				Screen.PrimaryScreen.Bounds.Height - BusinessShared.nWidthLenderReduce :pictureBoxImage.Image.Height+BusinessShared.nHeightAdd;
			// ShowDialog blocks until the window closes.
			formImage.ShowDialog();
			// A window shown modally is not disposed when it closes. The static image stays, as the
			// caller may still use it.
			formImage.Dispose();
		}

		/// <summary>
		/// Builds a two-item menu on the form; both items are wired to static handlers that work on
		/// the static image field.
		/// </summary>
		private static void AddContextMenu(Form formImage)
		{
			ContextMenu contextMenuImage = new ContextMenu();
			MenuItem mumSaveAs = new MenuItem();
			MenuItem mumPrint = new MenuItem();
			
			formImage.ContextMenu = contextMenuImage;
			contextMenuImage.MenuItems.AddRange(new MenuItem[]{mumSaveAs,mumPrint});
			
			mumSaveAs.Index=0;
			mumSaveAs.Text ="另存为";
			mumSaveAs.Click +=new EventHandler(mumSaveAs_Click);

			mumPrint.Index=0;
			mumPrint.Text ="打印";
			// The Print item is hidden, so only Save As can be reached from the menu.
			mumPrint.Visible =false;
			mumPrint.Click +=new EventHandler(mumPrint_Click);
		}

		private static void mumSaveAs_Click(object sender, EventArgs e)   
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Title="另存为";
			// Image.Save with only a path writes the image in its own format, so picking another
			// extension in the filter does not convert it.
			saveFileDialog.DefaultExt = EXTEND_JPG;
			saveFileDialog.Filter= "JPEG (*.JPG;*.JPEG;*.JPE;*.JFIF)|*.jpg;*.jpeg;*.jpe;*.jfif;*.JPG;*.JPEG;*.JPE;*.JFIF|位图文件 (*.BMP)|*.bmp;*.BMP|GIF (*.GIF)|*.gif;*.GIF|所有文件 |*.*";
			// Cancelling the dialog writes nothing.
			if(saveFileDialog.ShowDialog()==DialogResult.OK)
				image.Save(saveFileDialog.FileName);
		}

		private static void mumPrint_Click(object sender, EventArgs e)
		{
			// Prints on the default printer with default page settings.
			PageSettings myPageSettings= new PageSettings();   
			PrintDocument printDocument=new PrintDocument();
			printDocument.DefaultPageSettings=myPageSettings;
			printDocument.PrintPage +=new PrintPageEventHandler(PrintDoc_PrintPage);
			printDocument.Print();
		}

		private static void PrintDoc_PrintPage(object sender, PrintPageEventArgs e)
		{
			// The image is drawn at the page's top-left at its own size; HasMorePages stays false,
			// so one page is printed.
			e.Graphics.DrawImage(image,0,0);
		}

		/// <summary>
		/// Shared by OpenImageFile and the menu and print handlers; it holds the last image opened
		/// and is null until the first call.
		/// </summary>
		public static Image image; 
		public static Form formImage=null;
		#endregion
		
		/// <summary>
		/// 取得以nodeID为树根的子树下面的所有节点
		/// </summary>
		/// <param name="node">子树的树根</param>
		/// <param name="sNodeID">一个字符串本字符串中包含所有的以逗号隔开的id</param>
		public static void CountChildrenNodeId(Node node,ref string sNodeID)
		{
			// Each child id is appended after a comma and then recursed into, so ids come in
			// depth-first pre-order. The root's own id is not added here, so the caller must seed
			// sNodeID.
			for(int i=0;i<node.Nodes.Count;i++)
			{
				sNodeID=sNodeID+ ","+ node.Nodes[i].ID ;
				//递归
				if(node.Nodes.Count>0)
					CountChildrenNodeId(node.Nodes[i],ref sNodeID);
			}	
		}
		/// <summary>
		/// 取得以nodeID为树根的子树下面的所有节点
		/// <param name="node">子树的树根</param>
		/// <returns>一个字符串本字符串中包含所有的以逗号隔开的id</returns>
		/// </summary>
		public static string CountChildrenNodeId(Node node)
		{
			// Unlike the ref overload, the result starts with the root's own id. Example: root 1
			// with children 2 (which has child 5) and 3 gives "1,2,5,3".
			string sNodeID=node.ID.ToString();
			for(int i=0;i<node.Nodes.Count;i++)
			{
				sNodeID=sNodeID+ ","+ node.Nodes[i].ID ;
				//递归
				if(node.Nodes[i].Nodes.Count>0)
					CountChildrenNodeId(node.Nodes[i],ref sNodeID);
			}
			return sNodeID;
		}

		/// <summary>
		/// 转换数据类型
		/// </summary>
		/// <param name="nDataType">数据类型的enum定义</param>
		/// <returns>string</returns>
		public static string TransferDataType(int nDataType)
		{
			// Codes 0 to 5 are the same as in GetByDataType; any other code gives an empty string.
			string sResult=string.Empty;
			switch(nDataType)
			{
				case 0:
					sResult ="二进制";
					break;
				case 1:
					sResult="布尔";
					break;
				case 2:
					sResult="日期时间";
					break;
				case 3:
					sResult="实数";
					break;
				case 4:
					sResult="整数";
					break;
				case 5:
					sResult="字符";
					break;
			}
			return sResult;
		}
		/// <summary>
		/// Maps the same data type codes to .NET types; an unknown code gives null.
		/// </summary>
		public static Type GetByDataType(int nDataType)
		{
			switch(nDataType)
			{
				case 0:
					//二进制
					return System.Type.GetType("System.Byte[]");
				case 1:
					//布尔型
					return System.Type.GetType("System.Boolean");
				case 2:
					//日期时间
					return System.Type.GetType("System.DateTime");
				case 3:
					//实数(decimal)
					return System.Type.GetType("System.Decimal");
				case 4:
					//整数
					return System.Type.GetType("System.Int32");
				case 5:
					//字符串
					return System.Type.GetType("System.String");
				default:
					return null;
			}
		}
		public static string TransferBool(bool bValue)
		{
			if(bValue)
				return "是";
			else
				return "否";
		}
		/// <summary>
		/// 转换审核状态
		/// </summary>
		/// <param name="nDealState"></param>
		/// <returns></returns>
		public static string TransferAuditState(int nDealState)
		{
			// Codes 0 to 4 have labels, with 4 listed before 3; any other code gives an empty
			// string.
			switch(nDealState)
			{
				case 0:
					return "未提交";
				case 1:
					return "待审";
				case 2:
					return "未通过";
				case 4:
					return "通过";
				case 3:
					return "终审";
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// 转换编辑模式为文本
		/// </summary>
		/// <param name="editMode"></param>
		/// <returns></returns>
		public static string TransferEditModeEnum(EditMode editMode)
		{
			// AddNewSub and Browse fall through to default and give an empty string, like any
			// unlisted value.
			switch(editMode)
			{
				case EditMode.AddNew:
					return "新增";
				case EditMode.Modify:
					return "修改";
				case EditMode.Delete:
					return "删除";
				case EditMode.Copy:
					return "复制";
				case EditMode.AddNewSub:
				case EditMode.Browse:
				default:
					return string.Empty;
			}
		}
		/// <summary>
		/// 转换权限范围数字为文本
		/// </summary>
		/// <param name="nJurisdictionalAreaEnum"></param>
		/// <returns></returns>
		public static string TransferJurisdictionalArea(int nJurisdictionalAreaEnum)
		{
			// Only 0, 1 and 2 have labels.
			switch(nJurisdictionalAreaEnum)
			{
				case 2:
					return "财政";
				case 1:
					return "主管部门";
				case 0:
					return "单位";
				default: 
					return string.Empty;
			}
		}
		/// <summary>
		/// 打开附件
		/// </summary>
		/// <param name="gridTextBox"></param>
		public static void OpenAccessory(ref GridTextBox gridTextBox)
		{
			// The text box shows the full path and its Tag gets the file's bytes; a failed read
			// leaves Tag null, and cancelling changes neither.
			OpenFileDialog openFileDialog =new OpenFileDialog();
			openFileDialog.Filter =AccessoryFilter;
			openFileDialog.Title ="附件导入";

			if (openFileDialog.ShowDialog()==DialogResult.OK ) 
			{
				gridTextBox.Text =openFileDialog.FileName;				
				byte[] bt=BusinessShared.FileReadBinary(openFileDialog.FileName);
				gridTextBox.Tag =bt; 				
			}
		}
		/// <summary>
		/// 从文件的完全路径中取文件名
		/// </summary>
		/// <param name="path">文件的路径</param>
		/// <returns>文件名</returns>
		public static string PathToFileName(string path)
		{
			// Splits only on a backslash; with none, LastIndexOf gives -1 and the whole string
			// comes back. Example: "d:\a\b.doc" gives "b.doc".
			string sResult=path.Substring(path.LastIndexOf("\\")+1);
			return sResult;
		}

		/// <summary>
		/// 打开附件
		/// </summary>
		/// <param name="dataRow"></param>
		/// <param name="sAccessoryColumnName"></param>
		/// <param name="sFileNameColumnName"></param>
		/// <returns></returns>
		public static bool BrowseAccessory(DataRow dataRow,string sAccessoryColumnName,string sFileNameColumnName)
		{
			// The name column supplies the temp file name and the extension. The accessory column
			// must hold a byte array, since the cast throws for DBNull.
			string sFileName=dataRow[sFileNameColumnName].ToString();
			// A name with no dot gives -1 here, so the whole name becomes the extension and falls
			// to the default case.
			string sFileExtend =sFileName.Substring(sFileName.LastIndexOf(".")+1);
			byte[] bt= (byte[])dataRow[sAccessoryColumnName];
			if(!Directory.Exists(msTempPath))
				Directory.CreateDirectory(msTempPath);
			// The stored name is joined to the temp path, so a name holding separators or other
			// invalid characters is refused before anything is written.
			if(sFileName.IndexOfAny(Path.GetInvalidFileNameChars())>=0)
			{
				MessageBox.Show("读取文件错误！","出错",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return false;
			}
			string sFilePath=msTempPath+"\\"+sFileName;
			// FileWriteBinary has already shown its own message on failure, so a second message
			// follows here.
			if(!FileWriteBinary(sFilePath,bt))
			{
				MessageBox.Show("读取文件错误！","出错",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return false;
			}
			sFileExtend =sFileExtend.ToLower();
			switch(sFileExtend)
			{
				case EXTEND_DOC:
				case EXTEND_TXT:
					// Text files are opened in Word as well.
					OpenWordFile(sFilePath);
					break;
				case EXTEND_XLS:
					OpenXLsFile(sFilePath);
					break;
				case EXTEND_JPG:
				case EXTEND_JPEG:
				case EXTEND_JPE:
				case EXTEND_JFIF:
				case EXTEND_BMP:
				case EXTEND_GIF:
					// Images are shown from the bytes, not from the temp file, with the stored
					// file name as the window title.
					OpenImageFile(sFileName,bt);
					break;
				default:
					break;
			}
			// true is returned for any extension once the temp file is written, even when nothing
			// is opened.
			return true;
		}
		/// <summary>
		/// 在界面中显示打开附件的选择窗口
		/// </summary>
		/// <param name="sTitle">打开页面的标题</param>
		/// <param name="sFilter">选择打开文件类型如：文本文件(*.txt)|*.txt|Excel 文件(*.xls)|*.xls|所有文件 |*.* </param>
		/// <returns></returns>
		public static OpenFileDialog OpenFile(string sTitle,string sFilter)
		{
			// The dialog is returned without being shown; the caller calls ShowDialog and reads
			// FileName.
			OpenFileDialog openFileDialog =new OpenFileDialog();
			openFileDialog.Filter =sFilter;
			openFileDialog.Title =sTitle;
			return openFileDialog;
		}
		/// <summary>
		/// 显示图片
		/// </summary>
		/// <param name="dataRow"></param>
		/// <param name="cell"></param>
		/// <param name="sImageColumnName"></param>
		public static void FillImageCell(DataRow dataRow,Cell cell,string sImageColumnName)
		{
			// A stored image becomes the cell's Tag; DBNull puts the placeholder picture in Tag
			// and clears the cell text.
			if(dataRow[sImageColumnName]!=System.DBNull.Value)
			{
				byte[] data =(byte[])dataRow[sImageColumnName]; 
				// The stream is left open because an Image from FromStream needs it while the
				// image lives; true asks for embedded color management.
				MemoryStream ms=new MemoryStream(data,0,data.Length);
				Image image = Image.FromStream(ms,true);
				cell.Tag =image;
			}
			else
			{
				// Image.FromFile keeps the placeholder file open for the image's lifetime and
				// throws if the file is missing.
				Image image = Image.FromFile(pathNoImage);
				cell.Tag =image;
				cell.Text="";
			}

		}
		/// <summary>
		/// 取到列名的前一个的列名
		/// </summary>
		/// <param name="sColumnName">列名：如UnitName</param>
		/// <returns></returns>
		public static string GetPreColumnName(string sColumnName)
		{
			// null or empty gives an empty string.
			if( sColumnName==null || sColumnName =="")
				return "";
			// "Pre" goes after the first character, so "UnitName" gives "UPrenitName".
			string sFirstLetter =sColumnName.Substring(0,1);
			string sOtherLetters = sColumnName.Substring(1);

			return(sFirstLetter+"Pre"+sOtherLetters);
		}
				
		/// <summary>
		/// 将一个数字转化为汉语，精确到分
		/// </summary>
		/// <param name="num">大小写数字</param>
		/// <returns></returns>
		public string ConvertDecimalToCapitalMoney(decimal num)
		{
			//汉语中数字大写
			string cnNum = "零壹贰叁肆伍陆柒捌玖";
			//汉语中货币单位大写，这样的设计类似于占位符
			string cnIntRadice = "万仟佰拾亿仟佰拾万仟佰拾元角分";
			//特殊字符
			string cnInteger = "";
			// An instance method, unlike the rest of the class, so a BusinessShared object is
			// needed to call it. The amount is handled as a string of fen digits, each paired with
			// the unit character at the same position.
			string cnDecimal = "";
			string sResult = "";
			//分离整数与小数
			int numFen;
			int numInt;
			string cnZero_Integer = "";
			string cnUnit = "";
			//连续零的个数
			int NumBitInt =0;
			//记录正负号
			bool bNegative = num < 0;
			// Math.Round to two places uses banker's rounding here, so 0.125 becomes 0.12 and
			// 0.135 becomes 0.14; the sign is kept apart in bNegative.
			num = Math.Round(Math.Abs(num), 2);
			//以分为单位的数
			cnDecimal = ((long)(num * 100)).ToString();
			numFen = cnDecimal.Length;
			// More than fifteen fen digits, that is 10^13 yuan or more, returns the overflow text
			// instead of a conversion.
			if(numFen>15)
				return "溢出";

			//取得cnIntRadice中的相应位数的单位大写
			cnIntRadice = cnIntRadice.Substring(15 - numFen);
			//循环取出每一位需要转换的值
			for(int i = 0; i < numFen; i++)
			{
				//取出需转换的某一位的值
				cnInteger = cnDecimal.Substring(i, 1);
				numInt = Convert.ToInt32(cnInteger);
				// Positions numFen-3, numFen-7, numFen-11 and numFen-15 hold the yuan,
				// ten-thousand, hundred-million and top ten-thousand digits; these group digits
				// take the else branch.
				if (i != (numFen - 3) && i != (numFen - 7) && i != (numFen - 11) && i != (numFen - 15)) 
				{
					if (cnInteger == "0")
					{
						cnZero_Integer = "";
						cnUnit = "";
						// NumBitInt counts the zeros since the last non-zero digit, so the next
						// non-zero digit gets a single leading zero character however long the
						// run.
						NumBitInt = NumBitInt + 1;
					}
					else if (cnInteger != "0" && NumBitInt != 0)
					{
						cnZero_Integer = "零" + cnNum.Substring(numInt, 1);
						cnUnit = cnIntRadice.Substring(i, 1);
						NumBitInt = 0;
					}
					else
					{
						cnZero_Integer = cnNum.Substring(numInt, 1);
						cnUnit = cnIntRadice.Substring(i, 1);
						NumBitInt = 0;
					}
				}
				else		//该位是万，亿，元
				{		
					if (cnInteger != "0" && NumBitInt != 0)
					{
						cnZero_Integer ="零" + cnNum.Substring(numInt, 1);
						cnUnit = cnIntRadice.Substring(i, 1);
						NumBitInt = 0;
					}
					else if (cnInteger != "0" && NumBitInt == 0)
					{
						cnZero_Integer = cnNum.Substring(numInt, 1);
						cnUnit = cnIntRadice.Substring(i, 1);
						NumBitInt = 0;
					}
					else if (cnInteger == "0" && NumBitInt >= 3)
					{
						cnZero_Integer = "";
						cnUnit = "";
						NumBitInt = NumBitInt + 1;
					}
					else
					{
						// Fewer than three zeros before a zero group digit mean the group holds a
						// non-zero digit, so its unit is still written after the run of zeros.
						cnZero_Integer = "";
						cnUnit = cnIntRadice.Substring(i, 1);
						NumBitInt = NumBitInt + 1;
					}
				}
				// The yuan and hundred-million units are written even when their digit is zero; in
				// 10.00 the zero at the yuan position still writes 元, giving 壹拾元整.
				if(i == (numFen - 11) || i == (numFen - 3))
				{
					//如果该位是亿或元，则必须写上
					cnUnit = cnIntRadice.Substring(i, 1);
				}
				// Trace for 1005.30: 1 gives 壹仟; the two zeros are only counted; 5 at the yuan
				// position follows zeros, so it gives 零伍元; 3 gives 叁角; the final 0 adds 整. The
				// result is 壹仟零伍元叁角整.
				sResult = sResult + cnZero_Integer + cnUnit;
				
				//如果最后一位（分）为0，则加上“整”字
				if (i == (numFen - 1) && cnInteger == "0")
					sResult = sResult + '整';
			}

			// The sign is put in front after the digits are built, and an amount that rounds to
			// zero is then replaced by 零元整, which drops any sign.
			if (bNegative)
				sResult = "负" + sResult ;
			
			//整数部分为0，则表达为"零元"
			if(num == 0)
				sResult ="零元整";
			return sResult;
		}
		/// <summary>
		/// 字符串转换，如在金额的汇率转换中用
		/// </summary>
		/// <param name="in_str">传入的字符串</param>
		/// <returns></returns>
		public static string ConvertSBCCaseToDBCCase(string in_str)
		{
			string a="";
			string result="";

			// Example: in a GB2312 code page Strings.Asc of a full-width 1 is -23631, and adding
			// 23680 gives 49, the ASCII '1'.
			for(int i = 0;i<in_str.Length;i++)
			{
				a= in_str.Substring(i,1);
				// Strings.Asc returns the ANSI code-page value, which is negative for double-byte
				// characters. Only the full-width row (A3A1 to A3FE), which the shift turns into
				// printable ASCII, is shifted. Chinese and single-byte characters are copied
				// unchanged.
				int aNum = Strings.Asc(a);
				if(aNum + 23680 > 32 && aNum + 23680 < 127)
					a=Convert.ToString(Strings.ChrW(aNum + 23680));
				result +=a;
			}
			return result;
		}
		/// <summary>
		/// 根据名称框中的值得到助记符
		/// </summary>
		/// <param name="sMnemonic">名称框中的名称</param>
		/// <returns>助记符</returns>
		public static string GetMnemonicByName(string sMnemonic)
		{				
			// The name is first turned into letters, with characters of 256 and above looked up
			// and the rest kept, and then every forbidden punctuation character is removed.
			// Example: "AB-1.x" gives "AB1x". Empty input comes back null from the conversion and
			// becomes an empty string here.
			sMnemonic =GetChineseCharactersIndexCode(sMnemonic);
			if(sMnemonic!=string.Empty && sMnemonic!=null)
			{
				// Every occurrence of each forbidden character is removed.
				for(int i=0;i<sForbiddenChars.Length;i++)
				{
					string sChar=sForbiddenChars.Substring(i,1);
					int nIndex =sMnemonic.IndexOf(sChar,0);
					while(nIndex>=0)
					{
						sMnemonic=sMnemonic.Remove(nIndex,1);
						// The search resumes at the same index because Remove shifted the
						// following characters left.
						nIndex =sMnemonic.IndexOf(sChar,nIndex);
					}
				}
			}
			else
				sMnemonic=string.Empty;
			return sMnemonic;
		}
		/// <summary>
		/// 汉语转化成GB码的方法
		/// </summary>
		/// <param name="IndexTxt">汉语</param>
		/// <returns>返回GB码</returns>
		public static string  GetChineseCharactersIndexCode(string IndexTxt)
		{
			// strReturn starts as null, so empty input returns null rather than an empty string.
			string strReturn=null;
			for(int i=0;i<IndexTxt.Length;i++)
			{	
				// Substring(i,1) takes one UTF-16 unit, so a surrogate pair is handled as two
				// separate units.
				strReturn+=GetOneIndex(IndexTxt.Substring(i,1));
			}
			return strReturn;
		}
		/// <summary>
		/// 字符转换成GB码
		/// </summary>
		/// <param name="OneIndexTxt">一个汉语字符</param>
		/// <returns>返回该字符的GB码</returns>
		private static string GetOneIndex(string OneIndexTxt)
		{
			// Characters below 256 are kept unchanged; only the rest go to the letter lookup.
			if(Convert.ToChar(OneIndexTxt)>=0&&Convert.ToChar(OneIndexTxt)<256)
				return OneIndexTxt;
			else
			{
				return  GetGbkX(OneIndexTxt);				
			}
		}
		private static string GetGbkX(string str)
		{
			// Compares the character against an ascending chain of boundary characters and returns
			// the letter of the first boundary it sorts below. CompareTo is culture-sensitive, so
			// the split follows the current culture's sort order. No branch returns I, U or V, and
			// characters before the first boundary or after the last come back unchanged.
			if(str.CompareTo("吖")<0)
				return str;
			else if(str.CompareTo("八")<0) 
				return "A";
			else if(str.CompareTo("嚓")<0)
				return "B";
			else if(str.CompareTo("咑")<0)
				return "C";
			else if(str.CompareTo("妸")<0) 
				return "D";
			else if(str.CompareTo("发")<0)
				return "E";
			else if(str.CompareTo("旮")<0)
				return "F";
			else if(str.CompareTo("铪")<0)
				return "G";
			else if(str.CompareTo("讥")<0)
				return "H";
			else if(str.CompareTo("咔")<0)
				return "J";
			else if(str.CompareTo("垃")<0)
				return "K";
			else if(str.CompareTo("嘸")<0)
				return "L";
			else if(str.CompareTo("拏")<0)
				return "M";
			else if(str.CompareTo("噢")<0)
				return "N";
			else if(str.CompareTo("妑")<0)
				return "O";
			else if(str.CompareTo("七")<0)
				return "P";
			else if(str.CompareTo("亽")<0)
				return "Q";
			else if(str.CompareTo("仨")<0)
				return "R";
			else if(str.CompareTo("他")<0)
				return "S";
			else if(str.CompareTo("哇")<0)
				return "T";
			else if(str.CompareTo("夕")<0)
				return "W";
			else if(str.CompareTo("丫")<0)
				return "X";
			else if(str.CompareTo("帀")<0)
				return "Y";
			else if(str.CompareTo("咗")<0)
				return "Z";
			else
				return str;
		}


		/// <summary>
		/// 根据该id算出所有的子id
		/// </summary>
		/// <param name="nID">父id</param>
		/// <param name="dt">datatable</param>
		/// <param name="sParentIdColumnName">单位id名如：ParentID</param>
		/// <returns>子id会用","连接起来返回</returns>
		public static string CountChildId(int nID,DataTable dt,string sParentIdColumnName)
		{
			// The result starts with nID, followed by each descendant id in depth-first pre-order.
			// The table needs a primary key, whose first column supplies the ids. Example: rows 2
			// and 4 under 1, and row 3 under 2, give "1,2,3,4".
			string sID=nID.ToString();
			DataRow[] drChildren=dt.Select(sParentIdColumnName+"="+nID);
			for(int i=0;i<drChildren.Length;i++)
			{
				sID=sID + "," + drChildren[i][dt.PrimaryKey[0].ColumnName].ToString() ;
				// Grandchildren are looked up first so that leaves skip the recursive call; the
				// recursive overload runs the same lookup again for each of them.
				DataRow[] drGrandChildren=dt.Select(sParentIdColumnName+"="+drChildren[i][dt.PrimaryKey[0].ColumnName].ToString());
				if(drGrandChildren.Length>0)
					CountChildId(drGrandChildren,ref sID,dt,sParentIdColumnName);
			}
			return sID;
		}
		/// <summary>
		/// 采用递归的算法计算出所有子Node的编码
		/// </summary>
		/// <param name="drChildren">父节点的datarow</param>
		/// <param name="sID">子id以","连接的一个字符串</param>
		/// <param name="dt">单位的datatable</param>
		/// <param name="sParentIdColumnName">父id列名，如ParentID</param>
		private static void CountChildId(DataRow[] drChildren,ref string sID,DataTable dt,string sParentIdColumnName)
		{
			// Same step as the public overload, one level down; the recursion depth equals the
			// tree depth.
			for(int i=0;i<drChildren.Length;i++)
			{
				sID=sID + "," + drChildren[i][dt.PrimaryKey[0].ColumnName].ToString() ;
				DataRow[] drGrandChildren=dt.Select(sParentIdColumnName+"="+drChildren[i][dt.PrimaryKey[0].ColumnName].ToString());
				if(drGrandChildren.Length>0)
					CountChildId(drGrandChildren,ref sID,dt,sParentIdColumnName);
			}
		}
		/// <summary>
		/// 得到树结构子节点的id串
		/// </summary>
		/// <param name="nID">父id</param>
		/// <param name="ds">DataSet</param>
		/// <param name="sTableName">表名</param>
		/// <param name="sPath">路径</param>
		/// <param name="sKey">关健字</param>
		/// <returns>返回包含所有子id在内的字符串，并用逗号隔开</returns>
		public static string GetChildID(int nID,DataSet ds,string sTableName,string sPath,string sKey)
		{
			string sChildID = nID.ToString();
			// The path column is first matched by containment of the id's digits, then a row is
			// kept only where they stand as a whole id, so 1 does not find paths holding 11 or 21.
			// The result starts with nID itself.
			string sFilter = sPath + " LIKE '%"+sChildID +"%'";
			DataRow[]  dataR= ds.Tables[sTableName].Select(sFilter); 
			foreach (DataRow dr in dataR)
				if(PathHoldsID(dr[sPath].ToString(),nID))
					sChildID = sChildID +","+ dr[sKey].ToString();

			return sChildID;
		}
		/// <summary>
		/// 路径中是否含有完整的id：1不匹配路径中的11或21
		/// </summary>
		/// <param name="sPathValue">路径</param>
		/// <param name="nID">id</param>
		/// <returns></returns>
		private static bool PathHoldsID(string sPathValue,int nID)
		{
			// The lookarounds require no digit directly before or after the id. Example: for 1,
			// "0,1,5" matches and "0,11,21" does not.
			return Regex.IsMatch(sPathValue,"(?<![0-9])"+nID+"(?![0-9])");
		}
		/// <summary>
		/// 得到树结构子节点的id的数组
		/// </summary>
		/// <param name="nID">父id</param>
		/// <param name="ds">数据集</param>
		/// <param name="sTableName">查找的表的名字</param>
		/// <param name="sPath">子树路径列名</param>
		/// <param name="sKey">主键列名</param>
		/// <returns>一个包括所有子id的一个ArrayList</returns>
		public static ArrayList GetChildIDArrayList(int nID,DataSet ds,string sTableName,string sPath,string sKey)
		{
			// Same filter as GetChildID; the list holds boxed ints, with key values converted by
			// Convert.ToInt32.
			string sFilter = sPath + " LIKE '%"+nID +"%'";
			DataRow[]  dataR= ds.Tables[sTableName].Select(sFilter); 
			ArrayList arrayListResult=new  ArrayList();
			// nID is always the first element, even when no rows match. As in GetChildID, only
			// paths that hold nID as a whole id count.
			arrayListResult.Add(nID);
			foreach (DataRow dr in dataR)
				if(PathHoldsID(dr[sPath].ToString(),nID))
					arrayListResult.Add(Convert.ToInt32(dr[sKey]));
			return arrayListResult;
		}
		
		/// <summary>
		/// 生成带单位饼图
		/// </summary>
		/// <param name="title">标题</param>
		/// <param name="subTitle">副标题</param>
		/// <param name="width">图像宽</param>
		/// <param name="height">图像高</param>
		/// <param name="dsData">数据源</param>
		/// <param name="dcCountIndex">总数字段下标</param>
		/// <param name="dcTypeIndex">分类字段下标</param>
		/// <param name="tableIndex">数据表下标</param>
		/// <returns>图像</returns>
		public static Image Render(string title,string subTitle,int width,int height,
			DataSet dsData,int dcCountIndex,int dcTypeIndex,int tableIndex)
		{
			// Resolves the table and column names by index, then draws through the name-based
			// overload; an index out of range throws.
			DataTable dt=dsData.Tables[tableIndex];
			string dcCount = dt.Columns[dcCountIndex].ColumnName;
			string dcType = dt.Columns[dcTypeIndex].ColumnName;
			return Render(title, subTitle, width, height, dt, dcCount, dcType);
		}
		/// <summary>
		/// 生成带单位饼图
		/// </summary>
		/// <param name="title">标题</param>
		/// <param name="subTitle">副标题</param>
		/// <param name="width">图像宽</param>
		/// <param name="height">图像高</param>
		/// <param name="dsData">数据源</param>
		/// <param name="dcCount">总数字段名</param>
		/// <param name="dcType">分类字段名</param>
		/// <param name="tableName">数据表名</param>
		/// <returns>图像</returns>
		public static Image Render(string title,string subTitle,int width,int height,
			DataSet dsData,string dcCount,string dcType,string tableName)
		{
			DataTable dt=dsData.Tables[tableName];
			return Render(title, subTitle, width, height,dt, dcCount, dcType);
		}
		/// <summary>
		/// 生成带单位饼图
		/// </summary>
		/// <param name="title">标题</param>
		/// <param name="subTitle">副标题</param>
		/// <param name="width">图像宽</param>
		/// <param name="height">图像高</param>
		/// <param name="dt">数据表</param>
		/// <param name="dcCount">总数字段名</param>
		/// <param name="dcType">分类字段名</param>
		/// <returns>图像</returns>
		public static Image Render(string title,string subTitle,int width,int height,
			DataTable dt,string dcCount,string dcType)
		{
			//计算所有加载数据的总和
			float totalValue=0;
			// Every count goes through Convert.ToSingle, so a DBNull count throws before anything
			// is drawn.
			foreach(DataRow order in dt.Rows)
			{	totalValue+=Convert.ToSingle(order[dcCount]);	}
			Bitmap bitmap=new Bitmap(width,height);
			Graphics g=Graphics.FromImage(bitmap);
			//缩放画布，保证图像清晰效果
			g.ScaleTransform(Convert.ToSingle(width)/800,Convert.ToSingle(height)/800);
			SetImageTitle(ref g,title,subTitle,800);

			// An empty table, or one whose counts add up to zero, returns after the title is drawn
			// and before totalValue is used as a divisor.
			if(dt.Rows.Count==0 || totalValue==0)
			{return bitmap;}
            	
			//已画出角度
			float ThisAngle;
			float TotalAngle=0;
			decimal Percent=0;
			for(int i=0;i<dt.Rows.Count;i++)
			{
				// Each slice sweeps its share of 360 degrees, starting where the previous slice
				// ended. Example: counts 30 and 10 give a 270-degree slice at 75 percent and a
				// 90-degree slice at 25 percent.
				ThisAngle=Convert.ToSingle(dt.Rows[i][dcCount])/totalValue*360;
				// Percent is computed in decimal from the float total and is used only for the
				// label text.
				Percent=Convert.ToDecimal(dt.Rows[i][dcCount])/Convert.ToDecimal(totalValue)*100;
				//画扇也前景并用黑色勾勒图像边缘
				g.FillPie(new SolidBrush(GetChartItemColor(i)),
					200,130,400,400,TotalAngle,ThisAngle);
				// The pie sits in a 400 by 400 box at (200,130), so its centre is (400,330) and
				// its radius 200, the values passed to SetPercent.
				g.DrawPie(Pens.Black,200,130,400,400,TotalAngle,ThisAngle);
				//画百分比数据
				SetPercent(ref g,400,330,200,Percent,TotalAngle,ThisAngle);
				TotalAngle+=ThisAngle;
			}
			//画说明框
			SetExplainRectangle(ref g,dt,dcCount,dcType,800,BusinessShared.nWidthLenderReduce);
			// The Graphics is disposed here; the caller owns the returned bitmap.
			g.Dispose();
			return bitmap;
		}
		/// <summary>
		/// 生成不带单位3D饼图
		/// </summary>
		/// <param name="title">标题</param>
		/// <param name="subTitle">副标题</param>
		/// <param name="width">图像宽</param>
		/// <param name="height">图像高</param>
		/// <param name="dt">数据表</param>
		/// <param name="dcCount">总数字段名</param>
		/// <param name="dcType">分类字段名</param>
		/// <returns>图像</returns>
		public static Image Render3D(string title,string subTitle,int width,int height,
			DataTable dt,string dcCount,string dcType)
		{
			//计算所有加载数据的总和
			float totalValue=0;
			foreach(DataRow order in dt.Rows)
			{	totalValue+=Convert.ToSingle(order[dcCount]);	}
			Bitmap bitmap=new Bitmap(width,height);
			Graphics g=Graphics.FromImage(bitmap);
			g.ScaleTransform(Convert.ToSingle(width)/800,Convert.ToSingle(height)/800);
			SetImageTitle(ref g,title,subTitle,800);
			// Empty or zero-total input returns the bitmap with only the title, as in Render.
			if(dt.Rows.Count==0 || totalValue==0)
			{return bitmap;}
            	
			//已画出角度
			float ThisAngle;
			float TotalAngle=0;
			for(int i=0;i<dt.Rows.Count;i++)
			{
					// Each sector is filled twice, the second copy 50 units lower, and both copies
					// are outlined; no percentage labels are drawn here.
					ThisAngle=Convert.ToSingle(dt.Rows[i][dcCount])/totalValue*360;
				//画扇也前景
					g.FillPie(new SolidBrush(GetChartItemColor(i)),
						200,130,400,400,TotalAngle,ThisAngle);
				//画扇也侧面
					g.FillPie(new SolidBrush(GetChartItemColor(i)),
						200,180,400,400,TotalAngle,ThisAngle);
				//用黑色勾勒图像边缘
					g.DrawPie(Pens.Black,200,130,400,400,TotalAngle,ThisAngle);
					g.DrawPie(Pens.Black,200,180,400,400,TotalAngle,ThisAngle);
				
					TotalAngle+=ThisAngle;
			}
			SetExplainRectangle(ref g,dt,dcCount,dcType,800,nWidthLenderReduce);
			g.Dispose();
			return bitmap;
		}
		/// <summary>
		/// 生成直方图
		/// </summary>
		/// <param name="title">主标题</param>
		/// <param name="subTitle">副标题</param>
		/// <param name="width">图像宽</param>
		/// <param name="height">图像高</param>
		/// <param name="ds">数据集</param>
		/// <param name="dcCount">总数字段名</param>
		/// <param name="dcType">分类字段名</param>
		/// <param name="tableName">数据表名</param>
		/// <returns>图像</returns>
		public static Image DrawBarChart(string title,string subTitle,int width,int height,
			DataSet ds,string dcCount,string dcType,string tableName)
		{
			DataTable dt=ds.Tables[tableName];
			return DrawBarChart(title, subTitle, width, height, dt, dcCount, dcType);
		}
		/// <summary>
		/// 生成直方图
		/// </summary>
		/// <param name="title">主标题</param>
		/// <param name="subTitle">副标题</param>
		/// <param name="width">图像宽</param>
		/// <param name="height">图像高</param>
		/// <param name="ds">数据集</param>
		/// <param name="dcCountIndex">总数字段下标</param>
		/// <param name="dcTypeIndex">分类字段下标</param>
		/// <param name="tableNameIndex">数据表下标</param>
		/// <returns>图像</returns>
		public static Image DrawBarChart(string title,string subTitle,int width,int height,
			DataSet ds,int dcCountIndex,int dcTypeIndex,int tableNameIndex)
		{
			// Resolves the table and column names by index, then draws through the name-based
			// overload.
			DataTable dt=ds.Tables[tableNameIndex];
			string dcCount = dt.Columns[dcCountIndex].ColumnName;
			string dcType = dt.Columns[dcTypeIndex].ColumnName;
			return DrawBarChart(title, subTitle, width, height, dt, dcCount, dcType);
		}
		/// <summary>
		/// 生成直方图
		/// </summary>
		/// <param name="title">主标题</param>
		/// <param name="subTitle">副标题</param>
		/// <param name="width">图像宽</param>
		/// <param name="height">图像高</param>
		/// <param name="dt">数据表</param>
		/// <param name="dcCount">总数字段名</param>
		/// <param name="dcType">分类字段名</param>
		/// <returns>图像</returns>
		public static Image DrawBarChart(string title,string subTitle,int width,int height,
			DataTable dt,string dcCount,string dcType)
		{
			// The largest count sets the axis scale; Convert.ToInt64 rounds it to a whole number
			// for GetScale.
			float maxValue=0;
			foreach(DataRow order in dt.Rows)
			{if(maxValue<Convert.ToSingle(order[dcCount]))
			 {	maxValue=Convert.ToSingle(order[dcCount]);}	}
			Bitmap bitmap=new Bitmap(width,height);
			// Any drawing error is caught and the bitmap is returned as far as it was drawn.
			try{
				Graphics g=Graphics.FromImage(bitmap);
				g.ScaleTransform(Convert.ToSingle(width)/800,Convert.ToSingle(height)/800);
				SetImageTitle(ref g,title,subTitle,800);
				//计算各坐标值
				if(dt.Rows.Count==0)
				{return bitmap;}
				float ThisHeight=dt.Rows.Count;
				// Each bar takes half of its slot in the 600-unit plot width, capped at 80, and
				// 600/(rows*2) is integer division. Example: 5 rows give 60-unit bars starting at
				// x 130, 120 apart; 3 rows give 100, capped to 80, starting at 140, 160 apart.
				float width1=600/(dt.Rows.Count*2);
				if(width1>80)width1=80;
				PointF startPoint=new PointF(100+width1/2,0);
				double scale=GetScale(Convert.ToInt64(maxValue));
				for(int i=0;i<dt.Rows.Count;i++)
				{
					// Bar height is count*40/scale, since each of the ten grid steps is 40 units
					// and stands for one scale. Example: a maximum of 350 gives a scale of 40, so
					// 350 is drawn 350 units up from the baseline at y 550.
					ThisHeight=Convert.ToSingle(dt.Rows[i][dcCount])*40/Convert.ToSingle(scale);
					startPoint.Y=550-ThisHeight;
					g.FillRectangle(new SolidBrush(GetChartItemColor(i)),
						startPoint.X,startPoint.Y,width1,ThisHeight);
					// The count is written 20 units above the top of the bar and 3 units in from
					// its left edge.
					g.DrawString(dt.Rows[i][dcCount].ToString(),new Font("Tahoma",12),Brushes.Black,
						new PointF(startPoint.X+3,startPoint.Y-20));
					startPoint.X=startPoint.X+width1*2;
				}
				//画出左侧与下侧轴
				g.DrawLine(new Pen(Color.Black,2),new Point(100,150),new Point(100,550));
				g.DrawLine(new Pen(Color.Black,2),new Point(100,550),new Point(700,550));
				//画出右侧轴
				g.DrawLine(new Pen(Color.Black,2),new Point(700,550),new Point(700,150));
				// Eleven grid lines run from y 150 to 550, labelled from 10*scale down to 0 on
				// both axes; the left label moves left about 9 units per character so it ends near
				// the axis.
				for(int i=0;i<=10;i++)
				{
					int ord=150+i*40;
					g.DrawLine(new Pen(Color.Silver,1),new Point(100,ord),new Point(700,ord));
					string num=Convert.ToString((10-i)*scale);
					g.DrawString(num,new Font("Tahoma",12,FontStyle.Regular),
						Brushes.Black,new PointF(100-num.Length*9-1,ord));
					g.DrawString(num,new Font("Tahoma",12,FontStyle.Regular),
						Brushes.Black,new PointF(700,ord));
				}
				SetExplainRectangle(ref g,dt,dcCount,dcType,800,nWidthLenderReduce);
				g.Dispose();
				return bitmap;
			}
			catch{return bitmap;}
		}
		/// <summary>
		/// 设置图像的标题和辅助显示说明
		/// </summary>
		/// <param name="g"></param>
		/// <param name="title">标题</param>
		/// <param name="subTitle">副标题</param>
		/// <param name="intSideLength">图宽</param>
		private static void SetImageTitle(ref Graphics g,string title,string subTitle,int intSideLength)
		{
			// Clears the canvas to white and draws a border at the edge of the 800 space before
			// the titles, so every chart starts from the same frame.
			g.SmoothingMode=System.Drawing.Drawing2D.SmoothingMode.Default;
			g.TextRenderingHint=System.Drawing.Text.TextRenderingHint.AntiAlias;
			g.Clear(Color.White);
			//用黑色勾勒画出边框
			g.DrawRectangle(Pens.Black,0,0,intSideLength-1,intSideLength-1);
			//输出标题
			g.DrawString(title,new Font("Tahoma",16),Brushes.Black,new PointF(5,5));
			g.DrawString(subTitle,new Font("Tahoma",14),Brushes.Black,new PointF(7,35));
		}
		/// <summary>
		/// 设置图像中的说明框
		/// </summary>
		/// <param name="g"></param>
		/// <param name="dt">数据表</param>
		/// <param name="dcCount">总数字段名</param>
		/// <param name="dcType">分类字段名</param>
		/// <param name="intSideLength">图宽</param>
		/// <param name="intRecLength">框宽</param>
		private static void SetExplainRectangle(ref Graphics g,DataTable dt,string dcCount,string dcType,int intSideLength,int intRecLength)
		{
			// With 30-unit rows the first layout holds while rows*30 stays under a quarter of 800,
			// that is up to six rows; its box grows up from the bottom edge with its heading 30
			// units above. From seven rows on, a fixed 250 by 200 box at (550,600) is used with
			// rows 15 units apart.
			if(intRecLength*dt.Rows.Count<intSideLength/4)//当项目不多时左侧标出，当项目多时下方标出 
			{
				g.DrawRectangle(Pens.Black,550,intSideLength-intRecLength*dt.Rows.Count,249,intRecLength*dt.Rows.Count-1);
				g.DrawString("图表说明",new Font("Tahoma",14,FontStyle.Bold),Brushes.Black,
					new PointF(550,intSideLength-intRecLength*dt.Rows.Count-BusinessShared.nWidthLenderReduce));
				PointF ptRec=new PointF(570,intSideLength-intRecLength*dt.Rows.Count+5);
				PointF ptText=new PointF(620,intSideLength-intRecLength*dt.Rows.Count+5);
				for(int i=0;i<dt.Rows.Count;i++)
				{
					// Each row gets a swatch in the same color as its slice or bar, followed by
					// the type and the count.
					g.FillRectangle(new SolidBrush(GetChartItemColor(i)),ptRec.X,ptRec.Y,50,17);
					g.DrawRectangle(Pens.Black,ptRec.X,ptRec.Y,50,17);
					g.DrawString(dt.Rows[i][dcType].ToString()+" - "+dt.Rows[i][dcCount].ToString(),
						new Font("Tahoma",12),Brushes.Black,ptText);
					ptRec.Y+=intRecLength;ptText.Y+=intRecLength;
				}
			}
			else
			{
				g.DrawRectangle(Pens.Black,550,600,249,199);
				g.DrawString("图表说明",new Font("Tahoma",14,FontStyle.Bold),
					Brushes.Black,new PointF(550,570));
				PointF ptRec=new PointF(550,605);
				PointF ptText=new PointF(630,605);
				for(int i=0;i<dt.Rows.Count;i++)
				{
					g.FillRectangle(new SolidBrush(GetChartItemColor(i)),ptRec.X,ptRec.Y,30,10);
					g.DrawRectangle(Pens.Black,ptRec.X,ptRec.Y,30,10);
					g.DrawString(dt.Rows[i][dcType].ToString()+" - "+dt.Rows[i][dcCount].ToString(),
						new Font("Tahoma",12),Brushes.Black,ptText);
					// intRecLength/2 is integer division, so 30 gives 15-unit rows.
					ptRec.Y+=intRecLength/2;ptText.Y+=intRecLength/2;
				}
			}
		}
		/// <summary>
		/// 设置百分比数据和它的指引线
		/// </summary>
		/// <param name="g"></param>
		/// <param name="x">圆心横坐标</param>
		/// <param name="y">圆心纵坐标</param>
		/// <param name="nDiameter">圆半径</param>
		/// <param name="mPercent">百分比数</param>
		/// <param name="fTotalAngle">加载前角度累加</param>
		/// <param name="fCurAngle">本项角度</param>
		private static void SetPercent(ref Graphics g,int x,int y,int nDiameter,decimal mPercent,float fTotalAngle,float fCurAngle)
		{
			// The label points at the middle of the slice. GDI+ angles run clockwise with y
			// pointing down, so the cosine and sine of the mid angle give the rim point. Example:
			// a first slice of 270 degrees has a mid angle of 135, so the rim point is about
			// (259,471) for centre (400,330) and radius 200.
			double radian=(fTotalAngle+fCurAngle/2)*System.Math.PI/180;
			PointF ptArc,ptCenter,ptPercent;
			ptArc=new PointF();ptCenter=new PointF();ptPercent=new PointF();
			ptArc.X=x+Convert.ToSingle(nDiameter*System.Math.Cos(radian));
			ptArc.Y=y+Convert.ToSingle(nDiameter*System.Math.Sin(radian));
			// The leader line starts halfway between the centre and the rim point.
			ptCenter.X=(x+ptArc.X)/2;ptCenter.Y=(y+ptArc.Y)/2;
			string sPercent=System.Math.Round(mPercent,2).ToString();
			ptPercent.Y=ptArc.Y;
			// Labels on the right sit 50 units past the rim point; labels on the left go 50 units
			// out plus another 30, so the text ends near the end of the line.
			if(ptArc.X>=x)
			{
				ptPercent.X=ptArc.X+50;
				g.DrawString(sPercent+"%",new Font("Tahoma",12,FontStyle.Regular),
					Brushes.Black,ptPercent);
			}
			else
			{
				ptPercent.X=ptArc.X-50;
				g.DrawString(sPercent+"%",new Font("Tahoma",12,FontStyle.Regular),
					Brushes.Black,new PointF(ptPercent.X-30,ptPercent.Y));
			}
			g.DrawLine(new Pen(Color.Black,2),ptCenter,ptArc);
			g.DrawLine(new Pen(Color.Black,2),ptArc,ptPercent);
		}
		/// <summary>
		/// 计算直方图刻度的长度
		/// </summary>
		/// <param name="lngHeightPoint">最大高度</param>
		/// <returns></returns>
		private static double GetScale(long lngHeightPoint)
		{
			// Finds the leading digit and power of ten of the maximum, raises the digit by one
			// when any lower digits are non-zero, and returns it times the next lower power of
			// ten, so ten grid steps reach at least the maximum. Example: 350 gives digit 3 and
			// exponent 2; 3.5 is above 3, so the digit becomes 4 and the result is 40. 300 gives
			// 30, and 7 gives 1.
			double result=0;
			long temp=lngHeightPoint;
			int lngExp=0;double rndResult=0;
			do
			{
				temp=temp/10;
				lngExp+=1;
			} while(temp>=10);
			rndResult=lngHeightPoint/System.Math.Pow(10,lngExp);
			// The small tolerance lets an exact multiple such as 300 skip the rounding up.
			if(rndResult-temp<=0.000001)result=temp;
			else result=temp+1;
			result=System.Math.Pow(10,lngExp-1)*result;
			return result;
		}
		/// <summary>
		/// 按值得索引取得颜色，用以标示数据类别
		/// </summary>
		/// <param name="itemIndex">值</param>
		/// <returns></returns>
		private static Color GetChartItemColor(int itemIndex)
		{
			Color color;
			// Indexes 0 to 17 get distinct colors; every index from 18 on gets green, so from the
			// twentieth item several items share it.
			switch(itemIndex)
			{
				case 0:
					color=Color.Blue;break;
				case 1:
					color=Color.Red;break;
				case 2:
					color=Color.Yellow;break;
				case 3:
					color=Color.Purple;break;
				case 4:
					color=Color.Brown;break;
				case 5:
					color=Color.DimGray;break;
				case 6:
					color=Color.AliceBlue;break;
				case 7:
					color=Color.Aqua;break;
				case 8:
					color=Color.Azure;break;
				case 9:
					color=Color.Beige;break;
				case 10:
					color=Color.Bisque;break;
				case 11:
					color=Color.Black;break;
				case 12:
					color=Color.BlanchedAlmond;break;
				case 13:
					color=Color.BlueViolet;break;
				case 14:
					color=Color.BurlyWood;break;
				case 15:
					color=Color.CadetBlue;break;
				case 16:
					color=Color.Chartreuse;break;
				case 17:
					color=Color.Chocolate;break;
				default:
					color=Color.Green;break;
			}
			return color;
		}
		/// <summary>
		/// 报表统一设置Form背景
		/// </summary>
		/// <param name="e"></param>
		/// <param name="paintForm"></param>
		public static void PaintForm(PaintEventArgs e,Form paintForm)
		{
			// Fills the client area with a vertical gradient from the first color at the top to
			// the second at the bottom; the Control overload does the same for any control.
			Color color1=System.Drawing.Color.FromArgb(163, 182, 215);
			Color color2 =System.Drawing.Color.FromArgb(234, 238, 246);
			System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(
				paintForm.ClientRectangle,color1,color2,System.Drawing.Drawing2D.LinearGradientMode.Vertical);
			e.Graphics.FillRectangle(brush, paintForm.ClientRectangle);
		}
		/// <summary>
		/// 报表统一设置Control背景
		/// </summary>
		/// <param name="e"></param>
		/// <param name="control"></param>
		public static void PaintForm(PaintEventArgs e,Control control)
		{
			Color color1=System.Drawing.Color.FromArgb(163, 182, 215);
			Color color2 =System.Drawing.Color.FromArgb(234, 238, 246);
			System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(
				control.ClientRectangle,color1,color2,System.Drawing.Drawing2D.LinearGradientMode.Vertical);
			e.Graphics.FillRectangle(brush, control.ClientRectangle);
		}

		/// <summary>
		/// 是否为简版产品
		/// </summary>
		/// <returns></returns>
		public static bool IsExpressEdition()
		{
			// Takes the simple name of the entry assembly, the part of FullName before the first
			// comma, and compares it case-insensitively with the fixed edition name.
			return "Asset.Express".ToLower() == System.Reflection.Assembly.GetEntryAssembly().FullName.Split(",".ToCharArray())[0].ToLower();
		}		
	}
}
