/*
 * Serves the catalog pages and answers POSTed catalog queries with JSON. Catalogs reads recurso
 * and id from the body, and the user, profile and clave_interna from session. It asks cm.Permisos
 * for the profile's rights on resource id. Only when status is "1", ver is 1 and id is listed for
 * that catalog does it get SQL from cgc.Catalogos and run it with the remaining body fields.
 * Auditoria follows the same path with a fixed catalog and the report query. Session values must
 * be integer text or int.Parse throws.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using PELVANO.Clases;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.HttpsPolicy;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;
using Microsoft.Extensions.DependencyInjection;

namespace PELVANO.Controllers
{
    public partial class CatalogosController : Controller
    {
        private readonly IHostingEnvironment _environment;

        /// <summary>
        /// The resources whose rights cover each catalog: the menu pages that list it and the
        /// pages whose forms and grid links post it. A request's recurso counts only for these.
        /// </summary>
        private static readonly Dictionary<string, int[]> RecursosDelCatalogo = new Dictionary<string, int[]>
        {
            ["permisos"] = new[] { 4, 8, 20 }, ["area"] = new[] { 6 }, ["departamento"] = new[] { 7 },
            ["perfiles"] = new[] { 8 }, ["puestos"] = new[] { 8 }, ["usuarios"] = new[] { 9 },
            ["editusuarios"] = new[] { 9 }, ["editusuariospas"] = new[] { 9 }, ["editusuariosimg"] = new[] { 9 },
            ["editusuariospaimg"] = new[] { 9 }, ["sucursales"] = new[] { 9 }, ["ubicacion_activos"] = new[] { 10 },
            ["categorias"] = new[] { 11 }, ["motivos"] = new[] { 12 }, ["notificaciones"] = new[] { 13 },
            ["autorizadores"] = new[] { 14 }, ["dictaminadores"] = new[] { 15 }, ["auditoria_activos"] = new[] { 18 },
            ["activos"] = new[] { 19 }, ["misactivos"] = new[] { 21 }, ["activotransferencia"] = new[] { 21, 24 },
            ["activobaja"] = new[] { 21 }, ["activosasignados"] = new[] { 22, 23 }, ["actasignadorechazo"] = new[] { 22, 23 },
            ["transferencias_entrada"] = new[] { 23 }, ["tranasferencia_rechazada"] = new[] { 24 },
            ["cancelartransferencia"] = new[] { 24 }, ["transferencia_salida"] = new[] { 25 }, ["rechazados"] = new[] { 26 },
            ["autorizar"] = new[] { 27 }, ["bajas_transito"] = new[] { 28 }, ["bajas_rechazadas"] = new[] { 29 },
            ["cancelarbaja"] = new[] { 29 }, ["alta_transito"] = new[] { 30 }, ["misactivos_colaborador"] = new[] { 31 },
            ["misbajas"] = new[] { 32 }, ["departamentosxlocacion"] = new[] { 36 }, ["visitas"] = new[] { 38 }
        };

        /// <summary>
        /// True only when catalogo is a key and recurso is in its array, using the dictionary's
        /// default case-sensitive string comparison. For example ("activotransferencia", 24) gives
        /// true, ("activotransferencia", 22) gives false, and any unlisted catalog name gives
        /// false.
        /// </summary>
        private static bool EsRecursoDelCatalogo(string catalogo, int recurso)
        {
            return RecursosDelCatalogo.TryGetValue(catalogo, out int[] recursos) && Array.IndexOf(recursos, recurso) >= 0;
        }

        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Only "auditoria_activos" gets its own view; "misactivos" and every other name render
        /// Index.cshtml. In each case id is the view's model.
        /// </summary>
        public ActionResult V1(string name,int id)
        {

            if (name == "misactivos")
            {
                return View("~/Views/Catalogos/Index.cshtml", id);
            }
            if (name == "auditoria_activos")
            {
                return View("~/Views/Catalogos/Auditoria.cshtml", id);
            }
            return View("~/Views/Catalogos/Index.cshtml", id);

        }

        [HttpPost]
        public IActionResult Catalogs([FromBody] dynamic datos)
        {
            ClassMetodos cm = new ClassMetodos();
            ClassGetCatalogos cgc = new ClassGetCatalogos();
            // Both values are read before they are removed below. A non-numeric id makes int.Parse
            // throw before any permission check runs.
            string recurso = datos["recurso"].ToString();
            int id = int.Parse(datos["id"].ToString());
            int iduser =int.Parse(HttpContext.Session.GetString("USERID"));
            int perfilid = int.Parse(HttpContext.Session.GetString("PERFILID"));

            int clave_interna = int.Parse(HttpContext.Session.GetString("clave_interna"));
            // Removing these keeps them out of the query parameters. The iduser and clave_interna
            // set later replace any client-sent keys of the same name, so those values always come
            // from session.
            datos.Remove("recurso");
            datos.Remove("id");

            Dictionary<string, dynamic> permisos = cm.Permisos(perfilid, id);
            Dictionary<string, dynamic> datosper = permisos;
            // If the permission lookup fails, its own result is returned as is.
            if (permisos["status"].ToString() == "1")
            {
                JArray info = JArray.FromObject(datosper["info"]);
                // Only the first row's ver decides access.
                int ver = int.Parse(info[0]["ver"].ToString());
                if (ver == 1 && EsRecursoDelCatalogo(recurso, id)) {

                    datos["iduser"] = iduser;
                    datos["clave_interna"] = clave_interna;
                    JObject dynamics = datos;
                    // The catalog name picks the SQL text, and the JObject supplies its
                    // parameters.
                    string sql = cgc.Catalogos(recurso);
                    permisos = cm.Consultatablas(sql, dynamics);
                    if (permisos["status"].ToString() == "1")
                    { // si no hay error
                        permisos.Add("permisos", datosper);
                    }
                }
                else
                {
                    // A denial overwrites status and info in the permission dictionary itself.
                    permisos["status"] = "0";
                    permisos["info"] = "No tiene permisos";
                }
            }

            return new JsonResult(permisos);
        }
        [HttpPost]

        public IActionResult Auditoria([FromBody] dynamic datos)
        {
            ClassMetodos cm = new ClassMetodos();
            ClassGetCatalogos cgc = new ClassGetCatalogos();
            int id = int.Parse(datos["id"].ToString());
            int iduser = int.Parse(HttpContext.Session.GetString("USERID"));
            int perfilid = int.Parse(HttpContext.Session.GetString("PERFILID"));
            datos.Remove("recurso");
            datos.Remove("id"); 
            Dictionary<string, dynamic> permisos = cm.Permisos(perfilid, id);
            Dictionary<string, dynamic> datosper = permisos;
            if (permisos["status"].ToString() == "1")
            {
                JArray info = JArray.FromObject(datosper["info"]);
                int ver = int.Parse(info[0]["ver"].ToString());
                if (ver == 1 && EsRecursoDelCatalogo("auditoria_activos", id))
                {

                    // Unlike Catalogs, no clave_interna is added to the parameters.
                    datos["iduser"] = iduser;

                    JObject dynamics = datos;
                    string sql = cgc.Catalogos("auditoria_activos_dynamics");
                    // Runs through the report variant of the query method. Its result replaces
                    // permisos, and the rights are attached only when its status is "1".
                    permisos = cm.Consultatablasreport(sql, dynamics);
                    if (permisos["status"].ToString() == "1")
                    { // si no hay error
                        permisos.Add("permisos", datosper);
                    }
                }
                else
                {
                    permisos["status"] = "0";
                    permisos["info"] = "No tiene permisos";
                }
            }

            return new JsonResult(permisos);
        }

    }
}
