// Stand-in for the Portable.Licensing library, which no package registry here serves: a small real
// replacement. A licence is this stand-in's own plain XML form,
//   <license><type>Standard</type><expiration>2027-01-31</expiration><customer>...</customer>
//   <signature>base64</signature></license>
// and its signature is an ECDSA SHA-256 signature over the licence without its signature element,
// checked with Portable.BouncyCastle against the public key that the caller passes.
using System;
using System.Globalization;
using System.Text;
using System.Xml.Linq;
using Org.BouncyCastle.Security;

namespace Portable.Licensing
{
    public enum LicenseType
    {
        Trial,
        Standard
    }

    public class License
    {
        private readonly XElement xml;

        private License(XElement xml)
        {
            this.xml = xml;
        }

        /// <summary>Reads a licence; text that isn't one throws.</summary>
        public static License Load(string xmlString)
        {
            XElement xml = XElement.Parse(xmlString);
            if (xml.Name != "license")
            {
                throw new FormatException("The text is not a licence.");
            }
            return new License(xml);
        }

        public LicenseType Type
        {
            get { return (LicenseType)Enum.Parse(typeof(LicenseType), (string)xml.Element("type"), true); }
        }

        /// <summary>The end of the day the licence runs to, in UTC.</summary>
        public DateTime Expiration
        {
            get { return DateTime.Parse((string)xml.Element("expiration"), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal).Date.AddDays(1); }
        }

        /// <summary>True when the signature matches the licence and the base64 DER public key.</summary>
        internal bool VerifySignature(string publicKey)
        {
            XElement signed = new XElement(xml);
            XElement signature = signed.Element("signature");
            if (signature == null)
            {
                return false;
            }
            signature.Remove();
            byte[] data = Encoding.UTF8.GetBytes(signed.ToString(SaveOptions.DisableFormatting));
            var signer = SignerUtilities.GetSigner("SHA256withECDSA");
            signer.Init(false, PublicKeyFactory.CreateKey(Convert.FromBase64String(publicKey)));
            signer.BlockUpdate(data, 0, data.Length);
            return signer.VerifySignature(Convert.FromBase64String(signature.Value));
        }
    }
}
