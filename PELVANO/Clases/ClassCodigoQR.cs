/*
 * Writes the QR code for a text as a PNG file using the QRCoder library. One method writes the
 * encoder's PNG bytes directly, and the other renders a bitmap with a logo drawn in the centre and
 * saves it. Both overwrite any file already at ruta.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using QRCoder;

namespace PELVANO.Clases
{
    public class ClassCodigoQR
    {
        public static string SHA1HashStringForUTF8String(string s)
        {
            return ClassMetodos.SHA1HashStringForUTF8String(s);
        }

        //Escribe en ruta el PNG del codigo QR del texto
        public static void GenerarCodigoQR(string texto, string ruta)
        {
            QRCodeGenerator generador = new QRCodeGenerator();
            // Uses level Q at 20 pixels per module; GetGraphic returns the complete PNG, so the
            // file is written in a single call.
            QRCodeData datos = generador.CreateQrCode(texto, QRCodeGenerator.ECCLevel.Q);
            PngByteQRCode codigo = new PngByteQRCode(datos);
            File.WriteAllBytes(ruta, codigo.GetGraphic(20));
        }

        //Igual, con el logo (wwwroot/img/logo.png, dos carpetas arriba del PNG) al centro
        public static void GenerarCodigoQRlogo(string texto, string ruta)
        {
            string logo = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(ruta)), "logo.png");
            QRCodeGenerator generador = new QRCodeGenerator();
            // Level H is the highest error correction, so the code still reads with its middle
            // modules hidden under the logo. Image.FromFile throws when logo.png is missing, and
            // nothing here catches it.
            QRCodeData datos = generador.CreateQrCode(texto, QRCodeGenerator.ECCLevel.H);
            QRCode codigo = new QRCode(datos);
            using (Bitmap imagenLogo = (Bitmap)Image.FromFile(logo))
            using (Bitmap imagen = codigo.GetGraphic(20, Color.Black, Color.White, imagenLogo))
            {
                imagen.Save(ruta, ImageFormat.Png);
            }
        }
    }
}
