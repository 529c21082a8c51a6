/*
 * Represents a stored billing account and prepares its password and pincode for saving.
 * GetPassword applies PasswordOption, writing the hash back into Password. The pincode helpers
 * test or return Pincode against the minimum length. GenerateRandomPincode builds digit strings
 * through NextRandom, which draws from one shared, locked cryptographic generator.
 */
using Newtonsoft.Json;
using PrintManager.Common;
using static PrintManager.Crypt.PMPSecurity;
using PrintManager.Net35;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace PrintManager.Api.Models {
    public class BillingModel {
        public const int MinimumPasswordLength = 6;
        public const int MinimumPincodeLength = 4;

        public int BillingID { get; set; }
        public string Name { get; set; }
        public int? ParentID { get; set; }
        public string ParentName { get; set; }
        public string Description { get; set; }
        public string Company { get; set; }
        public string BillingAddress { get; set; }
        public string BillingPhone { get; set; }
        public string BillingEmail { get; set; }
        public DateTime? LastJobDate { get; set; }
        public ActiveState Active { get; set; }
        public string Pincode { get; set; }
        public double Markup { get; set; }
        public PasswordOption PasswordOption { get; set; }
        public BillableOption Billable { get; set; }
        public PincodeOption PinCodeOption { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// Gets an Encrypted password.
        /// </summary>
        /// <param name="password">Password to encrypt</param>
        public string GetEncryptedPassword(string password) {
            /* Don't allow empty passwords, weak passwords, or nulls. */
            if(password.MeetsMinLength(MinimumPasswordLength)) {
                PMPSecurityV2 sec = new PMPSecurityV2();
                string hash;
                if(sec.GeneratePasswordHash(password, out hash, PMP_HASH_TYPE.SHA512_v1)) {
                    return hash;
                }
            }
            return null;
        }

        static RNGCryptoServiceProvider random = new RNGCryptoServiceProvider();
        /// <summary>
        /// Returns a value from minValue up to but not including maxValue: four random bytes read
        /// as a uint, reduced modulo the range width, then offset. NextRandom(1, 10) yields 1 to 9.
        /// The lock serialises use of the static generator shared by all callers.
        /// </summary>
        static int NextRandom(int minValue, int maxValue) {
            byte[] buffer = new byte[4];
            lock(random) { random.GetBytes(buffer); }
            return minValue + (int)(BitConverter.ToUInt32(buffer, 0) % (uint)(maxValue - minValue));
        }
        /// <summary>
        /// The first digit is drawn from 1 to 9 and later ones from 0 to 9, so the result never
        /// starts with zero; length 0 gives an empty string. isFirstChar relies on ToArray running
        /// the Select in sequence order.
        /// </summary>
        public static string GenerateRandomPincode(int length) {
            const string chars = "0123456789";
            bool isFirstChar = true;
            return new string(Enumerable.Repeat(chars, length)
              .Select(s => {
                  char c = s[NextRandom(isFirstChar ? 1 : 0, s.Length)];
                  isFirstChar = false;
                  return c;
              }).ToArray());
        }

        /// <summary>
        /// Same length test as QualifiedPincodeString, returned as a bool.
        /// </summary>
        public bool QualifiedPincode() {
            if(Pincode.MeetsMinLength(MinimumPincodeLength, true)) {
                return true;
            }
            return false;
        }

        public string QualifiedPincodeString() {
            if(Pincode.MeetsMinLength(MinimumPincodeLength, true)) {
                return Pincode;
            }
            return null;
        }
        /// <summary>
        /// With PasswordOption.None, Password is cleared. Otherwise a non-empty Password is
        /// replaced in place by its hash, or by null if hashing declines it, and that same value is
        /// returned.
        /// </summary>
        public string GetPassword() {
            switch(PasswordOption) {
                case PasswordOption.None:
                    Password = null;
                    break;
                default:
                    if(!string.IsNullOrEmpty(Password)) {
                        Password = GetEncryptedPassword(Password);
                    }
                    break;
            }
            return Password;
        }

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
    }
}
