/*
 * Provides password hashing, XML signatures, AES string encryption and machine-bound data
 * protection, and carries binary results as uppercase hex strings. Stored hashes and ciphertexts
 * begin with a brace-delimited type prefix. The Get*Type methods read and strip that prefix so the
 * matching verify or decrypt path can rebuild the same inputs. Salted hashes put eight hex
 * characters of random salt before and after the digest, and verification splits them back off.
 * AES keys and IVs come from CreateKeyAndIV, which stretches the password plus a fixed
 * eight-character salt with repeated SHA-1.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using System.Security;
using System.IO;

namespace PrintManager.Crypt
{
    /// <summary>
    /// Instance methods reuse the hash and AES objects held in fields, while the prefix parsers,
    /// DPAPI wrappers and hex helpers are static and need no instance.
    /// </summary>
    class PMPSecurity
    {
        /// <summary>
        /// Every call that selects HASH_ALGORITHM.SHA1 or SHA256 shares these two objects, so a
        /// custom algorithm given to the constructor changes every such hash this instance
        /// produces.
        /// </summary>
        private HashAlgorithm _sha1;
        private HashAlgorithm _sha256;
        /// <summary>
        /// Only the private EncryptData uses this provider; decryption builds its own provider on
        /// each call.
        /// </summary>
        AesCryptoServiceProvider _aesProvider;

        /// <summary>
        /// These prefixes are matched with StartsWith, and none is the leading part of another. The
        /// order of the checks in GetHashType and GetEncryptTypeFromString therefore does not
        /// change the result.
        /// </summary>
        private const String PMHLegacy_PREFIX = "{PMH_L}";
        private const String PMH_1_PREFIX = "{PMH_1}";
        private const String PMH_1_DBE_PREFIX = "{PMH_1_DBE}";
        private const String SHA512_v1_PREFIX = "{PMH_512_1}";
        private const String PME_1_PREFIX = "{PME_B_1}";
        private const String PME_1_DT_PREFIX = "{PME_DT_1}";
        private const String PME_1_DBE_PREFIX = "{PME_DBE_1}";
        private const String PM_XML_1_STRING = "PM_XML_1";
        private const String PMH_MD5_PREFIX = "{PMH_MD5}";

        /// <summary>
        /// Eight random bytes become sixteen hex characters. The same constant is then used as a
        /// character count, which splits each salted value into an eight-character pre-salt and an
        /// eight-character post-salt.
        /// </summary>
        public const Int32 SALT_BYTES = 8;
        private const Int32 DB_SIGN_SIZE = 4;
        /// <summary>
        /// IV_SIZE matches the 16-byte AES block and KEY_SIZE gives a 256-bit key, so
        /// CreateKeyAndIV must produce at least their sum, 48 bytes.
        /// </summary>
        private const Int32 IV_SIZE = 16;
        private const Int32 KEY_SIZE = 32;
        /// <summary>
        /// This is the number of SHA-1 passes per derived block in CreateKeyAndIV: one initial hash
        /// plus one rehash.
        /// </summary>
        private const Int32 ITERATIONS = 2;

        /// <summary>
        /// A custom symmetric algorithm is kept only when it is an AesCryptoServiceProvider. Any
        /// other SymmetricAlgorithm is treated like null and replaced by a new default provider.
        /// </summary>
        internal PMPSecurity(HashAlgorithm custom_sha1 = null, HashAlgorithm custom_sha256 = null, SymmetricAlgorithm custom_rijndael = null)
        {
            _sha1 = custom_sha1 ?? new SHA1CryptoServiceProvider();
            _sha256 = custom_sha256 ?? new SHA256CryptoServiceProvider();
            _aesProvider = custom_rijndael as AesCryptoServiceProvider ?? new AesCryptoServiceProvider();
        }

        /// <summary>
        /// Input without a recognised prefix is reported as PMH_L and left unchanged, so an
        /// unprefixed stored hash is verified as a legacy hash. With stripPrefix the ref string is
        /// rewritten, and Replace removes every occurrence of the prefix text, not only the leading
        /// one. For example, "{PMH_1}abc" gives PMH_1 and "abc".
        /// </summary>
        internal static PMP_HASH_TYPE GetHashType(ref String hash, Boolean stripPrefix = false)
        {
            var type = PMP_HASH_TYPE.PMH_L;
            if (hash.StartsWith(PMH_MD5_PREFIX))
            {
                type = PMP_HASH_TYPE.MD5;
                if (stripPrefix)
                {
                    hash = hash.Replace(PMH_MD5_PREFIX, "");
                }
            }
            else if (hash.StartsWith(PMHLegacy_PREFIX))
            {
                type = PMP_HASH_TYPE.PMH_L;
                if (stripPrefix)
                {
                    hash = hash.Replace(PMHLegacy_PREFIX, "");
                }
            }
            else if (hash.StartsWith(PMH_1_PREFIX))
            {
                type = PMP_HASH_TYPE.PMH_1;
                if (stripPrefix)
                {
                    hash = hash.Replace(PMH_1_PREFIX, "");
                }
            }
            else if (hash.StartsWith(PMH_1_DBE_PREFIX))
            {
                type = PMP_HASH_TYPE.PMH_1_DBE;
                if (stripPrefix)
                {
                    hash = hash.Replace(PMH_1_DBE_PREFIX, "");
                }
            }
            else if (hash.StartsWith(SHA512_v1_PREFIX))
            {
                type = PMP_HASH_TYPE.SHA512_v1;
                if (stripPrefix)
                {
                    hash = hash.Replace(SHA512_v1_PREFIX, "");
                }
            }

            return type;
        }
        /// <summary>
        /// This is the inverse of GetHashType's mapping and returns null for a value outside the
        /// enum.
        /// </summary>
        internal static String GetHashTypeString(PMP_HASH_TYPE type)
        {
            switch (type)
            {
                case PMP_HASH_TYPE.MD5:
                    return PMH_MD5_PREFIX;
                case PMP_HASH_TYPE.PMH_1:
                    return PMH_1_PREFIX;
                case PMP_HASH_TYPE.PMH_L:
                    return PMHLegacy_PREFIX;
                case PMP_HASH_TYPE.PMH_1_DBE:
                    return PMH_1_DBE_PREFIX;
                case PMP_HASH_TYPE.SHA512_v1:
                    return SHA512_v1_PREFIX;
            }
            return null;
        }
        #region Encryption String Types
        /// <summary>
        /// Returns null for any value outside the three encryption types.
        /// </summary>
        internal static String GetEncryptTypeString(PMP_ENCRYPT_TYPE type)
        {
            switch (type)
            {
                case PMP_ENCRYPT_TYPE.PMPE_B_1:
                    return PME_1_PREFIX;
                case PMP_ENCRYPT_TYPE.PMPE_DT_1:
                    return PME_1_DT_PREFIX;
                case PMP_ENCRYPT_TYPE.PMPE_DBE_1:
                    return PME_1_DBE_PREFIX;
            }
            return null;
        }

        /// <summary>
        /// Unprefixed data defaults to PMPE_B_1 and is returned whole, so DecryptData then tries
        /// the basic key on it.
        /// </summary>
        internal static PMP_ENCRYPT_TYPE GetEncryptTypeFromString(ref String encrypted_data, Boolean stripPrefix = false)
        {
            var type = PMP_ENCRYPT_TYPE.PMPE_B_1;
            if (encrypted_data.StartsWith(PME_1_PREFIX))
            {
                type = PMP_ENCRYPT_TYPE.PMPE_B_1;
                if (stripPrefix)
                {
                    encrypted_data = encrypted_data.Replace(PME_1_PREFIX, "");
                }
            }
            else if (encrypted_data.StartsWith(PME_1_DT_PREFIX))
            {
                type = PMP_ENCRYPT_TYPE.PMPE_DT_1;
                if (stripPrefix)
                {
                    encrypted_data = encrypted_data.Replace(PME_1_DT_PREFIX, "");
                }
            }
            else if (encrypted_data.StartsWith(PME_1_DBE_PREFIX))
            {
                type = PMP_ENCRYPT_TYPE.PMPE_DBE_1;
                if (stripPrefix)
                {
                    encrypted_data = encrypted_data.Replace(PME_1_DBE_PREFIX, "");
                }
            }
            return type;
        }
        #endregion

        #region Main methods

        /// <summary>
        /// Reads the type prefix, derives the same key and IV that EncryptData used for that type,
        /// then decrypts the remaining hex. It returns false with decrypted set to null when no key
        /// can be made, including PMPE_DBE_1 without a DBidHash. It also returns false when
        /// decryption yields an empty string.
        /// </summary>
        internal Boolean DecryptData(String encrypteddata, String pass, out String decrypted, String DBidHash = null)
        {
            var type = GetEncryptTypeFromString(ref encrypteddata, true);

            byte[] KeyBytes = null;
            byte[] IVBytes = null;
            Boolean keySetSucess = false;

            switch (type)
            {
                case PMP_ENCRYPT_TYPE.PMPE_B_1:
                    {
                        // Each fixed salt string is eight ASCII characters, the exact length
                        // CreateKeyAndIV requires; any other length would make AESInit return
                        // false.
                        keySetSucess = AESInit(pass, "basic123", out KeyBytes, out IVBytes);
                        break;
                    }
                case PMP_ENCRYPT_TYPE.PMPE_DT_1:
                    {
                        // The current day of the month is mixed into the key. Data encrypted on
                        // the 3rd therefore decrypts only on a day that is also a 3rd.
                        keySetSucess = AESInit(pass, "dt123456", out KeyBytes, out IVBytes, new byte[] { (byte)DateTime.Now.Day });
                        break;
                    }
                case PMP_ENCRYPT_TYPE.PMPE_DBE_1:
                    {
                        if (DBidHash != null)
                        {
                            // DBidHash is parsed as hex, and a non-hex character throws
                            // FormatException here, outside AESInit's catch.
                            byte[] extraSalt = StringToBytes(DBidHash);
                            keySetSucess = AESInit(pass, "dbe12345", out KeyBytes, out IVBytes, extraSalt);
                        }
                        break;
                    }
            }


            if (keySetSucess)
            {
                decrypted = DecryptData(encrypteddata, KeyBytes, IVBytes);

                // The private DecryptData returns an empty string on any exception, and an
                // encrypted empty plaintext also decrypts to an empty string, so both cases are
                // reported as failure.
                if (string.IsNullOrEmpty(decrypted))
                {
                    return false;
                }

                return true;
            }
            decrypted = null;
            return false;
        }

        /// <summary>
        /// DecryptData must later get the same type, password and DBidHash, and for PMPE_DT_1 the
        /// same day of the month. On success the output is the type prefix followed by the
        /// uppercase hex ciphertext.
        /// </summary>
        internal Boolean EncryptData(PMP_ENCRYPT_TYPE type,
            String data, String pass, out String encrypteddata, String DBidHash = null)
        {
            byte[] KeyBytes = null;
            byte[] IVBytes = null;
            Boolean keySetSucess = false;

            switch (type)
            {
                case PMP_ENCRYPT_TYPE.PMPE_B_1:
                    {
                        keySetSucess = AESInit(pass, "basic123", out KeyBytes, out IVBytes);
                        break;
                    }
                case PMP_ENCRYPT_TYPE.PMPE_DT_1:
                    {
                        keySetSucess = AESInit(pass, "dt123456", out KeyBytes, out IVBytes, new byte[] { (byte)DateTime.Now.Day });
                        break;
                    }
                case PMP_ENCRYPT_TYPE.PMPE_DBE_1:
                    {
                        if (DBidHash != null)
                        {
                            byte[] extraSalt = StringToBytes(DBidHash);
                            keySetSucess = AESInit(pass, "dbe12345", out KeyBytes, out IVBytes, extraSalt);
                        }
                        break;
                    }
            }

            if (keySetSucess)
            {
                encrypteddata = EncryptData(data, KeyBytes, IVBytes);

                if (encrypteddata.Length > 0)
                {
                    // The prefix lets DecryptData choose the key derivation without being told the
                    // type.
                    encrypteddata = encrypteddata.Insert(0, GetEncryptTypeString(type));

                    return true;
                }
            }
            else
            {
                encrypteddata = null;
                return false;
            }
            return false;
        }

        /// <summary>
        /// Only PM_XML_1 is produced; Licensed returns false with a null signature. The digest
        /// covers the ASCII pre-salt, the given bytes, the ASCII post-salt and the UTF-16 salt
        /// argument, in that order. The result is the pre-salt, 64 SHA-256 hex characters and the
        /// post-salt: 80 characters with no type prefix.
        /// </summary>
        internal Boolean GenerateXMLSignature(Byte[] releventBytes, String salt, PMP_SIGN_TYPE type,
            out String signature)
        {
            if (type == PMP_SIGN_TYPE.PM_XML_1)
            {
                // Produces sixteen hex characters, which are split eight and eight below.
                String rand = GenerateSalt(SALT_BYTES);

                String preSalt = rand.Substring(0, SALT_BYTES);
                String postSalt = rand.Substring(SALT_BYTES);

                var hashes = new List<Byte>();

                hashes.AddRange(Encoding.ASCII.GetBytes(preSalt));
                hashes.AddRange(releventBytes);
                hashes.AddRange(Encoding.ASCII.GetBytes(postSalt));
                // The salt argument is encoded as UTF-16 while the random salts are ASCII, and
                // VerifyXMLSignature must encode them the same way to get the same digest.
                hashes.AddRange(Encoding.Unicode.GetBytes(salt));

                if (Hasher(hashes.ToArray(), out signature, HASH_ALGORITHM.SHA256))
                {
                    signature = String.Format("{0}{1}{2}", preSalt, signature, postSalt);
                    return true;
                }
            }

            signature = null;
            return false;
        }

        /// <summary>
        /// Rebuilds GenerateXMLSignature's byte sequence from the salts embedded in storedhash and
        /// compares digests case-insensitively. A storedhash shorter than 16 characters makes
        /// Substring throw instead of returning false.
        /// </summary>
        internal Boolean VerifyXMLSignature(Byte[] releventBytes, String storedhash, String salt, PMP_SIGN_TYPE type)
        {
            if (type == PMP_SIGN_TYPE.PM_XML_1)
            {
                String preSalt = storedhash.Substring(0, SALT_BYTES);
                String postSalt = storedhash.Substring(storedhash.Length - SALT_BYTES, SALT_BYTES);

                // Removes both eight-character salts and keeps only the hex digest; an
                // 80-character signature leaves 64 characters.
                storedhash = storedhash.Substring(SALT_BYTES, storedhash.Length - SALT_BYTES - SALT_BYTES);

                var hashes = new List<Byte>();

                hashes.AddRange(Encoding.ASCII.GetBytes(preSalt));
                hashes.AddRange(releventBytes);
                hashes.AddRange(Encoding.ASCII.GetBytes(postSalt));
                hashes.AddRange(Encoding.Unicode.GetBytes(salt));

                String recalculatedHash;

                if (Hasher(hashes.ToArray(), out recalculatedHash, HASH_ALGORITHM.SHA256))
                {
                    // Lowercasing both sides makes the match independent of hex letter case.
                    if (storedhash.ToLower() == recalculatedHash.ToLower())
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Hashes the UTF-16 bytes of the salted password and puts the type prefix in front. PMH_L
        /// needs user and PMH_1_DBE needs entropy; without them the result is false with a null
        /// output. PMH_L adds no random salt, so the same inputs always give the same hash.
        /// </summary>
        internal Boolean GeneratePasswordHash(String password,
            out String output,
            PMP_HASH_TYPE type = PMP_HASH_TYPE.PMH_1,
            String user = null,
            String entropy = null)
        {
            output = null;

            switch (type)
            {
                case PMP_HASH_TYPE.PMH_L:
                    {
                        if (user != null)
                        {
                            // Only the length-and-user part is lowercased, so the username is
                            // case-insensitive but the password is not. For example, password
                            // "Abc" with user "Bob" hashes "3.bob.Abc".
                            String assignStr = String.Format("{0}.{1}.", password.Length, user).ToLower();
                            assignStr += password;
                            if (Hasher(Encoding.Unicode.GetBytes(assignStr), out output, HASH_ALGORITHM.SHA256))
                            {
                                output = String.Format("{0}{1}", GetHashTypeString(type), output);
                                return true;
                            }
                        }
                        break;
                    }
                case PMP_HASH_TYPE.PMH_1:
                    {
                        String rand = GenerateSalt(SALT_BYTES);

                        String preSalt = rand.Substring(0, SALT_BYTES);
                        String postSalt = rand.Substring(SALT_BYTES);
                        // The result is laid out as prefix, eight salt characters, 40 SHA-1 hex
                        // characters, then eight salt characters. VerifyPassword relies on the
                        // salts sitting at both ends.
                        String assignStr = String.Format("{0}{1}{2}", preSalt, password, postSalt);

                        if (Hasher(Encoding.Unicode.GetBytes(assignStr), out output, HASH_ALGORITHM.SHA1))
                        {
                            output = String.Format("{0}{1}{2}{3}", GetHashTypeString(type), preSalt, output,
                                postSalt);
                            return true;
                        }
                        break;
                    }
                case PMP_HASH_TYPE.PMH_1_DBE:
                    {
                        if (entropy == null) return false;

                        String rand = GenerateSalt(SALT_BYTES);

                        String preSalt = rand.Substring(0, SALT_BYTES);
                        String postSalt = rand.Substring(SALT_BYTES);

                        // The entropy is hashed but not stored, so verification needs the same
                        // value supplied again.
                        String assignStr = String.Format("{0}{1}{2}{3}", preSalt, password, postSalt, entropy);

                        if (Hasher(Encoding.Unicode.GetBytes(assignStr), out output, HASH_ALGORITHM.SHA1))
                        {
                            output = String.Format("{0}{1}{2}{3}", GetHashTypeString(type), preSalt, output,
                                postSalt);
                            return true;
                        }
                        break;
                    }
                case PMP_HASH_TYPE.MD5:
                case PMP_HASH_TYPE.SHA512_v1:
                    {
                        String rand = GenerateSalt(SALT_BYTES);

                        String preSalt = rand.Substring(0, SALT_BYTES);
                        String postSalt = rand.Substring(SALT_BYTES);
                        String assignStr = String.Format("{0}{1}{2}", preSalt, password, postSalt);

                        // MD5 and SHA-512 use a fresh algorithm that is disposed after use,
                        // instead of the shared fields. Their digests are 32 and 128 hex
                        // characters.
                        using (HashAlgorithm algorithm = type == PMP_HASH_TYPE.MD5 ? (HashAlgorithm)new MD5CryptoServiceProvider() : new SHA512Managed())
                        {
                            if (Hasher(Encoding.Unicode.GetBytes(assignStr), out output, algorithm))
                            {
                                output = String.Format("{0}{1}{2}{3}", GetHashTypeString(type), preSalt, output,
                                    postSalt);
                                return true;
                            }
                        }
                        break;
                    }
            }

            return false;
        }

        /// <summary>
        /// Strips the type prefix and recomputes the hash the way GeneratePasswordHash built it for
        /// that type, then compares the hex case-insensitively. PMH_L needs username and PMH_1_DBE
        /// needs entropy; without them the result is false.
        /// </summary>
        internal Boolean VerifyPassword(String storedhash, String password,
            String username = null, String entropy = null)
        {
            var type = GetHashType(ref storedhash, true);
            switch (type)
            {
                case PMP_HASH_TYPE.PMH_L:
                    {
                        if (username != null)
                        {
                            String recalAssign = String.Format("{0}.{1}.", password.Length, username).ToLower();
                            recalAssign += password;
                            String recalculatedHash;
                            if (Hasher(Encoding.Unicode.GetBytes(recalAssign), out recalculatedHash,
                                HASH_ALGORITHM.SHA256))
                            {
                                if (storedhash.ToLower() == recalculatedHash.ToLower())
                                {
                                    return true;
                                }
                            }
                        }
                        break;
                    }
                case PMP_HASH_TYPE.PMH_1:
                    {
                        // The salts are always the first and last eight characters, and a stored
                        // value shorter than 16 characters makes Substring throw.
                        String preSalt = storedhash.Substring(0, SALT_BYTES);
                        String postSalt = storedhash.Substring(storedhash.Length - SALT_BYTES, SALT_BYTES);

                        storedhash = storedhash.Substring(SALT_BYTES, storedhash.Length - SALT_BYTES - SALT_BYTES);

                        String recalAssign = String.Format("{0}{1}{2}", preSalt, password, postSalt);

                        String recalculatedHash;
                        if (Hasher(Encoding.Unicode.GetBytes(recalAssign), out recalculatedHash, HASH_ALGORITHM.SHA1))
                        {
                            if (storedhash.ToLower() == recalculatedHash.ToLower())
                            {
                                return true;
                            }
                        }
                        break;
                    }
                case PMP_HASH_TYPE.PMH_1_DBE:
                    {
                        // This check comes before the salt split, so missing entropy returns false
                        // even for a malformed stored value.
                        if (entropy == null) return false;

                        String preSalt = storedhash.Substring(0, SALT_BYTES);
                        String postSalt = storedhash.Substring(storedhash.Length - SALT_BYTES, SALT_BYTES);

                        storedhash = storedhash.Substring(SALT_BYTES, storedhash.Length - SALT_BYTES - SALT_BYTES);

                        String recalAssign = String.Format("{0}{1}{2}{3}", preSalt, password, postSalt, entropy);

                        String recalculatedHash;
                        if (Hasher(Encoding.Unicode.GetBytes(recalAssign), out recalculatedHash, HASH_ALGORITHM.SHA1))
                        {
                            if (storedhash.ToLower() == recalculatedHash.ToLower())
                            {
                                return true;
                            }
                        }

                        break;
                    }
                case PMP_HASH_TYPE.MD5:
                case PMP_HASH_TYPE.SHA512_v1:
                    {
                        String preSalt = storedhash.Substring(0, SALT_BYTES);
                        String postSalt = storedhash.Substring(storedhash.Length - SALT_BYTES, SALT_BYTES);

                        storedhash = storedhash.Substring(SALT_BYTES, storedhash.Length - SALT_BYTES - SALT_BYTES);

                        String recalAssign = String.Format("{0}{1}{2}", preSalt, password, postSalt);

                        String recalculatedHash;
                        using (HashAlgorithm algorithm = type == PMP_HASH_TYPE.MD5 ? (HashAlgorithm)new MD5CryptoServiceProvider() : new SHA512Managed())
                        {
                            if (Hasher(Encoding.Unicode.GetBytes(recalAssign), out recalculatedHash, algorithm))
                            {
                                if (storedhash.ToLower() == recalculatedHash.ToLower())
                                {
                                    return true;
                                }
                            }
                        }
                        break;
                    }
            }

            return false;
        }

        /// <summary>
        /// Encrypts the UTF-16 bytes with Windows DPAPI in machine scope. Any process on the same
        /// machine that passes the same context can unprotect the result, but it cannot be
        /// unprotected on another machine. The context is wrapped into the optional entropy, and
        /// any exception gives false and null.
        /// </summary>
        static internal Boolean ProtectData(String data, String context, out String encryptedData)
        {
            var b = Encoding.Unicode.GetBytes(data);
            try
            {
                var enc = ProtectedData.Protect(Encoding.Unicode.GetBytes(data),
                    Encoding.Unicode.GetBytes(String.Format("tesla.{0}.alset", context)),
                    DataProtectionScope.LocalMachine
                    );
                encryptedData = BytesToString(enc);
                return true;
            }
            catch
            {
                encryptedData = null;
                return false;
            }
        }

        /// <summary>
        /// Reverses ProtectData and needs the same context that was used to protect. Hex parsing
        /// happens inside the try, so malformed input also returns false.
        /// </summary>
        static internal Boolean UnprotectData(String encryptedData, String context, out String data)
        {
            try
            {
                var dec = ProtectedData.Unprotect(StringToBytes(encryptedData),
                    Encoding.Unicode.GetBytes(String.Format("tesla.{0}.alset", context)),
                    DataProtectionScope.LocalMachine
                    );
                data = Encoding.Unicode.GetString(dec, 0, dec.Length);
                return true;
            }
            catch
            {
                data = null;
                return false;
            }
        }

        #endregion

        #region Helper methods
        /// <summary>
        /// Selects which shared field the enum overload of Hasher uses.
        /// </summary>
        enum HASH_ALGORITHM
        {
            SHA1,
            SHA256
        }

        internal enum PMP_ENCRYPT_TYPE
        {
            PMPE_B_1,
            PMPE_DT_1,
            PMPE_DBE_1
        }

        /// <summary>
        /// PMH_L is the zero value and also the type GetHashType reports for unprefixed input.
        /// </summary>
        internal enum PMP_HASH_TYPE
        {
            PMH_L,
            PMH_1,
            PMH_1_DBE,
            SHA512_v1,
            MD5
        }

        /// <summary>
        /// The signature methods accept Licensed but always return false for it.
        /// </summary>
        internal enum PMP_SIGN_TYPE
        {
            PM_XML_1,
            Licensed
        }

        /// <summary>
        /// Returns the digest as uppercase hex; the length check is false only for an empty digest.
        /// </summary>
        private Boolean Hasher(Byte[] tobehashed, out String output, HashAlgorithm algorithm)
        {
            Byte[] hashed = algorithm.ComputeHash(tobehashed);
            output = BytesToString(hashed);
            return output.Length > 0;
        }

        /// <summary>
        /// Resolves the enum to the shared SHA-1 or SHA-256 field. Those instances are reused
        /// across calls and are not disposed here.
        /// </summary>
        private Boolean Hasher(Byte[] tobehashed, out String output, HASH_ALGORITHM algy)
        {
            HashAlgorithm algorithm = null;

            switch (algy)
            {
                case HASH_ALGORITHM.SHA1:
                    algorithm = _sha1;
                    break;
                case HASH_ALGORITHM.SHA256:
                    algorithm = _sha256;
                    break;

            }

            return Hasher(tobehashed, out output, algorithm);
        }

        /// <summary>
        /// Produces uppercase hex with no separators, two characters per byte; bytes 0x0A and 0xFF
        /// give "0AFF".
        /// </summary>
        private static String BytesToString(Byte[] bytes)
        {
            return BitConverter.ToString(bytes).Replace("-", "");
        }

        /// <summary>
        /// Parses two hex characters per byte, in either case; "0aff" gives 0x0A and 0xFF. A
        /// trailing odd character is ignored because the length is halved by integer division, and
        /// a non-hex character throws FormatException.
        /// </summary>
        private static Byte[] StringToBytes(String data)
        {
            var bytes = new Byte[data.Length / 2];
            var strBytes = new System.IO.StringReader(data);
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(new string(new Char[] { (Char)strBytes.Read(), (Char)strBytes.Read() }), 16);
            }

            strBytes.Dispose();

            return bytes;
        }

        /// <summary>
        /// Returns 2 * size hex characters from the cryptographic random generator, so size 8 gives
        /// 16 characters.
        /// </summary>
        private static String GenerateSalt(Int32 size)
        {
            var rn = new RNGCryptoServiceProvider();
            var saltbytes = new Byte[size];
            rn.GetBytes(saltbytes);
            return BytesToString(saltbytes);
        }

        /// <summary>
        /// Derives the key and IV by chained SHA-1. Block 1 hashes data plus salt, and each later
        /// block hashes the previous finished block plus data plus salt. Every block is hashed
        /// count times in total. The key is bytes 0 to 31 of the concatenated blocks and the IV is
        /// bytes 32 to 47. Throws unless salt is exactly eight bytes.
        /// </summary>
        private static void CreateKeyAndIV(Byte[] data, Byte[] salt, Int32 count, out Byte[] key, out Byte[] iv)
        {
            //this salt is a set salt
            if (salt == null || salt.Length != 8)
            {
                throw new Exception("Encryption Error");
            }

            var dataAndSalt = new Byte[data.Length + salt.Length];
            Buffer.BlockCopy(data, 0, dataAndSalt, 0, data.Length);

            if (salt != null)
            {
                Buffer.BlockCopy(salt, 0, dataAndSalt, data.Length, salt.Length);
            }

            // A local SHA-1 is created here because the method is static and cannot reach the
            // instance field.
            var sha1 = new SHA1CryptoServiceProvider();
            List<Byte[]> hashes = new List<Byte[]>();
            Byte[] firstHash = sha1.ComputeHash(dataAndSalt);
            hashes.Add(firstHash);

            for (int i = 1; i < count; i++)
            {
                hashes[0] = sha1.ComputeHash(hashes[0]);
            }

            Int32 iterCount = hashes[0].Length;

            Int32 j = 1;
            // With 20-byte SHA-1 blocks, 20 < 48 adds block 2 (40 bytes) and 40 < 48 adds block 3
            // (60 bytes), then the loop stops.
            while (iterCount < KEY_SIZE + IV_SIZE)
            {
                var tobehashed = new List<Byte>(hashes[j - 1]);

                tobehashed.AddRange(dataAndSalt);

                Byte[] nextHash = sha1.ComputeHash(tobehashed.ToArray());
                hashes.Add(nextHash);

                for (int i = 1; i < count; i++)
                {
                    hashes[j] = sha1.ComputeHash(hashes[j]);
                }

                iterCount += hashes[j].Length;
                j++;
            }
            sha1.Clear();

            var alldone = new List<Byte>();

            foreach (var one in hashes)
            {
                alldone.AddRange(one);
            }

            key = new Byte[KEY_SIZE];
            iv = new Byte[IV_SIZE];

            alldone.CopyTo(0, key, 0, KEY_SIZE);
            alldone.CopyTo(KEY_SIZE, iv, 0, IV_SIZE);


        }

        private static void DeriveKeyAndIV(Byte[] data, Byte[] salt, Int32 count, out Byte[] key, out Byte[] iv)
        {
            //this salt is set salt
            if (salt == null || salt.Length != 8)
            {
                throw new Exception("Encryption Error");
            }

            var final = new List<Byte>();

            Byte[] hash = new Byte[0];
            Byte[] sourceBytes;
            Byte[] combination = new Byte[data.Length + (salt != null ? salt.Length : 0)];
            Buffer.BlockCopy(data, 0, combination, 0, data.Length);
            if (salt != null)
            {
                Buffer.BlockCopy(salt, 0, combination, data.Length, salt.Length);
            }

            var sha1 = new SHA1CryptoServiceProvider();

            hash = sha1.ComputeHash(combination);

            var hashes = new List<Byte[]>();
            sourceBytes = sha1.ComputeHash(combination);

            hashes.Add(sourceBytes);

            var chosen = combination;

            for (int i = 1; i < count; i++)
            {
                hash = sha1.ComputeHash(hash);
                hashes[0] = sha1.ComputeHash(hashes[0]);
            }

            final.AddRange(hash);

            var j = 1;
            while (final.Count < KEY_SIZE + IV_SIZE)
            {
                var tobehashed = new List<Byte>(hashes[j - 1]);

                tobehashed.AddRange(chosen);

                var nextHash = sha1.ComputeHash(tobehashed.ToArray());
                hashes.Add(nextHash);

                combination = new Byte[hash.Length + data.Length + (salt != null ? salt.Length : 0)];
                Buffer.BlockCopy(hash, 0, combination, 0, hash.Length);
                Buffer.BlockCopy(data, 0, combination, hash.Length, data.Length);
                if (salt != null)
                {
                    Buffer.BlockCopy(salt, 0, combination, hash.Length + data.Length, salt.Length);
                }

                hash = sha1.ComputeHash(combination);

                for (int i = 1; i < count; i++)
                {
                    hash = sha1.ComputeHash(hash);
                    hashes[j] = sha1.ComputeHash(hashes[j]);
                }
                final.AddRange(hash);
                j++;
            }

            sha1.Clear();

            key = new Byte[KEY_SIZE];
            iv = new Byte[IV_SIZE];

            final.CopyTo(0, key, 0, KEY_SIZE);
            final.CopyTo(KEY_SIZE, iv, 0, IV_SIZE);

            var alldone = new List<Byte>();

            foreach (var one in hashes)
            {
                alldone.AddRange(one);
            }

            alldone.CopyTo(0, key, 0, KEY_SIZE);
            alldone.CopyTo(KEY_SIZE, iv, 0, IV_SIZE);

        }

        /// <summary>
        /// The password is taken as ASCII bytes with additionalSalt appended after it, and the
        /// fixed salt string becomes the eight-byte salt. Any exception from the derivation turns
        /// into false with null outputs.
        /// </summary>
        private static Boolean AESInit(string key, string salt,
            out byte[] keyBytes, out byte[] ivbytes, byte[] additionalSalt = null)
        {
            try
            {
                if (additionalSalt != null)
                {
                    List<Byte> addSalt = new List<Byte>(Encoding.ASCII.GetBytes(key));
                    addSalt.AddRange(additionalSalt);
                    CreateKeyAndIV(addSalt.ToArray(), Encoding.ASCII.GetBytes(salt), ITERATIONS,
                     out keyBytes, out ivbytes);
                }
                else
                {
                    CreateKeyAndIV(Encoding.ASCII.GetBytes(key), Encoding.ASCII.GetBytes(salt), ITERATIONS,
                         out keyBytes, out ivbytes);
                }


                return true;
            }
            catch (Exception)
            {
                keyBytes = null;
                ivbytes = null;
                return false;
            }

        }

        /// <summary>
        /// Configures the shared provider for CBC with PKCS7 padding and encrypts the UTF-16 bytes.
        /// Padding always adds 1 to 16 bytes: "abc" is 6 bytes, padded to 16 and returned as 32 hex
        /// characters, while an 8-character string fills one block exactly and grows to 32 bytes.
        /// </summary>
        private String EncryptData(String data, Byte[] KeyBytes, Byte[] InitialVectorBytes)
        {
            _aesProvider.Key = KeyBytes;
            _aesProvider.IV = InitialVectorBytes;
            _aesProvider.Mode = CipherMode.CBC;
            _aesProvider.Padding = PaddingMode.PKCS7;

            Byte[] input = Encoding.Unicode.GetBytes(data);

            Byte[] bytes;
            using (var encryptor = _aesProvider.CreateEncryptor(KeyBytes, InitialVectorBytes))
            using (var msDecrypt = new MemoryStream())
            {
                using (var csDecrypt = new CryptoStream(msDecrypt, encryptor, CryptoStreamMode.Write))
                {
                    csDecrypt.Write(input, 0, input.Length);
                    // FlushFinalBlock writes the padded last block, so it must run before ToArray
                    // or the final bytes would be missing from the result.
                    csDecrypt.FlushFinalBlock();
                    bytes = msDecrypt.ToArray();
                    msDecrypt.Close();
                    csDecrypt.Close();
                }
            }

            // Overwrites the derived key; Clear would dispose the provider that the next call reuses.
            _aesProvider.GenerateKey();

            return BytesToString(bytes);
        }

        /// <summary>
        /// Uses its own provider on each call and never touches _aesProvider. Any failure, such as
        /// malformed hex or a wrong key that usually fails the PKCS7 padding check, returns an
        /// empty string, which the public DecryptData treats as failure.
        /// </summary>
        private static String DecryptData(String encrypted, Byte[] KeyBytes, Byte[] InitialVectorBytes)
        {
            try
            {
                using (var aesAlg = new AesCryptoServiceProvider())
                {
                    aesAlg.Key = KeyBytes;
                    aesAlg.IV = InitialVectorBytes;
                    aesAlg.Mode = CipherMode.CBC;
                    aesAlg.Padding = PaddingMode.PKCS7;

                    Byte[] input = StringToBytes(encrypted);
                    var decryptedByteCount = 0;
                    using (var decryptor = aesAlg.CreateDecryptor(KeyBytes, InitialVectorBytes))
                    {
                        using (var msDecrypt = new MemoryStream(input))
                        {
                            using (var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                            {
                                decryptedByteCount = csDecrypt.Read(input, 0, input.Length);
                                msDecrypt.Close();
                                csDecrypt.Close();
                            }
                        }
                    }

                    return Encoding.Unicode.GetString(input, 0, decryptedByteCount);

                }
            }
            catch
            {
                return "";
            }

        }

        #endregion
    }
}
