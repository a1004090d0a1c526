/*
 * Tests BusinessShared helpers that need no windows. These cover id lists gathered from node
 * trees, parent-id tables and comma-separated paths; codes mapped to labels or types, where an
 * unknown code gives an empty string or null; amounts written in Chinese capital money; full-width
 * to half-width conversion; and mnemonic codes. The last test runs IsExpressEdition in a separate
 * application domain, under an entry assembly emitted with a chosen name.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using GarveVik.Windows.Forms;
using Xunit;

namespace GarveVik.Finance.Shared.Tests
{
	/// <summary>
	/// BusinessShared and BusinessCustomQueryEnum: trees, ids, labels and text.
	/// </summary>
	public class BusinessSharedTextTests
	{
		[Fact]
		public void CountChildrenNodeIdListsTheSubtreeDepthFirst()
		{
			Node root		= new Node();
			root.ID			= 1;
			Node child		= new Node();
			child.ID		= 2;
			Node grandChild	= new Node();
			grandChild.ID	= 4;
			Node second		= new Node();
			second.ID		= 3;
			root.Nodes.Add(child);
			child.Nodes.Add(grandChild);
			root.Nodes.Add(second);
			// The order is depth-first: the child's subtree, 2 and then 4, comes before its
			// sibling 3.
			Assert.Equal("1,2,4,3", BusinessShared.CountChildrenNodeId(root));
			string ids		= "9";
			// The ref overload appends only the descendants, so the caller's 9 stands where the
			// root's 1 would be.
			BusinessShared.CountChildrenNodeId(root, ref ids);
			Assert.Equal("9,2,4,3", ids);
		}

		[Fact]
		public void CountChildIdListsTheIdAndAllItsDescendants()
		{
			DataTable table		= new DataTable();
			table.Columns.Add("UnitID", typeof(int));
			table.Columns.Add("ParentID", typeof(int));
			table.PrimaryKey	= new DataColumn[] {table.Columns[0]};
			// Each pair is UnitID and ParentID. A parent of 0 marks a root, and 6 is a separate
			// root.
			int[,] rows			= {{1, 0}, {2, 1}, {3, 1}, {4, 2}, {5, 4}, {6, 0}};
			for (int i = 0; i < rows.GetLength(0); i ++)
				table.Rows.Add(new object[] {rows[i, 0], rows[i, 1]});
			// The id comes first, then its descendants depth-first: 2 with its child 4 and
			// grandchild 5, then 3. Root 6 is left out.
			Assert.Equal("1,2,4,5,3", BusinessShared.CountChildId(1, table, "ParentID"));
			// An id with no children gives only itself.
			Assert.Equal("6", BusinessShared.CountChildId(6, table, "ParentID"));
		}

		[Fact]
		public void GetChildIDFindsTheRowsWhosePathHoldsTheId()
		{
			DataSet dataSet	= new DataSet();
			DataTable table	= dataSet.Tables.Add("Unit");
			table.Columns.Add("ID", typeof(int));
			table.Columns.Add("Path", typeof(string));
			table.Rows.Add(new object[] {2, "1,2"});
			table.Rows.Add(new object[] {3, "1,2,3"});
			table.Rows.Add(new object[] {4, "1,4"});
			// 12's path holds the digit 2 only inside another id.
			table.Rows.Add(new object[] {12, "1,12"});
			// The list starts with the asked id, then adds every row whose path holds 2 as a whole
			// element: rows 2 and 3. That is why 2 appears twice, and why 12 is not matched.
			Assert.Equal("2,2,3", BusinessShared.GetChildID(2, dataSet, "Unit", "Path", "ID"));
			Assert.Equal(new ArrayList(new int[] {2, 2, 3}), BusinessShared.GetChildIDArrayList(2, dataSet, "Unit", "Path", "ID"));
			// An id that no path holds still gives a list with that id.
			Assert.Equal(new ArrayList(new int[] {9}), BusinessShared.GetChildIDArrayList(9, dataSet, "Unit", "Path", "ID"));
		}

		[Fact]
		public void CodesTurnIntoLabelsAndUnknownCodesIntoNothing()
		{
			Assert.Equal("实数", BusinessShared.TransferDataType(3));
			Assert.Equal("", BusinessShared.TransferDataType(9));
			// Code 3 gives both the label and decimal, code 0 gives byte[], and the unknown code 9
			// gives null.
			Assert.Equal(typeof(decimal), BusinessShared.GetByDataType(3));
			Assert.Equal(typeof(byte[]), BusinessShared.GetByDataType(0));
			Assert.Null(BusinessShared.GetByDataType(9));
			Assert.Equal("是", BusinessShared.TransferBool(true));
			Assert.Equal("否", BusinessShared.TransferBool(false));
			Assert.Equal("终审", BusinessShared.TransferAuditState((int) DealState.Completed));
			Assert.Equal("通过", BusinessShared.TransferAuditState((int) DealState.Approved));
			Assert.Equal("", BusinessShared.TransferAuditState(7));
			Assert.Equal("修改", BusinessShared.TransferEditModeEnum(EditMode.Modify));
			Assert.Equal("", BusinessShared.TransferEditModeEnum(EditMode.Browse));
			Assert.Equal("财政", BusinessShared.TransferJurisdictionalArea((int) JurisdictionalArea.Supervisor));
			Assert.Equal("", BusinessShared.TransferJurisdictionalArea(5));
			Assert.Equal("或", BusinessCustomQueryEnum.ConjunctionEnumDescription(BusinessCustomQueryEnum.ConjunctionEnum.OR));
			Assert.Equal("", BusinessCustomQueryEnum.ConjunctionEnumDescription((BusinessCustomQueryEnum.ConjunctionEnum) 0));
			Assert.Equal("平均值", BusinessCustomQueryEnum.FunctionEnumDescription(BusinessCustomQueryEnum.FunctionEnum.AVG));
			Assert.Equal("", BusinessCustomQueryEnum.FunctionEnumDescription((BusinessCustomQueryEnum.FunctionEnum) 0));
		}

		[Fact]
		public void GetPreColumnNamePutsPreAfterTheFirstLetter()
		{
			// Pre is inserted after the first character, and null gives an empty string.
			Assert.Equal("UPrenitName", BusinessShared.GetPreColumnName("UnitName"));
			Assert.Equal("", BusinessShared.GetPreColumnName(null));
		}

		/// <summary>
		/// In 1.02 the empty jiao is written as a single zero before the fen. A result ends with
		/// the whole mark when the fen is zero. 0.004 is below one fen and gives zero yuan. In
		/// 100000001 the whole empty wan group collapses to one zero. Thirteen integer digits are
		/// the most that convert, and 10^13 gives the overflow text.
		/// </summary>
		[Theory]
		[InlineData("10203.45", "壹万零贰佰零叁元肆角伍分")]
		[InlineData("100", "壹佰元整")]
		[InlineData("1.02", "壹元零贰分")]
		[InlineData("0.05", "伍分")]
		[InlineData("-1.5", "负壹元伍角整")]
		[InlineData("0.004", "零元整")]
		[InlineData("100000001", "壹亿零壹元整")]
		[InlineData("110000000", "壹亿壹仟万元整")]
		[InlineData("1010101010.10", "壹拾亿零壹仟零壹拾万零壹仟零壹拾元零壹角整")]
		[InlineData("9999999999999.99", "玖万玖仟玖佰玖拾玖亿玖仟玖佰玖拾玖万玖仟玖佰玖拾玖元玖角玖分")]
		[InlineData("10000000000000", "溢出")]
		public void ConvertDecimalToCapitalMoneyWritesTheAmountInCapitals(string amount, string capitals)
		{
			// The invariant culture makes the dot parse as the decimal point whatever the thread's
			// culture is.
			Assert.Equal(capitals, new BusinessShared().ConvertDecimalToCapitalMoney(Decimal.Parse(amount, CultureInfo.InvariantCulture)));
		}

		[Fact]
		public void ConvertSBCCaseToDBCCaseTurnsFullWidthIntoHalfWidth()
		{
			CultureInfo saved = Thread.CurrentThread.CurrentCulture;
			// The conversion runs under zh-CN, and finally puts back the earlier culture so that
			// later tests on this thread see the one they had.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
			try
			{
				// Full-width letters, digits and the comma become ASCII, and the plain 2 passes
				// through unchanged.
				Assert.Equal("AB12,", BusinessShared.ConvertSBCCaseToDBCCase("ＡＢ１2，"));
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = saved;
			}
		}

		[Fact]
		public void GetMnemonicByNameKeepsLettersAndDigitsAndTakesOutForbiddenCharacters()
		{
			// Punctuation and brackets are taken out, and letters and digits stay in their order.
			Assert.Equal("AB12", BusinessShared.GetMnemonicByName("A-B.1(2)"));
			Assert.Equal("ab12", BusinessShared.GetChineseCharactersIndexCode("ab12"));
			Assert.Equal("", BusinessShared.GetMnemonicByName(""));
			// Empty input gives an empty string from one method but null from the other.
			Assert.Null(BusinessShared.GetChineseCharactersIndexCode(""));
		}

		/// <summary>
		/// Runs IsExpressEdition in a new application domain whose entry assembly has the given name.
		/// </summary>
		private static int RunAsEntryAssembly(string assemblyName)
		{
			string folder				= AppDomain.CurrentDomain.BaseDirectory;
			// The assembly is saved in the test's base folder, which is also the new domain's
			// ApplicationBase, so the emitted exe and the library it calls load from the same
			// place.
			AssemblyBuilder assembly	= AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(assemblyName), AssemblyBuilderAccess.Save, folder);
			ModuleBuilder module		= assembly.DefineDynamicModule(assemblyName, assemblyName + ".exe");
			TypeBuilder type			= module.DefineType("Program", TypeAttributes.Public);
			MethodBuilder main			= type.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(int), new Type[] {typeof(string[])});
			ILGenerator il				= main.GetILGenerator();
			// Main only calls IsExpressEdition and returns its value, which becomes the exit code
			// that ExecuteAssembly hands back: 1 or 0 in the test below.
			il.Emit(OpCodes.Call, typeof(BusinessShared).GetMethod("IsExpressEdition"));
			il.Emit(OpCodes.Ret);
			type.CreateType();
			assembly.SetEntryPoint(main);
			assembly.Save(assemblyName + ".exe");
			AppDomainSetup setup		= new AppDomainSetup();
			setup.ApplicationBase		= folder;
			AppDomain domain			= AppDomain.CreateDomain(assemblyName, null, setup);
			try
			{
				// ExecuteAssembly makes the emitted exe the entry assembly of the new domain.
				return domain.ExecuteAssembly(Path.Combine(folder, assemblyName + ".exe"));
			}
			finally
			{
				// The domain is unloaded before the exe is deleted, because it holds the file
				// while loaded.
				AppDomain.Unload(domain);
				File.Delete(Path.Combine(folder, assemblyName + ".exe"));
			}
		}

		[Fact]
		public void IsExpressEditionHoldsOnlyForTheAssetExpressProgram()
		{
			Assert.Equal(1, RunAsEntryAssembly("Asset.Express"));
			// The name is compared without regard to case.
			Assert.Equal(1, RunAsEntryAssembly("asset.express"));
			Assert.Equal(0, RunAsEntryAssembly("Asset.Standard"));
		}
	}
}
