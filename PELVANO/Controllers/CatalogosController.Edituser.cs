/*
 * Updates an existing user from a JSON body. It checks the session profile's edit right on the
 * resource, moves an uploaded picture from uploads/temp into img/usuarios and hashes a new
 * password. It then runs the catalog update, rewrites the user's profile link and, when asked,
 * records and draws a QR code. Each database step replaces dato, so the reply is the result of the
 * last step that ran, with a success message only when its status is 1.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;
using PELVANO.Clases;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Net;
using Microsoft.AspNetCore.Hosting;
using BCrypt.Net;

namespace PELVANO.Controllers
{
    public partial class CatalogosController : Controller
    {
        

        public IActionResult Edituser([FromBody]dynamic datos)
        {
            ClassMetodos metodos = new ClassMetodos();
            ClassGetUpdate update = new ClassGetUpdate();
            ClassGetInsert insert = new ClassGetInsert();
            
                string catalogo = datos["catalogo"].ToString();
               int recurso = int.Parse(datos["recurso"].ToString());
                int perfilid = int.Parse(datos["perfil"].ToString());
                int imagenqruser = int.Parse(datos["imagenqruser"].ToString());
                int userid = int.Parse(datos["id"].ToString());
                // Both session values must be present after login; a missing key gives int.Parse a
                // null and the request throws.
                int user = int.Parse(HttpContext.Session.GetString("USERID"));
                int idperfil = int.Parse(HttpContext.Session.GetString("PERFILID"));
                //consultando permisos
                var dato = metodos.Permisos(idperfil, recurso);
                string code = Guid.NewGuid().ToString("N");
                string newfilename ="";
                // When the permission lookup fails, or the edit right or the EsRecursoDelCatalogo
                // check fails, the lookup result itself is returned unchanged.
                if (dato["status"].ToString() == "1")
                {
                    JArray Datos = JArray.FromObject(dato["info"]);
                    var editar = int.Parse(Datos[0]["editar"].ToString());
                    if (editar == 1 && EsRecursoDelCatalogo(catalogo, recurso))
                    {
                        // catalogo and recurso are removed and the acting user added, because the
                        // body itself then serves as the field set of the update.
                        datos.Remove("catalogo");
                        datos.Remove("recurso");
                        datos["user"] = user;
                        datos["nameimgqr"] = newfilename;
                        string imagenbase64 = datos["imagen"].Value;

                        dynamic result = JsonConvert.DeserializeObject(imagenbase64);
                        int count = 0;
                        // An empty imagen string skips parsing and leaves count at 0, so no
                        // picture is moved; otherwise any non-zero Count of the parsed JSON
                        // triggers the move.
                        if (imagenbase64 != "")
                        {
                            count = result.Count;
                        }
                        
                        if (count >0)
                        {
                           // Both folders hang off the web root, so the picture must already sit
                           // in uploads/temp under the name given in nameimg.
                           string tempdir = Path.Combine(_environment.WebRootPath, "uploads", "temp");
                           string userdir = Path.Combine(_environment.WebRootPath, "img", "usuarios");
                           string tempimage = Path.Combine(tempdir, datos["nameimg"].ToString());
                          string newimage= Path.Combine(userdir, datos["nameimg"].ToString());
                            // Example: a nameimg of "../x.png" resolves to uploads/x.png, outside
                            // uploads/temp, so the move is skipped while the update still runs.
                            if (EstaDentroDeCarpeta(tempdir, tempimage) && EstaDentroDeCarpeta(userdir, newimage))
                            {
                                System.IO.File.Move(tempimage, newimage);
                            }
                        }

                        // objetosql is the same JObject as datos, so the password hash written
                        // below still reaches the update.
                        JObject objetosql = datos;
                        var sql = update.Update(catalogo);
                      //AKI ACTUALIZANDO CONTRASEÑA
                                 string Contrasena= datos["passworud"].ToString();
                               var key = Encrypt.Token(); 
                                // An empty password leaves the field as sent; otherwise it is
                                // decrypted with the key from Encrypt.Token and stored as a BCrypt
                                // hash of revision 2b.
                                if(Contrasena !=""){
                                    var decriptar = Encrypt.DecriptedAES(key, Contrasena);
                                    var hash = BCrypt.Net.BCrypt.HashPassword(decriptar, SaltRevision.Revision2B);
                                    datos["passworud"] = hash;
                                }
                      
                        dato = metodos.Consultatablas(sql,objetosql);
                        // The profile link and QR steps run only after the user row was updated,
                        // and their results overwrite dato.
                        if (int.Parse(dato["status"].ToString()) == 1)
                        {
                            var sql2 = update.Update("usuariosperfiles");
                           
                            // A new object with only the user id, the chosen profile and the
                            // acting user feeds the usuariosperfiles update.
                            JObject datou = new JObject();
                            datou["idUsuarios"] = userid;
                            datou["idPerfiles"] = perfilid;
                            datou["user"] = user;
                            dato = metodos.Consultatablas(sql2, datou);

                            // Only when imagenqruser is 0 is a QR made: a file name from the SHA1
                            // of a fresh GUID plus GenerateId, a userqr row and the PNG under
                            // img/usuariosqr.
                            if(imagenqruser ==0){
                                 newfilename = ClassCodigoQR.SHA1HashStringForUTF8String(code) + GenerateId().ToString() + ".png";
                                 var datosqr = Encriptbase32.EncodeAsBase32String(userid.ToString(), true);
                                var url = "http://sic.example/buscar/usuario/" + WebUtility.UrlEncode(datosqr);
                                var fileqr = Path.Combine(_environment.WebRootPath, "img", "usuariosqr", newfilename);
                                      

                                JObject qr = new JObject();
                                qr["id_usuario"] = userid;
                                qr["codqr"] = datosqr;
                                qr["imagenqr"] = newfilename;
                                qr["urlqr"] = url;

                       var sql3 = insert.Insert("userqr");
                       dato = metodos.Consultatablas(sql3, qr);
                        ClassCodigoQR.GenerarCodigoQR(url, fileqr);
                        
                            }
                            

                        }
                            
                       
                        if (dato["status"].ToString() == "1")
                        {
                            dato["msg"] = "Se Actualizo Correctamente";
                        }
                        
                    }

                }
                return Json(dato);

        }

        /// <summary>
        /// Both paths are made absolute and the root gets exactly one trailing separator, so "temp"
        /// never matches a sibling such as "temp2"; the ordinal prefix test is case-sensitive.
        /// </summary>
        private static bool EstaDentroDeCarpeta(string carpeta, string ruta)
        {
            string raiz = Path.GetFullPath(carpeta).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(ruta).StartsWith(raiz, StringComparison.Ordinal);
        }


      

    }
}
