/*
 * Holds one director's ID, name, designation text and designation ID, DIN, category and email,
 * plus error fields.
 */
namespace EvroTra.approveList
{
	public class Director_Details
	{
		public long directorID;
		public string directorName;
		public string directorDesignation;
		public string DIN;
		public string directorCategory;
		public string directorEmail;
        public long designationID;
		public long errorCode;
		public string errorDescription;

		/// <summary>
		/// Every string starts empty and every number at 0, so no field is null after construction.
		/// </summary>
		public Director_Details()
		{
			directorID=0;
			directorName="";
			directorDesignation="";	
			directorCategory="";
			DIN="";
			directorEmail="";	
			designationID=0;
			errorCode=0;
			errorDescription="";
		}
	}
}
