/*
 * Sorts Item values so GA_Event items come before all others, and within each group items with a
 * later AddTime come first.
 */
using System;
using System.Collections.Generic;

namespace GA_Submit
{
	class ItemComparer : IComparer<Item> {


		#region IComparer<Item> Members

		public int Compare(Item item1, Item item2)
		{
			if (item1.Type != CategoryType.GA_Event && item2.Type == CategoryType.GA_Event)
				return 1;
			if (item2.Type != CategoryType.GA_Event && item1.Type == CategoryType.GA_Event)
				return -1;
			float t1 = item1.AddTime;
			float t2 = item2.AddTime;
			// The order is descending: AddTime 5 against 3 returns -1, so the item with 5 sorts
			// first.
			if (t1 < t2)
				return 1;
			if (t1 == t2)
				return 0;
			return -1;
		}

		#endregion
	}
}
