/*
 * Submits an asset baja together with its documents. It runs the same permission and catalog check
 * as Edit, then looks up the logged-in user's approver and the user's own details. It updates the
 * record, moves each listed upload from uploads/temp to uploads/pdf with a document row inserted
 * for each, and queues a mail to the approver. dt starts as the Permisos result and is overwritten
 * by the update and by each insert, so the response shows the last database call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Net.NetworkInformation;
using PELVANO.Clases;
using Microsoft.Extensions.Caching.Memory;
using MySql.Data.MySqlClient;
using System.Transactions;
using System.Data.SqlClient;
using Microsoft.AspNetCore.Http;

namespace PELVANO.Controllers
{
    public partial class CatalogosController : Controller
    {
        public IActionResult Editbajas([FromBody]dynamic datos)
        {
            string mailcolaborador;
            string mensajebody;
            string tituloSubject;
            JArray copymails;


            ClassMetodos CMT = new ClassMetodos();
            ClassGetUpdate UP = new ClassGetUpdate();
            ClassGetInsert IT = new ClassGetInsert();
            ClassGetSelect GT1 = new ClassGetSelect();

            string catalogo = datos["catalogo"].ToString();
            int recurso = int.Parse(datos["recurso"].ToString());
            int user = int.Parse(HttpContext.Session.GetString("USERID"));
            int perfil = int.Parse(HttpContext.Session.GetString("PERFILID"));

            int clave_interna = int.Parse(HttpContext.Session.GetString("clave_interna"));

            // Returned untouched when status is not "1", editar is not 1 or EsRecursoDelCatalogo
            // rejects the pair.
            Dictionary<string, dynamic> dt = CMT.Permisos(perfil,recurso);
            JObject c = datos;
            string sUpdate = UP.Update(catalogo);
           
            if (dt["status"].ToString() == "1")
            {
                JArray nf = JArray.FromObject(dt["info"]);
                int resultado = int.Parse(nf[0]["editar"].ToString());
                if (resultado == 1 && EsRecursoDelCatalogo(catalogo, recurso)){
               
                    datos.Remove("catalogo");
                    datos.Remove("recurso");
                    datos["user"] = user;
                    datos["clave_interna"] = clave_interna;

                    // Written from the session just above, so both lookups are for the logged-in
                    // user. colaboradorinternjefe gives the mail recipient and user_dest, and
                    // colaboradorintern gives the requester's own name and clave.
                    string user_tojason = datos["clave_interna"].ToString();
                    JObject parcheidusuario = new JObject(new JProperty("persona_id", user_tojason));
                    string Suserid = GT1.Select("colaboradorinternjefe");
                    Dictionary<string, dynamic> solicitante = CMT.Consultajs(Suserid, parcheidusuario);
                    JArray dsolicitante = JArray.FromObject(solicitante["info"]);
                    string nuevo = dsolicitante[0]["Colaborador"].ToString();
                    mailcolaborador = dsolicitante[0]["email"].ToString();
                    string usuario_pide = dsolicitante[0]["clave_interna"].ToString();


                    datos["user_dest"] = dsolicitante[0]["colaborador_id"].ToString();

                    JObject parcheidusuarioprop = new JObject(new JProperty("persona_id", user_tojason));
                    string Sproductor = GT1.Select("colaboradorintern");
                    Dictionary<string, dynamic> productor = CMT.Consultajs(Sproductor, parcheidusuarioprop);
                    JArray dproductor = JArray.FromObject(productor["info"]);
                    string prod = dproductor[0]["Colaborador"].ToString();
                    string mailprod = dproductor[0]["email"].ToString();
                    string usuario_prod = dproductor[0]["clave_interna"].ToString();

                    string baja = datos["id"];

                    string comentario = datos["comentario"];
                    JObject activobasem = new JObject(new JProperty("id", baja));
                    string Saactivos = GT1.Select("activobasebus");
                    Dictionary<string, dynamic> activosbase = CMT.Consultajs(Saactivos, activobasem);
                    JArray dactivosbase = JArray.FromObject(activosbase["info"]);
                    string activob = dactivosbase[0]["descripcion"].ToString();
                    string activonum = dactivosbase[0]["activo"].ToString();

                    // The update runs before any file is moved, so an exception in the loop leaves
                    // the record already updated.
                    dt = CMT.Consultatablas(sUpdate, c);

                    dynamic documento = datos["documento"];
                    // documento must be a JSON string holding an array of objects, each with an
                    // imgname. .Value reads that raw string, which is then parsed.
                    string ts = documento.Value;
                    dynamic TD = JsonConvert.DeserializeObject(ts);

                    for (int y = 0; y < TD.Count; y++)
                    {
                        string tempFolder = Path.Combine(Path.Combine(_environment.WebRootPath, "uploads"), "temp");
                        string pdfFolder = Path.Combine(Path.Combine(_environment.WebRootPath, "uploads"), "pdf");
                        string x = Path.Combine(tempFolder, TD[y]["imgname"].ToString());
                        string n = Path.Combine(pdfFolder, TD[y]["imgname"].ToString());
                        // A file whose temp or pdf path fails EstaDentroDeCarpeta is skipped: it
                        // is not moved and gets no document row.
                        if (!EstaDentroDeCarpeta(tempFolder, x) || !EstaDentroDeCarpeta(pdfFolder, n))
                        {
                            continue;
                        }
                        // File.Move throws if the source is missing or a file of that name already
                        // exists in pdf, which ends the request after the update.
                        System.IO.File.Move(x, n);
                        // Each document row gets the record's id and status plus the session user,
                        // which ties all rows to the updated record.
                        TD[y]["id"] = c["id"];
                        TD[y]["status"] = c["status"];
                        TD[y]["user"] = user;
                        TD[y]["clave_interna"] = clave_interna;
                        string sInsert = IT.Insert("insertdocument");
                        JObject datosdocumento = TD[y];
                        // dt is replaced by each insert. With no documents it keeps the update
                        // result.
                        dt = CMT.Consultatablas(sInsert, datosdocumento);
                    }

                    mensajebody = "Estimado " + usuario_prod + " " + prod + 
                        " el colaborador " + usuario_pide + " " + nuevo + ", solicita la baja del activo" +
                        "<br/>" + activob + " <br/> con numero de activo :"+ activonum+ 
                        "<br/> para autorizar o rechazar la baja por favor ingresa al PELVANO mediante el siguente link" +
                        ":<br/> http://portal.example/ <br/>" + comentario;
                    tituloSubject = "Activos: Baja Pendiente";
                    copymails = new JArray("copias@empresa.example");
                    // Not awaited, so the response neither waits for the mail nor sees its errors.
                    Task.Run(() => CMT.Enviacorreos(mailcolaborador, mensajebody, tituloSubject, copymails));

                    // Only the status of the last database call decides whether the success
                    // message is set.
                    if (dt["status"].ToString() == "1")
                    {
                        dt["msg"] = "Se Actualizo Correctamente";
                    }
                }
                
            };
            return Json(dt);
        }
    }
}
