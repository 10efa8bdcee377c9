/*
 * Deletes a catalog record. The catalog name and resource come from the body, and the user,
 * profile and clave_interna come from the session. The delete runs only when Permisos reports
 * status "1", the first permission row has eliminar = 1, and EsRecursoDelCatalogo returns true for
 * the catalog and resource.
 */
#region Namespaces
using System.Collections.Generic;
using System.Net.Mail;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QRCoder;
using PELVANO.Clases;
#endregion

namespace PELVANO.Controllers
{
    public partial class CatalogosController : Controller
    {



        public IActionResult Delete([FromBody]dynamic datos)
        {
            ClassMetodos c = new ClassMetodos();
            ClassGetDelete des = new ClassGetDelete();

            string tabla = datos["catalogo"].ToString();
            // int.Parse throws if recurso or any session value is missing or not numeric, which
            // ends the request before the permission check.
            int recurso = int.Parse(datos["recurso"].ToString());
            int id = int.Parse(HttpContext.Session.GetString("USERID"));
            int perfil = int.Parse(HttpContext.Session.GetString("PERFILID"));
            int clave_interna = int.Parse(HttpContext.Session.GetString("clave_interna"));
         

            Dictionary<string, object> RespPermisos = c.Permisos(perfil, recurso);
            if (RespPermisos["status"].ToString() == "1")
            {
                JArray info = JArray.FromObject(RespPermisos["info"]);
               
                   
                    var eliminar = int.Parse(info[0]["eliminar"].ToString());
                    if (eliminar == 1 && EsRecursoDelCatalogo(tabla, recurso))
                    {
                        // catalogo and recurso are removed and the session user and clave_interna
                        // are written in, so the delete parameters carry the session identity
                        // rather than client values.
                        datos.Remove("catalogo");
                        datos.Remove("recurso");
                        datos["user"] = id;
                        datos["clave_interna"] = clave_interna;
                        JObject dato = datos;

                        var sDelete = des.Delete(tabla);
                       
                        RespPermisos = c.Consultatablas(sDelete, dato);

                        if (RespPermisos["status"].ToString() == "1")
                        {
                            RespPermisos["msg"] = "Se Elimino Correctamente";
                        }
                    }
             }
                // When the permission check fails, the Permisos result is sent back unchanged.
                return (new JsonResult(RespPermisos));
            }
        }
    }
