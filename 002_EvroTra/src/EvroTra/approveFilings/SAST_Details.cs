/*
 * Plain data holders with public fields and no behaviour of their own: a single string value,
 * value-plus-ID pairs, a record descriptor, and a login result that carries error fields. Only the
 * record and login classes have constructors that set starting values.
 */
using System;
using System.Web;
using System.Data.SqlClient;

namespace EvroTra.approveFilings
{
    public class SimpleValue_SAST
    {
        public string recvalue;
    }

    public class ComplexValueTWSE_SAST
    {
        public string recvalue;
        public Int64 recID;
        public Int64 entityID;
    }

    public class ComplexValueTWOSE_SAST
    {
        public string recvalue;
        public Int64 recID;
    }

    public class Record_Details_SAST
    {
        public Int64 recID;
        public string recName;
        public Int64 recCount;
        public Int64 recUnder;
        public bool isActive;
        public bool isHeading;
        public string recLabel;
        public Int64 recRank;
        public bool isManadatory;
        public string recType;

        /// <summary>
        /// recCount, recRank and recLabel are not set here, so they start as zero, zero and null,
        /// and every bool flag starts false.
        /// </summary>
        public Record_Details_SAST()
        {
            recID = 0;
            recName = "";
            recUnder = 0;
            recType = "";
        }
    }

    public class Login_Details_SAST
    {
        public string loginID;
        public long scripID;
        public string password;
        public long errorCode;
        public string errorDescription;

        /// <summary>
        /// Every field starts at zero or an empty string rather than null.
        /// </summary>
        public Login_Details_SAST()
        {
            this.loginID = "";
            this.scripID = 0;
            this.password = "";
            this.errorCode = 0;
            this.errorDescription = "";
        }
    }
}
