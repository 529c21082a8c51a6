/*
 * One row of a user import, checked and prepared before users are created. Validate sets Valid
 * from the first rule that fails. HasError and HasWarning read that single value.
 * GetEncryptedPassword turns the plain password into a SHA512_v1 hash. Department, group and
 * domain IDs are kept in non-serialized fields.
 */
namespace PrintManager.Api.Models
{
    using System;
    using PrintManager.Crypt;
    using PrintManager.Common;

    public class UserImport
    {
        /// <summary>
        /// The values are plain codes from 0 to 3, not bit flags, so a row carries exactly one
        /// result. Each has a localized description.
        /// </summary>
        public enum ImportValidation : int
        {
            [LocalizedDescription("ImportValidation_Valid", typeof(PrintManager.Properties.Common))]
            Valid = 0x0,

            [LocalizedDescription("ImportValidation_MissingName", typeof(PrintManager.Properties.Common))]
            MissingName = 0x1,

            [LocalizedDescription("ImportValidation_PasswordTooShort", typeof(PrintManager.Properties.Common))]
            PasswordTooShort = 0x2,

            [LocalizedDescription("ImportValidation_EmailInvalid", typeof(PrintManager.Properties.Common))]
            EmailInvalid = 0x3,
        }

        public const int MinimumPasswordLength = 0x4;
        public const int MinimumNameLength = 0x3;

        public ImportValidation Valid { get; set; }
        public string UserName { get; set; }
        public string FullName { get; set; }
        public string Department { get; set; }
        public string Email { get; set; }
        public string Group { get; set; }
        public string Password { get; set; }

        [NonSerialized]
        public int? DepartmentID;

        [NonSerialized]
        public int? GroupID;

        [NonSerialized]
        public int DomainID;

        /// <summary>
        /// Returns null when the password fails MeetsMinLength for MinimumPasswordLength (4) or
        /// when hashing reports failure. Otherwise it returns the hash written to encryptPassword.
        /// </summary>
        public string GetEncryptedPassword()
        {
            string encryptPassword;

            if (
                    this.Password.MeetsMinLength(UserImport.MinimumPasswordLength) &&
                    new PrintManager.Net35.PMPSecurityV2().GeneratePasswordHash(this.Password, out encryptPassword, PMPSecurity.PMP_HASH_TYPE.SHA512_v1)
                )
            {
                return encryptPassword;
            }
            return null;
        }

        public bool HasWarning()
        {
            return (this.Valid == ImportValidation.EmailInvalid);
        }

        public bool HasError()
        {
            // Only PasswordTooShort and MissingName count as errors. EmailInvalid is a warning, so
            // HasError does not flag such a row.
            return (
                this.Valid != ImportValidation.Valid &&
                this.Valid.In(
                    ImportValidation.PasswordTooShort,
                    ImportValidation.MissingName));
        }

        /// <summary>
        /// The checks run in the order name, password, email, and the first failure wins. For
        /// example, a two-character user name gives MissingName even if the email is also bad.
        /// Returns this so calls can be chained.
        /// </summary>
        public UserImport Validate()
        {
            if (!this.UserName.MeetsMinLength(UserImport.MinimumNameLength))
            {
                this.Valid = ImportValidation.MissingName;
            }
            else if (!this.Password.MeetsMinLength(UserImport.MinimumPasswordLength, true))
            {
                this.Valid = ImportValidation.PasswordTooShort;
            }
            else if (!this.Email.IsEmptyOrValidEmail())
            {
                this.Valid = ImportValidation.EmailInvalid;
            }
            else
            {
                this.Valid = ImportValidation.Valid;
            }

            return this;
        }
    }
}
