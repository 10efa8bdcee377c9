/*
 * Receives multipart uploads and stores each non-empty file under the web root in uploads/temp,
 * named by a new GUID plus its extension. Extensions outside a fixed list of image types and PDF
 * are rejected. The nested attribute removes the form value providers before the action runs, so
 * model binding does not read the form and the action reads Request.Form itself. The JSON reply
 * always has status and info; on success it also describes the last file written, and any
 * exception becomes status 0 with the exception text.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Mvc.Infrastructure;
using System.Net.Http.Headers;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using PELVANO.Clases;


namespace PELVANO.Controllers
{
    public class Subida_archivosController : Controller {

        private readonly IHostingEnvironment _environment;
        /// <summary>
        /// Extensions are compared after lowercasing, so ".JPG" passes; a name with no extension
        /// yields an empty string and is rejected.
        /// </summary>
        private static readonly string[] ExtensionesPermitidas = { ".jpg", ".jpeg", ".png", ".gif", ".bmp", ".webp", ".pdf" };
        public Subida_archivosController(IHostingEnvironment environment){
            _environment = environment;
        }

        [HttpPost,  DisableFormValueModelBinding]
        public IActionResult Uploadfile() {

            

            string fileName = string.Empty;
            string v_targetPath ;
            string v_contentType = "";
            string v_extencion = "";
            long length = 0;
            string nameFile ="";

             
           



            // This default reply is replaced on success or by one of the catch blocks.
            var response = new JObject {
                ["status"] = 0,
                ["info"] = ""
            };
            try {

                if (this.HttpContext.Request.Form.Files != null)  { 
                    IFormFileCollection files = this.HttpContext.Request.Form.Files;
                 var uploadedFile = string.Empty;

                foreach (var item in files)
                {
                    // Zero-length parts are skipped without an error and leave the reply fields as
                    // they were.
                    if (item.Length > 0)
                    { 
                        
                        var value = Guid.NewGuid().ToString("N");
                        // This is forty lowercase hex characters from the SHA-1 of a 32-digit
                        // GUID, followed by a random 64-bit number that may carry a minus sign.
                        v_targetPath = SHA1HashStringForUTF8String(value)+GenerateId().ToString();
                        

                        // The client's name comes from the part's Content-Disposition header with
                        // the surrounding quotes removed; only its extension is kept.
                        uploadedFile = ContentDispositionHeaderValue.Parse(item.ContentDisposition).FileName.Trim('"');
                        nameFile = Convert.ToString( Guid.NewGuid());
                        string v_extensionfile = System.IO.Path.GetExtension(uploadedFile);
                        // Only the photos' and documents' types are kept under the web root, which
                        // serves them to every user.
                        if (!ExtensionesPermitidas.Contains(v_extensionfile.ToLowerInvariant()))
                        {
                            // This returns at once, so files earlier in the same request stay on
                            // disk and later ones are never read.
                            return new JsonResult(new JObject { ["status"] = 0, ["info"] = "Tipo de archivo no permitido: " + v_extensionfile });
                        }



                        fileName = nameFile+v_extensionfile;
                        string rename = v_targetPath+v_extensionfile;

                        // The stored name is the new GUID plus the extension, so the client's name
                        // never forms part of the path.
                        uploadedFile = Path.Combine(_environment.WebRootPath, "uploads", "temp", fileName);

                        v_contentType = item.ContentType;
                        length = item.Length;
                        // Unlike the extension checked above, this one is read from
                        // IFormFile.FileName and keeps its original case.
                        v_extencion = System.IO.Path.GetExtension(item.FileName);




                         // File.Create overwrites an existing file of that name, and it throws
                         // DirectoryNotFoundException, caught below, when uploads/temp does not
                         // exist.
                         using (var stream = System.IO.File.Create(uploadedFile)) {
                                item.CopyTo(stream);
                                stream.Flush();
                         }

                    }
                }
                }

                // These fields hold the values left by the last file saved; with no files they
                // stay empty and status is still 1.
                response = new JObject {

                    ["status"] = 1,
                    ["info"] = "todo correcto",
                    ["unqid"] = nameFile,
                    ["filename"] = fileName,
                    ["ContentType"] = v_contentType,
                    ["extencion"] = v_extencion,
                    ["size"] = length.ToString()
                };



            }
            catch (FileNotFoundException e)
            {
                response = new JObject{
                    ["status"] = 0,
                    ["info"] = "el archivo no fue encontrado " + e.ToString()
                };
            }
            catch (DirectoryNotFoundException e)
            {
                response = new JObject
                {

                    ["status"] = 0,
                    ["info"] = "el directorio no fue encontrado " + e.ToString()
                };

            }
            catch (IOException e)
            {
                // This catch is reached for I/O failures other than the two IOException subtypes
                // caught before it.
                response = new JObject
                {

                    ["status"] = 0,
                    ["info"] = "El archivo no pudo ser abierto " + e.ToString()
                };
            }
            catch (Exception e) {
                response = new JObject{
                    ["status"] = 0,
                    ["info"] = "eror El archivo " + e.ToString()                    
                };
            }
            
            return new JsonResult(response);
        }

        public static string SHA1HashStringForUTF8String(string s)
        {
            var bytes = System.Text.Encoding.UTF8.GetBytes(s);

            using (var sha1 = System.Security.Cryptography.SHA1.Create())
            {
                var hashBytes = sha1.ComputeHash(bytes);

                return HexStringFromBytes(hashBytes);
            }
        }

        public static string HexStringFromBytes(byte[] bytes)
        {
            var sb = new System.Text.StringBuilder();
            foreach (var b in bytes)
            {
                var hex = b.ToString("x2");
                sb.Append(hex);
            }
            return sb.ToString();
        }

        /// <summary>
        /// The first 8 of the GUID's 16 bytes are read as a signed 64-bit value.
        /// </summary>
        private long GenerateId()
        {
            var g = Guid.NewGuid().ToByteArray();
            return BitConverter.ToInt64(g, 0);
        }

        /// <summary>
        /// As a resource filter this runs before model binding, so removing these factories stops
        /// the request body being bound as form values.
        /// </summary>
        public class  DisableFormValueModelBindingAttribute : System.Attribute, IResourceFilter
        {

            public void OnResourceExecuting(ResourceExecutingContext context){
                var formFactory = context.ValueProviderFactories.OfType<FormValueProviderFactory>().FirstOrDefault();
                if (formFactory != null)
                {
                    context.ValueProviderFactories.Remove(formFactory);
                }
                var jqueryFactory = context.ValueProviderFactories.OfType<JQueryFormValueProviderFactory>().FirstOrDefault();
                if (jqueryFactory != null)
                {
                    context.ValueProviderFactories.Remove(jqueryFactory);
                }
            }

            public void OnResourceExecuted(ResourceExecutedContext context) { }
        }

    }
}
