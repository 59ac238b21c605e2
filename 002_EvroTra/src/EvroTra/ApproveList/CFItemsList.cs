/*
 * Holds an array of CFItems with error fields, company and user names, and an item count.
 */
namespace EvroTra.approveList
{
	public class CFItemsList
	{
		public CFItems[] CFItemList;
		public long errorCode;
		public string errorDescription;	
		public string companyName;
		public string userName;
		public long numItems;
		
		public CFItemsList()
		{
			// The default constructor makes a one-element array holding a default item, so index 0
			// can be read at once.
			CFItemList = new CFItems[1];
			CFItemList[0] = new CFItems();
			errorCode=0;
			errorDescription="";
			companyName="";
			userName="";
			numItems=0;
		}

		public CFItemsList(long numCFItems)
		{
			// Here every slot starts null and numItems stays 0; a negative count throws
			// OverflowException.
			CFItemList = new CFItems[numCFItems];				
			errorCode=0;
			errorDescription="";
			companyName="";
			userName="";
			numItems=0;
		}
	}
}
