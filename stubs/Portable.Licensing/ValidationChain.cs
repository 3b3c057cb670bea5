// Stand-in for the Portable.Licensing library, which no package registry here serves: the checks
// that a caller chains on a licence and runs with AssertValidLicense.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Portable.Licensing.Validation
{
    public interface IValidationFailure
    {
        string Message { get; }
    }

    internal class ValidationFailure : IValidationFailure
    {
        internal ValidationFailure(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }

    public static class LicenseValidationExtensions
    {
        public static ValidationChain Validate(this License license)
        {
            return new ValidationChain(license);
        }
    }

    public class ValidationChain
    {
        private readonly License license;
        private readonly List<Func<License, IValidationFailure>> checks = new List<Func<License, IValidationFailure>>();

        internal ValidationChain(License license)
        {
            this.license = license;
        }

        public ValidationChain ExpirationDate()
        {
            checks.Add(lic => lic.Expiration < DateTime.UtcNow ? new ValidationFailure("The licence has expired.") : null);
            return this;
        }

        /// <summary>Applies the check before it only to a licence that meets the predicate.</summary>
        public ValidationChain When(Func<License, bool> predicate)
        {
            Func<License, IValidationFailure> check = checks[checks.Count - 1];
            checks[checks.Count - 1] = lic => predicate(lic) ? check(lic) : null;
            return this;
        }

        public ValidationChain And()
        {
            return this;
        }

        public ValidationChain Signature(string publicKey)
        {
            checks.Add(lic => lic.VerifySignature(publicKey) ? null : new ValidationFailure("The licence signature is not valid."));
            return this;
        }

        /// <summary>Runs the checks and gives their failures; none for a valid licence.</summary>
        public IEnumerable<IValidationFailure> AssertValidLicense()
        {
            return checks.Select(check => check(license)).Where(failure => failure != null).ToList();
        }
    }
}
