/*
 * Builds the admin dashboard: Index reads the user's clave_interna from session and passes it to
 * eleven count queries, each fetched by key from ClassGetSelect and run through
 * ClassMetodos.Consultajs. The first row's "cont" value from each query goes into ViewBag for the
 * view. Create only renders its view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using PELVANO.Clases;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PELVANO.Controllers
{
    /// <summary>
    /// MVC controller whose two actions take their data only from the session and the count
    /// queries, with no request parameters.
    /// </summary>
    public class AdminController : Controller
    {

        //--------------------------------
        //Hoja principal Admin
        //--------------------------------
        public ActionResult Index()
        {
           // The session must already hold "clave_interna" as an integer string; if it is missing,
           // int.Parse gets null and throws, and a non-numeric value throws a FormatException, so
           // the page cannot render without it.
           int clave_interna = int.Parse(HttpContext.Session.GetString("clave_interna"));

            // This single parameter object is passed to every query below, so each count is scoped
            // by the same clave_interna.
            JObject jparams = new JObject(
                new JProperty("clave_interna", clave_interna)
            );

            // One instance of each helper serves all eleven queries in turn.
            ClassMetodos cm = new ClassMetodos();

            ClassGetSelect classGetSelect = new ClassGetSelect();

            //BAJAS ACTIVAS

            string sqlActivos = classGetSelect.Select("contactivos");
            // Each block follows the same steps: Select turns a key into SQL, Consultajs runs it
            // with jparams, and the dictionary's "info" entry becomes a JArray. A missing "info"
            // key throws KeyNotFoundException.
            Dictionary<string, object> Activos = cm.Consultajs(sqlActivos, jparams);
            JArray responseActivos = JArray.FromObject(Activos["info"]);
            // Only row 0 is read, so the query must return at least one row with a "cont" field;
            // an empty result makes the index throw. The count stays a string and is never parsed.
            string cActivos = responseActivos[0]["cont"].ToString();

            string sqlAltas = classGetSelect.Select("contalta");
            Dictionary<string, object> Altas = cm.Consultajs(sqlAltas, jparams);
            JArray responseAltas = JArray.FromObject(Altas["info"]);
            string cAltas = responseAltas[0]["cont"].ToString();

            string sqlTransferencia = classGetSelect.Select("conttranferencia");
            Dictionary<string, object> transferencia_entrada = cm.Consultajs(sqlTransferencia, jparams);
            JArray response_transferencia_entrada = JArray.FromObject(transferencia_entrada["info"]);
            string c_transferencia_entrada = response_transferencia_entrada[0]["cont"].ToString();

            string sqlTransferencia_salida = classGetSelect.Select("conttranferencia_salida");
            Dictionary<string, object> transferencia_salida = cm.Consultajs(sqlTransferencia_salida, jparams);
            JArray response_transferencia_salida = JArray.FromObject(transferencia_salida["info"]);
            string c_transferencia_salida = response_transferencia_salida[0]["cont"].ToString();

             string sqlTransferencia_rechazada = classGetSelect.Select("conttranferencia_rechazada");
            Dictionary<string, object> transferencia_rechazada = cm.Consultajs(sqlTransferencia_rechazada, jparams);
            JArray response_transferencia_rechazada = JArray.FromObject(transferencia_rechazada["info"]);
            string c_transferencia_rechazada = response_transferencia_rechazada[0]["cont"].ToString();


            //BAJAS PASIVAS
            string sqlBajas_transito = classGetSelect.Select("contbaja_transito");
            // The second group of counts uses the same steps and the same jparams as the first.
            Dictionary<string, object> bajas_transito = cm.Consultajs(sqlBajas_transito, jparams);
            JArray response_bajas_transito = JArray.FromObject(bajas_transito["info"]);
            string c_bajas_transito = response_bajas_transito[0]["cont"].ToString();

            string sqlBajas_rechazar = classGetSelect.Select("contbaja_rechazada");
            Dictionary<string, object> bajas_rechazar = cm.Consultajs(sqlBajas_rechazar, jparams);
            JArray response_bajas_rechazar= JArray.FromObject(bajas_rechazar["info"]);
            string c_bajas_rechazar = response_bajas_rechazar[0]["cont"].ToString();

            string sqlBajas = classGetSelect.Select("contbajas");
            Dictionary<string, object> bajas = cm.Consultajs(sqlBajas, jparams);
            JArray response_bajas = JArray.FromObject(bajas["info"]);
            string c_bajas = response_bajas[0]["cont"].ToString();

            string sqlBajas_autorizar = classGetSelect.Select("contbaja_autorizar");
            Dictionary<string, object> bajas_autorizar = cm.Consultajs(sqlBajas_autorizar, jparams);
            JArray response_bajas_autorizar= JArray.FromObject(bajas_autorizar["info"]);
            string c_bajas_autorizar = response_bajas_autorizar[0]["cont"].ToString();

             string sqlRechazados = classGetSelect.Select("contrechazados");
            Dictionary<string, object> rechazados = cm.Consultajs(sqlRechazados, jparams);
            JArray response_rechazados = JArray.FromObject(rechazados["info"]);
            string c_rechazados = response_rechazados[0]["cont"].ToString();

            

            // The key "alta_transito" has no "cont" prefix, unlike the others, but its result is
            // read the same way, from row 0's "cont".
            string sqlAlta_transito = classGetSelect.Select("alta_transito");
            Dictionary<string, object> alta_transito = cm.Consultajs(sqlAlta_transito, jparams);
            JArray response_alta_transito = JArray.FromObject(alta_transito["info"]);
            string c_alta_transito = response_alta_transito[0]["cont"].ToString();

            // These ViewBag property names are what the view reads. Some differ from their local
            // variables, for example bajas_rechazadas takes c_bajas_rechazar.
            ViewBag.activos= cActivos;                    
            ViewBag.altas = cAltas;            
            ViewBag.rechazados = c_rechazados;    
            ViewBag.transferencias_entrada = c_transferencia_entrada;    
            ViewBag.transferencias_salida = c_transferencia_salida;
            ViewBag.transferencias_rechazada = c_transferencia_rechazada;
            ViewBag.bajas = c_bajas;
            ViewBag.bajas_transito = c_bajas_transito;
            ViewBag.bajas_rechazadas = c_bajas_rechazar;
            ViewBag.bajas_autorizar = c_bajas_autorizar;
            ViewBag.alta_transito = c_alta_transito;
           

      
            // With no view name given, MVC uses the default view for this action.
            return View();
        }
        //--------------------------------
        //Hoja Insertar
        //--------------------------------
          public ActionResult Create()
        {
            // Renders the insert page with no data loaded and no session read.
            return View();
        }       

    }
}
