/*
 * Turns parsed X.509 certificate extensions from the SBX509Ext types into readable text, with one
 * static renderer per extension kind. Renderers build their text through AddSt. Byte values go
 * through BuildHexString and OIDs through OIDToStr. General names are collected by AddValue into a
 * Hashtable keyed by a label such as "DNS Name", so names of one type merge into a comma list.
 * GetHashTableText then writes that table as key=value lines. No fields are kept; every Hashtable
 * is passed in or created inside the call.
 */
namespace CertificateValidation
{
    using System;

    public class ExtensionEncoder
    {
        /// <summary>
        /// Joins St and AddSt with Separator. If St is empty the result is AddSt, and if
        /// string.Compare finds the two equal the result is St. Only the whole St is compared:
        /// ("a", "b", ", ") gives "a, b", ("a", "a", ", ") gives "a", and ("a, b", "b", ", ") gives
        /// "a, b, b".
        /// </summary>
        public static string AddSt(string St, string AddSt, string Separator)
        {
            string result = "";
            if (St != "")
            {
                int i = string.Compare(St, AddSt);
                if (i != 0)
                { // not equal
                    result = St + Separator + AddSt;
                }
                else
                { // equal strings
                    result = St;
                }
            }
            else
            {
                result = AddSt;
            }
            // Checked after the join, so it overrides it: appending an empty or null piece returns
            // St with no trailing separator.
            if (AddSt == "" || AddSt == null)
            {
                result = St;
            }
            // Reached when St was null and AddSt empty or null, so callers get "" instead of null.
            if (result == null)
            {
                result = "";
            }
            // Text from GetHashTableText ends in CRLF, so a CRLF separator leaves a blank line:
            // "DNS Name=x\r\n" + "\r\n" + "Minimum=0" becomes "DNS Name=x\r\nMinimum=0". It is one
            // pass, so three CRLFs in a row shrink to two.
            result = result.Replace("\r\n\r\n", "\r\n");
            return result;
        }

        /// <summary>
        /// Writes each byte as lowercase hex without zero padding, each followed by a space, so
        /// {0x0A, 0xFF} gives "a ff " with a trailing space. Null and an empty array both give "".
        /// </summary>
        public static string BuildHexString(byte[] St)
        {
            if (St == null)
            {
                return "";
            }
            else
            {
                string res = "";
                for (int i = 0; i <= St.Length - 1; i++)
                {
                    res = res + St[i].ToString("x") + " ";
                }
                return res;
            }
        }

        /// <summary>
        /// Pairs get_OIDs(i) with get_Values(i) by index and writes each pair as "OID=hex bytes",
        /// joined with ", ". An empty RDN yields "".
        /// </summary>
        public static string GetRDNValue(SBRDN.TElRelativeDistinguishedName Value)
        {
            string res = "";
            for (int i = 0; i <= Value.Count - 1; i++)
            {
                res = AddSt(res, SBUtils.__Global.OIDToStr(Value.get_OIDs(i)) + '=' + BuildHexString(Value.get_Values(i)), ", ");
            }
            return res;
        }

        /// <summary>
        /// Writes one "key=value" line per entry, each ending in CRLF. Lines follow Hashtable
        /// enumeration order, which is not the order in which keys were added.
        /// </summary>
        public static string GetHashTableText(System.Collections.Hashtable Hash)
        {
            string res = "";
            foreach (object i in Hash.Keys)
            {
                if (i != null)
                {
                    res = res + i + "=" + Hash[i] + "\r\n";
                }
            }
            return res;
        }

        /// <summary>
        /// Appends Value to the comma list stored under Key, creating the entry when it is absent;
        /// a null or empty Value changes nothing. If "DNS Name" holds "a.com", adding "b.com"
        /// stores "a.com,b.com".
        /// </summary>
        public static void AddValue(System.Collections.Hashtable Hash, string Key, string Value)
        {
            if (Value == null)
            {
                return;
            }
            if (Value.Length == 0)
            {
                return;
            }
            string aVal = "";
            try
            {
                // For a missing key the indexer returns null and ToString throws; the catch turns
                // this into an empty starting value.
                aVal = Hash[Key].ToString();
            }
            catch (Exception)
            {
                aVal = "";
            }
            if (aVal.Length == 0)
            {
                aVal = Value;
            }
            else
            {
                aVal = aVal + "," + Value;
            }
            Hash[Key] = aVal;
        }

        /// <summary>
        /// Adds Name to Target under a label chosen by its NameType, then returns the text of the
        /// whole table. The result therefore also lists every name added earlier through the same
        /// Target. A type that matches no branch adds nothing.
        /// </summary>
        public static string GetGeneralName(System.Collections.Hashtable Target, SBX509Ext.TElGeneralName Name, string StartTag)
        {
            if (Name.NameType == SBX509Ext.TSBGeneralName.gnRFC822Name)
            {
                AddValue(Target, "RFC822 Name", Name.RFC822Name);
            }
            else if (Name.NameType == SBX509Ext.TSBGeneralName.gnDNSName)
            {
                AddValue(Target, "DNS Name", Name.DNSName);
            }
            else if (Name.NameType == SBX509Ext.TSBGeneralName.gnDirectoryName)
            {
                AddValue(Target, "Directory Name", GetRDNValue(Name.DirectoryName));
            }
            else if (Name.NameType == SBX509Ext.TSBGeneralName.gnEdiPartyName)
            {
                AddValue(Target, "Edi Party Name.Name Assigner", Name.EdiPartyName.NameAssigner);
                AddValue(Target, "Edi Party Name.Party Name", Name.EdiPartyName.PartyName);
            }
            else if (Name.NameType == SBX509Ext.TSBGeneralName.gnUniformResourceIdentifier)
            {
                AddValue(Target, "URI", Name.UniformResourceIdentifier);
            }
            else if (Name.NameType == SBX509Ext.TSBGeneralName.gnIPAddress)
            {
                AddValue(Target, "IP Address", Name.IpAddress);
            }
            else if (Name.NameType == SBX509Ext.TSBGeneralName.gnRegisteredID)
            {
                AddValue(Target, "Registered ID", BuildHexString(Name.RegisteredID));
            }
            else if (Name.NameType == SBX509Ext.TSBGeneralName.gnOtherName)
            {
                // Uses the same "OID=hex bytes" form that GetRDNValue writes for each pair.
                AddValue(Target, "Other Name", SBUtils.__Global.OIDToStr(Name.OtherName.OID) + '=' + BuildHexString(Name.OtherName.Value));
            }
            else if (Name.NameType == SBX509Ext.TSBGeneralName.gnUnknown)
            {
                AddValue(Target, "Unknown", "Unknown");
            }
            return GetHashTableText(Target);
        }

        /// <summary>
        /// All names share table h, and each GetGeneralName call returns the whole table, so the
        /// value left after the last pass covers every name. DNS names "a" and "b" end as one line,
        /// "DNS Name=a,b"; an empty collection returns "".
        /// </summary>
        public static string GetGeneralNames(SBX509Ext.TElGeneralNames Names, string StartTag)
        {
            System.Collections.Hashtable h = new System.Collections.Hashtable();
            string res = "";
            for (int i = 0; i <= Names.Count - 1; i++)
            {
                res = GetGeneralName(h, Names.get_Names(i), StartTag);
            }
            return res;
        }

        /// <summary>
        /// Uses a fresh table per subtree, so its base name never merges with names from other
        /// subtrees. Minimum and Maximum are always written.
        /// </summary>
        public static string GetNameConstraint(SBX509Ext.TElNameConstraint C, string StartTag)
        {
            System.Collections.Hashtable h = new System.Collections.Hashtable();
            string res = GetGeneralName(h, C.Base, StartTag);
            res = AddSt(res, "Minimum=" + C.Minimum.ToString(), "\r\n");
            res = AddSt(res, "Maximum=" + C.Maximum.ToString(), "\r\n");
            return res;
        }

        public static string GetAuthorityInformationAccess(SBX509Ext.TElAuthorityInformationAccessExtension Ext)
        {
            string ae = "";
            string g = "";
            System.Collections.Hashtable h = new System.Collections.Hashtable();
            // With no access descriptions the loop does nothing, and the result is just "Access
            // Method=".
            for (int i = 0; i <= Ext.Count - 1; i++)
            {
                g = GetGeneralName(h, Ext.get_AccessDescriptions(i).AccessLocation, "Access Location.");
                // Method OIDs form one list joined with ", " and kept apart from the location
                // lines. If the list so far equals the next OID, AddSt keeps a single copy.
                ae = AddSt(ae, SBUtils.__Global.OIDToStr(Ext.get_AccessDescriptions(i).AccessMethod), ", ");
            }
            // g holds every location so far, one line per name type.
            return AddSt(g, "Access Method=" + ae, "\r\n");
        }

        /// <summary>
        /// Serial and key identifier are added only when non-null. An issuer collection with no
        /// names renders as "", which AddSt skips.
        /// </summary>
        public static string GetAuthorityKeyIdentifierValue(SBX509Ext.TElAuthorityKeyIdentifierExtension Ext)
        {
            string res = "";
            if (Ext.AuthorityCertSerial != null)
            {
                res = AddSt(res, "Authority Cert Serial=" + BuildHexString(Ext.AuthorityCertSerial), "\r\n");
            }
            if (Ext.KeyIdentifier != null)
            {
                res = AddSt(res, "Key Identifier=" + BuildHexString(Ext.KeyIdentifier), "\r\n");
            }
            res = AddSt(res, GetGeneralNames(Ext.AuthorityCertIssuer, "Authority Cert Issuer."), "\r\n");
            return res;
        }

        /// <summary>
        /// Only a CA subject produces text, including PathLenConstraint; a non-CA extension renders
        /// as "".
        /// </summary>
        public static string GetBasicConstraintValue(SBX509Ext.TElBasicConstraintsExtension Ext)
        {
            string res = null;
            if (Ext.CA)
            {
                res = "Subject Type=CA, Path length constraint=" + Ext.PathLenConstraint.ToString();
            }
            else
            {
                res = "";
            }
            return res;
        }

        /// <summary>
        /// Writes each policy as CRLF-separated lines. The CPS URI and the organization appear only
        /// when non-empty, and notice numbers only when there are any. The identifier and "Explicit
        /// Text=" are always written, the latter even with nothing after the equals sign.
        /// </summary>
        public static string GetCertificatePoliciesValue(SBX509Ext.TElCertificatePoliciesExtension Ext)
        {
            string s = "";
            for (int i = 0; i <= Ext.Count - 1; i++)
            {
                if (Ext.get_PolicyInformation(i).CPSURI != "")
                {
                    s = AddSt(s, "CPS URI=" + Ext.get_PolicyInformation(i).CPSURI, "\r\n");
                }
                s = AddSt(s, "Policy Identifier=" + BuildHexString(Ext.get_PolicyInformation(i).PolicyIdentifier), "\r\n");
                SBX509Ext.TElUserNotice N = Ext.get_PolicyInformation(i).UserNotice;
                if (N.Organization != "")
                {
                    s = AddSt(s, "Organization=" + N.Organization, "\r\n");
                }
                // Reset for each policy; numbers are written in hex and joined by spaces, so 1 and
                // 10 give "1 a".
                string s1 = "";
                for (int j = 0; j <= N.NoticeNumbersCount - 1; j++)
                {
                    s1 = AddSt(s1, N.get_NoticeNumbers(j).ToString("x"), " ");
                }
                if (s1 != "")
                {
                    s = AddSt(s, "Notice Numbers=" + s1, "\r\n");
                }
                s = AddSt(s, "Explicit Text=" + N.ExplicitText, "\r\n");
            }
            return s;
        }

        /// <summary>
        /// s1 collects every point in order: CRL issuer names, then point names, then a "Reason="
        /// line if any flag is set. Name texts are joined with an empty separator because each
        /// already ends in CRLF.
        /// </summary>
        public static string GetDistributionPointValue(SBX509Ext.TElCRLDistributionPointsExtension Ext)
        {
            string s = null;
            string s1 = "";
            for (int i = 0; i <= Ext.Count - 1; i++)
            {
                SBX509Ext.TElDistributionPoint P = Ext.get_DistributionPoints(i);
                s1 = AddSt(s1, GetGeneralNames(P.CRLIssuer, "CRL Issuer."), "");
                s1 = AddSt(s1, GetGeneralNames(P.Name, "Name."), "");
                s = "";
                // ArrayList.Contains compares with Equals, so it matches only elements that are
                // themselves short with this value. Flags 0x0002 and 0x0020 give "Reason=Key
                // Compromise, Cessation Of Operation".
                if (new System.Collections.ArrayList(P.ReasonFlags).Contains((short)0x0001))
                {
                    s = AddSt(s, "Unspecified", ", ");
                }
                if (new System.Collections.ArrayList(P.ReasonFlags).Contains((short)0x0002))
                {
                    s = AddSt(s, "Key Compromise", ", ");
                }
                if (new System.Collections.ArrayList(P.ReasonFlags).Contains((short)0x0004))
                {
                    s = AddSt(s, "CA Compromise", ", ");
                }
                if (new System.Collections.ArrayList(P.ReasonFlags).Contains((short)0x0008))
                {
                    s = AddSt(s, "Affiliation Changed", ", ");
                }
                if (new System.Collections.ArrayList(P.ReasonFlags).Contains((short)0x0010))
                {
                    s = AddSt(s, "Superseded", ", ");
                }
                if (new System.Collections.ArrayList(P.ReasonFlags).Contains((short)0x0020))
                {
                    s = AddSt(s, "Cessation Of Operation", ", ");
                }
                if (new System.Collections.ArrayList(P.ReasonFlags).Contains((short)0x0040))
                {
                    s = AddSt(s, "Certificate Hold", ", ");
                }
                if (new System.Collections.ArrayList(P.ReasonFlags).Contains((short)0x0080))
                {
                    s = AddSt(s, "Obsolete1", ", ");
                }
                if (new System.Collections.ArrayList(P.ReasonFlags).Contains((short)0x0100))
                {
                    s = AddSt(s, "Remove From CRL", ", ");
                }
                if (new System.Collections.ArrayList(P.ReasonFlags).Contains((short)0x0200))
                {
                    s = AddSt(s, "Privilege Withdrawn", ", ");
                }
                if (new System.Collections.ArrayList(P.ReasonFlags).Contains((short)0x0400))
                {
                    s = AddSt(s, "AA Compromise", ", ");
                }
                if (s != "")
                {
                    s1 = AddSt(s1, "Reason=" + s, "\r\n");
                }
            }
            return s1;
        }

        /// <summary>
        /// Names the set purposes in a fixed order, then always adds "Custom Usage : N" and each
        /// custom usage in hex, all joined with ", ". Server authentication alone gives "Server
        /// authentication, Custom Usage : 0".
        /// </summary>
        public static string GetExtendedKeyUsageValue(SBX509Ext.TElExtendedKeyUsageExtension Ext)
        {
            string res = "";
            if (Ext.ServerAuthentication)
            {
                res = AddSt(res, "Server authentication", ", ");
            }
            if (Ext.ClientAuthentication)
            {
                res = AddSt(res, "Client authentication", ", ");
            }
            if (Ext.CodeSigning)
            {
                res = AddSt(res, "Code signing", ", ");
            }
            if (Ext.EmailProtection)
            {
                res = AddSt(res, "E-mail protection", ", ");
            }
            if (Ext.TimeStamping)
            {
                res = AddSt(res, "Time stamping", ", ");
            }
            res = AddSt(res, "Custom Usage : " + Ext.CustomUsageCount, ", ");
            for (int i = 0; i <= Ext.CustomUsageCount - 1; i++)
            {
                res = AddSt(res, BuildHexString(Ext.get_CustomUsages(i)), ", ");
            }
            return res;
        }

        /// <summary>
        /// Names each set key-usage flag in a fixed order joined with ", "; with none set the
        /// result is "".
        /// </summary>
        public static string GetKeyUsageValue(SBX509Ext.TElKeyUsageExtension Ext)
        {
            string res = "";
            if (Ext.DigitalSignature)
            {
                res = AddSt(res, "Digital signature", ", ");
            }
            if (Ext.NonRepudiation)
            {
                res = AddSt(res, "Non-repudation", ", ");
            }
            if (Ext.KeyEncipherment)
            {
                res = AddSt(res, "Key encipherment", ", ");
            }
            if (Ext.DataEncipherment)
            {
                res = AddSt(res, "Data encipherment", ", ");
            }
            if (Ext.KeyAgreement)
            {
                res = AddSt(res, "Key agreement", ", ");
            }
            if (Ext.KeyCertSign)
            {
                res = AddSt(res, "Certificate signing", ", ");
            }
            if (Ext.CRLSign)
            {
                res = AddSt(res, "CRL signing", ", ");
            }
            if (Ext.EncipherOnly)
            {
                res = AddSt(res, "Encipher only", ", ");
            }
            if (Ext.DecipherOnly)
            {
                res = AddSt(res, "Decipher only", ", ");
            }
            return res;
        }

        /// <summary>
        /// A header appears only when its count is above zero, so an extension with neither
        /// excluded nor permitted subtrees yields "". Each subtree block follows its header on
        /// separate lines.
        /// </summary>
        public static string GetNameConstraints(SBX509Ext.TElNameConstraintsExtension Ext)
        {
            string s1 = "";
            if (Ext.ExcludedCount > 0)
            {
                s1 = AddSt(s1, "Excluded : ", "\r\n");
                for (int i = 0; i <= Ext.ExcludedCount - 1; i++)
                {
                    s1 = AddSt(s1, GetNameConstraint(Ext.get_ExcludedSubtrees(i), ""), "\r\n");
                }
            }
            if (Ext.PermittedCount > 0)
            {
                s1 = AddSt(s1, "Permitted : ", "\r\n");
                for (int i = 0; i <= Ext.PermittedCount - 1; i++)
                {
                    s1 = AddSt(s1, GetNameConstraint(Ext.get_PermittedSubtrees(i), ""), "\r\n");
                }
            }
            return s1;
        }

        /// <summary>
        /// Renders every name in Content through one shared table, the same way
        /// GetSubjectAltNameValue does.
        /// </summary>
        public static string GetIssuerAlternativeNameValue(SBX509Ext.TElAlternativeNameExtension Ext)
        {
            return GetGeneralNames(Ext.Content, "");
        }

        /// <summary>
        /// Tests bits 1 through 64 of CertType and names each set bit in ascending order, joined
        /// with ", ". CertType 3 gives "SSL Client, SSL Server", and 0 gives "".
        /// </summary>
        public static string GetNetscapeCertType(SBX509Ext.TElNetscapeCertTypeExtension Ext)
        {
            int b = Ext.CertType;
            string s = "";
            if ((b & 1) != 0)
            {
                s = AddSt(s, "SSL Client", ", ");
            }
            if ((b & 2) != 0)
            {
                s = AddSt(s, "SSL Server", ", ");
            }
            if ((b & 4) != 0)
            {
                s = AddSt(s, "S/MIME", ", ");
            }
            if ((b & 8) != 0)
            {
                s = AddSt(s, "Object Signing", ", ");
            }
            if ((b & 16) != 0)
            {
                s = AddSt(s, "SSL CA", ", ");
            }
            if ((b & 32) != 0)
            {
                s = AddSt(s, "S/MIME CA", ", ");
            }
            if ((b & 64) != 0)
            {
                s = AddSt(s, "Object Signing CA", ", ");
            }
            return s;
        }

        /// <summary>
        /// Always two lines, written with each value's ToString.
        /// </summary>
        public static string GetPolicyConstraintsValue(SBX509Ext.TElPolicyConstraintsExtension Ext)
        {
            return "Require Explicit Policy=" + Ext.RequireExplicitPolicy.ToString() + "\r\nInhibit Policy Mapping=" + Ext.InhibitPolicyMapping.ToString();
        }

        public static string GetPoliciesMappingValue(SBX509Ext.TElPolicyMappingsExtension Ext)
        {
            string s1 = "";
            string s2 = "";
            for (int i = 0; i <= Ext.Count - 1; i++)
            {
                // Joined without AddSt, which would drop a repeat and break the pairing.
                s1 = s1 + (i > 0 ? ", " : "") + BuildHexString(Ext.get_Policies(i).IssuerDomainPolicy);
                s2 = s2 + (i > 0 ? ", " : "") + BuildHexString(Ext.get_Policies(i).SubjectDomainPolicy);
            }
            // Both lists hold one entry per mapping in the same order, so the n-th issuer policy
            // pairs with the n-th subject policy. Each hex value keeps its trailing space, as in
            // "1 2 , 3 4 ".
            return "Issuer Domain Policy=" + s1 + "\r\nSubject Domain Policy=" + s2;
        }

        public static string GetUsagePeriodValue(SBX509Ext.TElPrivateKeyUsagePeriodExtension Ext)
        {
            // Not after comes first, then Not before, each on its own line.
            return "Not after=" + Ext.NotAfter.ToString() + "\r\nNot before=" + Ext.NotBefore.ToString();
        }

        public static string GetSubjectAltNameValue(SBX509Ext.TElAlternativeNameExtension Ext)
        {
            return GetGeneralNames(Ext.Content, "");
        }
    }
}
