using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// Exception used to report errors of the encryption helper.
    /// </summary>
    public class CryptoHelpException : ApplicationException
    {
        public CryptoHelpException(string msg)
            : base(msg)
        { }
    }


    /// <summary>
    /// <p>Class: EncryptionDataHelp</p>
    /// 
    /// <p>Description: This class handles encrypting and decrypting important
    /// data such as usernames and passwords.</p>
    /// </summary>
    public class EncryptionDataHelp
    {
        // The "standard" BufferSize for disk operations is either
        // 1024 or 4096 Bytes.
        private const int BufferSize = 1024;

        /// <summary>
        /// Both transforms are built once and reused by every call on this instance.
        /// </summary>
        private ICryptoTransform encryptor;
        private ICryptoTransform decryptor;

        /// <summary>
        /// The SymmetricAlgorithm class is the "base class" for the symmetric
        /// algorithms of the .NET Framework, so the algorithm is chosen by its name.
        /// </summary>
        /// <param name="algorithmName">Name of the symmetric algorithm.</param>
        /// <param name="key">Key text, used as its UTF-8 bytes.</param>
        public EncryptionDataHelp(string algorithmName, string key)
        {

            // Create returns null for an unrecognized name, which then fails on the next line.
            SymmetricAlgorithm symmetricAlgorithm = SymmetricAlgorithm.Create(algorithmName);

            // The Key setter throws CryptographicException unless the UTF-8 byte count is a valid
            // size for the algorithm. For TripleDES that is 16 or 24 bytes, so a 24-character
            // ASCII key works, but non-ASCII characters take several bytes each.
            symmetricAlgorithm.Key = Encoding.UTF8.GetBytes(key);
            // The IV length must equal the block size. Eight bytes fits TripleDES; an algorithm
            // with 16-byte blocks rejects it.
            symmetricAlgorithm.IV = new Byte[] { 0x12, 0x34, 0x56, 0x78, 0x90, 0xab, 0xcd, 0xef };

            this.encryptor = symmetricAlgorithm.CreateEncryptor();
            this.decryptor = symmetricAlgorithm.CreateDecryptor();
        }

        public EncryptionDataHelp(string key)
            : this("TripleDES", key)
        { }

        /// <summary>
        /// Encrypt clear text and return a Base64 encoded string
        /// </summary>
        public string Encrypt(string clearText)
        {
            byte[] data = Encoding.UTF8.GetBytes(clearText);

            MemoryStream msInput = new MemoryStream(data);
            MemoryStream msOutput = new MemoryStream();

            CryptoStream encryptionStream = new CryptoStream
            (
                msOutput,
                encryptor,
                CryptoStreamMode.Write
            );

            int bytesRead = 0;
            byte[] buffer = new byte[EncryptionDataHelp.BufferSize];

            do
            {
                bytesRead = msInput.Read(buffer, 0, EncryptionDataHelp.BufferSize);

                encryptionStream.Write(buffer, 0, bytesRead);

            } while (bytesRead > 0);

            // Without this call the padded last block is never written. PKCS7 padding always adds
            // bytes: 5 bytes become 8 (12 Base64 chars), 8 bytes become 16, and empty text becomes
            // one 8-byte block.
            encryptionStream.FlushFinalBlock();   // This will pad the last block if needed

            buffer = msOutput.ToArray();

            string encryptedText = Convert.ToBase64String(buffer);
            return encryptedText;
        }

        /// <summary>
        /// Decrypt a Base64 encoded encrypted string
        /// </summary>
        public string Decrypt(string encryptedText)
        {
            // Invalid Base64 throws FormatException here. A wrong key or damaged data can throw
            // CryptographicException during Read.
            byte[] data = Convert.FromBase64String(encryptedText);

            MemoryStream msInput = new MemoryStream(data);
            MemoryStream msOutput = new MemoryStream();  // destination of the decryption

            CryptoStream decryptionStream = new CryptoStream
            (
                msInput,
                decryptor,
                CryptoStreamMode.Read
            );

            int bytesRead = 0;
            byte[] buffer = new byte[EncryptionDataHelp.BufferSize];

            do
            {
                bytesRead = decryptionStream.Read(buffer, 0, EncryptionDataHelp.BufferSize);

                msOutput.Write(buffer, 0, bytesRead);

            } while (bytesRead > 0);

            // GetBuffer may return spare capacity, so the decode below is limited to Length.
            buffer = msOutput.GetBuffer();

            string decryptedText = Encoding.UTF8.GetString(buffer, 0, (int)msOutput.Length);
            return decryptedText;
        }

        /// <summary>
        /// Encrypt a chunk of clear text with a key and get an encoded encrypted string back.
        /// </summary>
        public static string Encrypt(string clearText, string key)
        {
            EncryptionDataHelp enc = new EncryptionDataHelp(key);
            return enc.Encrypt(clearText);
        }

        /// <summary>
        /// Decrypt an encoded encrypted string and return the cleartext version with the key.
        /// </summary>
        public static string Decrypt(string encryptedText, string key)
        {
            EncryptionDataHelp enc = new EncryptionDataHelp(key);
            return enc.Decrypt(encryptedText);
        }
    }
}
