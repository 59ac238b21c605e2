/*
 * Pins the text that ExtensionEncoder produces for certificate extensions, from the low-level
 * helpers up to whole extensions. AddSt and AddValue do the joining, BuildHexString renders raw
 * bytes, and GetHashTableText turns a key-to-values table into key=value lines. The per-extension
 * methods are compared against exact strings, so a change to any separator, label or field order
 * shows up here. Each test builds library extension objects in memory and checks the returned
 * string, with no state shared between tests.
 */
using System;
using System.Collections;
using CertificateValidation;
using SBX509Ext;
using Xunit;

namespace EvroTra.Tests
{
    /// <summary>CertificateValidation.ExtensionEncoder: certificate extensions rendered as text.</summary>
    public class ExtensionEncoderTests
    {
        /// <summary>
        /// Builds a general name of the given type and lets the caller set the field that type
        /// uses, so one expression can add a ready name to a collection.
        /// </summary>
        private static TElGeneralName Name(TSBGeneralName type, Action<TElGeneralName> fill)
        {
            TElGeneralName name = new TElGeneralName { NameType = type };
            fill(name);
            return name;
        }

        [Fact]
        public void AddStJoinsKeepsEqualStringsAndIgnoresEmptyAdditions()
        {
            // AddSt puts the separator between base and addition, but returns the base alone when
            // both are equal, so "a" with "a" stays "a" rather than "a, a".
            Assert.Equal("a, b", ExtensionEncoder.AddSt("a", "b", ", "));
            Assert.Equal("a", ExtensionEncoder.AddSt("a", "a", ", "));
            // An empty or null side drops out without a separator: an empty base with "b" gives
            // "b", and a null base with an empty addition gives an empty string, not null.
            Assert.Equal("b", ExtensionEncoder.AddSt("", "b", ", "));
            Assert.Equal("a", ExtensionEncoder.AddSt("a", "", ", "));
            Assert.Equal("a", ExtensionEncoder.AddSt("a", null, ", "));
            Assert.Equal("", ExtensionEncoder.AddSt(null, "", ", "));
            // When the base already ends with the separator no second one is added, so "x\r\n"
            // plus "y" gives "x\r\ny"; only one trailing separator is absorbed, since "x\r\n\r\n"
            // keeps its blank line.
            Assert.Equal("x\r\ny", ExtensionEncoder.AddSt("x\r\n", "y", "\r\n"));
            Assert.Equal("x\r\n\r\ny", ExtensionEncoder.AddSt("x\r\n\r\n", "y", "\r\n"));
        }

        [Fact]
        public void BuildHexStringWritesEachByteUnpaddedWithASpace()
        {
            // Each byte is lowercase hex without a leading zero and is followed by a space, so
            // 0x0A gives "a " and 0xFF gives "ff ", and the result keeps its trailing space; null
            // gives an empty string.
            Assert.Equal("a ff ", ExtensionEncoder.BuildHexString(new byte[] { 0x0A, 0xFF }));
            Assert.Equal("", ExtensionEncoder.BuildHexString(null));
        }

        [Fact]
        public void AddValueMergesRepeatedKeysAndDropsEmptyValues()
        {
            Hashtable hash = new Hashtable();
            // A second value for the same key is appended after a bare comma, giving "a,b" under
            // one key.
            ExtensionEncoder.AddValue(hash, "DNS Name", "a");
            ExtensionEncoder.AddValue(hash, "DNS Name", "b");
            // Empty and null values are not stored, and a key whose only value is null never
            // enters the table.
            ExtensionEncoder.AddValue(hash, "DNS Name", "");
            ExtensionEncoder.AddValue(hash, "URI", null);
            Assert.Equal("a,b", hash["DNS Name"]);
            Assert.False(hash.ContainsKey("URI"));
            // GetHashTableText writes each entry as key=value ending in CRLF; with a single key
            // the order of entries does not matter here.
            Assert.Equal("DNS Name=a,b\r\n", ExtensionEncoder.GetHashTableText(hash));
        }

        [Fact]
        public void GeneralNamesAreLabelledByTheirType()
        {
            SBRDN.TElRelativeDistinguishedName rdn = new SBRDN.TElRelativeDistinguishedName();
            rdn.Add(new byte[] { 0x55, 0x04, 0x03 }, new byte[] { 0x41 });
            TElGeneralNames names = new TElGeneralNames();
            names.Add(Name(TSBGeneralName.gnDNSName, n => n.DNSName = "a.example"));
            names.Add(Name(TSBGeneralName.gnDNSName, n => n.DNSName = "b.example"));
            names.Add(Name(TSBGeneralName.gnRFC822Name, n => n.RFC822Name = "x@a.example"));
            names.Add(Name(TSBGeneralName.gnUniformResourceIdentifier, n => n.UniformResourceIdentifier = "http://a.example/"));
            names.Add(Name(TSBGeneralName.gnIPAddress, n => n.IpAddress = "127.0.0.1"));
            // Registered ID bytes go through BuildHexString, giving "1 2 ".
            names.Add(Name(TSBGeneralName.gnRegisteredID, n => n.RegisteredID = new byte[] { 1, 2 }));
            names.Add(Name(TSBGeneralName.gnDirectoryName, n => n.DirectoryName = rdn));
            // An other name renders as its dotted OID, an equals sign, then the hex of its value.
            names.Add(Name(TSBGeneralName.gnOtherName, n => { n.OtherName.OID = new byte[] { 0x2A, 0x86, 0x48 }; n.OtherName.Value = new byte[] { 5 }; }));
            // An EDI party name gives two lines, each key prefixed with "Edi Party Name" and a
            // dot.
            names.Add(Name(TSBGeneralName.gnEdiPartyName, n => { n.EdiPartyName.NameAssigner = "assigner"; n.EdiPartyName.PartyName = "party"; }));
            // A name of unknown type still yields a line, with "Unknown" as both key and value.
            names.Add(Name(TSBGeneralName.gnUnknown, n => { }));
            string text = ExtensionEncoder.GetGeneralNames(names, "");
            // Each line is checked for presence, not position, so line order is left open; the two
            // DNS names share one line joined by a bare comma, as AddValue joins repeated keys.
            foreach (string line in new[] { "DNS Name=a.example,b.example", "RFC822 Name=x@a.example", "URI=http://a.example/",
                "IP Address=127.0.0.1", "Registered ID=1 2 ", "Directory Name=2.5.4.3=41 ", "Other Name=1.2.840=5 ",
                "Edi Party Name.Name Assigner=assigner", "Edi Party Name.Party Name=party", "Unknown=Unknown" })
                Assert.Contains(line + "\r\n", text);
            // Ten names give ten lines: the two DNS names merge into one line while the EDI party
            // name splits into two.
            Assert.Equal(10, text.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Length);
            // An empty collection gives an empty string rather than a lone line ending.
            Assert.Equal("", ExtensionEncoder.GetGeneralNames(new TElGeneralNames(), ""));
            // Subject and issuer alternative names render their Content exactly as GetGeneralNames
            // does with an empty second argument.
            Assert.Equal(text, ExtensionEncoder.GetSubjectAltNameValue(new TElAlternativeNameExtension { Content = names }));
            Assert.Equal(text, ExtensionEncoder.GetIssuerAlternativeNameValue(new TElAlternativeNameExtension { Content = names }));
        }

        [Fact]
        public void FlagsAreListedInTheirFixedOrder()
        {
            // Key usage flags come out in the method's fixed order, not the order they are set in
            // the initializer, joined by comma and space.
            Assert.Equal("Digital signature, Certificate signing, CRL signing", ExtensionEncoder.GetKeyUsageValue(
                new TElKeyUsageExtension { CRLSign = true, KeyCertSign = true, DigitalSignature = true }));
            // With no flag set the value is an empty string.
            Assert.Equal("", ExtensionEncoder.GetKeyUsageValue(new TElKeyUsageExtension()));
            TElExtendedKeyUsageExtension usage = new TElExtendedKeyUsageExtension { TimeStamping = true, ServerAuthentication = true };
            usage.CustomUsages.Add(new byte[] { 0x2B, 6 });
            // Named usages come first, then "Custom Usage : " with the count of custom usages and,
            // after a comma, each custom usage through BuildHexString: one entry of bytes 0x2B and
            // 6 gives "1, 2b 6 ".
            Assert.Equal("Server authentication, Time stamping, Custom Usage : 1, 2b 6 ", ExtensionEncoder.GetExtendedKeyUsageValue(usage));
            // The custom count is written even when it is zero.
            Assert.Equal("Custom Usage : 0", ExtensionEncoder.GetExtendedKeyUsageValue(new TElExtendedKeyUsageExtension()));
            // CertType is a bit mask; these four bits give three labels.
            Assert.Equal("SSL Client, S/MIME, Object Signing CA", ExtensionEncoder.GetNetscapeCertType(new TElNetscapeCertTypeExtension { CertType = 1 | 4 | 64 | 128 }));
            // Bit 128 set on its own gives an empty string.
            Assert.Equal("", ExtensionEncoder.GetNetscapeCertType(new TElNetscapeCertTypeExtension { CertType = 128 }));
            TElCRLDistributionPointsExtension points = new TElCRLDistributionPointsExtension();
            TElDistributionPoint point = new TElDistributionPoint { ReasonFlags = new short[] { 0x0400, 0x0002, 0x0020 } };
            point.Name.Add(Name(TSBGeneralName.gnUniformResourceIdentifier, n => n.UniformResourceIdentifier = "http://crl.example/"));
            points.Add(point);
            // Each distribution point gives its name lines followed by a Reason line listing the
            // reason flags' labels joined by comma and space, with no line ending after the last
            // line.
            Assert.Equal("URI=http://crl.example/\r\nReason=Key Compromise, Cessation Of Operation, AA Compromise", ExtensionEncoder.GetDistributionPointValue(points));
        }

        [Fact]
        public void ExtensionsRenderTheirFieldsInTheirOrder()
        {
            // Subject type and path length constraint are printed in that order when CA is set.
            Assert.Equal("Subject Type=CA, Path length constraint=2", ExtensionEncoder.GetBasicConstraintValue(new TElBasicConstraintsExtension { CA = true, PathLenConstraint = 2 }));
            // With CA false the whole value is empty, even though a path length constraint is set.
            Assert.Equal("", ExtensionEncoder.GetBasicConstraintValue(new TElBasicConstraintsExtension { PathLenConstraint = 2 }));

            TElAuthorityKeyIdentifierExtension key = new TElAuthorityKeyIdentifierExtension { KeyIdentifier = new byte[] { 0xAB } };
            key.AuthorityCertIssuer.Add(Name(TSBGeneralName.gnDNSName, n => n.DNSName = "ca.example"));
            // The key identifier uses BuildHexString and keeps its trailing space before the CRLF,
            // and each issuer name line also ends in CRLF, so this value ends with a line ending.
            Assert.Equal("Key Identifier=ab \r\nDNS Name=ca.example\r\n", ExtensionEncoder.GetAuthorityKeyIdentifierValue(key));

            TElCertificatePoliciesExtension policies = new TElCertificatePoliciesExtension();
            TElSinglePolicyInformation policy = new TElSinglePolicyInformation { CPSURI = "http://cps.example/", PolicyIdentifier = new byte[] { 1 } };
            policy.UserNotice.Organization = "Org";
            policy.UserNotice.NoticeNumbers.Add(10);
            policy.UserNotice.NoticeNumbers.Add(255);
            policies.Add(policy);
            // Fields appear in a fixed order and Explicit Text is written even when empty; notice
            // numbers 10 and 255 become "a" and "ff" joined by one space, without the trailing
            // space BuildHexString adds.
            Assert.Equal("CPS URI=http://cps.example/\r\nPolicy Identifier=1 \r\nOrganization=Org\r\nNotice Numbers=a ff\r\nExplicit Text=",
                ExtensionEncoder.GetCertificatePoliciesValue(policies));

            TElNameConstraintsExtension constraints = new TElNameConstraintsExtension();
            TElNameConstraint permitted = new TElNameConstraint { Minimum = 0, Maximum = 3 };
            permitted.Base.NameType = TSBGeneralName.gnDNSName;
            permitted.Base.DNSName = "ok.example";
            TElNameConstraint excluded = new TElNameConstraint { Minimum = 1, Maximum = 2 };
            excluded.Base.NameType = TSBGeneralName.gnDNSName;
            excluded.Base.DNSName = "bad.example";
            constraints.Permitted.Add(permitted);
            constraints.Excluded.Add(excluded);
            // Excluded constraints come before permitted ones, each list under its own header
            // line, with the base name followed by Minimum and Maximum.
            Assert.Equal("Excluded : \r\nDNS Name=bad.example\r\nMinimum=1\r\nMaximum=2\r\nPermitted : \r\nDNS Name=ok.example\r\nMinimum=0\r\nMaximum=3",
                ExtensionEncoder.GetNameConstraints(constraints));
            // With neither list filled, not even the headers appear.
            Assert.Equal("", ExtensionEncoder.GetNameConstraints(new TElNameConstraintsExtension()));

            TElPolicyMappingsExtension mappings = new TElPolicyMappingsExtension();
            mappings.Add(new TElPolicyMapping { IssuerDomainPolicy = new byte[] { 1 }, SubjectDomainPolicy = new byte[] { 2 } });
            mappings.Add(new TElPolicyMapping { IssuerDomainPolicy = new byte[] { 3 }, SubjectDomainPolicy = new byte[] { 4 } });
            // Values from all mappings are gathered per key and joined with comma and space, so
            // issuer policies 1 and 3 give "1 , 3 ", each hex value keeping its trailing space.
            Assert.Equal("Issuer Domain Policy=1 , 3 \r\nSubject Domain Policy=2 , 4 ", ExtensionEncoder.GetPoliciesMappingValue(mappings));

            TElAuthorityInformationAccessExtension access = new TElAuthorityInformationAccessExtension();
            TElAccessDescription ocsp = new TElAccessDescription { AccessMethod = new byte[] { 0x2B, 6, 1, 5, 5, 7, 48, 1 } };
            ocsp.AccessLocation.NameType = TSBGeneralName.gnUniformResourceIdentifier;
            ocsp.AccessLocation.UniformResourceIdentifier = "http://ocsp.example";
            access.Add(ocsp);
            // The access location line comes before the access method, and the method bytes are
            // written as a dotted OID rather than hex.
            Assert.Equal("URI=http://ocsp.example\r\nAccess Method=1.3.6.1.5.5.7.48.1", ExtensionEncoder.GetAuthorityInformationAccess(access));

            Assert.Equal("Require Explicit Policy=1\r\nInhibit Policy Mapping=2", ExtensionEncoder.GetPolicyConstraintsValue(
                new TElPolicyConstraintsExtension { RequireExplicitPolicy = 1, InhibitPolicyMapping = 2 }));
            DateTime before = new DateTime(2026, 1, 1), after = new DateTime(2027, 1, 1);
            // Not after comes before not before; the expected text uses DateTime's own ToString,
            // so the test holds under any current culture.
            Assert.Equal("Not after=" + after + "\r\nNot before=" + before, ExtensionEncoder.GetUsagePeriodValue(
                new TElPrivateKeyUsagePeriodExtension { NotBefore = before, NotAfter = after }));
        }
    }
}
