/*
 * Plain data for one store entry; CompareTo orders entries ascending by sort, where unset entries
 * keep 99 and equal sort values compare as 0.
 */
using System;
using Client.UI.UICommon;

namespace Client.UI
{
	public class DlgStoreItem : IComparable<DlgStoreItem>
	{
		public string id;
		public int type;
		public int Commoditycounter;
		public string icon = "";
		public string model = "";
		public int btnstate = (int)StoreBtnState.Purchase;
		public int sort = 99;
		public int usetype = 1;
		public int useamount = 0;

		public int CompareTo (DlgStoreItem other){
			if (this.sort > other.sort)
				return 1;
			else if (this.sort == other.sort)
				return 0;
			else
				return -1;
		}
	}
}
