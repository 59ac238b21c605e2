// Stand-in for the parts of SecureBlackbox the site names: the licence call, OID text, the
// relative distinguished name and the X.509 extension classes that CertificateValidation reads.
// The licence key is kept as given; nothing here validates it or reports any key as valid.
namespace SBUtils
{
    using System.Text;

    public class __Global
    {
        private static string licenseKey;

        public static void SetLicenseKey(string key)
        {
            licenseKey = key;
        }

        /// <summary>The dotted text of an OID from its DER content bytes: 2A 86 48 gives "1.2.840".</summary>
        public static string OIDToStr(byte[] oid)
        {
            if (oid == null || oid.Length == 0) return "";
            StringBuilder res = new StringBuilder();
            res.Append(oid[0] / 40).Append('.').Append(oid[0] % 40);
            ulong value = 0;
            for (int i = 1; i < oid.Length; i++)
            {
                value = (value << 7) | (ulong)(oid[i] & 0x7F);
                if ((oid[i] & 0x80) == 0)
                {
                    res.Append('.').Append(value);
                    value = 0;
                }
            }
            return res.ToString();
        }
    }
}

namespace SBX509
{
    /// <summary>The namespace the registerDC pages name; they use nothing from it.</summary>
    internal class NamespaceMarker { }
}

namespace SBPKI
{
    /// <summary>The namespace the registerDC pages name; they use nothing from it.</summary>
    internal class NamespaceMarker { }
}

namespace SBRDN
{
    using System.Collections.Generic;

    public class TElRelativeDistinguishedName
    {
        private readonly List<byte[]> oids = new List<byte[]>();
        private readonly List<byte[]> values = new List<byte[]>();

        public int Count { get { return oids.Count; } }
        public byte[] get_OIDs(int index) { return oids[index]; }
        public byte[] get_Values(int index) { return values[index]; }

        public void Add(byte[] oid, byte[] value)
        {
            oids.Add(oid);
            values.Add(value);
        }
    }
}

namespace SBX509Ext
{
    using System;
    using System.Collections.Generic;
    using SBRDN;

    public enum TSBGeneralName
    {
        gnRFC822Name, gnDNSName, gnDirectoryName, gnEdiPartyName, gnUniformResourceIdentifier,
        gnIPAddress, gnRegisteredID, gnOtherName, gnUnknown
    }

    public class TElEDIPartyName
    {
        public string NameAssigner { get; set; }
        public string PartyName { get; set; }
    }

    public class TElOtherName
    {
        public byte[] OID { get; set; }
        public byte[] Value { get; set; }
    }

    public class TElGeneralName
    {
        public TSBGeneralName NameType { get; set; }
        public string RFC822Name { get; set; }
        public string DNSName { get; set; }
        public TElRelativeDistinguishedName DirectoryName { get; set; } = new TElRelativeDistinguishedName();
        public TElEDIPartyName EdiPartyName { get; set; } = new TElEDIPartyName();
        public string UniformResourceIdentifier { get; set; }
        public string IpAddress { get; set; }
        public byte[] RegisteredID { get; set; }
        public TElOtherName OtherName { get; set; } = new TElOtherName();
    }

    /// <summary>A list read through Count and an indexed getter, as the extension classes are.</summary>
    public class TElList<T>
    {
        protected readonly List<T> items = new List<T>();
        public int Count { get { return items.Count; } }
        public void Add(T item) { items.Add(item); }
    }

    public class TElGeneralNames : TElList<TElGeneralName>
    {
        public TElGeneralName get_Names(int index) { return items[index]; }
    }

    public class TElNameConstraint
    {
        public TElGeneralName Base { get; set; } = new TElGeneralName();
        public int Minimum { get; set; }
        public int Maximum { get; set; }
    }

    public class TElNameConstraintsExtension
    {
        public List<TElNameConstraint> Excluded = new List<TElNameConstraint>();
        public List<TElNameConstraint> Permitted = new List<TElNameConstraint>();
        public int ExcludedCount { get { return Excluded.Count; } }
        public int PermittedCount { get { return Permitted.Count; } }
        public TElNameConstraint get_ExcludedSubtrees(int index) { return Excluded[index]; }
        public TElNameConstraint get_PermittedSubtrees(int index) { return Permitted[index]; }
    }

    public class TElAccessDescription
    {
        public TElGeneralName AccessLocation { get; set; } = new TElGeneralName();
        public byte[] AccessMethod { get; set; }
    }

    public class TElAuthorityInformationAccessExtension : TElList<TElAccessDescription>
    {
        public TElAccessDescription get_AccessDescriptions(int index) { return items[index]; }
    }

    public class TElAuthorityKeyIdentifierExtension
    {
        public byte[] AuthorityCertSerial { get; set; }
        public byte[] KeyIdentifier { get; set; }
        public TElGeneralNames AuthorityCertIssuer { get; set; } = new TElGeneralNames();
    }

    public class TElBasicConstraintsExtension
    {
        public bool CA { get; set; }
        public int PathLenConstraint { get; set; }
    }

    public class TElUserNotice
    {
        public List<int> NoticeNumbers = new List<int>();
        public string Organization { get; set; } = "";
        public string ExplicitText { get; set; } = "";
        public int NoticeNumbersCount { get { return NoticeNumbers.Count; } }
        public int get_NoticeNumbers(int index) { return NoticeNumbers[index]; }
    }

    public class TElSinglePolicyInformation
    {
        public string CPSURI { get; set; } = "";
        public byte[] PolicyIdentifier { get; set; }
        public TElUserNotice UserNotice { get; set; } = new TElUserNotice();
    }

    public class TElCertificatePoliciesExtension : TElList<TElSinglePolicyInformation>
    {
        public TElSinglePolicyInformation get_PolicyInformation(int index) { return items[index]; }
    }

    public class TElDistributionPoint
    {
        public TElGeneralNames CRLIssuer { get; set; } = new TElGeneralNames();
        public TElGeneralNames Name { get; set; } = new TElGeneralNames();
        /// <summary>Each reason set is one bit value (0x0001 unspecified … 0x0400 AA compromise).</summary>
        public short[] ReasonFlags { get; set; } = new short[0];
    }

    public class TElCRLDistributionPointsExtension : TElList<TElDistributionPoint>
    {
        public TElDistributionPoint get_DistributionPoints(int index) { return items[index]; }
    }

    public class TElExtendedKeyUsageExtension
    {
        public List<byte[]> CustomUsages = new List<byte[]>();
        public bool ServerAuthentication { get; set; }
        public bool ClientAuthentication { get; set; }
        public bool CodeSigning { get; set; }
        public bool EmailProtection { get; set; }
        public bool TimeStamping { get; set; }
        public int CustomUsageCount { get { return CustomUsages.Count; } }
        public byte[] get_CustomUsages(int index) { return CustomUsages[index]; }
    }

    public class TElKeyUsageExtension
    {
        public bool DigitalSignature { get; set; }
        public bool NonRepudiation { get; set; }
        public bool KeyEncipherment { get; set; }
        public bool DataEncipherment { get; set; }
        public bool KeyAgreement { get; set; }
        public bool KeyCertSign { get; set; }
        public bool CRLSign { get; set; }
        public bool EncipherOnly { get; set; }
        public bool DecipherOnly { get; set; }
    }

    public class TElAlternativeNameExtension
    {
        public TElGeneralNames Content { get; set; } = new TElGeneralNames();
    }

    public class TElNetscapeCertTypeExtension
    {
        public int CertType { get; set; }
    }

    public class TElPolicyConstraintsExtension
    {
        public int RequireExplicitPolicy { get; set; }
        public int InhibitPolicyMapping { get; set; }
    }

    public class TElPolicyMapping
    {
        public byte[] IssuerDomainPolicy { get; set; }
        public byte[] SubjectDomainPolicy { get; set; }
    }

    public class TElPolicyMappingsExtension : TElList<TElPolicyMapping>
    {
        public TElPolicyMapping get_Policies(int index) { return items[index]; }
    }

    public class TElPrivateKeyUsagePeriodExtension
    {
        public DateTime NotAfter { get; set; }
        public DateTime NotBefore { get; set; }
    }
}
