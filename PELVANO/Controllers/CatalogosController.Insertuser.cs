/*
 * Creates a user. After the add-right check it moves the uploaded picture into img/usuarios,
 * stores the password as a BCrypt hash and inserts the row. It then uses the new id to link the
 * user to a profile and to record and draw its QR code. The reply is the result of the last
 * database step that ran.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Caching.Memory;
using PELVANO.Clases;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Net.Mail;
using BCrypt.Net;
using System.Net;

namespace PELVANO.Controllers
{
    public partial class CatalogosController : Controller
    {
        public IActionResult Insertuser([FromBody] dynamic datos)
        {
            ClassMetodos met = new ClassMetodos();
            ClassGetInsert get = new ClassGetInsert();
            string catalogo = datos.catalogo.ToString();
            int recursoid = int.Parse(datos["recurso"].ToString());
            int perfilid = int.Parse(datos["perfil"].ToString());
            int usuarioid = int.Parse(this.HttpContext.Session.GetString("USERID"));      
            int idperfil = int.Parse(this.HttpContext.Session.GetString("PERFILID"));        
            Dictionary<string, object> result = met.Permisos(idperfil, recursoid);
            string guid = Guid.NewGuid().ToString("N");
            string id = "";

            if (result["status"].ToString() == "1")
            {
               
               JArray infopermisos =  JArray.FromObject(result["info"]);
               int agregarpermiso = int.Parse(infopermisos[0]["agregar"].ToString());

                if(agregarpermiso == 1 && EsRecursoDelCatalogo(catalogo, recursoid))
                {
                    datos.Remove("catalogo");
                    datos.Remove("recurso");
                    datos["user"] = usuarioid;

                    // imagen must be JSON text whose parsed value has a Count, such as an array;
                    // only whether it has elements matters.
                    string nowfile = datos.imagen.Value;
                    dynamic images = JsonConvert.DeserializeObject(nowfile);
                   
                    int countfile = images.Count;
                    if(countfile > 0){
                     string nameimg = datos.nameimg;
                     // Path.GetFileName keeps only the last segment, so a nameimg of
                     // "a/../../x.png" moves uploads/temp/x.png to img/usuarios/x.png.
                     string nameoldfile = Path.GetFileName(nameimg);
                    string fileName = Path.Combine(_environment.WebRootPath, "uploads", "temp", nameoldfile);
                    string newfile = Path.Combine(_environment.WebRootPath, "img", "usuarios", nameoldfile);
                    System.IO.File.Move(fileName, newfile);
                    }

                   
                    // jobject and datos are one object, so the hash set below is what the insert
                    // stores.
                    JObject jobject = datos;
                    string query = get.Insert(catalogo);
                    string passworud = datos.passworud.ToString();
                    string tokenpass = Encrypt.Token();
                    // The password is always decrypted with the key from Encrypt.Token and hashed,
                    // so the body must carry one.
                    string passwordud = Encrypt.DecriptedAES(tokenpass, passworud); 

                     string passwordhash = BCrypt.Net.BCrypt.HashPassword(passwordud, SaltRevision.Revision2B);
                     datos["passworud"] = passwordhash;
                    result = met.Consultatablas(query, jobject);
                    if(int.Parse(result["status"].ToString()) == 1){
                        dynamic info = result["info"];
                        // The new user's id comes from info.contenido[0].ID of the insert result;
                        // the profile link and QR rows both use it.
                        int idusuario = (int)info["contenido"][0]["ID"];

                        string queryusuperf = get.Insert("usuariosperfiles");
                        JObject usuarioperfil = new JObject
                        {
                            ["idUsuarios"] = idusuario, 
                            ["idPerfiles"] = perfilid, 
                            ["user"] = usuarioid,
                        };

                        result = met.Consultatablas(queryusuperf, usuarioperfil);

                         // The file name joins the SHA1 of this request's GUID with GenerateId,
                         // which can be negative, so the name may contain a minus sign.
                         id = ClassCodigoQR.SHA1HashStringForUTF8String(guid)
                        +GenerateId().ToString()+".png";
                       string CodEncriptado = Encriptbase32.EncodeAsBase32String(idusuario.ToString(), true);
                       string URLQR = "http://qr.example/buscar/usuario/" + WebUtility.UrlEncode(CodEncriptado);
                       string Nombre_QR = Path.Combine(_environment.WebRootPath,"img","usuariosqr",id);

                       JObject querycodqr =  new JObject {
                           ["id_usuario"] = idusuario,
                           ["codqr"] = CodEncriptado,
                           ["imagenqr"] = id,
                           ["urlqr"] = URLQR,
                       };

                        string queryqr = get.Insert("userqr");
                        result = met.Consultatablas(queryqr, querycodqr);

                       // The userqr row is inserted first, and the PNG is written whatever that
                       // insert returned.
                       ClassCodigoQR.GenerarCodigoQR(URLQR, Nombre_QR);
                        
                    }

                    // If the user insert failed, its result is returned here and no profile link
                    // or QR was made.
                    if (result["status"].ToString() == "1")
                    {
                        result["msg"] = "Se Inserto Correctamente";
                    }
                }
            }

           return Json(result);
        }
    }
}
