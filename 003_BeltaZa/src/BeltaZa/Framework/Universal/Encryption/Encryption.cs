using System;
using System.Linq;
using System.Text;
using System.Security;
using System.IO;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace BeltaZa.Framework.Universal.Encryption
{
    /// <summary>
    /// Static helpers. Each password overload derives its key and IV the same way, so data
    /// encrypted by Encrypt(x, password) decrypts only through the matching Decrypt overload with
    /// the same password.
    /// </summary>
    public class Encryption
    {
        public const string KEY = "KEY_PLACEHOLDER";
        /// <summary>
        /// XOR with 10 flips two low bits of each char. For example 'A' (65) becomes 'K' (75), and
        /// XORing again gives back 65.
        /// </summary>
        private const int XOR_KEY = 10;

        // Encrypt a byte array into a byte array using a key and an IV 
        public static byte[] Encrypt(byte[] clearData, byte[] Key, byte[] IV)
        {

            // Create a MemoryStream to accept the encrypted bytes 
            MemoryStream ms = new MemoryStream();

            // Create a symmetric algorithm. 
            // We are going to use Rijndael because it is strong and
            // available on all platforms. 
            Rijndael alg = Rijndael.Create();

            // Now set the key and the IV. 
            // We need the IV (Initialization Vector) because
            // the algorithm is operating in its default 
            // mode called CBC (Cipher Block Chaining).
            // The IV is XORed with the first block
            // of the data before it is encrypted, and then each
            // encrypted block is XORed with the 
            // following block of plaintext.
            alg.Key = Key;
            // Key must be 16, 24 or 32 bytes and IV must be 16 bytes (the default block size), or
            // these setters throw CryptographicException.
            alg.IV = IV;

            // Create a CryptoStream through which we are going to be
            // pumping our data. 
            // CryptoStreamMode.Write means that we are going to be
            // writing data to the stream and the output will be written
            // in the MemoryStream we have provided. 
            CryptoStream cs = new CryptoStream(ms,
               alg.CreateEncryptor(), CryptoStreamMode.Write);

            // Write the data and make it do the encryption 
            cs.Write(clearData, 0, clearData.Length);

            // Close the crypto stream. 
            // This will tell it that we have done our encryption and
            // there is no more data coming in, 
            // and it is now a good time to apply the padding and
            // finalize the encryption process. 
            cs.Close();

            // Now get the encrypted data from the MemoryStream.
            byte[] encryptedData = ms.ToArray();

            // Default PKCS7 padding rounds the output up to the next multiple of 16, always adding
            // at least one byte. So 20 bytes give 32, 16 give 32 and an empty input gives 16.
            // ToArray still works here even though cs.Close also closed ms.
            return encryptedData;
        }

        // Encrypt a string into a string using a password 
        //    Uses Encrypt(byte[], byte[], byte[]) 

        public static string Encrypt(string clearText, string Password)
        {
            // First we need to turn the input string into a byte array. 
            byte[] clearBytes = System.Text.Encoding.Unicode.GetBytes(clearText);

            // Then, we need to turn the password into Key and IV 
            // We are using salt to make it harder to guess our key
            // using a dictionary attack - 
            // trying to guess a password by enumerating all possible words. 
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password,
                System.Text.Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));

            // Now get the key/IV and do the encryption using the
            // function that accepts byte arrays. 
            // Using PasswordDeriveBytes object we are first getting
            // 32 bytes for the Key 
            // and then 16 bytes for the IV. 
            byte[] encryptedData = Encrypt(clearBytes,
                     pdb.GetBytes(32), pdb.GetBytes(16));

            // Now we need to turn the resulting byte array into a string. 
            // We are going to be using Base64 encoding because not all
            // byte values can be represented by characters. 
            return Convert.ToBase64String(encryptedData);

        }

        // Encrypt bytes into bytes using a password 
        //    Uses Encrypt(byte[], byte[], byte[]) 

        public static byte[] Encrypt(byte[] clearData, string Password)
        {
            // We need to turn the password into Key and IV. 
            // We are using salt to make it harder to guess our key
            // using a dictionary attack - 
            // trying to guess a password by enumerating all possible words. 
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password,
                 System.Text.Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
            // Arguments are evaluated left to right, so the first 32 derived bytes are the key and
            // the next 16 are the IV. Decrypt must draw them in the same order.
            return Encrypt(clearData, pdb.GetBytes(32), pdb.GetBytes(16));
        }

        // Decrypt a byte array into a byte array using a key and an IV 
        public static byte[] Decrypt(byte[] cipherData,
                                        byte[] Key, byte[] IV)
        {
            // Create a MemoryStream that is going to accept the
            // decrypted bytes 
            MemoryStream ms = new MemoryStream();

            // Create a symmetric algorithm. 
            // We are going to use Rijndael because it is strong and
            // available on all platforms. 
            Rijndael alg = Rijndael.Create();

            // Now set the key and the IV. 
            // We need the IV (Initialization Vector) because the algorithm
            // is operating in its default 
            // mode called CBC (Cipher Block Chaining). The IV is XORed with
            // the first block 
            // of the data after it is decrypted, and then each decrypted
            // block is XORed with the previous 
            // cipher block. 
            alg.Key = Key;
            // Key and IV must be the same bytes that were used to encrypt.
            alg.IV = IV;

            // Create a CryptoStream through which we are going to be
            // pumping our data. 
            // CryptoStreamMode.Write means that we are going to be
            // writing data to the stream 
            // and the output will be written in the MemoryStream
            // we have provided. 
            CryptoStream cs = new CryptoStream(ms,
               alg.CreateDecryptor(), CryptoStreamMode.Write);

            // Write the data and make it do the decryption 
            cs.Write(cipherData, 0, cipherData.Length);

            // Close the crypto stream. 
            // This will tell it that we have done our decryption
            // and there is no more data coming in, 
            // and it is now a good time to remove the padding
            // and finalize the decryption process. 
            cs.Close();

            // Now get the decrypted data from the MemoryStream. 
            byte[] decryptedData = ms.ToArray();

            // With a wrong key, wrong password or truncated input, cs.Close above usually throws
            // CryptographicException on the padding check. A wrong key can occasionally pass that
            // check and return garbage instead.
            return decryptedData;
        }

        // Decrypt a string into a string using a password 
        //    Uses Decrypt(byte[], byte[], byte[]) 

        public static string Decrypt(string cipherText, string Password)
        {
            // First we need to turn the input string into a byte array. 
            // We presume that Base64 encoding was used 
            byte[] cipherBytes = Convert.FromBase64String(cipherText);

            // Then, we need to turn the password into Key and IV 
            // We are using salt to make it harder to guess our key
            // using a dictionary attack - 
            // trying to guess a password by enumerating all possible words. 
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password,
                System.Text.Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));

            // Now get the key/IV and do the decryption using
            // the function that accepts byte arrays. 
            // Using PasswordDeriveBytes object we are first
            // getting 32 bytes for the Key 
            // and then 16 bytes for the IV. 
            byte[] decryptedData = Decrypt(cipherBytes,
                     pdb.GetBytes(32), pdb.GetBytes(16));

            // Now we need to turn the resulting byte array back into
            // the Unicode string it was made from. 
            return System.Text.Encoding.Unicode.GetString(decryptedData);
        }

        // Decrypt bytes into bytes using a password 
        //    Uses Decrypt(byte[], byte[], byte[]) 

        public static byte[] Decrypt(byte[] cipherData, string Password)
        {
            // We need to turn the password into Key and IV. 
            // We are using salt to make it harder to guess our key
            // using a dictionary attack - 
            // trying to guess a password by enumerating all possible words. 
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password,
                System.Text.Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));

            // Now get the key/IV and do the Decryption using the
            //function that accepts byte arrays. 
            // Using PasswordDeriveBytes object we are first getting
            // 32 bytes for the Key 
            // and then 16 bytes for the IV. 
            return Decrypt(cipherData, pdb.GetBytes(32), pdb.GetBytes(16));
        }

        /// <summary>
        /// The same call both encodes and decodes: applying it twice returns the input. Length is
        /// kept, an empty string returns empty, and null throws NullReferenceException at Length.
        /// </summary>
        public static string XorEncryptDecrypt(string textToEncrypt)
        {

            StringBuilder inSb = new StringBuilder(textToEncrypt);
            StringBuilder outSb = new StringBuilder(textToEncrypt.Length);
            char c;
            for (int i = 0; i < textToEncrypt.Length; i++)
            {
                c = inSb[i];
                // XOR with 10 touches only low bits, so the cast back to char never loses bits.
                c = (char)(c ^ XOR_KEY);
                outSb.Append(c);
            }
            return outSb.ToString();
        }


        /// <summary>
        /// One way MD5 string Hash for SQL & .NET database storage.
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string CalculateMD5Hash(string input)
        {
            // step 1, calculate MD5 hash from input
            MD5 md5 = System.Security.Cryptography.MD5.Create();
            // ASCII turns every non-ASCII char into '?', so inputs that differ only in such chars
            // hash the same. Changing the encoding changes every hash already stored. Null input
            // throws.
            byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
            byte[] hash = md5.ComputeHash(inputBytes);

            // step 2, convert byte array to hex string
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                // "X2" gives two uppercase hex digits per byte, for example byte 10 gives "0A".
                // The 16-byte MD5 digest therefore always yields 32 characters.
                sb.Append(hash[i].ToString("X2"));
            }
            return sb.ToString();
        }


    }
}
