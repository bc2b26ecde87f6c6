/*
 * Builds command objects by reflection from the running assembly. GetCommand creates one class
 * from a short name prefixed with the namespace constant. GetCommands(CommandCategoryType) picks a
 * filter delegate for the category and scans every module of the assembly for classes whose
 * LanlalorCommandAttribute names that category or All. Matching classes are created again on every
 * call, so callers get new command objects each time. The single instance is reached through
 * GetInstance and keeps no state of its own.
 */
using System;
using System.Reflection;
using System.Collections;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// コマンドを管理するクラス
	/// </summary>
	public class CommandManager
	{
		#region Constant

		/// <summary>
		/// コマンドの所属するネームスペース
		/// </summary>
		private const string NAMESPACE = "LANLALOR.ValviDor.";

		#endregion

		#region Field

		/// <summary>
		/// Created when the type is first used; the private constructor keeps this the only
		/// instance.
		/// </summary>
		private static CommandManager _instance = new CommandManager();

		#endregion

		#region Constructor

		/// <summary>
		/// コンストラクタ
		/// </summary>
		private CommandManager()
		{
		}

		#endregion

		#region Method

		/// <summary>
		/// インスタンスを取得する
		/// </summary>
		/// <returns></returns>
		public static CommandManager GetInstance()
		{
			return _instance;
		}

		/// <summary>
		/// typeNameからコマンドオブジェクトを作成します
		/// </summary>
		/// <param name="typeName"></param>
		/// <returns></returns>
		public ILanlalorCommand GetCommand(string typeName)
		{
			ILanlalorCommand ret = null;

			Assembly ass = Assembly.GetExecutingAssembly();
			// Assembly.CreateInstance returns null when no public type of that full name exists,
			// so an unknown name yields null. A type that exists but does not implement
			// ILanlalorCommand fails on the cast. Example: "ListCloseCommand" resolves to
			// LANLALOR.ValviDor.ListCloseCommand, the same name ILanlalorCommandBase.CommandName
			// reports.
			object obj = ass.CreateInstance(NAMESPACE + typeName);
			if(obj != null) ret = (ILanlalorCommand)obj;

			return ret;
		}

		/// <summary>
		/// 指定したカテゴリのすべてのコマンドを返す
		/// </summary>
		/// <param name="categoryType"></param>
		/// <returns></returns>
		public IList GetCommands(CommandCategoryType categoryType)
		{
			TypeFilter tf;
			// Only the three mouse-action categories have a filter; any other value, All included,
			// throws ArgumentException.
			if(categoryType == CommandCategoryType.MainTabMouseAction)
			{
				tf = new TypeFilter(LanlalorCommandMainTabMouseFilter);
			}else if(categoryType == CommandCategoryType.ListViewMouseAction)
			{
				tf = new TypeFilter(LanlalorCommandListViewDblClickFilter);
			}else if(categoryType == CommandCategoryType.TreeViewMouseAction)
			{
				tf = new TypeFilter(LanlalorCommandTreeViewWheelClickFilter);
			}else
			{
				throw new ArgumentException("引数が不正です");
			}
			return GetCommands(tf);
		}

		/// <summary>
		/// フィルタを指定して、コマンド一覧を取得する
		/// </summary>
		/// <param name="typeFilter"></param>
		/// <returns></returns>
		private IList GetCommands(TypeFilter typeFilter)
		{
			ArrayList list = new ArrayList();

			Assembly ass = Assembly.GetExecutingAssembly();
			Module[] modules = ass.GetModules();
			ILanlalorCommand c;
			foreach(Module m in modules)
			{
				// FindTypes runs the delegate on each type in the module; the criteria argument is
				// null and the filters ignore it.
				Type[] types = m.FindTypes(typeFilter, null);
				foreach(Type type in types)
				{
					// Creation goes by full name through the default constructor, so each
					// attributed command needs a public parameterless constructor.
					c = (ILanlalorCommand)ass.CreateInstance(type.FullName);
					list.Add(c);
				}
			}
			return list;
		}

		private bool LanlalorCommandMainTabMouseFilter(Type m, object filterCriteria)
		{
			return LanlalorCommandTypeFilter(m, filterCriteria, CommandCategoryType.MainTabMouseAction);
		}

		private bool LanlalorCommandListViewDblClickFilter(Type m, object filterCriteria)
		{
			return LanlalorCommandTypeFilter(m, filterCriteria, CommandCategoryType.ListViewMouseAction);
		}

		private bool LanlalorCommandTreeViewWheelClickFilter(Type m, object filterCriteria)
		{
			return LanlalorCommandTypeFilter(m, filterCriteria, CommandCategoryType.TreeViewMouseAction);
		}

		/// <summary>
		/// 指定したカテゴリと同じコマンドであればＴｒｕｅを返す
		/// </summary>
		/// <param name="m"></param>
		/// <param name="filterCriteria"></param>
		/// <returns></returns>
		private bool LanlalorCommandTypeFilter(Type m, object filterCriteria, CommandCategoryType categoryType)
		{
			// Attribute.GetCustomAttribute also searches base classes, so a subclass of a marked
			// command matches its base's category.
			Attribute attribute = Attribute.GetCustomAttribute(m, typeof(LanlalorCommandAttribute));
			if(attribute == null)return false;
			LanlalorCommandAttribute hca = (LanlalorCommandAttribute)attribute;
			// Commands marked All, such as NoneCommand, appear in every category's list.
			return (hca.CategoryType == categoryType || hca.CategoryType == CommandCategoryType.All);
		}

		#endregion
	}
}
