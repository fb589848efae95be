/*
 * Checks that EncryptionDataHelp round-trips Chinese text with a 24-character key and throws for a
 * shorter key.
 */
using System;
using Xunit;

namespace WindowsFormsApplication1.Tests
{
    public class EncryptionDataHelpTests
    {
        [Fact]
        public void EncryptsAndDecryptsChineseTextAndRefusesAKeyOfTheWrongLength()
        {
            string key = "abcdefghijklmnopqrstuvwx";
            string encrypted = EncryptionDataHelp.Encrypt("博客园 用户 password", key);

            Assert.NotEqual("博客园 用户 password", encrypted);
            Assert.Equal("博客园 用户 password", EncryptionDataHelp.Decrypt(encrypted, key));
            // This key is nine characters long.
            Assert.ThrowsAny<Exception>(() => EncryptionDataHelp.Encrypt("博客园", "short key"));
        }
    }
}
