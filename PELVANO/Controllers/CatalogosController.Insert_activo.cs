/*
 * Handles an asset registration request. It reads the catalog and resource from the posted JSON
 * and the user, profile and internal key from the session, then checks the profile's add
 * permission and looks up the assigned collaborator. When the collaborator's internal key equals
 * the session's, the record goes through the "autoactivo" insert and accounting is emailed.
 * Otherwise it goes through the requested catalog's insert and the collaborator is emailed. Emails
 * run on background tasks, so the response does not wait for them.
 */
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PELVANO.Clases;
using static Microsoft.EntityFrameworkCore.DbLoggerCategory;

namespace PELVANO.Controllers
{
    public partial class CatalogosController : Controller
    {
       

        /// <summary>
        /// Registers an asset when the session profile has the "agregar" permission on the given
        /// resource and that resource covers the catalog. The returned JSON is the permission result
        /// unless an insert ran, in which case it is the insert result.
        /// </summary>
        public IActionResult Insert_activo([FromBody] dynamic datos)
        {
            string mailcolaborador;
            ClassMetodos CMT = new ClassMetodos();
            ClassGetInsert b = new ClassGetInsert();
            ClassGetSelect c = new ClassGetSelect();

            string catalogo = datos["catalogo"].ToString();
            int recurso = int.Parse(datos["recurso"].ToString());
            // Session values are parsed with int.Parse, so a missing or non-numeric session entry
            // throws before any permission check runs.
            int user = int.Parse(HttpContext.Session.GetString("USERID"));
            int perfilid = int.Parse(HttpContext.Session.GetString("PERFILID"));
            int clave_interna = int.Parse(HttpContext.Session.GetString("clave_interna"));

            // This permission result is also the default response body; it is only replaced when
            // an insert actually runs.
            Dictionary<string, object> data = CMT.Permisos(perfilid, recurso);

            // The collaborator id is read before the permission check and later serves as the
            // persona_id filter for the collaborator lookup.
            string id = datos["colaborador"];

           
                    if (data["status"].ToString() == "1")

                    {
                        JArray permisos = JArray.FromObject(data["info"]);
                        // Only the first permission row's "agregar" value is read, and only the
                        // value 1 grants the insert.
                        int agregar = int.Parse(permisos[0]["agregar"].ToString());


                        if (agregar == 1 && EsRecursoDelCatalogo(catalogo, recurso))

                        {
                            // Catalog and resource are removed before the insert, and user and
                            // clave_interna are then set from the session, overwriting any values
                            // the client posted under those keys.
                            datos.Remove("catalogo");
                            datos.Remove("recurso");
                            datos["user"] = user;
                            datos["clave_interna"] = clave_interna;
                            string activo = datos["activo"];
                            string descripcion = datos["descripcion"];
                            JObject jsonDatoscolaboradores = datos;

                            JObject queryc = new JObject(
                                new JProperty("persona_id", id)
                            );
                            // The collaborator is fetched through the "colaboradorintern" select,
                            // filtered by the posted collaborator id.
                            var SQuerryc = c.Select("colaboradorintern");
                            Dictionary<string, object> Datacolaborador = CMT.Consultajs(SQuerryc, queryc);
                            JArray colaborador = JArray.FromObject(Datacolaborador["info"]);
                            // Only the first returned row is used, and an empty result makes the
                            // [0] index throw.
                            string nomcolaborador = colaborador[0]["Colaborador"].ToString();
                            mailcolaborador = colaborador[0]["email"].ToString();
                            string clavecolaborador = colaborador[0]["clave_interna"].ToString();

                            datos["user_dest"] = colaborador[0]["colaborador_id"].ToString();
                        

                            string numrecepcion = datos["numrecepcion"];
                            datos["comentario"] = datos["comentario"].ToString();
                            datos["status"] = "1";

                            // The keys are compared as strings, so a session key of 15 becomes
                            // "15" and matches a collaborator key of "15" but not "015".
                            if (clave_interna.ToString() ==clavecolaborador )
                            {//si es el mismo usuario
                                // Replacing the catalog name makes the insert query come from
                                // "autoactivo" instead of the posted catalog.
                                catalogo = "autoactivo";
                                var Query1 = b.Insert(catalogo);
                                data = CMT.Consultatablas(Query1, jsonDatoscolaboradores);
                                // Each posted or looked-up value is HTML-encoded before being
                                // placed in the HTML mail body.
                                string mensajebody2 = "A quien corresponda:<br/> El activo #" + WebUtility.HtmlEncode(activo) + " " + WebUtility.HtmlEncode(descripcion) + ", incluido en la recepción #" + WebUtility.HtmlEncode(numrecepcion) + " fue asignado a número de " + WebUtility.HtmlEncode(clavecolaborador) + " " + WebUtility.HtmlEncode(nomcolaborador) + ", favor de darlo de alta en el módulo de activo fijo de nuestro ERP. <br/>";
                                string tituloSubject2 = "Activos: Activo Asignado";
                                var copymails2 = new JArray { "copia.activos@empresa.example" };
                                // Task.Run is not awaited, so a mail failure does not change the
                                // response and the request can return before sending finishes.
                                Task.Run(() => { return CMT.Enviacorreos("contabilidad.activos@empresa.example", mensajebody2, tituloSubject2, copymails2); });

                            }
                            else
                            {
                                var Query1 = b.Insert(catalogo);
                                data = CMT.Consultatablas(Query1, jsonDatoscolaboradores);
                                // Only this branch adds a success message to the insert result.
                                data["msg"] = "El activo se registro Correctamente";
                                string mensajebody = "Estimado " + WebUtility.HtmlEncode(clavecolaborador) + " " + WebUtility.HtmlEncode(nomcolaborador) + ":<br/>El activo # " + WebUtility.HtmlEncode(activo) + " " + WebUtility.HtmlEncode(descripcion) + " fue dado de alta en el PELVANO y se ha asignado bajo tu resguardo. <br/> Para dar seguimiento a la asiganación por favor ingresa al PELVANO mediante el siguente link:<br/>http://pelvano.empresa.example/";
                                string tituloSubject = "Activos: Nuevo Activo";
                                var copymails = new JArray { "copia.activos@empresa.example" };
                                Task.Run(() => { return CMT.Enviacorreos(mailcolaborador, mensajebody, tituloSubject, copymails); });

                            }



                        }
                    }








            
           
            // The result is the permission data when status is not "1" or the add check fails, and
            // the insert result otherwise.
            return Json(data);
        }


    }
}
