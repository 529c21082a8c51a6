/*
 * Unit tests for the API models' import-row validation, password hashing, pincode generation,
 * environmental figures and document-type lookup. Each test builds a model directly, calls one
 * method and checks the result with xUnit assertions. The validation theories fix both which check
 * wins when several fail and how each outcome is split into errors, which block an import, and
 * warnings, which do not. Hashes are checked by verifying them back with PMPSecurityV2 rather than
 * against fixed strings, because the same password hashes differently each time.
 */
using System.Linq;
using PrintManager.Api.Models;
using PrintManager.Common;
using PrintManager.Net35;
using Xunit;

namespace PrintManager.Tests
{
    public class ApiModelTests
    {
        /// <summary>
        /// The rows show where the checks draw their lines: "jo" counts as a missing name while
        /// "jdoe" passes, "abc" is too short while "abcd" passes, and a null password or email is
        /// accepted.
        /// </summary>
        [Theory]
        [InlineData("jdoe", null, null, UserImport.ImportValidation.Valid, false)]
        [InlineData("jdoe", "abcd", "jane@example.com", UserImport.ImportValidation.Valid, false)]
        [InlineData("jo", "abcd", null, UserImport.ImportValidation.MissingName, true)]
        [InlineData(null, null, null, UserImport.ImportValidation.MissingName, true)]
        [InlineData("jdoe", "abc", null, UserImport.ImportValidation.PasswordTooShort, true)]
        [InlineData("jdoe", "abcd", "jane@", UserImport.ImportValidation.EmailInvalid, false)]
        // Only the first failing check is kept.
        [InlineData("jo", "abc", "jane@", UserImport.ImportValidation.MissingName, true)]
        public void UserImportValidateRecordsTheFirstFailingField(string userName, string password, string email,
            UserImport.ImportValidation expected, bool blocksImport)
        {
            // The user name is the name a row needs; the full name may be left out.
            var row = new UserImport { UserName = userName, Password = password, Email = email }.Validate();

            Assert.Equal(expected, row.Valid);
            // MissingName and PasswordTooShort make HasError true; EmailInvalid only sets
            // HasWarning, and a valid row sets neither.
            Assert.Equal(blocksImport, row.HasError());
            Assert.Equal(expected == UserImport.ImportValidation.EmailInvalid, row.HasWarning());
        }

        /// <summary>
        /// The passing and failing rows bracket each limit: "secret1" passes while "12345" is too
        /// short, pincode "1234" passes while "123" fails, markup 15 is in range while -5 and 250
        /// are not, and a row with no password, pincode, markup or email is valid.
        /// </summary>
        [Theory]
        [InlineData("Marketing", null, "secret1", "1234", 15.0, "billing@example.com", BillingImport.ImportValidation.Valid)]
        [InlineData("Marketing", null, null, null, null, null, BillingImport.ImportValidation.Valid)]
        // A sub-project drops its own password and contact details before the checks.
        [InlineData("Campaign", "Marketing", "123", "1234", 0.0, "bad", BillingImport.ImportValidation.Valid)]
        [InlineData("Mk", null, "secret1", "1234", 15.0, null, BillingImport.ImportValidation.MissingName)]
        [InlineData("Marketing", null, "12345", "1234", 15.0, null, BillingImport.ImportValidation.PasswordTooShort)]
        [InlineData("Marketing", null, "secret1", "123", 15.0, null, BillingImport.ImportValidation.PincodeTooShort)]
        [InlineData("Marketing", null, "secret1", "1234", -5.0, null, BillingImport.ImportValidation.MarkupOutOfRange)]
        [InlineData("Marketing", null, "secret1", "1234", 250.0, null, BillingImport.ImportValidation.MarkupOutOfRange)]
        [InlineData("Marketing", null, "secret1", "1234", 15.0, "billing@", BillingImport.ImportValidation.EmailInvalid)]
        public void BillingImportValidateRecordsTheFirstFailingField(string name, string parent, string password, string pincode,
            double? markup, string email, BillingImport.ImportValidation expected)
        {
            var row = new BillingImport
            {
                BillingName = name,
                Parent = parent,
                Password = password,
                Pincode = pincode,
                Markup = markup,
                BillingEmail = email,
            }.Validate();

            Assert.Equal(expected, row.Valid);
            // Every row here, valid or not, comes back NonBillable.
            Assert.Equal(BillableOption.NonBillable, row.Billable);
            // Only a missing name or a short password is an error; a pincode, markup or email
            // failure is a warning, so HasWarning is true exactly when the row failed without an
            // error.
            Assert.Equal(expected == BillingImport.ImportValidation.MissingName || expected == BillingImport.ImportValidation.PasswordTooShort, row.HasError());
            Assert.Equal(expected != BillingImport.ImportValidation.Valid && !row.HasError(), row.HasWarning());
        }

        [Fact]
        public void BillingPasswordIsStoredAsASaltedSha512HashThatOnlyTheRightPasswordMatches()
        {
            var project = new BillingModel { Name = "Marketing", PasswordOption = PasswordOption.Prompt, Password = "secret1" };
            var hash = project.GetPassword();
            var again = new BillingModel { PasswordOption = PasswordOption.Prompt, Password = "secret1" }.GetPassword();

            Assert.StartsWith("{PMH_512_1}", hash);
            // The 128 matches a SHA-512 digest written as hex: 64 bytes at two characters each.
            Assert.Equal("{PMH_512_1}".Length + 8 + 128 + 8, hash.Length);
            // Hashing "secret1" twice gives different strings, so two hashes can't be compared
            // directly; only VerifyPassword tells whether a password matches.
            Assert.NotEqual(hash, again);
            // As BillingRepository.CheckProjectPassword verifies: with the project name and the database signature.
            Assert.True(new PMPSecurityV2().VerifyPassword(hash, "secret1", project.Name, "signature"));
            Assert.False(new PMPSecurityV2().VerifyPassword(hash, "secret2", project.Name, "signature"));
            // Verification is case-sensitive: "Secret1" is rejected.
            Assert.False(new PMPSecurityV2().VerifyPassword(hash, "Secret1", project.Name, "signature"));
        }

        /// <summary>
        /// Each row is dropped for its own reason: None discards even "secret1", Prompt discards
        /// the five-character "12345", and UseParent discards an empty password.
        /// </summary>
        [Theory]
        [InlineData(PasswordOption.None, "secret1")]
        [InlineData(PasswordOption.Prompt, "12345")]
        [InlineData(PasswordOption.UseParent, "")]
        public void BillingPasswordIsDroppedWhenUnsecuredOrTooShort(PasswordOption option, string password)
        {
            var project = new BillingModel { PasswordOption = option, Password = password };

            Assert.True(string.IsNullOrEmpty(project.GetPassword()));
        }

        [Fact]
        public void UserImportPasswordIsASaltedSha512HashThatOnlyTheRightPasswordMatches()
        {
            var hash = new UserImport { Password = "abcd" }.GetEncryptedPassword();

            Assert.StartsWith("{PMH_512_1}", hash);
            Assert.True(new PMPSecurityV2().VerifyPassword(hash, "abcd"));
            Assert.False(new PMPSecurityV2().VerifyPassword(hash, "abce"));
        }

        [Theory]
        [InlineData(4)]
        [InlineData(9)]
        public void GeneratedPincodesAreDigitsWithoutALeadingZero(int length)
        {
            var pins = Enumerable.Range(0, 300).Select(_ => BillingModel.GenerateRandomPincode(length)).ToList();

            Assert.All(pins, pin =>
            {
                Assert.Equal(length, pin.Length);
                Assert.True(pin.All(char.IsDigit), pin);
                Assert.NotEqual('0', pin[0]);
                Assert.True(new BillingModel { Pincode = pin }.QualifiedPincode());
            });
            // With 4 digits and no leading zero there are 9000 possible pins; 300 draws are
            // expected to repeat only about 300·299/2/9000 ≈ 5 times, so more than 250 distinct
            // values leaves ample room.
            Assert.True(pins.Distinct().Count() > 250);
        }

        [Fact]
        public void JobSummaryEnvironmentalFiguresScaleWithSheetsUsedAndSaved()
        {
            var summary = new JobSummaryModel { SheetsUsed = 10000, SheetsSaved = 2500 };
            summary.PopulateEnvironmental();

            var e = summary.Environmental;
            // Each saved figure is exactly a quarter of the used one, matching 2500 of 10000
            // sheets: 1.200005 × 0.25 = 0.30000125, 534.933006 × 0.25 = 133.7332515, 319.925603 ×
            // 0.25 = 79.98140075; the last argument compares to nine decimal places.
            Assert.Equal(1.200005, e.TreesUsed, 9);
            Assert.Equal(0.30000125, e.TreesSaved, 9);
            Assert.Equal(534.933006, e.KilowattHoursUsed, 9);
            Assert.Equal(133.7332515, e.KilowattHoursSaved, 9);
            Assert.Equal(319.925603, e.PoundsCO2Used, 9);
            Assert.Equal(79.98140075, e.PoundsCO2Saved, 9);
        }

        /// <summary>
        /// The rows show that the lookup ignores case and any directory, reads only the last
        /// extension, so "report.pdf.zip" is unsupported, and treats a name without an extension as
        /// unsupported.
        /// </summary>
        [Theory]
        [InlineData("report.pdf", DocumentType.PDF)]
        [InlineData(@"C:\scans\PHOTO.JPG", DocumentType.Image)]
        [InlineData("drawing.emf", DocumentType.Image)]
        [InlineData("letter.docx", DocumentType.Document)]
        [InlineData("figures.CSV", DocumentType.Spreadsheet)]
        [InlineData("deck.pptx", DocumentType.Presentation)]
        [InlineData("budget.gsheet", DocumentType.GoogleDrive)]
        [InlineData("archive.zip", DocumentType.Unsupported)]
        [InlineData("README", DocumentType.Unsupported)]
        [InlineData("report.pdf.zip", DocumentType.Unsupported)]
        public void DocumentTypeFollowsTheFileExtension(string fileName, DocumentType expected)
        {
            Assert.Equal(expected, DocumentModel.GetDocumentType(fileName));
        }
    }
}
