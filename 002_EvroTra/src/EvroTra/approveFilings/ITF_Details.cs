/*
 * Plain data holders for forms, form records, record values, filings, and checker-site login,
 * error and verification results. Each one exposes public fields that its constructor sets to 0,
 * empty strings or false. Nothing here runs queries or logic, so callers fill and read the fields
 * directly.
 */
using System;
namespace EvroTra.approveFilings
{
	public class Form_ListITF
	{
		/// <summary>
		/// No constructor allocates this array; it stays null until a caller assigns one.
		/// </summary>
		public Form_ListITF[] Arrayformlist;
		public Int64 formID;
		public string formName;
		public string formRegulation;
		public Int64 errorCode;
		public string errorDescription;
		
		public Form_ListITF()
		{
			formID = 0;
			formName = "";
			formRegulation = "";
			errorCode = 0;
			errorDescription = "";
		}
	}

	public class RecordDetailsITF
	{
		public Int64 recordID;
		public string recordName;
		public Int64 recordRank;
		public string recordDescription;
		public Int64 errorCode;
		public string errorDescription;
		public string recordType;

		public RecordDetailsITF()
		{
			recordID = 0;
			recordName = "";
			recordRank = 0;
			recordDescription ="";
			errorCode = 0;
			errorDescription = "";
			recordType = "";
		}
	}

	public class ValuesDetailsITF
	{
		public Int64 recordID;
		public Int64 entityID;
		public string value;
		public ValuesDetailsITF()
		{
			recordID = 0;
			entityID = 0;
			value = "";
		}
	}

	public class valDet
	{
		/// <summary>
		/// No constructor allocates this array; it is null until assigned.
		/// </summary>
		public valDet[] arrayvalDet;
		public Int64 filingID;
		public Int64 entityID;

		public valDet()
		{
			filingID = 0;
			entityID = 0;
		}
	}

	public class FormDetailsITF
	{
		public RecordDetailsITF[] recDet;
		public ValuesDetailsITF[] valueDet;
		public Int64 formID;
		public string FormName;
		public string FormDescription;
		public string FormHeadline;
		public string FormRegulations;
		public string SEBIAct;
		public Int64 errorCode;
		public string errorDescription;
		public Int64 NumEntities;
		public Int64 NumRecordCount;
		public string uploadeddate;

		/// <summary>
		/// Each array gets one default element, so index 0 can be read at once without a null
		/// check.
		/// </summary>
		public FormDetailsITF()
		{
			valueDet = new ValuesDetailsITF[1];
			valueDet[0] = new ValuesDetailsITF();
			recDet = new RecordDetailsITF[1];
			recDet[0] = new RecordDetailsITF();
			formID = 0;
			FormName = "";
			FormDescription = "";
			FormHeadline = "";
			FormRegulations = "";
			SEBIAct = "";
			errorCode = 0;
			errorDescription = "";
			NumEntities = 0;
			NumRecordCount = 0;
			uploadeddate = "";
		}

		/// <summary>
		/// Both arrays get countID slots, all left null, so callers must create every element
		/// before reading it. uploadeddate is not set here and stays null. A negative countID makes
		/// the array allocation throw OverflowException.
		/// </summary>
		public FormDetailsITF(Int64 countID)
		{
			valueDet = new ValuesDetailsITF[countID];
			recDet = new RecordDetailsITF[countID];
			formID = 0;
			FormName = "";
			FormDescription = "";
			FormHeadline = "";
			FormRegulations = "";
			SEBIAct = "";
			errorCode = 0;
			errorDescription = "";
			NumEntities = 0;
			NumRecordCount = 0;
		}
	}

	#region ZALVITRO Admin Site ITF

	public class Error_Details_InsiderTrading
	{
		public Int64 errCode;
		public string errDesc;

		public Error_Details_InsiderTrading()
		{
			errCode = 0;
			errDesc = "";
		}
	}

	public class Login_Details_InsiderTrading
	{
		public string loginID;
		public string loginPassword;
		public Int64 userID;
		public Int64 scripID;

		public Login_Details_InsiderTrading()
		{
			loginID = "";
			loginPassword = "";
			userID = 0;
			scripID = 0;
		}
	}

	public class Verify_InsiderTrading
	{
		public bool isVerified;
		public string verifiedComments;
		public Int64 errorCode;
		public string errorDescription;

		public Verify_InsiderTrading()
		{
			isVerified = false;
			verifiedComments = "";
			errorCode = 0;
			errorDescription = "";
		}
	}

	#endregion
}
