using System;
using System.Collections;
using System.Collections.Specialized;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// 移動履歴を保持するクラス。
	/// </summary>
	public class MoveHistoryHolder
	{
		/// <summary>
		/// リストの最大件数。
		/// </summary>
		private const int MAX_COUNT = 20;

		/// <summary>
		/// 移動履歴を保持。
		/// ｛移動履歴の表示フォルダ、配列の移動履歴｝
		/// </summary>
		private HybridDictionary _dictHistory;

		/// <summary>
		/// 移動先の場所を保持。
		/// ｛履歴リストの表示フォルダ、履歴リストでの現在の場所｝
		/// </summary>
		private HybridDictionary _dictPosition;

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		public MoveHistoryHolder()
		{
			_dictHistory = new HybridDictionary();
			_dictPosition = new HybridDictionary();
		}

		/// <summary>
		/// 移動履歴を追加する。
		/// </summary>
		/// <param name="form">対象とする移動履歴</param>
		public void AddHistory(ListViewForm form, string path)
		{
			// Only this method locks; Remove, the Get methods and SetMoveHistory read and write
			// the dictionaries without the lock.
			lock(_dictHistory.SyncRoot)
			{
				// 移動履歴に登録されていない場合、オブジェクトを登録しに行く
				if (_dictHistory.Contains(form) == false)
				{
					_dictHistory[form] = new ArrayList();
					_dictPosition[form] = 0;
				}

				// HashのValueをそのフォーム用の移動履歴へ
				ArrayList histories = (ArrayList)_dictHistory[form];

				// 最大件を超えた場合、先頭の履歴を削除
				if (histories.Count >= MAX_COUNT)
				{
					// The oldest entry is dropped before inserting, and the stored position is
					// shifted down so it keeps pointing at the same entry.
					histories.RemoveAt(0);
					_dictPosition[form] = (int)_dictPosition[form] - 1;
				}

				// メンバに配列のインデックスを保持させる。
				int index = (int)_dictPosition[form];

				if (histories.Count > 0)
				{
					// 現在表示している場所が最後を指していなかった場合
					if (index <= (MAX_COUNT -2))
					{
						// 新しい移動先を挿入する
						index++;
						histories.Insert(index , new MoveHistory(path, index));
					}
					else
					{
						// 末尾へ挿入する
						histories.Add(new MoveHistory(path, index));					
					}
				}
				else
				{
					// 新しい移動先を挿入する
					histories.Add(new MoveHistory(path, index));			
				}

				_dictPosition[form] = index;
			}
		}

		/// <summary>
		/// 履歴が削除された場合、
		/// ハッシュテーブルから対象の要素を削除します。
		/// </summary>
		/// <param name="form">対象とする移動履歴</param>
		public void Remove(ListViewForm form)
		{
			if (_dictHistory.Contains(form))
			{
				_dictHistory.Remove(form);
			}
			if (_dictPosition.Contains(form))
			{
				_dictPosition.Remove(form);
			}
		}

		/// <summary>
		/// 現在の場所より、前の履歴を取得する
		/// </summary>
		/// <param name="form">対象とする移動履歴</param>
		/// <returns></returns>
		public MoveHistory[] GetPrevHistories(ListViewForm form)
		{
			// The cast throws for a form never passed to AddHistory or already removed.
			int position = (int)_dictPosition[form];

			// 移動した事がない場合
			if(position == 0)
			{
				return null;
			}

			// ハッシュの引き出しから履歴をとる
			ArrayList histories = (ArrayList)_dictHistory[form];
			// Entries 0 to position - 1; for position 3 this returns three items with Index 0, 1,
			// 2.
			MoveHistory[] ret = new MoveHistory[position];

			// 指定した位置以前を配列にコピー
			histories.CopyTo(0, ret, 0, position);

			// 配列の位置に併せてインデックスをつけ直す
			for(int i = 0; i < ret.Length; i++)
			{
				ret[i].Index = i;
			}
			return ret;
		}

		/// <summary>
		/// 現在の場所より、次の履歴を取得する
		/// </summary>
		/// <param name="form">対象とする移動履歴</param>
		/// <returns></returns>
		public MoveHistory[] GetNextHistories(ListViewForm form)
		{
			int position = (int)_dictPosition[form];

			// 移動した事の無い場合は新たな移動先のパスより前は無いはず
			ArrayList histories = (ArrayList)_dictHistory[form];

			if(position == histories.Count -1)
			{
				return null;
			}

			// ハッシュの引き出しから履歴をとる
			int retLength = histories.Count - 1 - position;
			MoveHistory[] ret = new MoveHistory[retLength];

			// 指定した位置以降を配列にコピー
			histories.CopyTo(position + 1, ret, 0, retLength);

			// 配列の位置に併せてインデックスをつけ直す
			for(int i = 0; i < ret.Length; i++)
			{
				ret[i].Index = position + 1 + i;
			}
			return ret;

		}

		/// <summary>
		/// 対象の移動履歴と、配列の番号で移動する。
		/// </summary>
		/// <param name="form">対象とする移動履歴</param>
		/// <param name="index">配列での位置</param>
		public void SetMoveHistory(ListViewForm form, int index)
		{
			// The index is not range-checked; the Get methods assume it lies within 0 to Count -
			// 1.
			_dictPosition[form] = index;
		}
	}
}
