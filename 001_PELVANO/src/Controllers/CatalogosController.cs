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
        public ActionResult Index()
        {
            return View();
        }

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
            string recurso = datos["recurso"].ToString();
            int id = int.Parse(datos["id"].ToString());
            int iduser =int.Parse(HttpContext.Session.GetString("USERID"));
            int perfilid = int.Parse(HttpContext.Session.GetString("PERFILID"));

            int clave_interna = int.Parse(HttpContext.Session.GetString("clave_interna"));
            datos.Remove("recurso");
            datos.Remove("id");

            Dictionary<string, dynamic> permisos = cm.Permisos(perfilid, id);
            Dictionary<string, dynamic> datosper = permisos;
            if (permisos["status"].ToString() == "1")
            {
                JArray info = JArray.FromObject(datosper["info"]);
                int ver = int.Parse(info[0]["ver"].ToString());
                if (ver == 1) {

                    datos["iduser"] = iduser;
                    datos["clave_interna"] = clave_interna;
                    JObject dynamics = datos;
                    string sql = cgc.Catalogos(recurso);
                    permisos = cm.Consultatablas(sql, dynamics);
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
                if (ver == 1)
                {

                    datos["iduser"] = iduser;

                    JObject dynamics = datos;
                    string sql = cgc.Catalogos("auditoria_activos_dynamics");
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
