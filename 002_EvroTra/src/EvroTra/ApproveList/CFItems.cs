/*
 * Plain data holder for one item: descriptive text, flags, ordering numbers, a value, and an error
 * code with its description.
 */
namespace EvroTra.approveList
{
	public class CFItems
	{
		public long ItemID;
		public string ItemName;
		public string ItemDescription;
		public bool IsActive;
		public bool IsMandatory;
		public bool IsEditable;
		public bool IsHeading;
		public long OrderDisplay;
		public long ItemUnder;
		public long NoOfItems;
		public bool IsDirector;
		public string ItemValue;
        public long errorCode;
		public string errorDescription;
	
		/// <summary>
		/// Sets every field to zero, empty or false, except IsActive, which starts true.
		/// </summary>
		public CFItems()
		{
			ItemID=0;
			ItemName="";
			ItemDescription="";
			IsActive=true;
			IsMandatory=false;
			IsEditable=false;
			IsHeading=false;
			OrderDisplay=0;
			ItemUnder=0;
			NoOfItems=0;
			IsDirector=false;
			ItemValue="";
            errorCode=0;
			errorDescription="";
		}
	}
}
