namespace PrileRex.Common.Utility
{
  using System;
  using System.Security.Cryptography;
  using System.Text;
  using PrileRex.Common.Tools.Extensions.System;
  using PrileRex.Common.Tools.Wel;

  /// <summary>
  /// Provides cryptography functionality.
  /// </summary>
  public static class VsCryptography
  {
    /// <summary>
    /// Computes the MD5 hash of the source.
    /// </summary>
    /// <param name="source">The source text.</param>
    /// <param name="result">The target of the operation.</param>
    /// <returns>True for success, else false.</returns>
    public static bool ComputeMd5Hash(string source, out string result)
    {
      result = null;
      try
      {
        byte[] hashValue;
        using (var cspMD5 = new MD5CryptoServiceProvider())
        {
          // The source is hashed as UTF-8. A null source throws inside the try, so result stays
          // null.
          hashValue = cspMD5.ComputeHash(Encoding.UTF8.GetBytes(source));
        }

        // Produces lowercase hex without dashes: bytes 0A-FF become "0aff", and an MD5 hash always
        // gives 32 characters.
        result = BitConverter.ToString(hashValue).Replace("-", string.Empty).ToLower();
      }
      catch (Exception ex)
      {
        VsLogger.Error("Error occurred during VsCryptography.EncryptMd5\r\n{0}", ex);
      }

      return result.IsValid();
    }

    /// <summary>
    /// Encrypts the source.
    /// </summary>
    /// <param name="source">The source text.</param>
    /// <param name="result">The target of the operation.</param>
    /// <returns>True for success, else false.</returns>
    public static bool Encrypt(string source, out string result)
    {
      result = null;
      try
      {
        byte[] key;
        using (var cspMd5 = new MD5CryptoServiceProvider())
        {
          // The key is the 16-byte MD5 of MachineId. Text encrypted here decrypts only where
          // MachineId gives the same value.
          key = cspMd5.ComputeHash(Encoding.UTF8.GetBytes(VsApplication.MachineId));
        }

        using (var cspTdes = new TripleDESCryptoServiceProvider())
        {
          cspTdes.Key = key;
          // Mode and padding must match Decrypt, or decryption fails or yields wrong text.
          cspTdes.Mode = CipherMode.ECB;
          cspTdes.Padding = PaddingMode.PKCS7;
          var value = Encoding.UTF8.GetBytes(source);
          using (ICryptoTransform cipher = cspTdes.CreateEncryptor())
          {
            var array = cipher.TransformFinalBlock(value, 0, value.Length);
            // Decrypt expects exactly this Base64 form.
            result = Convert.ToBase64String(array, 0, array.Length);
          }
        }
      }
      catch (Exception ex)
      {
        VsLogger.Error("Error occurred during VsCryptography.Encrypt\r\n{0}", ex);
      }

      return result.IsValid();
    }

    /// <summary>
    /// Decrypts the source.
    /// </summary>
    /// <param name="source">The source text.</param>
    /// <param name="result">The target of the operation.</param>
    /// <returns>True for success, else false.</returns>
    public static bool Decrypt(string source, out string result)
    {
      result = null;
      try
      {
        byte[] key;
        using (var cspMd5 = new MD5CryptoServiceProvider())
        {
          key = cspMd5.ComputeHash(Encoding.UTF8.GetBytes(VsApplication.MachineId));
        }

        using (var cspTdes = new TripleDESCryptoServiceProvider())
        {
          cspTdes.Key = key;
          cspTdes.Mode = CipherMode.ECB;
          cspTdes.Padding = PaddingMode.PKCS7;
          // Bad Base64, a different key or broken padding usually throws here, leaving result
          // null.
          var value = Convert.FromBase64String(source);
          using (var cipher = cspTdes.CreateDecryptor())
          {
            var array = cipher.TransformFinalBlock(value, 0, value.Length);
            result = Encoding.UTF8.GetString(array);
          }
        }
      }
      catch (Exception ex)
      {
        VsLogger.Error("Error occurred during VsCryptography.Decrypt\r\n{0}", ex);
      }

      return result.IsValid();
    }
  }
}
