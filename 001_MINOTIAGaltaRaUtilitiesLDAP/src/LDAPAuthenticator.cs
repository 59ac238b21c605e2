/*
 * Authenticates a user against an LDAP server in two steps. First, a search from the server root
 * finds the user's entry by cn. Then a new entry is bound at that distinguished name with the
 * supplied password over SSL. Every failure, whether thrown or not, becomes a failure result with
 * a message instead of an exception.
 */
using System;
using System.DirectoryServices;
using System.Text;
namespace MINOTIA.GaltaRa.Utilities.LDAP
{
    public sealed class LDAPAuthenticator
    {
        public static LDAPResult Authenticate(string LDAPServer, int LDAPServerPort, string username, string password)
        {
            string LDAPUri = "LDAP://" + LDAPServer + ":" + LDAPServerPort;
            string _userPath = string.Empty;
            // A null or empty password is rejected before any directory call, with the same
            // message as an unknown user.
            if (password == null || password.Length == 0)
            {
                return new LDAPResultFailure("Logon failure: unknown user name or bad password ");
            }
            try
            {
                _userPath = GetLDAPPath(LDAPUri, username);
            }
            catch (Exception ex)
            {
                return new LDAPResultFailure(ex.Message);
            }
            if (_userPath == null || _userPath.Length == 0)
            {
                return new LDAPResultFailure("Logon failure: unknown user name or bad password ");
            }
            else
            {
                DirectoryEntry _entry = null;

                try
                {
                    _entry = new DirectoryEntry(LDAPUri + "/" + _userPath, _userPath, password, AuthenticationTypes.SecureSocketsLayer);
                    // A wrong password or unknown name throws here and ends in the catch below.
                    int dummyVariable = _entry.Properties.PropertyNames.Count;//this is a call to force up ldap auth call

                    return new LDAPResultSuccess(_entry, username);
                }
                catch (Exception ex)
                {
                    // The entry is closed only on failure; on success it is passed, open, to the
                    // result.
                    if (_entry != null) _entry.Close();
                    return new LDAPResultFailure(ex.Message);
                }
            }
        }

        /// <summary>
        /// Private constructor, since the class exposes only static members.
        /// </summary>
        private LDAPAuthenticator()
        {
        }

        private static string GetLDAPPath(string server, string username)
        {
            string _userPath = string.Empty;
            // The root entry is always closed in the finally block, whether the search finds a
            // match, finds nothing or throws.
            DirectoryEntry _rootEntry = new DirectoryEntry(server);//binding to the root
            try
            {
                DirectorySearcher search = new DirectorySearcher(_rootEntry);
                search.ReferralChasing = ReferralChasingOption.All;
                // The username is escaped so that special characters in it cannot change the
                // structure of the filter.
                search.Filter = "(cn=" + EscapeFilterValue(username) + ")";

                using (SearchResultCollection results = search.FindAll())
                {
                    // No match returns null, which Authenticate reports as an unknown user.
                    if (results == null || results.Count == 0) { return null; }

                    _userPath = results[0].Path;
                    _userPath = _userPath.Substring(_userPath.IndexOf("cn=", StringComparison.OrdinalIgnoreCase));
                }
            }
            finally { _rootEntry.Close(); }

            return _userPath;
        }

        /// <summary>
        /// Replaces each filter special character with a backslash and its two-digit hex code, so
        /// "a*b" becomes "a\2ab". Null becomes empty, which gives the filter "(cn=)".
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            StringBuilder escaped = new StringBuilder(value.Length);
            foreach (char ch in value)
            {
                switch (ch)
                {
                    case '\\': escaped.Append("\\5c"); break;
                    case '*': escaped.Append("\\2a"); break;
                    case '(': escaped.Append("\\28"); break;
                    case ')': escaped.Append("\\29"); break;
                    case '\0': escaped.Append("\\00"); break;
                    default: escaped.Append(ch); break;
                }
            }
            return escaped.ToString();
        }
    }
}
