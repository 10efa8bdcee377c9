/*
 * Posts multipart uploads to /Subida_archivos/Uploadfile without logging in and checks the result
 * on disk under wwwroot/uploads/temp. The folder is found through the host's
 * IWebHostEnvironment.WebRootPath. The accepted case reads the stored bytes back and deletes the
 * file. The rejected case compares the folder's file count before and after the call.
 */
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Xunit;

namespace PELVANO.Tests
{
    [Collection("App")]
    public class SubidaArchivosTests
    {
        private readonly Fabrica fabrica;

        public SubidaArchivosTests(Fabrica fabrica)
        {
            this.fabrica = fabrica;
        }

        [Fact]
        public async Task Uploadfile_guarda_el_archivo_en_uploads_temp()
        {
            HttpClient cliente = fabrica.CreateClient();
            MultipartFormDataContent form = new MultipartFormDataContent();
            // The form field must be named "file". The server generates the stored name, which is
            // read from json["filename"] and must keep the .pdf extension.
            form.Add(new ByteArrayContent(new byte[] { 37, 80, 68, 70, 45 }), "file", "documento.pdf");

            HttpResponseMessage respuesta = await cliente.PostAsync("/Subida_archivos/Uploadfile", form);
            JObject json = JObject.Parse(await respuesta.Content.ReadAsStringAsync());

            Assert.Equal(1, (int)json["status"]);
            Assert.EndsWith(".pdf", (string)json["filename"]);
            string raiz = fabrica.Services.GetRequiredService<IWebHostEnvironment>().WebRootPath;
            string ruta = Path.Combine(raiz, "uploads", "temp", (string)json["filename"]);
            Assert.Equal(new byte[] { 37, 80, 68, 70, 45 }, File.ReadAllBytes(ruta));
            // The file is removed so it does not pile up or disturb the file count in the next
            // test.
            File.Delete(ruta);
        }

        [Fact]
        public async Task Uploadfile_no_guarda_un_archivo_que_no_es_foto_ni_documento()
        {
            string temp = Path.Combine(fabrica.Services.GetRequiredService<IWebHostEnvironment>().WebRootPath, "uploads", "temp");
            // Directory.GetFiles throws if the temp folder does not exist, so this test needs it
            // to be present beforehand.
            int archivos = Directory.GetFiles(temp).Length;
            MultipartFormDataContent form = new MultipartFormDataContent();
            form.Add(new ByteArrayContent(new byte[] { 60, 98, 62 }), "file", "nota.html");

            JObject json = JObject.Parse(await (await fabrica.CreateClient().PostAsync("/Subida_archivos/Uploadfile", form)).Content.ReadAsStringAsync());

            Assert.Equal(0, (int)json["status"]);
            // An unchanged count shows that the rejected upload wrote nothing; tests in the
            // collection run one at a time, so nothing else adds files meanwhile.
            Assert.Equal(archivos, Directory.GetFiles(temp).Length);
        }
    }
}
