/*
 * Checks a signed license.xml in the process's current directory and reads limits from it. The RSA
 * key that verifies the XML signature is assembled at run time in the static string pbK. Each
 * check method appends fixed chunks until pbK reaches 243 characters, shifts every character up by
 * one code unit, loads the result as the key, and resets pbK to empty before returning. chkSign
 * checks only the signature, chkSID also matches the license's encrypted ID against administrator
 * SIDs, and chkNumberJobs and chkNumberDatabases turn the license type into limits.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using System.Xml.Serialization;

namespace BakUtils
{
    /// <summary>
    /// The attributes let XmlSerializer map the license file's elements onto this class. Because
    /// the constructor touches the shared key string, each deserialization also changes pbK.
    /// </summary>
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [XmlType(AnonymousType= true)]
    [Serializable()]

    public class LicenseData
    {
        //these fields are signed
        private string userNameField;
        private string userCodeField;
        private int licenseTypeField;

        //this field is encrypted
        private string IDField;

        /// <summary>
        /// Seeds pbK with its first 30-character chunk when it is empty and leaves it alone
        /// otherwise. Both XmlSerializer and the check methods call this constructor right after
        /// clearing pbK, so a successful chkSID, chkNumberJobs or chkNumberDatabases leaves pbK at
        /// 30 characters, not empty.
        /// </summary>
        public LicenseData()
        {
            if (pbK == "") pbK = ";QR@JdxU`ktd=;Lnctktr=6k48Qo6e";

        }

        /// <summary>
        /// Process-wide key buffer shared by every method of this class, with no lock around it.
        /// Its length alone tells the builder which chunk comes next, and the boundaries are 30,
        /// 54, 82, 109, 139, 165, 189, 215 and 243.
        /// </summary>
        public static string pbK = "";

        /// <summary>
        /// Reports whether license.xml exists and advances pbK by at most one step, without
        /// building the whole key or resetting it. From empty it stores the 30-character chunk,
        /// from 30 it appends 24 to reach 54, and so on up to 139. At 139 or more it changes
        /// nothing.
        /// </summary>
        public static bool chkFile()
        {
            string s;

            // A length under 30 replaces the whole string rather than appending to it, so any
            // shorter leftover value is discarded.
            if (pbK.Length < 30)
                pbK = ";QR@JdxU`ktd=;Lnctktr=6k48Qo6e";
            else
            {
                if (pbK.Length < 54)
                {
                    s = "pRTCblOekehR7HfR14EVN.5C";
                    pbK += s;
                }
                else
                {
                    if (pbK.Length < 82)
                    {
                        s = "1W0fx6PDgb7Rvarmlej`g6bOgbIa";
                        pbK += s;
                    }
                    else
                    {
                        if (pbK.Length < 109)
                        {
                            s = "5KLTjdnm3uNxJsekFxrM.OfpOPw";
                            pbK += s;
                        }
                        else
                        {
                            if (pbK.Length < 139)
                            {
                                s = "471skUstKp6JAp*G3*m6pTWuBF`yoP";
                                pbK += s;
                            }
                        }
                    }
                }
            }

            // The path is relative, so the result depends on the process's working directory, not
            // on where the executable lives.
            return File.Exists("license.xml");

        }

        /// <summary>
        /// Returns true only when license.xml carries an XML signature that verifies against the
        /// assembled RSA key. A missing file, malformed XML, a missing Signature element or an
        /// unusable key all end in the catch and return false.
        /// </summary>
        public static bool chkSign()
        {

            try
            {
                // Builds from whatever pbK holds. Starting at 30 characters, eight appends of 24,
                // 28, 27, 30, 26, 24, 26 and 28 characters take it through 54, 82, 109, 139, 165,
                // 189, 215 and 243. Starting from empty adds one extra pass that stores the first
                // chunk.
                while (pbK.Length < 243)
                {
                    string s;

                    if (pbK.Length < 30)
                        pbK = ";QR@JdxU`ktd=;Lnctktr=6k48Qo6e";
                    else
                    {
                        if (pbK.Length < 54)
                        {
                            s = "pRTCblOekehR7HfR14EVN.5C";
                            pbK += s;
                        }
                        else
                        {
                            if (pbK.Length < 82)
                            {
                                s = "1W0fx6PDgb7Rvarmlej`g6bOgbIa";
                                pbK += s;
                            }
                            else
                            {
                                if (pbK.Length < 109)
                                {
                                    s = "5KLTjdnm3uNxJsekFxrM.OfpOPw";
                                    pbK += s;
                                }
                                else
                                {
                                    if (pbK.Length < 139)
                                    {
                                        s = "471skUstKp6JAp*G3*m6pTWuBF`yoP";
                                        pbK += s;
                                    }
                                    else
                                    {
                                        if (pbK.Length < 165)
                                        {
                                            s = "8KGLphN7742eKOBBMhGYVGrCQ2";
                                            pbK += s;
                                        }
                                        else
                                        {
                                            if (pbK.Length < 189)
                                            {
                                                s = "qmfS5T.BrW7sQ3sdT`BM@xCn";
                                                pbK += s;
                                            }
                                            else
                                            {
                                                if (pbK.Length < 215)
                                                {
                                                    s = "eym7<;.Lnctktr=;Dwonmdms=@";
                                                    pbK += s;
                                                }
                                                else
                                                {
                                                    // Reached from 215 characters. This last chunk
                                                    // brings the length to exactly 243, which triggers
                                                    // the shift below.
                                                    s = "P@A;.Dwonmdms=;.QR@JdxU`ktd=";
                                                    pbK += s;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The shift runs only at exactly 243 characters and keeps the length at 243,
                    // so the loop ends right after it and the shift happens once per call.
                    if (pbK.Length == 243)
                    {
                        char[] chArray = pbK.ToCharArray();

                        // Each character becomes the next code unit, so a becomes b. The loop
                        // index runs over the unchanged length of pbK.
                        for (int i = 0; i < pbK.Length; i++)
                            chArray[i] = Convert.ToChar(Convert.ToInt32(chArray[i]) + 1);

                        string s1 = new string(chArray);

                        pbK = s1;
                    }
                }
                // The 1024-bit size matters only for a key the provider would generate itself.
                // FromXmlString replaces the key with the parameters in pbK, and throws into the
                // catch if pbK is not a valid RSA key XML string.
                RSACryptoServiceProvider RSA = new RSACryptoServiceProvider(1024);
                RSA.FromXmlString(pbK);

                XmlDocument xmlSignedDocument = new XmlDocument();
                // A null resolver keeps Load from fetching any external DTD or entity that the
                // license file references.
                xmlSignedDocument.XmlResolver = null;
                xmlSignedDocument.Load("license.xml");

                SignedXml signedXml = new SignedXml(xmlSignedDocument);
                // Takes the first Signature element in the XML-DSig namespace. When there is none,
                // the indexer yields null and LoadXml throws, which the catch turns into false.
                XmlNode nodeList = xmlSignedDocument.GetElementsByTagName("Signature", "http://www.w3.org/2000/09/xmldsig#")[0];
                signedXml.LoadXml((XmlElement)nodeList);

                // CheckSignature verifies the reference digests and the signature value with the
                // supplied key, so any change to the signed content makes it fail.
                if (signedXml.CheckSignature(RSA))
                {
                    // Clearing pbK on each exit makes the next check start building from empty.
                    pbK = "";
                    return true;
                }
                else
                {
                    pbK = "";
                    return false;
                }

            }
            catch
            {
                // Clearing here also keeps a failed check from leaving a half-built or shifted key
                // for the next caller.
                pbK = "";
                return false;
            }
        }

        /// <summary>
        /// Does the same signature check as chkSign, then deserializes license.xml. Returns true if
        /// Crypto.DecryptString applied to its ID equals the SID of an account whose SID ends in
        /// -500. WMI errors, decryption errors, or a SID shorter than six characters throw into the
        /// catch and return false.
        /// </summary>
        public static bool chkSID()
        {
            try
            {
                // This build loop is a copy of the one in chkSign. Any change to the chunks or to
                // the 243 target must be made in all four copies, or the checks will disagree on
                // the key.
                while (pbK.Length < 243)
                {
                    string s;

                    if (pbK.Length < 30)
                        pbK = ";QR@JdxU`ktd=;Lnctktr=6k48Qo6e";
                    else
                    {
                        if (pbK.Length < 54)
                        {
                            s = "pRTCblOekehR7HfR14EVN.5C";
                            pbK += s;
                        }
                        else
                        {
                            if (pbK.Length < 82)
                            {
                                s = "1W0fx6PDgb7Rvarmlej`g6bOgbIa";
                                pbK += s;
                            }
                            else
                            {
                                if (pbK.Length < 109)
                                {
                                    s = "5KLTjdnm3uNxJsekFxrM.OfpOPw";
                                    pbK += s;
                                }
                                else
                                {
                                    if (pbK.Length < 139)
                                    {
                                        s = "471skUstKp6JAp*G3*m6pTWuBF`yoP";
                                        pbK += s;
                                    }
                                    else
                                    {
                                        if (pbK.Length < 165)
                                        {
                                            s = "8KGLphN7742eKOBBMhGYVGrCQ2";
                                            pbK += s;
                                        }
                                        else
                                        {
                                            if (pbK.Length < 189)
                                            {
                                                s = "qmfS5T.BrW7sQ3sdT`BM@xCn";
                                                pbK += s;
                                            }
                                            else
                                            {
                                                if (pbK.Length < 215)
                                                {
                                                    s = "eym7<;.Lnctktr=;Dwonmdms=@";
                                                    pbK += s;
                                                }
                                                else
                                                {
                                                    s = "P@A;.Dwonmdms=;.QR@JdxU`ktd=";
                                                    pbK += s;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
       
                    if (pbK.Length == 243)
                    {
                        char[] chArray = pbK.ToCharArray();

                        for (int i = 0; i < pbK.Length; i++)
                            chArray[i] = Convert.ToChar(Convert.ToInt32(chArray[i])+1);

                        string s1 = new string(chArray);

                        pbK = s1;
                    }
                }
                RSACryptoServiceProvider RSA = new RSACryptoServiceProvider(1024);
                RSA.FromXmlString(pbK);

                XmlDocument xmlSignedDocument = new XmlDocument();
                xmlSignedDocument.XmlResolver = null;
                xmlSignedDocument.Load("license.xml");

                SignedXml signedXml = new SignedXml(xmlSignedDocument);
                XmlNode nodeList = xmlSignedDocument.GetElementsByTagName("Signature", "http://www.w3.org/2000/09/xmldsig#")[0];
                signedXml.LoadXml((XmlElement)nodeList);
            
                //if signature is ok check also sid against local sids
                if (signedXml.CheckSignature(RSA))
                {
                    pbK = "";
                    LicenseData lic = new LicenseData();

                    System.IO.StreamReader serializedData = new System.IO.StreamReader("license.xml");
                    // The signed file is read a second time, now through XmlSerializer, to get the
                    // LicenseID value as the ID property.
                    XmlSerializer serializer = new XmlSerializer(typeof(LicenseData));
                    lic = (LicenseData)serializer.Deserialize(serializedData);
                    serializedData.Close();

                    // The first query asks WMI only for local accounts. Each SID is tested for the
                    // S-1-5- prefix and the -500 suffix, the relative ID of the built-in
                    // Administrator account.
                    ManagementObjectSearcher query = new ManagementObjectSearcher("SELECT * from Win32_UserAccount where LocalAccount = TRUE");
                    ManagementObjectCollection objectCollection = query.Get();
                    Crypto c = new Crypto();
                    foreach (ManagementObject envVar in objectCollection)
                    {
                        string sid = (string)envVar["sid"];
                        string localname = (string)envVar["Name"];
                        if(sid.Substring(0,6)=="S-1-5-" && sid.Substring(sid.Length-4)=="-500")
                        {
                            // The ID is decrypted again for each matching account, and the first
                            // SID equal to it returns true.
                            if(c.DecryptString(lic.ID)==sid) return true;
                        }
                    }
                    // The second query drops the LocalAccount filter, so when no local account
                    // matched, non-local accounts such as domain ones listed by WMI are tested by
                    // the same rule.
                    query = new ManagementObjectSearcher("SELECT * from Win32_UserAccount");
                    objectCollection = query.Get();
                    foreach (ManagementObject envVar in objectCollection)
                    {
                        string sid = (string)envVar["sid"];
                        string localname = (string)envVar["Name"];
                        if (sid.Substring(0, 6) == "S-1-5-" && sid.Substring(sid.Length - 4) == "-500")
                        {
                            if (c.DecryptString(lic.ID) == sid) return true;
                        }
                    }
                
                    // Reached when the signature is valid but no Administrator SID equals the
                    // decrypted ID.
                    return false;  //no match with mid.. :-)
                }
                else
                {
                    pbK = "";
                    return false;
                }

            }
            catch
            {
                pbK = "";
                return false;
            }
        }



        /// <summary>
        /// Returns the job limit that the license allows: 2 for LicenseType 1, int.MaxValue for any
        /// other type in a validly signed file, and 1 when the signature fails or anything throws.
        /// </summary>
        public static int chkNumberJobs()
        {
            try
            {
                // Same key build as in chkSign. From an empty pbK it takes nine passes, and the
                // ninth ends with the one-unit shift.
                while (pbK.Length < 243)
                {
                    string s;

                    if (pbK.Length < 30)
                        pbK = ";QR@JdxU`ktd=;Lnctktr=6k48Qo6e";
                    else
                    {
                        if (pbK.Length < 54)
                        {
                            s = "pRTCblOekehR7HfR14EVN.5C";
                            pbK += s;
                        }
                        else
                        {
                            if (pbK.Length < 82)
                            {
                                s = "1W0fx6PDgb7Rvarmlej`g6bOgbIa";
                                pbK += s;
                            }
                            else
                            {
                                if (pbK.Length < 109)
                                {
                                    s = "5KLTjdnm3uNxJsekFxrM.OfpOPw";
                                    pbK += s;
                                }
                                else
                                {
                                    if (pbK.Length < 139)
                                    {
                                        s = "471skUstKp6JAp*G3*m6pTWuBF`yoP";
                                        pbK += s;
                                    }
                                    else
                                    {
                                        if (pbK.Length < 165)
                                        {
                                            s = "8KGLphN7742eKOBBMhGYVGrCQ2";
                                            pbK += s;
                                        }
                                        else
                                        {
                                            if (pbK.Length < 189)
                                            {
                                                s = "qmfS5T.BrW7sQ3sdT`BM@xCn";
                                                pbK += s;
                                            }
                                            else
                                            {
                                                if (pbK.Length < 215)
                                                {
                                                    s = "eym7<;.Lnctktr=;Dwonmdms=@";
                                                    pbK += s;
                                                }
                                                else
                                                {
                                                    s = "P@A;.Dwonmdms=;.QR@JdxU`ktd=";
                                                    pbK += s;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (pbK.Length == 243)
                    {
                        char[] chArray = pbK.ToCharArray();

                        for (int i = 0; i < pbK.Length; i++)
                            chArray[i] = Convert.ToChar(Convert.ToInt32(chArray[i]) + 1);

                        string s1 = new string(chArray);

                        pbK = s1;
                    }
                }
                RSACryptoServiceProvider RSA = new RSACryptoServiceProvider(1024);
                RSA.FromXmlString(pbK);

                XmlDocument xmlSignedDocument = new XmlDocument();
                xmlSignedDocument.XmlResolver = null;
                xmlSignedDocument.Load("license.xml");

                SignedXml signedXml = new SignedXml(xmlSignedDocument);
                XmlNode nodeList = xmlSignedDocument.GetElementsByTagName("Signature", "http://www.w3.org/2000/09/xmldsig#")[0];
                signedXml.LoadXml((XmlElement)nodeList);

                if (signedXml.CheckSignature(RSA))
                {
                    pbK = "";
                    LicenseData lic = new LicenseData();

                    System.IO.StreamReader serializedData = new System.IO.StreamReader("license.xml");
                    XmlSerializer serializer = new XmlSerializer(typeof(LicenseData));
                    lic = (LicenseData)serializer.Deserialize(serializedData);
                    serializedData.Close();

                    // Only LicenseType 1 is limited. A value of 0, 2 or any other number read from
                    // the file gets int.MaxValue.
                    if (lic.LicenseType == 1) return 2;
                
                    return int.MaxValue;
                }
                else
                {
                    pbK = "";
                    // 1 is the fallback limit for an unverified or unreadable license, so callers
                    // get a number instead of an exception.
                    return 1;  
                }

            }
            catch
            {
                pbK = "";
                return 1;  
            }
        }


        /// <summary>
        /// Works like chkNumberJobs but for databases: 5 for LicenseType 1, int.MaxValue for other
        /// types of a valid license, and 1 on a failed signature or any exception.
        /// </summary>
        public static int chkNumberDatabases()
        {
            try
            {
                while (pbK.Length < 243)
                {
                    string s;

                    if (pbK.Length < 30)
                        pbK = ";QR@JdxU`ktd=;Lnctktr=6k48Qo6e";
                    else
                    {
                        if (pbK.Length < 54)
                        {
                            s = "pRTCblOekehR7HfR14EVN.5C";
                            pbK += s;
                        }
                        else
                        {
                            if (pbK.Length < 82)
                            {
                                s = "1W0fx6PDgb7Rvarmlej`g6bOgbIa";
                                pbK += s;
                            }
                            else
                            {
                                if (pbK.Length < 109)
                                {
                                    s = "5KLTjdnm3uNxJsekFxrM.OfpOPw";
                                    pbK += s;
                                }
                                else
                                {
                                    if (pbK.Length < 139)
                                    {
                                        s = "471skUstKp6JAp*G3*m6pTWuBF`yoP";
                                        pbK += s;
                                    }
                                    else
                                    {
                                        if (pbK.Length < 165)
                                        {
                                            s = "8KGLphN7742eKOBBMhGYVGrCQ2";
                                            pbK += s;
                                        }
                                        else
                                        {
                                            if (pbK.Length < 189)
                                            {
                                                s = "qmfS5T.BrW7sQ3sdT`BM@xCn";
                                                pbK += s;
                                            }
                                            else
                                            {
                                                if (pbK.Length < 215)
                                                {
                                                    s = "eym7<;.Lnctktr=;Dwonmdms=@";
                                                    pbK += s;
                                                }
                                                else
                                                {
                                                    s = "P@A;.Dwonmdms=;.QR@JdxU`ktd=";
                                                    pbK += s;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (pbK.Length == 243)
                    {
                        char[] chArray = pbK.ToCharArray();

                        for (int i = 0; i < pbK.Length; i++)
                            chArray[i] = Convert.ToChar(Convert.ToInt32(chArray[i]) + 1);

                        string s1 = new string(chArray);

                        pbK = s1;
                    }
                }
                RSACryptoServiceProvider RSA = new RSACryptoServiceProvider(1024);
                RSA.FromXmlString(pbK);

                XmlDocument xmlSignedDocument = new XmlDocument();
                xmlSignedDocument.XmlResolver = null;
                xmlSignedDocument.Load("license.xml");

                SignedXml signedXml = new SignedXml(xmlSignedDocument);
                XmlNode nodeList = xmlSignedDocument.GetElementsByTagName("Signature", "http://www.w3.org/2000/09/xmldsig#")[0];
                signedXml.LoadXml((XmlElement)nodeList);

                // LicenseType is read only after this check passes, from the same file whose
                // signature was just verified.
                if (signedXml.CheckSignature(RSA))
                {
                    pbK = "";
                    LicenseData lic = new LicenseData();

                    System.IO.StreamReader serializedData = new System.IO.StreamReader("license.xml");
                    XmlSerializer serializer = new XmlSerializer(typeof(LicenseData));
                    lic = (LicenseData)serializer.Deserialize(serializedData);
                    serializedData.Close();

                    // For LicenseType 1 this gives 5, where chkNumberJobs gives 2.
                    if (lic.LicenseType == 1) return 5;

                    return int.MaxValue ;
                }
                else
                {
                    pbK = "";
                    return 1;
                }

            }
            catch
            {
                // Any exception, including a missing license.xml, gives the same limit of 1 as a
                // bad signature.
                pbK = "";
                return 1;
            }
        }



        /// <summary>
        /// Maps the unqualified UserName element. No check method in this class reads it.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, ElementName = "UserName")]
        public string UserName
        {
            get { return userNameField; }
            set
            {
                userNameField = value;
            }
        }

        /// <summary>
        /// Maps the UserCode element. No method of this class reads it.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, ElementName = "UserCode")]
        public string UserCode
        {
            get { return userCodeField; }
            set
            {
                userCodeField = value;
            }
        }

        /// <summary>
        /// Maps the LicenseType element. chkNumberJobs and chkNumberDatabases return their lower
        /// limits only when it is 1, and a missing element leaves the default 0.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, ElementName = "LicenseType")]
        public int LicenseType
        {
            get { return licenseTypeField; }
            set
            {
                licenseTypeField = value;
            }
        }

        /// <summary>
        /// The property is named ID but is serialized as the LicenseID element. chkSID passes its
        /// text to Crypto.DecryptString and compares the result with account SIDs.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, ElementName = "LicenseID")]
        public string ID
        {
            get { return IDField; }
            set
            {
                IDField = value;
            }
        }

    }
}
