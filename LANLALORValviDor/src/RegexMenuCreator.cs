/*
 * Builds a context menu of 21 regex pattern items, each holding the pattern text in ShortCutKey
 * and a Japanese label in Text. The constructor creates the items and then subscribes each one to
 * a shared handler, which raises MenuClick with the clicked item as sender. GetRegexMenu hands out
 * the menu built in the constructor.
 */
using System;
using System.Windows.Forms;

using LANLALOR.WCL;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// 正規表現のためのメニューを作成するクラス
	/// </summary>
	public class RegexMenuCreator
	{
		/// <summary>
		/// メニュークリックイベント
		/// </summary>
		public event EventHandler MenuClick;

		/// <summary>
		/// 正規表現ためのメニュー
		/// </summary>
		private ContextMenu contextRegex;

		/// <summary>
		/// 任意の文字
		/// </summary>
		private LanlalorImageMenuItem mnRegexPeriod;

		/// <summary>
		/// 任意の文字列
		/// </summary>
		private LanlalorImageMenuItem mnRegexPeriodAsterisk;

		/// <summary>
		/// 抽出条件
		/// </summary>
		private LanlalorImageMenuItem mnRegexCharSet;

		/// <summary>
		/// 除外条件
		/// </summary>
		private LanlalorImageMenuItem mnRegexNotCharSet;

		/// <summary>
		/// 数字
		/// </summary>
		private LanlalorImageMenuItem mnRegexNum;

		/// <summary>
		/// 数字以外
		/// </summary>
		private LanlalorImageMenuItem mnRegexNotNum;

		/// <summary>
		/// 単語
		/// </summary>
		private LanlalorImageMenuItem mnRegexWord;

		/// <summary>
		/// 単語以外
		/// </summary>
		private LanlalorImageMenuItem mnRegexNotWord;

		/// <summary>
		/// 空白
		/// </summary>
		private LanlalorImageMenuItem mnRegexSpace;

		/// <summary>
		/// 空白以外
		/// </summary>
		private LanlalorImageMenuItem mnRegexNotSpace;

		/// <summary>
		/// 先頭
		/// </summary>
		private LanlalorImageMenuItem mnRegexHead;

		/// <summary>
		/// 末尾
		/// </summary>
		private LanlalorImageMenuItem mnRegexFoot;

		/// <summary>
		/// 0回以上の一致
		/// </summary>
		private LanlalorImageMenuItem mnRegexAsterisk;

		/// <summary>
		/// 1回以上の一致
		/// </summary>
		private LanlalorImageMenuItem mnRegexPlus;

		/// <summary>
		/// 0または1回の一致
		/// </summary>
		private LanlalorImageMenuItem mnRegexQuestion;

		/// <summary>
		/// n回の一致
		/// </summary>
		private LanlalorImageMenuItem mnRegexJustN;

		/// <summary>
		/// n回以上の一致
		/// </summary>
		private LanlalorImageMenuItem mnRegexOverN;
		
		/// <summary>
		/// n回以上m回以下の一致
		/// </summary>
		private LanlalorImageMenuItem mnRegexNtoM;
		
		/// <summary>
		/// グループ化
		/// </summary>
		private LanlalorImageMenuItem mnRegexGroup;
		
		/// <summary>
		/// 名前付きグループ化
		/// </summary>
		private LanlalorImageMenuItem mnRegexGroupName;

		/// <summary>
		/// または
		/// </summary>
		private LanlalorImageMenuItem mnRegexOr;

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		public RegexMenuCreator()
		{
			// Must run before the loop below, because contextRegex is null until
			// InitializeComponent creates it and fills MenuItems.
			InitializeComponent();

			// Every item added by InitializeComponent must be a LanlalorImageMenuItem, or this
			// cast throws.
			foreach(LanlalorImageMenuItem menuItem in contextRegex.MenuItems)
			{
				// Each of the 21 items gets the same handler, so one MenuClick subscription covers
				// the whole menu.
				menuItem.Click += new EventHandler(Menu_Click);
			}
		}

		/// <summary>
		/// 正規表現用のメニューを取得します。
		/// </summary>
		/// <returns></returns>
		public ContextMenu GetRegexMenu()
		{
			// Returns the same ContextMenu on every call, the one built and wired in the
			// constructor.
			return this.contextRegex;
		}

		/// <summary>
		/// メニューを作成。
		/// </summary>
		private void InitializeComponent()
		{
			this.contextRegex = new System.Windows.Forms.ContextMenu();
			this.mnRegexPeriod = new LanlalorImageMenuItem();
			this.mnRegexPeriodAsterisk = new LanlalorImageMenuItem();
			this.mnRegexCharSet = new LanlalorImageMenuItem();
			this.mnRegexNotCharSet = new LanlalorImageMenuItem();
			this.mnRegexNum = new LanlalorImageMenuItem();
			this.mnRegexNotNum = new LanlalorImageMenuItem();
			this.mnRegexWord = new LanlalorImageMenuItem();
			this.mnRegexNotWord = new LanlalorImageMenuItem();
			this.mnRegexSpace = new LanlalorImageMenuItem();
			this.mnRegexNotSpace = new LanlalorImageMenuItem();
			this.mnRegexHead = new LanlalorImageMenuItem();
			this.mnRegexFoot = new LanlalorImageMenuItem();
			this.mnRegexAsterisk = new LanlalorImageMenuItem();
			this.mnRegexPlus = new LanlalorImageMenuItem();
			this.mnRegexQuestion = new LanlalorImageMenuItem();
			this.mnRegexJustN = new LanlalorImageMenuItem();
			this.mnRegexOverN = new LanlalorImageMenuItem();
			this.mnRegexNtoM = new LanlalorImageMenuItem();
			this.mnRegexGroup = new LanlalorImageMenuItem();
			this.mnRegexGroupName = new LanlalorImageMenuItem();
			this.mnRegexOr = new LanlalorImageMenuItem();
			
			// 
			// contextRegex
			// 
			this.contextRegex.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.mnRegexPeriod,
																						 this.mnRegexPeriodAsterisk,
																						 this.mnRegexCharSet,
																						 this.mnRegexNotCharSet,
																						 this.mnRegexNum,
																						 this.mnRegexNotNum,
																						 this.mnRegexWord,
																						 this.mnRegexNotWord,
																						 this.mnRegexSpace,
																						 this.mnRegexNotSpace,
																						 this.mnRegexHead,
																						 this.mnRegexFoot,
																						 this.mnRegexAsterisk,
																						 this.mnRegexPlus,
																						 this.mnRegexQuestion,
																						 this.mnRegexJustN,
																						 this.mnRegexOverN,
																						 this.mnRegexNtoM,
																						 this.mnRegexGroup,
																						 this.mnRegexGroupName,
																						 this.mnRegexOr});
			// 
			// mnRegexPeriod
			// 
			this.mnRegexPeriod.Icon = null;
			this.mnRegexPeriod.Image = null;
			this.mnRegexPeriod.Index = 0;
			this.mnRegexPeriod.OwnerDraw = true;
			this.mnRegexPeriod.ShortCutKey = ".";
			this.mnRegexPeriod.Tag = null;
			this.mnRegexPeriod.Text = "任意の文字";
			this.mnRegexPeriod.TopLevel = false;
			// 
			// mnRegexPeriodAsterisk
			// 
			this.mnRegexPeriodAsterisk.Icon = null;
			this.mnRegexPeriodAsterisk.Image = null;
			this.mnRegexPeriodAsterisk.Index = 1;
			this.mnRegexPeriodAsterisk.OwnerDraw = true;
			this.mnRegexPeriodAsterisk.ShortCutKey = ".*";
			this.mnRegexPeriodAsterisk.Tag = null;
			this.mnRegexPeriodAsterisk.Text = "任意の文字列";
			this.mnRegexPeriodAsterisk.TopLevel = false;
			// 
			// mnRegexCharSet
			// 
			this.mnRegexCharSet.Icon = null;
			this.mnRegexCharSet.Image = null;
			this.mnRegexCharSet.Index = 2;
			this.mnRegexCharSet.OwnerDraw = true;
			this.mnRegexCharSet.ShortCutKey = "[abc]";
			this.mnRegexCharSet.Tag = null;
			this.mnRegexCharSet.Text = "abcのどれか一文字と一致";
			this.mnRegexCharSet.TopLevel = false;
			// 
			// mnRegexNotCharSet
			// 
			this.mnRegexNotCharSet.Icon = null;
			this.mnRegexNotCharSet.Image = null;
			this.mnRegexNotCharSet.Index = 3;
			this.mnRegexNotCharSet.OwnerDraw = true;
			this.mnRegexNotCharSet.ShortCutKey = "[^abc]";
			this.mnRegexNotCharSet.Tag = null;
			this.mnRegexNotCharSet.Text = "abcが含まれない文字と一致";
			this.mnRegexNotCharSet.TopLevel = false;
			// 
			// mnRegexNum
			// 
			this.mnRegexNum.Icon = null;
			this.mnRegexNum.Image = null;
			this.mnRegexNum.Index = 4;
			this.mnRegexNum.OwnerDraw = true;
			this.mnRegexNum.ShortCutKey = "\\d";
			this.mnRegexNum.Tag = null;
			this.mnRegexNum.Text = "数字と一致";
			this.mnRegexNum.TopLevel = false;
			// 
			// mnRegexNotNum
			// 
			this.mnRegexNotNum.Icon = null;
			this.mnRegexNotNum.Image = null;
			this.mnRegexNotNum.Index = 5;
			this.mnRegexNotNum.OwnerDraw = true;
			this.mnRegexNotNum.ShortCutKey = "\\D";
			this.mnRegexNotNum.Tag = null;
			this.mnRegexNotNum.Text = "数字以外と一致";
			this.mnRegexNotNum.TopLevel = false;
			// 
			// mnRegexWord
			// 
			this.mnRegexWord.Icon = null;
			this.mnRegexWord.Image = null;
			this.mnRegexWord.Index = 6;
			this.mnRegexWord.OwnerDraw = true;
			this.mnRegexWord.ShortCutKey = "\\w";
			this.mnRegexWord.Tag = null;
			this.mnRegexWord.Text = "単語と一致";
			this.mnRegexWord.TopLevel = false;
			// 
			// mnRegexNotWord
			// 
			this.mnRegexNotWord.Icon = null;
			this.mnRegexNotWord.Image = null;
			this.mnRegexNotWord.Index = 7;
			this.mnRegexNotWord.OwnerDraw = true;
			this.mnRegexNotWord.ShortCutKey = "\\W";
			this.mnRegexNotWord.Tag = null;
			this.mnRegexNotWord.Text = "単語以外と一致";
			this.mnRegexNotWord.TopLevel = false;
			// 
			// mnRegexSpace
			// 
			this.mnRegexSpace.Icon = null;
			this.mnRegexSpace.Image = null;
			this.mnRegexSpace.Index = 8;
			this.mnRegexSpace.OwnerDraw = true;
			this.mnRegexSpace.ShortCutKey = "\\s";
			this.mnRegexSpace.Tag = null;
			this.mnRegexSpace.Text = "空白と一致";
			this.mnRegexSpace.TopLevel = false;
			// 
			// mnRegexNotSpace
			// 
			this.mnRegexNotSpace.Icon = null;
			this.mnRegexNotSpace.Image = null;
			this.mnRegexNotSpace.Index = 9;
			this.mnRegexNotSpace.OwnerDraw = true;
			this.mnRegexNotSpace.ShortCutKey = "\\S";
			this.mnRegexNotSpace.Tag = null;
			this.mnRegexNotSpace.Text = "空白以外と一致";
			this.mnRegexNotSpace.TopLevel = false;
			// 
			// mnRegexHead
			// 
			this.mnRegexHead.Icon = null;
			this.mnRegexHead.Image = null;
			this.mnRegexHead.Index = 10;
			this.mnRegexHead.OwnerDraw = true;
			this.mnRegexHead.ShortCutKey = "^";
			this.mnRegexHead.Tag = null;
			this.mnRegexHead.Text = "先頭と一致";
			this.mnRegexHead.TopLevel = false;
			// 
			// mnRegexFoot
			// 
			this.mnRegexFoot.Icon = null;
			this.mnRegexFoot.Image = null;
			this.mnRegexFoot.Index = 11;
			this.mnRegexFoot.OwnerDraw = true;
			this.mnRegexFoot.ShortCutKey = "$";
			this.mnRegexFoot.Tag = null;
			this.mnRegexFoot.Text = "末尾と一致";
			this.mnRegexFoot.TopLevel = false;
			// 
			// mnRegexAsterisk
			// 
			this.mnRegexAsterisk.Icon = null;
			this.mnRegexAsterisk.Image = null;
			this.mnRegexAsterisk.Index = 12;
			this.mnRegexAsterisk.OwnerDraw = true;
			this.mnRegexAsterisk.ShortCutKey = "*";
			this.mnRegexAsterisk.Tag = null;
			this.mnRegexAsterisk.Text = "0回以上の一致";
			this.mnRegexAsterisk.TopLevel = false;
			// 
			// mnRegexPlus
			// 
			this.mnRegexPlus.Icon = null;
			this.mnRegexPlus.Image = null;
			this.mnRegexPlus.Index = 13;
			this.mnRegexPlus.OwnerDraw = true;
			this.mnRegexPlus.ShortCutKey = "+";
			this.mnRegexPlus.Tag = null;
			this.mnRegexPlus.Text = "1回以上の一致";
			this.mnRegexPlus.TopLevel = false;
			// 
			// mnRegexQuestion
			// 
			this.mnRegexQuestion.Icon = null;
			this.mnRegexQuestion.Image = null;
			this.mnRegexQuestion.Index = 14;
			this.mnRegexQuestion.OwnerDraw = true;
			this.mnRegexQuestion.ShortCutKey = "?";
			this.mnRegexQuestion.Tag = null;
			this.mnRegexQuestion.Text = "0または1回の一致";
			this.mnRegexQuestion.TopLevel = false;
			// 
			// mnRegexJustN
			// 
			this.mnRegexJustN.Icon = null;
			this.mnRegexJustN.Image = null;
			this.mnRegexJustN.Index = 15;
			this.mnRegexJustN.OwnerDraw = true;
			this.mnRegexJustN.ShortCutKey = "{n}";
			this.mnRegexJustN.Tag = null;
			this.mnRegexJustN.Text = "n回の一致";
			this.mnRegexJustN.TopLevel = false;
			// 
			// mnRegexOverN
			// 
			this.mnRegexOverN.Icon = null;
			this.mnRegexOverN.Image = null;
			this.mnRegexOverN.Index = 16;
			this.mnRegexOverN.OwnerDraw = true;
			this.mnRegexOverN.ShortCutKey = "{n,}";
			this.mnRegexOverN.Tag = null;
			this.mnRegexOverN.Text = "n回以上の一致";
			this.mnRegexOverN.TopLevel = false;
			// 
			// mnRegexNtoM
			// 
			this.mnRegexNtoM.Icon = null;
			this.mnRegexNtoM.Image = null;
			this.mnRegexNtoM.Index = 17;
			this.mnRegexNtoM.OwnerDraw = true;
			this.mnRegexNtoM.ShortCutKey = "{n,m}";
			this.mnRegexNtoM.Tag = null;
			this.mnRegexNtoM.Text = "n回以上m回以下の一致";
			this.mnRegexNtoM.TopLevel = false;
			// 
			// mnRegexGroup
			// 
			this.mnRegexGroup.Icon = null;
			this.mnRegexGroup.Image = null;
			this.mnRegexGroup.Index = 18;
			this.mnRegexGroup.OwnerDraw = true;
			this.mnRegexGroup.ShortCutKey = "()";
			this.mnRegexGroup.Tag = null;
			this.mnRegexGroup.Text = "グループ化";
			this.mnRegexGroup.TopLevel = false;
			// 
			// mnRegexGroupName
			// 
			this.mnRegexGroupName.Icon = null;
			this.mnRegexGroupName.Image = null;
			this.mnRegexGroupName.Index = 19;
			this.mnRegexGroupName.OwnerDraw = true;
			this.mnRegexGroupName.ShortCutKey = "(?<name>)";
			this.mnRegexGroupName.Tag = null;
			this.mnRegexGroupName.Text = "名前付きグループ化";
			this.mnRegexGroupName.TopLevel = false;
			// 
			// mnRegexOr
			// 
			this.mnRegexOr.Icon = null;
			this.mnRegexOr.Image = null;
			this.mnRegexOr.Index = 20;
			this.mnRegexOr.OwnerDraw = true;
			this.mnRegexOr.ShortCutKey = "|";
			this.mnRegexOr.Tag = null;
			this.mnRegexOr.Text = "または";
			this.mnRegexOr.TopLevel = false;

		}

		/// <summary>
		/// メニュー共通のクリックイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Menu_Click(object sender, EventArgs e)
		{
			// With no subscriber, a click is ignored instead of throwing on a null delegate.
			if(MenuClick != null)
			{
				// Passes the original sender on unchanged, so a subscriber can tell which item was
				// clicked and read its ShortCutKey.
				MenuClick(sender, e);
			}
		}
	}
}
