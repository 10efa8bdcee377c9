/*
 * Encrypts and decrypts text in the salted layout the page sends: base64 of an 8-byte header, an
 * 8-byte salt and AES-CBC ciphertext. CrearAes derives the key and IV from the passphrase and that
 * salt.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace PELVANO.Clases
{
    /// <summary>
    /// AES entre la pagina y el servidor: la pagina cifra la contraseña con crypto-js
    /// (CryptoJS.AES.encrypt(texto, Token())), que da "Salted__" + sal + cifrado en base64,
    /// con llave e IV derivados de la clave y la sal (MD5, como OpenSSL).
    /// </summary>
    public class Encrypt
    {
        /// <summary>
        /// Static, so one value is shared by every request and is what Token returns.
        /// </summary>
        public static string Clave;

        public static string Token()
        {
            return Clave;
        }

        /// <summary>
        /// Takes the key first and the text second, the reverse of EncryptString. Input that is not
        /// valid base64 makes Convert.FromBase64String throw.
        /// </summary>
        public static string DecriptedAES(string key, string texto)
        {
            byte[] datos = Convert.FromBase64String(texto);
            byte[] sal = datos.Skip(8).Take(8).ToArray();
            using (Aes aes = CrearAes(key, sal))
            using (ICryptoTransform descifrador = aes.CreateDecryptor())
            {
                // Offset 16 skips the header and the salt, so only the ciphertext is decrypted.
                byte[] plano = descifrador.TransformFinalBlock(datos, 16, datos.Length - 16);
                return Encoding.UTF8.GetString(plano);
            }
        }

        public static string EncryptString(string texto, string clave)
        {
            // A new random salt is drawn on every call, so the same text encrypts to different
            // output each time.
            byte[] sal = RandomNumberGenerator.GetBytes(8);
            using (Aes aes = CrearAes(clave, sal))
            using (ICryptoTransform cifrador = aes.CreateEncryptor())
            {
                byte[] plano = Encoding.UTF8.GetBytes(texto);
                byte[] cifrado = cifrador.TransformFinalBlock(plano, 0, plano.Length);
                return Convert.ToBase64String(Encoding.ASCII.GetBytes("Salted__").Concat(sal).Concat(cifrado).ToArray());
            }
        }

        private static Aes CrearAes(string clave, byte[] sal)
        {
            byte[] pass = Encoding.UTF8.GetBytes(clave);
            byte[] derivado = new byte[0];
            byte[] bloque = new byte[0];
            // Each MD5 round adds 16 bytes, so three rounds give 48. Bytes 0 to 31 become the
            // AES-256 key and bytes 32 to 47 the IV.
            while (derivado.Length < 48)
            {
                bloque = MD5.HashData(bloque.Concat(pass).Concat(sal).ToArray());
                derivado = derivado.Concat(bloque).ToArray();
            }
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = derivado.Take(32).ToArray();
            aes.IV = derivado.Skip(32).Take(16).ToArray();
            return aes;
        }
    }
}
