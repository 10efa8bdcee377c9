/*
 * Inserts one row into the catalog named in the body after checking the session profile's add
 * right on the given resource. The body, minus catalogo and recurso and plus the acting user and
 * clave_interna from the session, is the field set for the SQL that ClassGetInsert.Insert builds
 * for that catalog.
 */
using System.Collections.Generic;
using System.Text;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using PELVANO.Clases;
using System.Data;
using MySql.Data.MySqlClient;
using Microsoft.CSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Microsoft.AspNetCore.Http.Extensions;
using System.Net.Http;
using System.Net.Http.Headers;
using Microsoft.AspNetCore.Cors;
using Microsoft.EntityFrameworkCore;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using QRCoder;

namespace PELVANO.Controllers
{
    public partial class CatalogosController : Controller
    {
        
        public IActionResult Insert([FromBody] dynamic datos)
        {
            ClassMetodos conexion = new ClassMetodos();
            ClassGetInsert llenarDatos = new ClassGetInsert();
            string catalogo=datos["catalogo"].ToString();
            int recurso = int.Parse(datos["recurso"].ToString());
            int user_id = int.Parse(HttpContext.Session.GetString("USERID"));
            int perfil_id = int.Parse(HttpContext.Session.GetString("PERFILID"));
            // clave_interna, like both ids above, must be in the session; a missing value makes
            // int.Parse throw.
            int clave_interna=int.Parse(HttpContext.Session.GetString("clave_interna"));
            Dictionary<string, object> resultado = conexion.Permisos(perfil_id, recurso);
            if (resultado["status"].ToString() == "1")
            {
                JArray info = JArray.FromObject(resultado["info"]);
                int perm = int.Parse(info[0]["agregar"].ToString());
                // Without the add right, or when EsRecursoDelCatalogo fails, the permission result
                // is sent back unchanged.
                if (perm == 1 && EsRecursoDelCatalogo(catalogo, recurso))
                {
                    datos.Remove("catalogo");
                    datos.Remove("recurso");
                    datos["user"] = user_id;
                    datos["clave_interna"] = clave_interna;
                    // campos is the same object as datos, so the fields set just above reach the
                    // insert.
                    JObject campos = datos;
                    string insertSQl = llenarDatos.Insert(catalogo);
                    resultado = conexion.Consultatablas(insertSQl, campos);
                    // The message is added only on status 1; a failed insert returns its own
                    // result.
                    if (resultado["status"].ToString() == "1")
                    {
                        resultado["msg"] = "Se Inserto Correctamente";
                    }
                }
            }            
            return new JsonResult(resultado);
        }
        
    }
}
