/*
 * Encodes text as Base32 using the 32-character alphabet, optionally padding with '=' to a
 * multiple of 8 characters.
 */
using System.Text;

namespace PELVANO.Clases
{
    public class Encriptbase32
    {
        private const string Alfabeto = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";

        //Base32 (RFC 4648) del texto en UTF-8, con relleno "=" cuando relleno es true
        public static string EncodeAsBase32String(string texto, bool relleno)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(texto);
            StringBuilder sb = new StringBuilder();
            // bits counts the low-order bits of buffer not yet emitted. Only those bits are ever
            // read, so high bits lost when the shift overflows never affect the output.
            int buffer = 0, bits = 0;
            foreach (byte b in bytes)
            {
                buffer = (buffer << 8) | b;
                bits += 8;
                while (bits >= 5)
                {
                    sb.Append(Alfabeto[(buffer >> (bits - 5)) & 31]);
                    bits -= 5;
                }
            }
            // Example: "f" is 0x66 = 01100110. The loop emits 01100 = 12, which is 'M', and keeps
            // 110; here that is shifted to 11000 = 24, which is 'Y', and padding gives "MY======".
            // Empty text gives "" with or without relleno.
            if (bits > 0)
            {
                sb.Append(Alfabeto[(buffer << (5 - bits)) & 31]);
            }
            while (relleno && sb.Length % 8 != 0)
            {
                sb.Append('=');
            }
            return sb.ToString();
        }
    }
}
