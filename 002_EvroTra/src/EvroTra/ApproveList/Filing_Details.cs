namespace EvroTra.ApproveList
{
	/// <summary>
	/// One financial results filing: its company, place, notes, result records and segment
	/// records, plus the result of the last operation.
	/// </summary>
	public class Filing_Details
	{
		public long filingID;
		public bool reGroup;
		public string dateOfFiling;
		public string for1;
		public string place;
		public string designation;
		public EvroTra.approveFilings.Company_Details_SAST cmpDet;
		public string notes;
		public string seg_notes;
		public Record_Details[] recDet;
		public Record_Details[] segDet;
		public long errorCode;
		public string errorDescription;

		public Filing_Details()
		{
			dateOfFiling="";
			for1="";
			place="";
			designation="";
			cmpDet = new EvroTra.approveFilings.Company_Details_SAST();
			notes="";
			seg_notes="";
			recDet = new Record_Details[0];
			segDet = new Record_Details[0];
			errorDescription="";
		}
	}

	/// <summary>
	/// One result or segment record: its period, type, status, units, currency and entities.
	/// </summary>
	public class Record_Details
	{
		public long recID;
		public long recordResultID;
		public long periodAsOn;
		public string dateFrom;
		public string dateTo;
		public long currencyID;
		public long unitsID;
		public long resultStatusID;
		public string comments;
		public long recRank;
		public string record_result_type;
		public string resultStatus;
		public string units;
		public string currdesc;
		public Entity_Details[] entyDet;
		public long errorCode;
		public string errorDescription;

		public Record_Details()
		{
			dateFrom="";
			dateTo="";
			comments="";
			record_result_type="";
			resultStatus="";
			units="";
			currdesc="";
			entyDet = new Entity_Details[0];
			errorDescription="";
		}
	}

	/// <summary>
	/// One entity value of a record. isNull is set when the filing holds no value for it.
	/// </summary>
	public class Entity_Details
	{
		public long entityID;
		public string entityName;
		public string XBRLtag;
		public long entityRank;
		public string entityComments;
		public double entityValue;
		public string entityValueComments;
		public bool isNull;
		public long errorCode;
		public string errorDescription;

		public Entity_Details()
		{
			entityName="";
			XBRLtag="";
			entityComments="";
			entityValueComments="";
			errorDescription="";
		}
	}
}
