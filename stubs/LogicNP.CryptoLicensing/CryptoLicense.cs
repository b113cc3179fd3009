/*
 * Stand-in for the commercial LogicNP.CryptoLicensing library (not served by any package
 * registry): only the members this project calls, written from those calls. It is NOT a license
 * checker and validates nothing: no code is ever valid, an evaluation or feature-bearing, whatever
 * the validation key, the date or any setting, so every licensed job of the project refuses and
 * its license check stays in force. What it does for real: it stores the license code in a file
 * under the user's application data folder and loads it back, and it converts keys between Base64
 * and Base32 (RFC 4648 alphabet, no padding written; '-', '=' and spaces are skipped on reading).
 */
using System;
using System.IO;
using System.Text;

namespace LogicNP.CryptoLicensing
{
    /// <summary>
    /// Where the license code is kept; this stand-in keeps every code in one file under the user's
    /// application data folder, whatever the mode.
    /// </summary>
    public enum LicenseStorageMode
    {
        ToApplicationData = 2
    }

    /// <summary>
    /// The state of a license code. This stand-in reports Invalid for every code.
    /// </summary>
    public enum LicenseStatus
    {
        Valid = 0,
        Invalid = 1,
        Deactivated = 2
    }

    /// <summary>
    /// A license code with its storage; it never finds a code valid.
    /// </summary>
    public class CryptoLicense
    {
        private const string Base32Chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";

        private readonly string _fileName;

        public CryptoLicense(LicenseStorageMode storageMode, string validationKey)
        {
            this._fileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                          "CryptoLicensing", "license.lic");
            this.LicenseCode = "";
        }

        /// <summary>
        /// The code last set, loaded or saved.
        /// </summary>
        public string LicenseCode { get; set; }

        /// <summary>
        /// Always Invalid: nothing is validated.
        /// </summary>
        public LicenseStatus Status
        {
            get { return LicenseStatus.Invalid; }
        }

        /// <summary>
        /// 0: no code carries an evaluation period.
        /// </summary>
        public int MaxUsageDays
        {
            get { return 0; }
        }

        /// <summary>
        /// Reads the stored code into LicenseCode; false when nothing has been stored yet.
        /// </summary>
        public bool Load()
        {
            if (!File.Exists(this._fileName))
            {
                return false;
            }
            this.LicenseCode = File.ReadAllText(this._fileName);
            return true;
        }

        /// <summary>
        /// Writes LicenseCode to the storage file, creating its folder.
        /// </summary>
        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(this._fileName));
            File.WriteAllText(this._fileName, this.LicenseCode);
        }

        /// <summary>
        /// False: no code carries a feature.
        /// </summary>
        public bool IsFeaturePresent(int feature, bool checkAllFeatures)
        {
            return false;
        }

        /// <summary>
        /// False: no code is an evaluation code.
        /// </summary>
        public bool IsEvaluationLicense()
        {
            return false;
        }

        /// <summary>
        /// False: with no evaluation code there is no evaluation to expire.
        /// </summary>
        public bool IsEvaluationExpired()
        {
            return false;
        }

        /// <summary>
        /// The bytes of a Base64 string written in Base32, e.g. "Zm9vYmFy" gives "MZXW6YTBOI".
        /// </summary>
        public string Base64StringToBase32String(string base64)
        {
            byte[] bytes = Convert.FromBase64String(base64);
            StringBuilder sb = new StringBuilder();
            int buffer = 0;
            int bits = 0;

            foreach (byte b in bytes)
            {
                buffer = (buffer << 8) | b;
                bits += 8;
                while (bits >= 5)
                {
                    bits -= 5;
                    sb.Append(Base32Chars[(buffer >> bits) & 31]);
                    buffer &= (1 << bits) - 1;
                }
            }
            if (bits > 0)
            {
                sb.Append(Base32Chars[(buffer << (5 - bits)) & 31]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// The bytes of a Base32 string written in Base64, e.g. "MZXW-6YTB-OI" gives "Zm9vYmFy";
        /// a character outside the alphabet throws FormatException.
        /// </summary>
        public string Base32StringToBase64String(string base32)
        {
            MemoryStream bytes = new MemoryStream();
            int buffer = 0;
            int bits = 0;

            foreach (char c in base32.ToUpperInvariant())
            {
                if (c == '-' || c == '=' || char.IsWhiteSpace(c))
                {
                    continue;
                }
                int value = Base32Chars.IndexOf(c);
                if (value < 0)
                {
                    throw new FormatException("Invalid Base32 character '" + c + "'.");
                }
                buffer = (buffer << 5) | value;
                bits += 5;
                if (bits >= 8)
                {
                    bits -= 8;
                    bytes.WriteByte((byte)(buffer >> bits));
                    buffer &= (1 << bits) - 1;
                }
            }
            return Convert.ToBase64String(bytes.ToArray());
        }
    }
}
