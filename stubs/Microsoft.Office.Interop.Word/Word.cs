// Stand-in for Word, which cannot run here: only the members that src/ calls. Opening a
// document writes its path to standard output; a file that does not exist throws, as
// Word does.
using System;
using System.IO;

namespace Microsoft.Office.Interop.Word
{
	/// <summary>
	/// Word应用程序
	/// </summary>
	public class Application
	{
		private Documents	documents	= new Documents();
		private Options		options		= new Options();
		private bool		visible;
		private string		caption		= "";

		/// <summary>
		/// 是否显示
		/// </summary>
		public bool Visible
		{
			get { return visible; }
			set { visible = value; }
		}

		/// <summary>
		/// 窗口标题
		/// </summary>
		public string Caption
		{
			get { return caption; }
			set { caption = value; }
		}

		/// <summary>
		/// 选项
		/// </summary>
		public Options Options
		{
			get { return options; }
		}

		/// <summary>
		/// 文档集合
		/// </summary>
		public Documents Documents
		{
			get { return documents; }
		}
	}

	/// <summary>
	/// 启动Word的类
	/// </summary>
	public class ApplicationClass : Application
	{
	}

	/// <summary>
	/// 选项
	/// </summary>
	public class Options
	{
		private bool checkSpellingAsYouType	= true;
		private bool checkGrammarAsYouType	= true;

		/// <summary>
		/// 键入时检查拼写
		/// </summary>
		public bool CheckSpellingAsYouType
		{
			get { return checkSpellingAsYouType; }
			set { checkSpellingAsYouType = value; }
		}

		/// <summary>
		/// 键入时检查语法
		/// </summary>
		public bool CheckGrammarAsYouType
		{
			get { return checkGrammarAsYouType; }
			set { checkGrammarAsYouType = value; }
		}
	}

	/// <summary>
	/// 文档集合
	/// </summary>
	public class Documents
	{
		/// <summary>
		/// 打开文件；文件不存在时抛出异常
		/// </summary>
		public Document Open(ref object fileName, ref object confirmConversions, ref object readOnly, ref object addToRecentFiles,
			ref object passwordDocument, ref object passwordTemplate, ref object revert, ref object writePasswordDocument,
			ref object writePasswordTemplate, ref object format, ref object encoding, ref object visible)
		{
			string path = Convert.ToString(fileName);
			if (!File.Exists(path))
				throw new FileNotFoundException("找不到文件 " + path, path);
			Console.WriteLine(path);
			return new Document();
		}
	}

	/// <summary>
	/// 文档
	/// </summary>
	public class Document
	{
	}
}
