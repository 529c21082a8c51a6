/*
 * Holds one billing account row read for import. Validate must run first: it clears root-only
 * fields on sub-projects, defaults Billable and sets Valid from the first failing check. HasError
 * and HasWarning then sort the Valid code into blocking and non-blocking. QualifiedPincode,
 * GetEncryptedPassword and GetMarkupForDB convert stored values for saving. BillingImportResult
 * pairs a processed row with its ID and a duplicate flag.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using static PrintManager.Crypt.PMPSecurity;
using PrintManager.Net35;
using PrintManager.Common;

namespace PrintManager.Api.Models {
    public class BillingImportResult {
        public int? BillingID { get; set; }
        public bool Duplicate { get; set; }
        public BillingImport ImportedAccount { get; set; }
    }

    public class BillingImport {
        /// <summary>
        /// Each code carries a localized description key from the Common resources.
        /// </summary>
        public enum ImportValidation {
            [LocalizedDescriptionAttribute("ImportValidation_Valid", typeof(Properties.Common))]
            Valid = 0,
            [LocalizedDescriptionAttribute("ImportValidation_MissingName", typeof(Properties.Common))]
            MissingName = 1,
            [LocalizedDescriptionAttribute("ImportValidation_PasswordTooShort", typeof(Properties.Common))]
            PasswordTooShort = 2,
            [LocalizedDescriptionAttribute("ImportValidation_PincodeTooShort", typeof(Properties.Common))]
            PincodeTooShort = 3,
            [LocalizedDescriptionAttribute("ImportValidation_MarkupOutOfRange", typeof(Properties.Common))]
            MarkupOutOfRange = 4,
            [LocalizedDescriptionAttribute("ImportValidation_EmailInvalid", typeof(Properties.Common))]
            EmailInvalid = 5,
        }
        public const int MinimumPincodeLength = 4;
        public const int MinimumPasswordLength = 6;
        public const int MinimumNameLength = 3;
        public ImportValidation Valid { get; set; }

        public string BillingName { get; set; }
        public string Parent { get; set; }

        public BillableOption? Billable { get; set; }
        public string Pincode { get; set; }

        /// <summary>
        /// Returns Pincode only when it passes the same length test Validate applies; otherwise
        /// null.
        /// </summary>
        public string QualifiedPincode() {
            if(Pincode.MeetsMinLength(MinimumPincodeLength, true)) {
                return Pincode;
            }
            return null;
        }
        /// <summary>
        /// MarkupOutOfRange, PincodeTooShort and EmailInvalid count as warnings.
        /// </summary>
        public bool HasWarning() {
            return Valid.In(ImportValidation.MarkupOutOfRange, ImportValidation.PincodeTooShort, ImportValidation.EmailInvalid);
        }
        public bool HasError() {
            // Only MissingName and PasswordTooShort are errors.
            if(Valid == ImportValidation.Valid) { return false; }
            return Valid.In(ImportValidation.PasswordTooShort, ImportValidation.MissingName);
        }
        private double _markup;
        /// <summary>
        /// Input is a percentage stored as a fraction, so 15 is kept as 0.15. The getter returns
        /// that fraction, never null.
        /// </summary>
        public double? Markup { get { return _markup; } set { if(value.HasValue) { _markup = value.Value / 100d; } else { _markup = 0; } } }
        /// <summary>
        /// Undoes the setter's scaling: a Markup set to 15 is held as 0.15 and comes back here as
        /// 15.
        /// </summary>
        public double GetMarkupForDB() {
            return _markup * 100d;
        }
        public string Password { get; set; }
        /// <summary>
        /// Returns a SHA512_v1 hash from PMPSecurityV2, or null when the password fails the length
        /// test or hashing reports failure.
        /// </summary>
        public string GetEncryptedPassword() {
            /* Don't allow empty passwords, weak passwords, or nulls. */
            if(Password.MeetsMinLength(MinimumPasswordLength)) {
                PMPSecurityV2 sec = new PMPSecurityV2();
                string hash;
                if(sec.GeneratePasswordHash(Password, out hash, PMP_HASH_TYPE.SHA512_v1)) {
                    return hash;
                }
            }
            return null;
        }
        public string Description { get; set; }
        public string Company { get; set; }
        public string BillingAddress { get; set; }
        public string BillingPhone { get; set; }
        public string BillingEmail { get; set; }

        public bool TopLevel() {
            return string.IsNullOrEmpty(this.Parent);
        }

        public bool IsSubProject() {
            return !this.TopLevel();
        }
        /// <summary>
        /// Valid keeps its default until this runs, so call it before HasError or HasWarning.
        /// Returns this for chaining.
        /// </summary>
        public BillingImport Validate() {
            /* Setup Billing Account for Sub-projects.  E.g. don't include anything that says this is a root node. */ 
            if(IsSubProject()) {
                // A row with a non-empty Parent is a sub-project, so its contact fields and
                // password are cleared; the password check below then sees null.
                Company = null;
                BillingAddress = null;
                BillingPhone = null;
                BillingEmail = null;
                Password = null;
            }

            /* Default to non-billable */ 
            if(!Billable.HasValue) Billable = BillableOption.NonBillable;
            

            /* Validate Import */
            if(!BillingName.MeetsMinLength(MinimumNameLength)) {
                // Checks run in order and the first failure wins: a row with a short name and a
                // bad email reports only MissingName.
                Valid = ImportValidation.MissingName;
            } else if(!Password.MeetsMinLength(MinimumPasswordLength, true)) {
                Valid = ImportValidation.PasswordTooShort;
            } else if(!Pincode.MeetsMinLength(MinimumPincodeLength, true)) {
                Valid = ImportValidation.PincodeTooShort;
            } else if(Markup < 0 || Markup > 1) {
                // Markup is compared as a fraction, so inputs from 0 to 100 pass, while an input
                // of 150 becomes 1.5 and is flagged.
                Valid = ImportValidation.MarkupOutOfRange;
            } else if(!BillingEmail.IsEmptyOrValidEmail()) {
                Valid = ImportValidation.EmailInvalid;
            } else {
                Valid = ImportValidation.Valid;
            }
            return this;
        }
    }
}
