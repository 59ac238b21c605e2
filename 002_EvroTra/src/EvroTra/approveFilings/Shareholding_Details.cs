/*
 * Plain data classes forming a four-level tree for one filing: the filing holds headlines, each
 * headline holds categories, and each category holds records. Constructors set strings to empty
 * and arrays to zero-length, so a new tree can be walked without null checks.
 */
namespace EvroTra.approveFilings
{
	/// <summary>
	/// One shareholding pattern filing: its quarter, company and headlines, plus the result of
	/// the last operation.
	/// </summary>
	public class Shareholding_Details
	{
		public string quaterlyEnded;
		public string scripName;
		public Headline_Details[] headlineDetails;
		public long errorCode;
		public string errorDescription;

		public Shareholding_Details()
		{
			quaterlyEnded="";
			scripName="";
			headlineDetails = new Headline_Details[0];
			errorCode=0;
			errorDescription="";
		}
	}

	public class Headline_Details
	{
		public long headlineID;
		public string headlineName;
		public string headlineType;
		public bool isActive;
		public string dateAdded;
		public long headlineRank;
		public string headlineCode;
		public Category_Details[] categoryDetails;

		/// <summary>
		/// headlineID, headlineRank and isActive are not set here, so they stay 0 and false.
		/// </summary>
		public Headline_Details()
		{
			headlineName="";
			headlineType="";
			dateAdded="";
			headlineCode="";
			categoryDetails = new Category_Details[0];
		}
	}

	public class Category_Details
	{
		public string categoryID;
		public string CategoryName;
		public string categoryCode;
		public int categoryRank;
		public string categoryUnder;
		public bool isMandatory;
		public bool isHeading;
		public string Commnets;
		public Record_Details_SP[] recordDetails;

		public Category_Details()
		{
			categoryID="";
			CategoryName="";
			categoryCode="";
			categoryUnder="";
			Commnets="";
			recordDetails = new Record_Details_SP[0];
		}
	}

	public class Record_Details_SP
	{
		public int recordID;
		public string recordName;
		public int recordCount;
		public int recordUnder;
		public string dateAdded;
		public string Comments;
		public bool isSerialNo;
		public bool isCategoryRecord;
		public int recordRank;
		public bool isString;
		/// <summary>
		/// Every value is kept as text whatever its kind, and isString and isNull are separate
		/// flags beside it.
		/// </summary>
		public string recordValue;
		public bool isNull;

		/// <summary>
		/// Only the strings are set here; the int IDs, counts and ranks start at 0 and every flag
		/// at false.
		/// </summary>
		public Record_Details_SP()
		{
			recordName="";
			dateAdded="";
			Comments="";
			recordValue="";
		}
	}
}
