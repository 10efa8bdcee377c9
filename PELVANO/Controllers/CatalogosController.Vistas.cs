/*
 * Builds the models for the catalog pages under ~/Views/Catalogos by running named queries and
 * collecting their results in a dictionary under the keys each view reads. Each action first
 * checks the route name with EsNombreVista and returns 404 if it fails. It then gets query text
 * from ClassGetSelect (or ClassGetCatalogos), runs it through ClassMetodos.Consultajs with a
 * JObject of parameters, and adds the result to modelo[0]. Insertar hands the view the one-element
 * array, while Editar, Ver and Editarpermisos hand it modelo[0] itself. Some branches read
 * "clave_interna" or "USERID" from the session, so those keys must be set before those pages are
 * requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using PELVANO.Clases;
using Newtonsoft.Json.Linq;

namespace PELVANO.Controllers
{
    public partial class CatalogosController : Controller
    {
        /// <summary>
        /// Builds the creation form for catalog `name`, and `id` is never read. Each branch loads
        /// only the option lists its view uses. A name that matches no branch still passes
        /// EsNombreVista and renders its view with an empty dictionary.
        /// </summary>
        public ActionResult Insertar(string name, int id)
        {
            if (!EsNombreVista(name))
            {
                return NotFound();
            }

            //Variable para almacenar la consulta que se enviara
            JObject Objeto = new JObject();

            // Each branch adds distinct keys, so Dictionary.Add never meets a duplicate here. A
            // repeated key would throw ArgumentException.
            Dictionary<string, object>[] modelo = new Dictionary<string, object>[1];
            modelo[0] = new Dictionary<string, object>();

            // Objeto stays an empty JObject in every branch except "visitas", so the list queries
            // run with no parameters.
            ClassMetodos crud = new ClassMetodos();
            
            ClassGetSelect cgx = new ClassGetSelect();
            if (name == "usuarios")
            {
                // The usuarios form gets a fresh value from Encrypt.Token in ViewBag.key on each
                // request.
                ViewBag.key = Clases.Encrypt.Token();

                var Consulta1 = cgx.Select("perfilesall");
                modelo[0].Add("perfiles", crud.Consultajs(Consulta1, Objeto));

                var Consulta2 = cgx.Select("allpuestos");
                modelo[0].Add("puestos", crud.Consultajs(Consulta2, Objeto));

                var Consulta3 = cgx.Select("alldepartamentosxlocacionsub");
                modelo[0].Add("departamentos", crud.Consultajs(Consulta3, Objeto));

                var Consulta8 = cgx.Select("alldepartamentosxlocaciondividido");
                modelo[0].Add("departamentosdiv", crud.Consultajs(Consulta8, Objeto));

                var Consulta15 = cgx.Select("tipo_colaborador");
                modelo[0].Add("tipocolaborador", crud.Consultajs(Consulta15, Objeto));

                var Consulta11 = cgx.Select("allpersona");
                modelo[0].Add("persona", crud.Consultajs(Consulta11, Objeto));
            }
            else if (name == "departamento")
            {
                var Consulta4 = cgx.Select("allarea");
                modelo[0].Add("areas", crud.Consultajs(Consulta4, Objeto));

                var Consulta11 = cgx.Select("allpersona");
                modelo[0].Add("persona", crud.Consultajs(Consulta11, Objeto));
            }
            else if (name == "departamentosxlocacion")
            {
                var Consulta5 = cgx.Select("sucursalesall");
                modelo[0].Add("sucursales", crud.Consultajs(Consulta5, Objeto));

                var Consulta6 = cgx.Select("alldepartamentossub");
                modelo[0].Add("departamentos", crud.Consultajs(Consulta6, Objeto));

                var Consulta11 = cgx.Select("allpersona");
                modelo[0].Add("persona", crud.Consultajs(Consulta11, Objeto));
            }
            else if (name == "permisos")
            {
                var Consulta11 = cgx.Select("tipo_internos");
                modelo[0].Add("tipos_internos", crud.Consultajs(Consulta11, Objeto));

                var Consulta12 = cgx.Select("perfiles_activos");
                modelo[0].Add("perfilesactivos", crud.Consultajs(Consulta12, Objeto));

                var Consulta13 = cgx.Select("usuarios_activos");
                modelo[0].Add("usuariosactivos", crud.Consultajs(Consulta13, Objeto));

                var Consulta14 = cgx.Select("recursos_activos");
                modelo[0].Add("recursosactivos", crud.Consultajs(Consulta14, Objeto));

            }
            else if(name == "autorizadores" || name == "area" )
            {
                var Consulta11 = cgx.Select("allpersona");
                modelo[0].Add("persona", crud.Consultajs(Consulta11, Objeto));

            }
            else if (name == "dictaminadores")
            {
                var Consulta11 = cgx.Select("allpersona");
                modelo[0].Add("persona", crud.Consultajs(Consulta11, Objeto));

            }
            else if (name == "activos")
            {
                var Consulta7 = cgx.Select("allpersona");
                var Consulta9 = cgx.Select("allcategorias");
                modelo[0].Add("persona", crud.Consultajs(Consulta7, Objeto));
                modelo[0].Add("categoria", crud.Consultajs(Consulta9, Objeto));
                
                var Consulta10 = cgx.Select("allubicaciones");
                modelo[0].Add("ubicaciones", crud.Consultajs(Consulta10, Objeto));
                // int.Parse throws if "clave_interna" is missing from the session, because
                // GetString then returns null, or if it is not a whole number.
                ViewBag.claveinterna = int.Parse(HttpContext.Session.GetString("clave_interna"));
            }
            else if (name == "visitas")
            {
                // The current user's id comes from the session and fails the same way as
                // "clave_interna" when it is missing. Objeto is replaced only here, so only the
                // "personaindi" query receives {"id": id_per}.
                int id_per = int.Parse(HttpContext.Session.GetString("USERID"));

                Objeto = new JObject(new JProperty("id", id_per));

                var ConsultaInternos = cgx.Select("personaindi");
                modelo[0].Add("personaind", crud.Consultajs(ConsultaInternos, Objeto));
            }

            // The model is the one-element array, so the view reads its lists from modelo[0] under
            // the keys added above. Names with no branch still render, with an empty dictionary.
            return View("~/Views/Catalogos/Insertar/" + name + ".cshtml", modelo);
        }

        /// <summary>
        /// Loads record `id` with the query named after `name`, stores it under "edit", then adds
        /// the option lists that view uses. ViewBag.ident gives the view the id again.
        /// </summary>
        public ActionResult Editar(string name, int id)
        {
            if (!EsNombreVista(name))
            {
                return NotFound();
            }

            ClassGetSelect cgx = new ClassGetSelect();
            ClassMetodos cmx = new ClassMetodos();

            Dictionary<string, object>[] modelo = new Dictionary<string, object>[1];
            modelo[0] = new Dictionary<string, object>();

            // This one parameter object, {"id": id}, is passed to every query in this action, the
            // option-list queries included.
            JObject Objeto = new JObject(new JProperty("id", id));

            
            var Consulta = cgx.Select( name);
            // These names have no query of their own here, so the result of Select(name) above is
            // replaced with the "Activo" query. "transferencias_entrada" is not in this list and
            // keeps Select(name).
            if (name == "activosasignados" || name == "rechazados" || name == "autorizar" || name == "misactivos" || name == "tranasferencia_rechazada" || name=="bajas_rechazadas")
            {
                Consulta = cgx.Select( "Activo");
            }
            // The record goes in under "edit" before any branch runs, so every Editar view can
            // read it whatever its name.
            var Select = cmx.Consultajs(Consulta, Objeto);
            modelo[0].Add("edit", Select);

            if (name == "usuarios")
            {
                ViewBag.key = Clases.Encrypt.Token();

                var Consulta1 = cgx.Select("perfilesall");
                modelo[0].Add("perfiles", cmx.Consultajs(Consulta1, Objeto));

                var Consulta2 = cgx.Select("allpuestos");
                modelo[0].Add("puestos", cmx.Consultajs(Consulta2, Objeto));

                var Consulta3 = cgx.Select("alldepartamentosxlocacionsub");
                modelo[0].Add("departamentos", cmx.Consultajs(Consulta3, Objeto));

                var Consulta4 = cgx.Select("alldepartamentosxlocaciondividido");
                modelo[0].Add("departamentosdiv", cmx.Consultajs(Consulta4, Objeto));

                var Consulta5 = cgx.Select("tipo_colaborador");
                modelo[0].Add("tipocolaborador", cmx.Consultajs(Consulta5, Objeto));

                var Consulta8 = cgx.Select("allpersona");
                modelo[0].Add("persona", cmx.Consultajs(Consulta8, Objeto));
            }
            else if (name == "departamento")
            {
                var Consulta1 = cgx.Select("allarea");
                var Select1 = cmx.Consultajs(Consulta1, Objeto);

                // The rows under "info" in the edit result are scanned, and padre ends up holding
                // the "area" of the last row. Rows with area 3 and then 5 give padre = 5. With no
                // rows, padre stays 0 and "departamentoall" is queried with id 0.
                var info = JArray.FromObject(Select["info"]);

                int total = info.Count;
                int padre = 0;
                for (int i = 0; i < total; i++)
                {
                    padre = Convert.ToInt32(info[i]["area"]);
                }
               
                // "areas" is added after the loop, but it comes from "allarea" and does not depend
                // on padre.
                modelo[0].Add("areas", Select1);

                var Consulta2 = cgx.Select("departamentoall");
                var Objeto2 = new JObject(new JProperty("id", padre));
                // Only this query gets Objeto2 with the parent area id. The other queries in this
                // branch use the record id.
                modelo[0].Add("dep_padre", cmx.Consultajs(Consulta2, Objeto2));

                var Consulta3 = cgx.Select("allpersona");
                modelo[0].Add("persona", cmx.Consultajs(Consulta3, Objeto));
            }
            else if (name == "departamentosxlocacion")
            {
                var Consulta1 = cgx.Select("sucursalesall");
                modelo[0].Add("sucursales", cmx.Consultajs(Consulta1, Objeto));

                var Consulta2 = cgx.Select("alldepartamentossub");
                modelo[0].Add("departamentos", cmx.Consultajs(Consulta2, Objeto));

                var Consulta3 = cgx.Select("allpersona");
                modelo[0].Add("persona", cmx.Consultajs(Consulta3, Objeto));
            }
            else if(name == "autorizadores" || name == "area")
            {
                var Consulta3 = cgx.Select("allpersona");
                modelo[0].Add("persona", cmx.Consultajs(Consulta3, Objeto));

            }
            else if (name == "dictaminadores")
            {
                var Consulta8 = cgx.Select("allpersona");
                modelo[0].Add("persona", cmx.Consultajs(Consulta8, Objeto));

            }
            else if (name == "misactivos" || name == "tranasferencia_rechazada")
            {
                var Consulta1 = cgx.Select("allpersona");
                modelo[0].Add("persona", cmx.Consultajs(Consulta1, Objeto));
            }
            else if (name == "rechazados")
            {
                var Consulta2 = cgx.Select("allpersona");
                modelo[0].Add("persona", cmx.Consultajs(Consulta2, Objeto));
            }
            else if (name == "activosasignados" || name == "transferencias_entrada")
            {
                var Consulta8 = cgx.Select("allubicaciones");
                modelo[0].Add("ubicaciones", cmx.Consultajs(Consulta8, Objeto));
            }
            ViewBag.ident = id;

            // Unlike Insertar, the view's model is the dictionary itself and not the array.
            return View("~/Views/Catalogos/Editar/" + name + ".cshtml", modelo[0]);
        }

        /// <summary>
        /// Read-only view of record `id`. It always adds the asset log under "log", whatever `name`
        /// is.
        /// </summary>
        public ActionResult Ver(string name, int id)
        {
            if (!EsNombreVista(name))
            {
                return NotFound();
            }

            ClassGetSelect cgx = new ClassGetSelect();
            ClassMetodos cmx = new ClassMetodos();

            Dictionary<string, object>[] modelo = new Dictionary<string, object>[1];
            modelo[0] = new Dictionary<string, object>();

            JObject Objeto = new JObject(new JProperty("id", id));


            // No shared-query mapping is done here, so `name` must itself be a query key known to
            // ClassGetSelect.
            var Consulta = cgx.Select(name);
            var Select = cmx.Consultajs(Consulta, Objeto);
            modelo[0].Add("edit", Select);


            ClassGetCatalogos cgc = new ClassGetCatalogos();

            // The asset's history goes to the view under "log".
            var Consulta12 = cgc.Catalogos("logactivo");
            // The log query takes its parameter as "id_activo", not "id", so it gets a JObject of
            // its own rather than Objeto.
            modelo[0].Add("log", cmx.Consultajs(Consulta12, new JObject(new JProperty("id_activo", id))));

            ViewBag.ident = id;

            return View("~/Views/Catalogos/ver/" + name + ".cshtml", modelo[0]);
        }

        /// <summary>
        /// Edits one permission entry, found by both `id` and `asing`. It then loads the same four
        /// option lists as the "permisos" branch of Insertar.
        /// </summary>
        public ActionResult Editarpermisos(string name, int id, int asing)
        {
            if (!EsNombreVista(name))
            {
                return NotFound();
            }

            ClassGetSelect cgx = new ClassGetSelect();
            ClassMetodos cmx = new ClassMetodos();

            Dictionary<string, object>[] modelo = new Dictionary<string, object>[1];
            modelo[0] = new Dictionary<string, object>();

            // Both values go in one JObject that is passed to every query here, the list queries
            // included.
            JObject Objeto = new JObject(new JProperty("id", id), new JProperty("asignacion", asing));


            var Consulta = cgx.Select(name);
            var Select = cmx.Consultajs(Consulta, Objeto);
            modelo[0].Add("edit", Select);
            var Consulta1 = cgx.Select("tipo_internos");
            modelo[0].Add("tipos_internos", cmx.Consultajs(Consulta1, Objeto));

            var Consulta2 = cgx.Select("perfiles_activos");
            modelo[0].Add("perfilesactivos", cmx.Consultajs(Consulta2, Objeto));

            var Consulta3 = cgx.Select("usuarios_activos");
            modelo[0].Add("usuariosactivos", cmx.Consultajs(Consulta3, Objeto));

            var Consulta4 = cgx.Select("recursos_activos");
            modelo[0].Add("recursosactivos", cmx.Consultajs(Consulta4, Objeto));

            ViewBag.ident = id;

            return View("~/Views/Catalogos/Editar/" + name + ".cshtml", modelo[0]);
        }

        /// <summary>
        /// Runs no query. It passes the catalog, the query name, the resource and the id through
        /// ViewBag to the confirmation view, which renders with no model. Only `catalogo` is
        /// checked, because only it becomes part of the view path.
        /// </summary>
        public ActionResult Eliminar(string catalogo, string consulta, string recurso, int id)
        {
            if (!EsNombreVista(catalogo))
            {
                return NotFound();
            }

            ViewBag.ident = id;
            ViewBag.catalogo = catalogo;
            ViewBag.consulta = consulta;
            ViewBag.recurso = recurso;
            return View("~/Views/Catalogos/Eliminar/" + catalogo + ".cshtml");
        }

        private static bool EsNombreVista(string nombre)
        {
            // Rejects null, empty, and any name containing '/', '\\' or ':', so that the name
            // cannot add path parts to the view path it is joined into. "usuarios" passes, and
            // "x/y" fails at the '/'.
            return !string.IsNullOrEmpty(nombre) && nombre.IndexOfAny(new[] { '/', '\\', ':' }) < 0;
        }
    }
}
