/*
 * Holds one filing's identifiers and scrip details, plus arrays of directors and items with their
 * counts. It also carries error fields, comments and the filing date as text.
 */
namespace EvroTra.approveList
{
	public class Company_Factsheet
	{
		public long fillingID;
		public long scripID;
		public string scripName;
		public string ISINNO;
		public long userId;
		public Director_Details[] listOfDirectors;
		public CFItems[] CFItemList;
		public long numberDirectors;
		public long numberItems;
		public long errorCode;
		public string errorDescription;
		public bool IsPreviousFactsheet;
		public string comments;
		public string fillingDate;

		public Company_Factsheet()
		{
			// Each array starts with one default element, so index 0 is usable without a null
			// check.
			listOfDirectors = new Director_Details[1];
			listOfDirectors[0]= new Director_Details();
			CFItemList = new CFItems[1];
			CFItemList[0] = new CFItems();
			fillingID=0;
			scripID=0;
			scripName="";
			ISINNO="";
			userId=0;
			numberDirectors=0;
			numberItems=0;
			errorCode=0;
			errorDescription="";
			IsPreviousFactsheet=false;
			comments="";
			fillingDate="";
		}

		/// <summary>
		/// The arrays get the requested lengths, but every slot is null. numberDirectors and
		/// numberItems stay 0 instead of taking the arguments, and a negative length throws
		/// OverflowException.
		/// </summary>
		public Company_Factsheet(long numDirectors, long numCFItems)
		{
			listOfDirectors = new Director_Details[numDirectors];
			CFItemList = new CFItems[numCFItems];				
			fillingID=0;
			scripID=0;
			scripName="";
			ISINNO="";
			userId=0;
			numberDirectors=0;
			numberItems=0;
			errorCode=0;
			errorDescription="";
			IsPreviousFactsheet=false;
			comments="";
			fillingDate="";
		}

	}
}
