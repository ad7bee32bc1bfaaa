// Stand-in for the item types of the GameAnalytics SDK's submit queue (GA_Submit).
namespace GA_Submit
{
	public enum CategoryType { GA_Event, GA_Log }

	public class Item
	{
		public CategoryType Type;
		public float AddTime;
	}
}
